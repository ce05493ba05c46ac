// Stand-in for the Facebook SDK's Facebook.Unity.FB: initialises; a login ends cancelled unless a test or the settings
// FB_USER ("id name") and FB_FRIENDS ("id id...") set a user, and Graph calls answer from that user.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static string[] user = (Environment.GetEnvironmentVariable("FB_USER") ?? "").Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        static string userId = user.FirstOrDefault();
        static string userName = user.LastOrDefault();
        static string[] friendIds = (Environment.GetEnvironmentVariable("FB_FRIENDS") ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        // Test hook, not in the SDK: later logins succeed as this user, with these friends; a null id makes them end cancelled.
        public static void SetTestUser(string id, string name, params string[] friends)
        {
            userId = id;
            userName = name;
            friendIds = friends;
        }

        /// <summary>
        /// onHideUnity is never called here, while the SDK calls it when its own screens cover the
        /// game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            NextFrame.Run(() =>
            {
                IsInitialized = true;
                onInitComplete?.Invoke();
            });
        }

        /// <summary>
        /// Empty here; the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp()
        {
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            NextFrame.Run(() =>
            {
                AccessToken.CurrentAccessToken = userId == null ? null : new AccessToken { UserId = userId };
                callback?.Invoke(new Result(new Dictionary<string, object>()));
            });
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        /// <summary>
        /// Method and formData are ignored, and each query but me/picture gets the same user record
        /// instead of a Graph request.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            Result r;
            if (!IsLoggedIn)
                r = new Result(new Dictionary<string, object> { { "error", "not logged in" } });
            else if (query.StartsWith("me/picture"))
                r = new Result(new Dictionary<string, object>()) { Texture = new Texture2D(100, 100) };
            else
                r = new Result(new Dictionary<string, object> { { "id", userId }, { "name", userName }, { "friends", new { data = friendIds.Select(f => new { id = f }) } } });
            NextFrame.Run(() => callback?.Invoke(r));
        }

        class Result : ILoginResult, IGraphResult
        {
            public Result(IDictionary<string, object> data)
            {
                ResultDictionary = data;
                RawResult = JsonConvert.SerializeObject(data);
            }

            public IDictionary<string, object> ResultDictionary { get; }
            public string RawResult { get; }
            public Texture2D Texture { get; set; }
        }
    }
}
