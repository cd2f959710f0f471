// Stand-in for the Unity engine: WWW fetches http:// and file:// addresses in the background.
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW : IDisposable {
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		volatile bool done;
		long received, total = -1;
		byte[] data;
		string mError;
		AssetBundle mBundle;
		readonly string url;

		public WWW(string url) {
			this.url = url;
			Task.Run(() => Fetch(url));
		}

		async Task Fetch(string url) {
			try {
				if (url.StartsWith("file://")) {
					data = await File.ReadAllBytesAsync(url.Substring(7), cancel.Token);
				} else {
					using (HttpResponseMessage r = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token)) {
						if (!r.IsSuccessStatusCode) throw new Exception((int)r.StatusCode + " " + r.ReasonPhrase);
						total = r.Content.Headers.ContentLength ?? -1;
						MemoryStream m = new MemoryStream();
						using (Stream s = await r.Content.ReadAsStreamAsync(cancel.Token)) {
							byte[] buffer = new byte[8192];
							int n;
							while ((n = await s.ReadAsync(buffer, 0, buffer.Length, cancel.Token)) > 0) {
								m.Write(buffer, 0, n);
								Interlocked.Add(ref received, n);
							}
						}
						data = m.ToArray();
					}
				}
			} catch (Exception e) {
				mError = e.Message;
			}
			done = true;
		}

		public bool isDone { get { return done; } }
		public string error { get { return done ? mError : null; } }
		public float progress { get { return done ? 1 : total > 0 ? (float)Interlocked.Read(ref received) / total : 0; } }
		public byte[] bytes { get { return done && mError == null ? data : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public AssetBundle assetBundle { get { return mBundle ?? (mBundle = done && mError == null ? AssetBundle.Open(url, data) : null); } }

		/// <summary>Stops a fetch still running.</summary>
		public void Dispose() { cancel.Cancel(); }
	}
}
