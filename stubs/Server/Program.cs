// Replacement for the game's promotion servers and its mail-list server, on 127.0.0.1 (not their code).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;

public static class Program
{
	const string SubscribePath = "/mail.example/subscribe";
	static readonly string Content = Path.Combine(AppContext.BaseDirectory, "content");
	static readonly string ListFile = Path.Combine(AppContext.BaseDirectory, "maillist.json");

	public static void Main(string[] args)
	{
		var listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
		listener.Start();
		Console.WriteLine("listening on http://127.0.0.1:" + args[0]);
		while (true)
		{
			var context = listener.GetContext();
			try { Handle(context.Request, context.Response); }
			catch (Exception) { context.Response.StatusCode = 500; }
			context.Response.Close();
		}
	}

	static void Handle(HttpListenerRequest request, HttpListenerResponse response)
	{
		string path = Uri.UnescapeDataString(request.Url.AbsolutePath);
		if (request.HttpMethod == "POST" && path == SubscribePath)
		{
			Subscribe(request, response);
			return;
		}
		request.InputStream.CopyTo(Stream.Null);
		// "/<host>/<path>" of the original address; host names are case-insensitive, the folders are lower case.
		string[] parts = path.TrimStart('/').Split('/', 2);
		string file = Path.GetFullPath(Path.Combine(Content, parts[0].ToLowerInvariant(), parts.Length > 1 ? parts[1] : ""));
		if (!File.Exists(file) && Path.GetExtension(file) == "") file += ".json";
		if ((request.HttpMethod != "GET" && request.HttpMethod != "POST") || !file.StartsWith(Content + Path.DirectorySeparatorChar) || !File.Exists(file))
		{
			Reply(response, 404, "text/plain", System.Text.Encoding.UTF8.GetBytes("not found"));
			return;
		}
		Reply(response, 200, file.EndsWith(".png") ? "image/png" : "application/json", File.ReadAllBytes(file));
	}

	// Body {"email_address": "..."}; reply in the shape of ChimpMailResult: 200 for a new address, 400 with an error otherwise.
	static void Subscribe(HttpListenerRequest request, HttpListenerResponse response)
	{
		string email = null;
		try
		{
			using (var body = JsonDocument.Parse(request.InputStream)) email = body.RootElement.GetProperty("email_address").GetString();
		}
		catch (Exception) { }
		var list = File.Exists(ListFile) ? JsonSerializer.Deserialize<List<string>>(File.ReadAllText(ListFile)) : new List<string>();
		string error = null;
		if (email == null || !Regex.IsMatch(email, @"^[^@\s]+@[^@\s]+\.[^@\s]+$")) error = "not a valid email address: " + email;
		else if (list.Exists(a => string.Equals(a, email, StringComparison.OrdinalIgnoreCase))) error = email + " is already a list member";
		else
		{
			list.Add(email);
			File.WriteAllText(ListFile, JsonSerializer.Serialize(list));
		}
		var result = new Dictionary<string, object>
		{
			["status"] = error == null ? "subscribed" : "error",
			["code"] = error == null ? 200 : 400,
			["name"] = email ?? "",
			["error"] = error ?? ""
		};
		Reply(response, error == null ? 200 : 400, "application/json", JsonSerializer.SerializeToUtf8Bytes(result));
	}

	static void Reply(HttpListenerResponse response, int status, string type, byte[] body)
	{
		response.StatusCode = status;
		response.ContentType = type;
		response.ContentLength64 = body.Length;
		response.OutputStream.Write(body, 0, body.Length);
	}
}
