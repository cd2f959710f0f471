/*
 * Serves the sample bundles over HTTP on a free loopback port. A request is answered from the last
 * segment of its path, and a file not in the folder, or any path containing /missing/, gets 404.
 * Each reply announces the full length, sends and flushes the first half, then waits on release
 * before sending the rest. A held server therefore stops a download at about half. Dispose sets
 * release and closes the listener, whose exception then ends the serving thread.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>Serves example/bundles on 127.0.0.1; unknown files get 404. When held, it sends half of a
/// file and holds the rest until released.</summary>
public sealed class BundleServer : IDisposable {
	public static readonly string folder = Path.Combine(AppContext.BaseDirectory, "../../../../example/bundles");
	readonly HttpListener listener = new HttpListener();
	public readonly ManualResetEventSlim release = new ManualResetEventSlim(true);
	public readonly string url;

	/// <summary>Puts the sample bundle in the folder, as a finished download would.</summary>
	public static void Copy(string bundle, string dir) {
		File.Copy(Path.Combine(folder, "android_" + bundle + ".unity3d"), Path.Combine(dir, "android_" + bundle + ".unity3d"));
	}

	public BundleServer(bool hold = false) {
		// Port 0 lets the system pick a free port, which is given up just before HttpListener
		// binds it.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		if (hold) release.Reset();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	void Serve() {
		try {
			while (true) {
				HttpListenerContext c = listener.GetContext();
				string file = Path.Combine(folder, Path.GetFileName(c.Request.Url.AbsolutePath));
				if (!File.Exists(file) || c.Request.Url.AbsolutePath.Contains("/missing/")) {
					c.Response.StatusCode = 404;
					c.Response.Close();
					continue;
				}
				byte[] data = File.ReadAllBytes(file);
				c.Response.ContentLength64 = data.Length;
				c.Response.OutputStream.Write(data, 0, data.Length / 2);
				c.Response.OutputStream.Flush();
				// Waits at most ten seconds; after that the rest is sent even if the server was
				// never released.
				release.Wait(10000);
				c.Response.OutputStream.Write(data, data.Length / 2, data.Length - data.Length / 2);
				c.Response.Close();
			}
		} catch (Exception) {
		}
	}

	public void Dispose() {
		release.Set();
		listener.Close();
	}
}
