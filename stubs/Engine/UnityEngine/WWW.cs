// Stand-in for the engine (UnityEngine.WWW), on top of the stand-in's UnityWebRequest.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Networking;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly UnityWebRequest request;
        Texture2D tex;

        public WWW(string url) { request = UnityWebRequest.Get(url); request.SendWebRequest(); }

        public string error { get { return !request.isDone ? null : request.error; } }
        public string text { get { return request.isDone ? request.downloadHandler.text ?? "" : ""; } }
        public byte[] bytes { get { return request.isDone ? request.downloadHandler.data ?? new byte[0] : new byte[0]; } }
        public Texture2D texture { get { return tex ?? (tex = request.isDone ? Texture2D.FromBytes(bytes) : null); } }
        public override bool keepWaiting { get { return !request.isDone; } }
        public void Dispose() { request.Dispose(); }

    }
}
