// Plain stand-in for the ad and song server, on 127.0.0.1. The game's requests reach it through the
// HTTP proxy setting, so their URLs keep the hosts that the code names. It answers from the files of
// one folder:
//   AA_AdServe.php?...formatID=F  the text of serve-F.txt (an ad's id), or -1 when there is none;
//   AA_GetAd.php?adID=N           the text of ad-N.json, or 404;
//   any other path                the file named by its last segment (ad images, odds, songs), or 404.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Web;

public sealed class AdServer : IDisposable
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	public string Folder;
	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	public AdServer(string folder)
	{
		Folder = folder;
		listener.Start();
		Task.Run(Serve);
	}

	/// <summary>Points the standard HTTP proxy setting at this server.</summary>
	public void UseAsProxy() { System.Net.Http.HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + Port); }

	async Task Serve()
	{
		while (true)
		{
			TcpClient client;
			try { client = await listener.AcceptTcpClientAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			Uri uri = new Uri(new Uri("http://localhost/"), request.Length > 1 ? request[1] : "/");
			string page = Path.GetFileName(uri.AbsolutePath);
			var query = HttpUtility.ParseQueryString(uri.Query);
			string file = page == "AA_AdServe.php" ? "serve-" + query["formatID"] + ".txt"
				: page == "AA_GetAd.php" ? "ad-" + query["adID"] + ".json" : page;
			string path = Path.Combine(Folder, file);
			byte[] body = File.Exists(path) ? File.ReadAllBytes(path) : page == "AA_AdServe.php" ? Encoding.ASCII.GetBytes("-1") : null;
			string head = (body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK") + "\r\nContent-Length: " + (body ?? new byte[0]).Length + "\r\nConnection: close\r\n\r\n";
			stream.Write(Encoding.ASCII.GetBytes(head));
			if (body != null) stream.Write(body);
		}
	}

	public void Dispose() { listener.Stop(); }
}
