// Stand-in for the engine (Unity): web requests, made for real over HTTP in the background.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
    }

    public class WWW : IDisposable
    {
        public WWW(string url, WWWForm form) => throw new NotImplementedException(); // engine helper
        public WWW(string url, byte[] postData) => throw new NotImplementedException(); // engine helper
        public bool isDone => throw new NotImplementedException();
        public string error => throw new NotImplementedException();
        public byte[] bytes => throw new NotImplementedException();
        public string text => throw new NotImplementedException();
        public void Dispose() { }
    }
}
