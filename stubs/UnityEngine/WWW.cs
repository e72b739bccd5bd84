// Stand-in for the Unity engine's WWW and WWWForm, which are not rebuilt here. They do the real
// work: a file:// URL reads the file, an http URL with a form posts the form's fields. A coroutine
// that yields a WWW waits until it is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<string> fields = new List<string>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value));
		}

		// The fields URL-encoded, as the body of the post.
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields)); }
		}
	}

	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient();
		private readonly Task request;

		public string error { get; private set; }
		public byte[] bytes { get; private set; }

		public string text
		{
			get { return bytes == null ? string.Empty : Encoding.UTF8.GetString(bytes); }
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			request = Task.Run(async () =>
			{
				try
				{
					await Load(url, form);
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
		}

		private async Task Load(string url, WWWForm form)
		{
			if (url.StartsWith("file://", StringComparison.Ordinal))
			{
				bytes = await File.ReadAllBytesAsync(url.Substring("file://".Length));
				return;
			}
			HttpResponseMessage response;
			if (form == null)
			{
				response = await client.GetAsync(url);
			}
			else
			{
				ByteArrayContent content = new ByteArrayContent(form.data);
				content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
				response = await client.PostAsync(url, content);
			}
			bytes = await response.Content.ReadAsByteArrayAsync();
			if (!response.IsSuccessStatusCode)
			{
				error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
		}

		public void Dispose()
		{
			bytes = null;
		}
	}
}
