// Plain stand-in for the game engine: WWW loads for real, http through HttpClient (so the standard
// HTTP proxy setting applies) and file:// from disk.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly string url;
		readonly Task<(byte[] bytes, string error)> load;
		Texture2D loadedTexture;

		public WWW(string url)
		{
			this.url = url;
			load = url.StartsWith("file://") ? Task.FromResult(ReadFile(url.Substring(7))) : Task.Run(() => Get(url));
		}

		static (byte[], string) ReadFile(string path)
		{
			return File.Exists(path) ? (File.ReadAllBytes(path), null) : (new byte[0], "Couldn't open file " + path);
		}

		static async Task<(byte[], string)> Get(string url)
		{
			try
			{
				using HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
				using HttpResponseMessage answer = await client.GetAsync(url);
				byte[] body = await answer.Content.ReadAsByteArrayAsync();
				return (body, answer.StatusCode == System.Net.HttpStatusCode.OK ? null : (int)answer.StatusCode + " " + answer.ReasonPhrase);
			}
			catch (Exception e) { return (new byte[0], e.Message); }
		}

		/// <summary>Waits for the load, so that a run's frames see it done the frame after it began.</summary>
		internal void Finish() { load.Wait(); }

		public bool isDone { get { return load.IsCompleted; } }
		public float progress { get { return isDone ? 1 : 0; } }
		public string error { get { Finish(); return load.Result.error; } }
		public byte[] bytes { get { Finish(); return load.Result.bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { return loadedTexture ?? (loadedTexture = Texture2D.FromBytes(bytes, Path.GetFileName(new Uri(url).AbsolutePath))); } }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
		public void Dispose() { }
	}
}
