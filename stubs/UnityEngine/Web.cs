// Stand-in for Unity's engine (Unity 4): WWW and WWWForm. A WWW made with a form posts it (url-encoded, as Unity
// does) in the background with System.Net.Http; a coroutine can `yield return` it to resume once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<string[]> request;

		public WWW(string url, WWWForm form)
		{
			var content = new FormUrlEncodedContent(form.fields);
			request = Task.Run(async () =>
			{
				try
				{
					using (HttpResponseMessage r = await client.PostAsync(url, content))
					{
						string body = await r.Content.ReadAsStringAsync();
						return new[] { body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase };
					}
				}
				catch (Exception e) { return new[] { "", e.Message }; }
			});
		}

		public bool isDone { get { return request.IsCompleted; } }
		// "" until done
		public string text { get { return isDone ? request.Result[0] : ""; } }
		// null on success
		public string error { get { return isDone ? request.Result[1] : null; } }
		// the response is released as soon as it is read: nothing else to free
		public void Dispose() { }
	}
}
