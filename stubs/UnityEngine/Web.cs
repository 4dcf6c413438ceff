// Stand-in for UnityEngine's WWW and WWWForm (the Unity engine is not available here): a real HTTP GET, or a
// POST of the form's fields, made with System.Net.Http on a background task; a coroutine that yields the WWW
// waits until it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();
		public void AddField (string fieldName, string value) { fields.Add (new KeyValuePair<string, string> (fieldName, value)); }
	}

	public class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient ();
		static int inFlight;
		volatile bool done, failed;

		/// <summary>No request is waiting for its reply (for the start and tests that wait on the web).</summary>
		public static bool Idle { get { return System.Threading.Volatile.Read (ref inFlight) == 0; } }
		byte[] body = new byte[0];

		public WWW (string url) : this (url, null) { }
		public WWW (string url, WWWForm form)
		{
			System.Threading.Interlocked.Increment (ref inFlight);
			Task.Run (async () => {
				try {
					HttpResponseMessage response = form == null ? await client.GetAsync (url)
						: await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
					byte[] data = await response.Content.ReadAsByteArrayAsync ();
					if (response.IsSuccessStatusCode) body = data;
					else failed = true;
				} catch (Exception) {
					failed = true;
				}
				done = true;
				System.Threading.Interlocked.Decrement (ref inFlight);
			});
		}

		public bool isDone { get { return done; } }
		// Empty when the request failed.
		public string text { get { return done ? System.Text.Encoding.UTF8.GetString (body) : string.Empty; } }
		// A blank texture the size of the downloaded PNG (8x8 when the data is not one, null when the request
		// failed); pixels are not decoded.
		public Texture2D texture {
			get {
				if (done && failed) return null;
				byte[] b = done ? body : new byte[0];
				bool png = b.Length > 24 && b [1] == 'P' && b [2] == 'N' && b [3] == 'G';
				return png ? new Texture2D (BigEndian (b, 16), BigEndian (b, 20)) : new Texture2D (8, 8);
			}
		}
		static int BigEndian (byte[] b, int at) { return b [at] << 24 | b [at + 1] << 16 | b [at + 2] << 8 | b [at + 3]; }
		internal override bool KeepWaiting { get { return !done; } }
	}
}
