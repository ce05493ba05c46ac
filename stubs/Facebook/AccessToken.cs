// Stand-in for the Facebook SDK's Facebook.Unity result and callback types: AccessToken, HttpMethod, IResult, ILoginResult, IGraphResult and the delegates.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
    }

    public enum HttpMethod
    {
        GET
    }

    public interface IResult
    {
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
        Texture2D Texture { get; }
    }

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;
}
