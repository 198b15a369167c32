// Replacement for the cross-promotion server (stubs/crosspromo/server): serves the files of stubs/crosspromo on
// 127.0.0.1 only, for the game's WWW with PET_PROMO_SERVER=http://127.0.0.1:<port>. A path is matched against the
// folder from its end (/content/.../Android/icons/x.png is icons/x.png); any other path, such as the internet check
// at "/", answers "ok"; a missing file under icons/ or interstitial/ answers 404.
// Usage: dotnet run --project stubs/crosspromo/server [port, default 8099] [folder, default stubs/crosspromo]
using System;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

public static class PromoServer
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8099;
		string folder = args.Length > 1 ? args[1] : Folder();
		Console.WriteLine("Serving " + Path.GetFullPath(folder) + " on http://127.0.0.1:" + port + "/");
		Start(port, folder, true).Wait();
	}

	/// <summary>Serves the folder on 127.0.0.1:port until the listener is closed (the tests start it this way).</summary>
	public static Task Start(int port, string folder, bool log, out HttpListener listener)
	{
		HttpListener http = new HttpListener();
		http.Prefixes.Add("http://127.0.0.1:" + port + "/");
		http.Start();
		listener = http;
		return Task.Run(() =>
		{
			while (http.IsListening)
			{
				HttpListenerContext context;
				try { context = http.GetContext(); } catch (HttpListenerException) { return; } catch (ObjectDisposedException) { return; }
				string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
				string file = Match(folder, path);
				byte[] body = file != null ? File.ReadAllBytes(file) : Encoding.UTF8.GetBytes("ok");
				if (file == null && (path.Contains("/icons/") || path.Contains("/interstitial/"))) context.Response.StatusCode = 404;
				context.Response.ContentType = file == null ? "text/plain" : file.EndsWith(".png") ? "image/png" : "text/xml";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
				if (log) Console.WriteLine(context.Response.StatusCode + " " + path);
			}
		});
	}

	private static Task Start(int port, string folder, bool log) { return Start(port, folder, log, out HttpListener unused); }

	/// <summary>The folder served by default: stubs/crosspromo, the parent of this file's folder.</summary>
	public static string Folder() { return Path.GetDirectoryName(Here()); }

	/// <summary>The file under folder that ends the path, trying the path less its leading parts; null when none.</summary>
	public static string Match(string folder, string path)
	{
		if (path.Contains("..")) return null;
		string[] parts = path.Trim('/').Split('/');
		for (int i = 0; i < parts.Length; i++)
		{
			string candidate = Path.Combine(folder, string.Join("/", parts, i, parts.Length - i));
			if (parts[parts.Length - 1].Length > 0 && File.Exists(candidate)) return candidate;
		}
		return null;
	}

	private static string Here([CallerFilePath] string path = "") { return Path.GetDirectoryName(path); }
}
