// Stand-in for the game's login / house-ad server (www.game-server.example): HTTP on a port of this machine, taking
// the game's requests as a proxy. It answers ApplicationLogin's form with a user id (a new one for a form without
// "id", the same back otherwise) and a house ad, and serves the ad's image, a blank PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;

public static class GameServer {
	public static string myLink = "apps.example/app/crazyboss";
	public static string myImage = "www.game-server.example/spals/ads/housead.png";
	public static int myFrequency = 60;

	// dotnet run --project stubs/GameServer -- PORT [LINK_URL IMG_URL FREQUENCY_MINUTES]
	public static void Main(string[] args) {
		if (args.Length > 3) {
			myLink = args[1];
			myImage = args[2];
			myFrequency = int.Parse(args[3]);
		}
		start(int.Parse(args[0]));
		Console.WriteLine("game server stand-in on port " + args[0]);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener start(int port) {
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		new Thread(() => {
			while (listener.IsListening) {
				try {
					answer(listener.GetContext());
				} catch (Exception) {
				}
			}
		}) { IsBackground = true }.Start();
		return listener;
	}

	private static void answer(HttpListenerContext context) {
		byte[] body;
		if (context.Request.Url.AbsolutePath == "/spals/post/post_android.php") {
			string form = new StreamReader(context.Request.InputStream).ReadToEnd();
			string id = HttpUtility.ParseQueryString(form)["id"];
			if (string.IsNullOrEmpty(id)) {
				id = Guid.NewGuid().ToString("N").Substring(0, 12);
			}
			body = Encoding.UTF8.GetBytes("<USERID>" + id + "</USERID><HOUSEAD><LINK_URL>" + myLink + "</LINK_URL><IMG_URL>" + myImage
				+ "</IMG_URL><FREQUENCY>" + myFrequency + "</FREQUENCY></HOUSEAD>");
		} else if (myImage.EndsWith(context.Request.Url.AbsolutePath)) {
			context.Response.ContentType = "image/png";
			body = blankPng(400, 300);
		} else {
			context.Response.StatusCode = 404;
			body = new byte[0];
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	private static byte[] blankPng(int width, int height) {
		MemoryStream raw = new MemoryStream();
		using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true)) {
			z.Write(new byte[(width * 4 + 1) * height], 0, (width * 4 + 1) * height);
		}
		MemoryStream png = new MemoryStream();
		png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
		chunk(png, "IHDR", new byte[] { (byte)(width >> 24), (byte)(width >> 16), (byte)(width >> 8), (byte)width,
			(byte)(height >> 24), (byte)(height >> 16), (byte)(height >> 8), (byte)height, 8, 6, 0, 0, 0 });
		chunk(png, "IDAT", raw.ToArray());
		chunk(png, "IEND", new byte[0]);
		return png.ToArray();
	}

	private static void chunk(Stream s, string type, byte[] data) {
		byte[] typed = new byte[data.Length + 4];
		Encoding.ASCII.GetBytes(type).CopyTo(typed, 0);
		data.CopyTo(typed, 4);
		uint crc = 0xFFFFFFFF;
		foreach (byte b in typed) {
			crc ^= b;
			for (int k = 0; k < 8; k++) {
				crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
			}
		}
		crc = ~crc;
		write(s, (uint)data.Length);
		s.Write(typed, 0, typed.Length);
		write(s, crc);
	}

	private static void write(Stream s, uint v) { s.Write(new byte[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }, 0, 4); }
}
