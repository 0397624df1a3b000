// Stand-in for the game's servers: one HTTP server on 127.0.0.1 that answers the call router
// (SOAP), the game server's operations, the pro shop web service and the media paths, with
// replies of the shapes the game reads, filled from the request where the reply echoes it.
// Accounts, captcha tokens and sessions are kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace StandIns
{
	public static class GameServer
	{
		/// <summary>The port the bundled environment config points every game URL at.</summary>
		public const int DefaultPort = 47811;

		private static HttpListener listener;
		private static readonly object sync = new object();

		/// <summary>Account name to password; an account with an empty password is a device account.</summary>
		public static readonly Dictionary<string, string> accounts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			{ "player1", "golf123" },
			{ "player2", "birdie" }
		};

		private static readonly Dictionary<string, string> captchaTokens = new Dictionary<string, string>();
		private static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

		/// <summary>Every request received, as "METHOD path?query", in order.</summary>
		public static readonly List<string> received = new List<string>();

		/// <summary>Starts the server once; later calls do nothing.</summary>
		public static void Start(int port = DefaultPort)
		{
			lock (sync)
			{
				if (listener != null)
					return;
				listener = new HttpListener();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				new Thread(Serve) { IsBackground = true, Name = "GameServer" }.Start();
			}
		}

		private static void Serve()
		{
			while (listener.IsListening)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (HttpListenerException)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Handle(context));
			}
		}

		private static void Handle(HttpListenerContext context)
		{
			HttpListenerRequest request = context.Request;
			string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd();
			Dictionary<string, string> form = ParseForm(body);
			foreach (string key in request.QueryString.AllKeys.Where(k => k != null))
				if (!form.ContainsKey(key))
					form[key] = request.QueryString[key];
			string path = request.Url.AbsolutePath;
			lock (sync)
				received.Add(request.HttpMethod + " " + request.Url.PathAndQuery);
			Reply reply;
			try
			{
				lock (sync)
					reply = Route(path, form, Cookie(request, "TORRIFEN"), body);
			}
			catch (Exception e)
			{
				reply = new Reply(500, "text/plain", e.Message);
			}
			byte[] bytes = Encoding.UTF8.GetBytes(reply.body);
			context.Response.StatusCode = reply.status;
			context.Response.ContentType = reply.contentType;
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private sealed class Reply
		{
			public readonly int status;
			public readonly string contentType;
			public readonly string body;

			public Reply(int status, string contentType, string body)
			{
				this.status = status;
				this.contentType = contentType;
				this.body = body;
			}
		}

		private static Reply Route(string path, Dictionary<string, string> form, string session, string body)
		{
			if (path.StartsWith("/callspackler/"))
				return CallRouter(path.Substring("/callspackler/".Length), form);
			if (path.StartsWith("/gameserver/") || path.StartsWith("/router/"))
				return Neutron(Get(form, "op"), form, session);
			if (path.StartsWith("/v1/"))
				return ProShop(path.Substring("/v1".Length), form);
			return new Reply(404, "text/plain", "Not found: " + path);
		}

		// The pro shop web service: captcha tokens and the device log-in check.
		private static Reply ProShop(string path, Dictionary<string, string> form)
		{
			switch (path)
			{
				case "/captcha/token":
					string token = Guid.NewGuid().ToString("N");
					captchaTokens[token] = Get(form, "id");
					return Xml("<captcha token=\"" + token + "\" />");
				case "/login/device":
					string username = Get(form, "username");
					string token2 = captchaTokens.Where(t => t.Value == username && Answer(t.Key, Get(form, "deviceId")) == Get(form, "captcha")).Select(t => t.Key).FirstOrDefault();
					if (token2 == null)
						return ProShopError("ForgotPw_CaptchaInvalid", "The captcha answer is wrong.");
					captchaTokens.Remove(token2);
					if (!accounts.TryGetValue(username, out string password))
						return ProShopError("Login_CredentialsInvalid", "Unknown user name.");
					if (password.Length == 0 && form.ContainsKey("password"))
						return ProShopError("Login_IsDeviceUser", "This is a device account.");
					if (password != Get(form, "password"))
						return ProShopError("Login_CredentialsInvalid", "Wrong password.");
					return Xml("<deviceLogin username=\"" + Escape(username) + "\" />");
				default:
					return new Reply(404, "text/plain", "Not found: " + path);
			}
		}

		private static string Answer(string token, string deviceId)
		{
			using (SHA256 sha = SHA256.Create())
				return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(token + ":" + deviceId))).Replace("-", "").ToLowerInvariant();
		}

		private static Reply ProShopError(string code, string message)
		{
			return new Reply(400, "text/xml", "<error code=\"" + code + "\">" + Escape(message) + "</error>");
		}

		// The game server's operations: a response element with ErrorCode, 0 on success.
		private static Reply Neutron(string operation, Dictionary<string, string> form, string session)
		{
			if (operation == "Login")
			{
				string username = Get(form, "Username");
				if (!accounts.TryGetValue(username, out string password))
					return NeutronError(101, "User not registered");
				if (password != Get(form, "Password"))
					return NeutronError(103, "Wrong password");
				string cookie = Guid.NewGuid().ToString("N");
				sessions[cookie] = username;
				return Neutron(0, "TorrifenCookie=\"" + cookie + "\" UserId=\"" + UserId(username) + "\" Username=\"" + Escape(username) + "\"");
			}
			if (session == null || !sessions.TryGetValue(session, out string user))
				return NeutronError(107, "Session expired");
			switch (operation)
			{
				case "GetProfile":
					return Neutron(0, "UserId=\"" + UserId(user) + "\" Username=\"" + Escape(user) + "\"");
				default:
					return NeutronError(1002, "Unknown operation " + operation);
			}
		}

		private static Reply Neutron(int errorCode, string attributes)
		{
			return Xml("<response ErrorCode=\"" + errorCode + "\" " + attributes + " />");
		}

		private static Reply NeutronError(int errorCode, string message)
		{
			return Xml("<response ErrorCode=\"" + errorCode + "\" DebugMessage=\"" + Escape(message) + "\" />");
		}

		private static string UserId(string username)
		{
			return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(username.ToLowerInvariant()))).ToString();
		}

		// The call router: SOAP 1.1 replies, {method}Response/{method}Result in the game server namespace.
		private static Reply CallRouter(string method, Dictionary<string, string> form)
		{
			switch (method)
			{
				case "GetCountryClubInfo":
					int clubId = int.Parse(Get(form, "csClubId"));
					if (clubId < 0)
						return SoapFault("Club ids are not negative");
					if (clubId == 0)
						return Soap(method, 1, "Club not found", "");
					return Soap(method, 0, "club " + clubId, "<CountryClubs><CountryClubData>"
						+ string.Concat(new[] { "SuperPass", "Message", "Email", "Invite", "Approve", "CreateTourney", "ManageCourses", "PublishCourses" }.Select(p => "<" + p + "Permission>Officer</" + p + "Permission>"))
						+ "</CountryClubData></CountryClubs>");
				default:
					return SoapFault("Unknown method " + method);
			}
		}

		private static Reply SoapFault(string message)
		{
			return Xml("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><s:Fault><faultcode>s:Client</faultcode>"
				+ "<faultstring xml:lang=\"en-US\">" + Escape(message) + "</faultstring></s:Fault></s:Body></s:Envelope>");
		}

		private static Reply Soap(string method, int rc, string dbg, string content)
		{
			return Xml("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body><" + method + "Response xmlns=\"Exitgames.Torrifen.GameServer\"><" + method + "Result>"
				+ "<rc>" + rc + "</rc><dbg>" + Escape(dbg) + "</dbg>" + content + "</" + method + "Result></" + method + "Response></s:Body></s:Envelope>");
		}

		private static Reply Xml(string xml)
		{
			return new Reply(200, "text/xml", xml);
		}

		private static string Escape(string text)
		{
			return SecurityElement.Escape(text ?? "");
		}

		private static string Get(Dictionary<string, string> form, string key)
		{
			return form.TryGetValue(key, out string value) ? value : "";
		}

		private static string Cookie(HttpListenerRequest request, string name)
		{
			string header = request.Headers["Cookie"];
			if (header == null)
				return null;
			foreach (string part in header.Split(';'))
			{
				string[] pair = part.Trim().Split(new[] { '=' }, 2);
				if (pair.Length == 2 && pair[0] == name)
					return pair[1];
			}
			return null;
		}

		private static Dictionary<string, string> ParseForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = pair.Split(new[] { '=' }, 2);
				form[Uri.UnescapeDataString(parts[0].Replace('+', ' '))] = parts.Length > 1 ? Uri.UnescapeDataString(parts[1].Replace('+', ' ')) : "";
			}
			return form;
		}
	}
}
