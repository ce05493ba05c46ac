// Stand-in for Unity's UnityEngine.WWW and WWWForm: a GET made through UnityWebRequest when constructed; the form only
// collects its fields.
using System;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace UnityEngine
{
    public sealed class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;

        public WWW(string url)
        {
            request = UnityWebRequest.Get(url);
            request.SendWebRequest();
        }

        public string url => request.url;
        public string text => request.downloadHandler.text ?? "";
        public override bool keepWaiting => false;

        // The image is not decoded: the texture keeps its size and content.
        public void LoadImageIntoTexture(Texture2D texture) { }
        public void Dispose() => request.Dispose();
    }

    public sealed class WWWForm
    {
        readonly List<(string name, byte[] data, string fileName)> fields = new List<(string, byte[], string)>();
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) => fields.Add((fieldName, contents, fileName));
    }
}
