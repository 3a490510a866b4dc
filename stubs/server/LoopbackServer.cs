// Stands in for the game's web server: the offers update (version.txt, the offers bundle) and the remote config
// (ServerDataSave.json). Plain stand-in: it serves the files of one folder over HTTP on loopback, nothing more.
// Settings (environment variables): GAME_SERVER_DIR names the folder and starts the server when this assembly loads;
// GAME_SERVER_URL is the address that the game's URLs are built from (set here to the server's; its port is kept if given).
#pragma warning disable CA2255
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

public static class LoopbackServer
{
	static HttpListener listener;
	static string folder;

	public static string Url { get; private set; }

	[ModuleInitializer]
	internal static void StartFromSetting()
	{
		string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
		if (!string.IsNullOrEmpty(dir))
			Start(dir);
	}

	// Serves the folder (a later call only changes the folder) and points GAME_SERVER_URL at it.
	public static string Start(string dir)
	{
		folder = Path.GetFullPath(dir);
		if (listener == null)
		{
			string set = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
			int port = Uri.TryCreate(set, UriKind.Absolute, out Uri u) && u.IsLoopback ? u.Port : FreePort();
			Url = "http://127.0.0.1:" + port;
			listener = new HttpListener();
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			Task.Run(Serve);
		}
		Environment.SetEnvironmentVariable("GAME_SERVER_URL", Url);
		return Url;
	}

	static int FreePort()
	{
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	static async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext c;
			try { c = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			string path = Path.Combine(folder, Uri.UnescapeDataString(c.Request.Url.AbsolutePath).TrimStart('/'));
			byte[] body = File.Exists(path) ? File.ReadAllBytes(path) : null;
			c.Response.StatusCode = body == null ? 404 : 200;
			Console.WriteLine("[server] GET " + c.Request.Url.AbsolutePath + " " + c.Response.StatusCode);
			if (body != null)
				await c.Response.OutputStream.WriteAsync(body, 0, body.Length);
			c.Response.Close();
		}
	}
}
