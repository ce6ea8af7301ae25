// Stand-in for the engine (Unity): web requests, made for real over HTTP in the background.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
    }

    /// <summary>A GET or POST request running in the background; isDone turns true when the answer (or the failure) is in.</summary>
    public class WWW : IDisposable
    {
        /// <summary>One client for every request; it goes through HttpClient.DefaultProxy (HTTP_PROXY), read at each request.</summary>
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new DefaultProxy(), UseProxy = true });
        static readonly List<Task> running = new List<Task>();

        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        volatile bool done;
        string failure;
        byte[] answer = new byte[0];

        /// <summary>Gets the URL.</summary>
        public WWW(string url) : this(url, (HttpContent)null) { }

        /// <summary>Posts the form's fields, form-urlencoded.</summary>
        public WWW(string url, WWWForm form) : this(url, new FormUrlEncodedContent(form.fields)) { }

        /// <summary>Posts the bytes as they are.</summary>
        public WWW(string url, byte[] postData) : this(url, new ByteArrayContent(postData ?? new byte[0])) { }

        WWW(string url, HttpContent content)
        {
            var task = Task.Run(() => Send(url, content));
            lock (running) running.Add(task);
        }

        /// <summary>A frame lasts its time for the requests in flight: waits up to that many real seconds for them to end.</summary>
        internal static void WaitForRequests(float seconds)
        {
            Task[] tasks;
            lock (running) { running.RemoveAll(t => t.IsCompleted); tasks = running.ToArray(); }
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
        }

        async Task Send(string url, HttpContent content)
        {
            try
            {
                using var response = content == null ? await client.GetAsync(url, cancel.Token) : await client.PostAsync(url, content, cancel.Token);
                answer = await response.Content.ReadAsByteArrayAsync(cancel.Token);
                if (!response.IsSuccessStatusCode) failure = $"{(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) { failure = e.Message; }
            finally { done = true; }
        }

        public bool isDone => done;
        /// <summary>Null on a 2xx answer; else the status ("404 Not Found") or the connection error.</summary>
        public string error => done ? failure : null;
        public byte[] bytes => done ? answer : new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);

        /// <summary>Cancels the request if it still runs.</summary>
        public void Dispose() => cancel.Cancel();

        sealed class DefaultProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }
            public Uri GetProxy(Uri destination) => HttpClient.DefaultProxy.GetProxy(destination);
            public bool IsBypassed(Uri host) => HttpClient.DefaultProxy.IsBypassed(host);
        }
    }
}
