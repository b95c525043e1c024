// Stand-in for the engine's WWW: a real HTTP GET through HttpClient, which honours the http_proxy variable.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task request;

        public string text = string.Empty;
        public string error;

        public WWW(string url) { request = Get(url); }

        async Task Get(string url)
        {
            try
            {
                HttpResponseMessage response = await client.GetAsync(url);
                text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        /// <summary>The loop waits here before it resumes a coroutine that yielded this request.</summary>
        internal void Wait() { request.Wait(); }
    }
}
