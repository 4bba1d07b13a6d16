// Stand-in for the engine (UnityEngine.WWW and WWWForm), on top of the stand-in's UnityWebRequest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents) { AddField(fieldName, Convert.ToBase64String(contents)); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
        public byte[] data
        {
            get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => UnityWebRequest.EscapeURL(f.Key) + "=" + UnityWebRequest.EscapeURL(f.Value)))); }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        Texture2D tex;

        public WWW(string url) { request = UnityWebRequest.Get(url); request.SendWebRequest(); }
        public WWW(string url, WWWForm form) { request = UnityWebRequest.Post(url, form); request.SendWebRequest(); }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            request = new UnityWebRequest(url, postData == null ? "GET" : "POST", new DownloadHandlerBuffer(), postData == null ? null : new UploadHandlerRaw(postData));
            if (headers != null) foreach (var kv in headers) request.SetRequestHeader(kv.Key, kv.Value);
            request.SendWebRequest();
        }

        public string url { get { return request.url; } }
        public bool isDone { get { return request.isDone; } }
        public float progress { get { return request.downloadProgress; } }
        public string error { get { return !request.isDone ? null : request.error; } }
        public string text { get { return request.isDone ? request.downloadHandler.text ?? "" : ""; } }
        public byte[] bytes { get { return request.isDone ? request.downloadHandler.data ?? new byte[0] : new byte[0]; } }
        public Texture2D texture { get { return tex ?? (tex = request.isDone ? Texture2D.FromBytes(bytes) : null); } }
        public AssetBundle assetBundle { get { return request.isDone ? AssetBundle.LoadFromMemory(bytes) : null; } }
        public Dictionary<string, string> responseHeaders { get { return request.GetResponseHeaders() ?? new Dictionary<string, string>(); } }
        public override bool keepWaiting { get { return !request.isDone; } }
        public void LoadImageIntoTexture(Texture2D t) { t.LoadImage(bytes); }
        public void Dispose() { request.Dispose(); }

        public static string EscapeURL(string s) { return UnityWebRequest.EscapeURL(s); }
        public static string UnEscapeURL(string s) { return UnityWebRequest.UnEscapeURL(s); }
    }
}
