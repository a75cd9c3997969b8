// Stand-in for UnityEngine (Unity 4), written for this project: WWW, a download on a background
// task (http(s) through HttpClient, file:// from disk). WWW_HOST=host:port sends http(s) requests
// to that host instead of the one in the URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

public sealed class WWW : IDisposable {
	static readonly HttpClient http = new HttpClient();
	readonly CancellationTokenSource cancel = new CancellationTokenSource();
	volatile bool done;
	byte[] data;
	string err;

	static readonly List<Task> running = new List<Task>();

	public WWW(string url) { var t = Task.Run(() => Fetch(url)); lock (running) running.Add(t); }

	// The network runs in real time: while downloads are under way, the host lets a frame last up
	// to its own length of real time, so a timeout in game time is a timeout in real time.
	internal static void Pace(float seconds) {
		Task[] ts;
		lock (running) { running.RemoveAll(t => t.IsCompleted); ts = running.ToArray(); }
		if (ts.Length > 0) Task.WaitAll(ts, (int)(seconds * 1000));
	}

	async Task Fetch(string url) {
		try {
			var uri = new Uri(url);
			if (uri.IsFile) data = File.ReadAllBytes(uri.LocalPath);
			else {
				var host = Environment.GetEnvironmentVariable("WWW_HOST");
				if (!string.IsNullOrEmpty(host)) {
					var hp = host.Split(':');
					uri = new UriBuilder(uri) { Scheme = "http", Host = hp[0], Port = hp.Length > 1 ? int.Parse(hp[1]) : 80 }.Uri;
				}
				using (var r = await http.GetAsync(uri, cancel.Token)) {
					data = await r.Content.ReadAsByteArrayAsync(cancel.Token);
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
		} catch (Exception e) {
			err = e.Message;
		}
		done = true;
	}

	public bool isDone { get { return done; } }
	public string error { get { return done ? err : null; } }
	public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
	public string text { get { return Encoding.UTF8.GetString(bytes); } }
	public Texture2D textureNonReadable { get { return new Texture2D { name = "" }; } }
	public void Dispose() {
		if (done) return;
		cancel.Cancel();
		err = "aborted";
		done = true;
	}
}
}
