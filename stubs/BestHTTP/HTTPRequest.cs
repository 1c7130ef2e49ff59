// Stand-in for BestHTTP's HTTPRequest: sent through System.Net.Http; the callback runs on the main
// thread in a later frame, with a null response when the server can't be reached.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Dictionary<string, string> headers = new Dictionary<string, string>();
        readonly OnRequestFinishedDelegate callback;

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; set; }
        public byte[] RawData { get; set; }

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            this.callback = callback;
        }

        public void SetHeader(string name, string value)
        {
            headers[name] = value;
        }

        public void Send()
        {
            // Methods other than Post go out as GET, unlike BestHTTP.
            var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
            if (RawData != null)
            {
                message.Content = new ByteArrayContent(RawData);
            }
            foreach (var header in headers)
            {
                if (message.Content != null && header.Key == "Content-Type")
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                else
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            Task<HTTPResponse> task = Exchange(message);
            // The callback blocks the main thread until the reply or the timeout arrives, unlike
            // BestHTTP.
            Engine.Post(() => callback(this, task.GetAwaiter().GetResult()));
        }

        static async Task<HTTPResponse> Exchange(HttpRequestMessage message)
        {
            try
            {
                using (HttpResponseMessage reply = await client.SendAsync(message).ConfigureAwait(false))
                {
                    var response = new HTTPResponse();
                    response.DataAsText = await reply.Content.ReadAsStringAsync().ConfigureAwait(false);
                    foreach (var header in reply.Headers) response.Headers[header.Key.ToLowerInvariant()] = new List<string>(header.Value);
                    return response;
                }
            }
            catch (Exception e)
            {
                Debug.Log("Request failed: " + message.RequestUri + " " + e.Message);
                return null;
            }
        }
    }
}
