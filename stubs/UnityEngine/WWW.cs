// Stand-in for the Unity engine's WWW, WWWForm, and the bundle cache behind LoadFromCacheOrDownload: real HTTP(S) through HttpClient, file:// reads, an on-disk bundle cache under Application.temporaryCachePath.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_http = new HttpClient();
		readonly CancellationTokenSource _cancel = new CancellationTokenSource();
		volatile bool _done;
		byte[] _bytes = new byte[0];
		string _error;
		AssetBundle _bundle;
		Texture2D _texture;
		string _cacheFile;

		public WWW(string url) : this(url, (byte[])null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Run(url, postData, headers));
		}
		WWW(string url, string cacheFile)
		{
			this.url = url;
			_cacheFile = cacheFile;
			if (File.Exists(cacheFile)) { _bytes = File.ReadAllBytes(cacheFile); _done = true; }
			else Task.Run(() => Run(url, null, null));
		}

		async Task Run(string address, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri;
				if (!Uri.TryCreate(address, UriKind.Absolute, out uri)) _error = "<url> malformed";
				else if (uri.IsFile)
				{
					if (File.Exists(uri.LocalPath)) _bytes = File.ReadAllBytes(uri.LocalPath);
					else _error = "Couldn't open file " + uri.LocalPath;
				}
				else
				{
					HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
					if (postData != null) req.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (KeyValuePair<string, string> h in headers)
							if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null)
							{
								req.Content.Headers.Remove(h.Key);
								req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
							}
					if (postData != null && req.Content.Headers.ContentType == null) req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (HttpResponseMessage res = await s_http.SendAsync(req, _cancel.Token))
					{
						_bytes = await res.Content.ReadAsByteArrayAsync();
						Dictionary<string, string> rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { { "STATUS", "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase } };
						foreach (var h in res.Headers.Concat(res.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						responseHeaders = rh;
						if (!res.IsSuccessStatusCode) _error = (int)res.StatusCode + " " + res.ReasonPhrase;
					}
				}
				if (_error == null && _cacheFile != null)
				{
					Directory.CreateDirectory(Path.GetDirectoryName(_cacheFile));
					string part = _cacheFile + "." + Guid.NewGuid().ToString("N") + ".part";
					File.WriteAllBytes(part, _bytes);
					File.Move(part, _cacheFile, true);
				}
			}
			catch (Exception e) { _error = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message; }
			_done = true;
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, BundleCache.FileFor(url, version.ToString())); }
		/// <summary>
		/// The crc is ignored in this stub; Unity checks the downloaded bundle against it.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return LoadFromCacheOrDownload(url, version); }
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash) { return new WWW(url, BundleCache.FileFor(url, hash.ToString())); }
		public static WWW LoadFromCacheOrDownload(string url, Hash128 hash, uint crc) { return LoadFromCacheOrDownload(url, hash); }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s).Replace("%20", "+"); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

		public override bool keepWaiting { get { return !_done; } }
		public string url { get; private set; }
		public bool isDone { get { return _done; } }
		/// <summary>
		/// Progress jumps from 0 to 1 when the request ends, whereas Unity reports fractions during
		/// the transfer.
		/// </summary>
		public float progress { get { return _done ? 1f : 0f; } }
		public float uploadProgress { get { return _done ? 1f : 0f; } }
		/// <summary>
		/// Stays 0 until the request is done, unlike Unity, which counts bytes as they arrive.
		/// </summary>
		public int bytesDownloaded { get { return _done ? _bytes.Length : 0; } }
		public string error { get { return _done ? _error : null; } }
		public byte[] bytes { get { return _done ? _bytes : new byte[0]; } }
		public int size { get { return bytes.Length; } }
		public string text { get { return _done ? new StreamReader(new MemoryStream(_bytes), Encoding.UTF8, true).ReadToEnd() : ""; } }
		public Dictionary<string, string> responseHeaders { get; private set; } = new Dictionary<string, string>();
		/// <summary>
		/// Only stored here; nothing reads it.
		/// </summary>
		public ThreadPriority threadPriority { get; set; }

		public AssetBundle assetBundle
		{
			get
			{
				if (_bundle == null && _done && _error == null) _bundle = AssetBundle.Open(_bytes, Path.GetFileName(new Uri(url).LocalPath));
				return _bundle;
			}
		}

		public Texture2D texture
		{
			get
			{
				if (_texture != null || !_done) return _texture;
				byte[] b = _bytes;
				// The image is not decoded in this stub. Only a PNG's width and height are read
				// from its header, other data gives an 8 by 8 texture, and the bytes are never
				// handed to the texture, whereas Unity decodes the image into it.
				bool png = b.Length > 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
				int w = png ? b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19] : 8;
				int h = png ? b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23] : 8;
				return _texture = new Texture2D(w, h);
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }
		/// <summary>
		/// Does nothing in this stub; Unity loads the downloaded image into the given texture.
		/// </summary>
		public void LoadImageIntoTexture(Texture2D tex) { }

		public void Dispose() { if (!_done) _cancel.Cancel(); }
	}

	public class WWWForm
	{
		readonly List<(string name, byte[] data, string file, string mime)> _fields = new List<(string, byte[], string, string)>();
		readonly string _boundary = "----form" + Guid.NewGuid().ToString("N");
		bool Multipart { get { return _fields.Any(f => f.file != null); } }

		public void AddField(string fieldName, string value) { _fields.Add((fieldName, Encoding.UTF8.GetBytes(value ?? ""), null, null)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, "file.dat", "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, "application/octet-stream"); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { _fields.Add((fieldName, contents, fileName ?? "file.dat", mimeType ?? "application/octet-stream")); }

		public Dictionary<string, string> headers
		{
			get { return new Dictionary<string, string> { { "Content-Type", Multipart ? "multipart/form-data; boundary=\"" + _boundary + "\"" : "application/x-www-form-urlencoded" } }; }
		}

		public byte[] data
		{
			get
			{
				if (!Multipart) return Encoding.UTF8.GetBytes(string.Join("&", _fields.Select(f => WWW.EscapeURL(f.name) + "=" + WWW.EscapeURL(Encoding.UTF8.GetString(f.data)))));
				MemoryStream m = new MemoryStream();
				void WriteText(string s) { byte[] b = Encoding.UTF8.GetBytes(s); m.Write(b, 0, b.Length); }
				foreach (var f in _fields)
				{
					WriteText("--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + f.name + "\"" + (f.file != null ? "; filename=\"" + f.file + "\"\r\nContent-Type: " + f.mime : "") + "\r\n\r\n");
					m.Write(f.data, 0, f.data.Length);
					WriteText("\r\n");
				}
				WriteText("--" + _boundary + "--\r\n");
				return m.ToArray();
			}
		}
	}

	// The on-disk copy that LoadFromCacheOrDownload keeps; Caching can ask it through Has/Touch.
	static class BundleCache
	{
		static string Dir { get { return Path.Combine(Application.temporaryCachePath, "bundles"); } }
		internal static string FileFor(string url, string version)
		{
			string key = Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(url)));
			return Path.Combine(Dir, key + "_" + version);
		}
		internal static bool Has(string url, string version) { return File.Exists(FileFor(url, version)); }
		internal static bool Touch(string url, string version) { string f = FileFor(url, version); if (!File.Exists(f)) return false; File.SetLastWriteTimeUtc(f, DateTime.UtcNow); return true; }
		internal static void Clear() { if (Directory.Exists(Dir)) Directory.Delete(Dir, true); }
	}
}
