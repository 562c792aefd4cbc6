// Stand-in for the Unity engine's WWW: a real HTTP POST of the form's fields. The environment
// variable WWW_BASE_URL (e.g. http://127.0.0.1:8085) sends every request to the same path and
// query on that base address instead of the host the game names.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : System.IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
		readonly Task<string> request;
		string failure;

		public WWW(string url, WWWForm form)
		{
			string baseUrl = System.Environment.GetEnvironmentVariable("WWW_BASE_URL");
			if (!string.IsNullOrEmpty(baseUrl)) {
				System.Uri uri = new System.Uri(url);
				url = baseUrl.TrimEnd('/') + uri.PathAndQuery;
			}
			request = Send(url, new FormUrlEncodedContent(form.fields));
		}

		async Task<string> Send(string url, HttpContent content)
		{
			try {
				HttpResponseMessage response = await client.PostAsync(url, content);
				string body = await response.Content.ReadAsStringAsync();
				if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				return body;
			}
			catch (System.Exception e) {
				failure = e.Message;
				return string.Empty;
			}
		}

		public bool isDone { get { return request.IsCompleted; } }

		/// <summary>
		/// Null on success; why the request failed otherwise. Waits for the request.
		/// </summary>
		public string error { get { request.Wait(); return failure; } }

		public string text { get { return request.Result; } }

		public void Dispose() { }
	}
}
