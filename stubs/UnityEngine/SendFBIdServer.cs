// Stands in for the studio's SendFBId.php server, which can't be had: a small HTTP server on
// 127.0.0.1 that answers at /testphp/SendFBId.php what SendFBId posts. It keeps the ids it was
// sent and answers "{AVALIABLE}" for a new id, "{ALREADY_EXIST}" for a known one and "{ERROR}"
// for a wrong hash or requisition. Runs point WWW at it with WWW_BASE_URL set to its baseUrl.
using System.Collections.Generic;
using System.Net;

public sealed class SendFBIdServer : System.IDisposable
{
	public const string Hash = "hashcode", Requisition = "send_id";

	readonly HttpListener listener = new HttpListener();
	readonly HashSet<string> ids = new HashSet<string>();

	/// <summary>
	/// Where it listens, e.g. "http://127.0.0.1:8085".
	/// </summary>
	public readonly string baseUrl;

	/// <summary>
	/// Listens on the port given, or on a free one when port is 0.
	/// </summary>
	public SendFBIdServer(int port = 0)
	{
		if (port == 0) port = FreePort();
		baseUrl = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(baseUrl + "/testphp/");
		listener.Start();
		Serve();
	}

	public static int FreePort()
	{
		System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	async void Serve()
	{
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = await listener.GetContextAsync();
			}
			catch (System.Exception) {
				return;
			}
			byte[] reply = System.Text.Encoding.UTF8.GetBytes(Answer(context.Request) + "\r\n");
			context.Response.ContentType = "text/html";
			context.Response.OutputStream.Write(reply, 0, reply.Length);
			context.Response.Close();
		}
	}

	string Answer(HttpListenerRequest request)
	{
		if (request.Url.AbsolutePath != "/testphp/SendFBId.php" || request.HttpMethod != "POST") return "{ERROR}";
		string body = new System.IO.StreamReader(request.InputStream).ReadToEnd();
		Dictionary<string, string> form = new Dictionary<string, string>();
		foreach (string pair in body.Split('&')) {
			string[] kv = pair.Split('=');
			if (kv.Length == 2) form[WebUtility.UrlDecode(kv[0])] = WebUtility.UrlDecode(kv[1]);
		}
		string hash, requisition, id;
		form.TryGetValue("myform_hash", out hash);
		form.TryGetValue("myform_requisition", out requisition);
		form.TryGetValue("myform_id", out id);
		if (hash != Hash || requisition != Requisition || string.IsNullOrEmpty(id)) return "{ERROR}";
		lock (ids) {
			return ids.Add(id) ? "{AVALIABLE}" : "{ALREADY_EXIST}";
		}
	}

	public void Dispose()
	{
		listener.Close();
	}
}
