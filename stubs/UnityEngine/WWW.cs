// Stand-in for UnityEngine's WWW and WWWForm (engine stand-in): real HTTP through HttpClient in the background, yielded on by coroutines.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            mFields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient sClient = new HttpClient();
        volatile bool mDone;
        byte[] mBytes = new byte[0];
        string mError;
        HttpRequestMessage mRequest;

        // GET.
        public WWW(string url)
        {
            Send(url, HttpMethod.Get, null, null);
        }

        // POST of the form's fields, url-encoded.
        public WWW(string url, WWWForm form)
        {
            Send(url, HttpMethod.Post, new FormUrlEncodedContent(form.mFields), null);
        }

        // POST of raw bytes with extra headers (GET when postData is null).
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            Send(url, postData == null ? HttpMethod.Get : HttpMethod.Post, postData == null ? null : new ByteArrayContent(postData), headers);
        }

        public string error { get { return mDone ? mError : null; } }
        public byte[] bytes { get { return mDone ? mBytes : new byte[0]; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public override bool keepWaiting { get { return !mDone; } }

        // Releases the request and its body.
        public void Dispose()
        {
            // Only the request message is disposed, and the task started in Send keeps running and
            // may still call Finish. Unity's Dispose, by contrast, aborts a download in progress.
            if (mRequest != null)
                mRequest.Dispose();
        }

        void Send(string url, HttpMethod method, HttpContent content, Dictionary<string, string> headers)
        {
            HttpRequestMessage request;
            try
            {
                request = new HttpRequestMessage(method, url);
                request.Content = content;
                mRequest = request;
                if (headers != null)
                {
                    foreach (KeyValuePair<string, string> h in headers)
                    {
                        if (content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                        {
                            content.Headers.Remove(h.Key);
                            content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                        else
                        {
                            request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Finish(null, e.Message);
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    using (HttpResponseMessage response = await sClient.SendAsync(request))
                    {
                        byte[] body = await response.Content.ReadAsByteArrayAsync();
                        Finish(body, response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                    }
                }
                catch (Exception e)
                {
                    Finish(null, e.Message);
                }
            });
        }

        void Finish(byte[] body, string error)
        {
            mBytes = body ?? new byte[0];
            mError = error;
            mDone = true;
        }
    }
}
