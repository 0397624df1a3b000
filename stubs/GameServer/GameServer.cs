// Stand-in for the game's servers: one HTTP server on 127.0.0.1 that answers the call router
// (SOAP), the game server's operations, the pro shop web service, the automation server, the
// Evritix subscription API and the media paths, with replies of the shapes the game reads, filled
// from the request where the reply echoes it. Every reply carries the Content-MD5 of its body.
// Accounts, captcha tokens, sessions, what each player owns and sets and the events waiting for
// them (among them other players' friend requests and answers, and joins to their lobby games) are
// kept in memory; a store receipt counts as paid only when the billing stand-in
// (Prime31.GoogleIAB) took payment.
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
	public static partial class GameServer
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
		private static readonly Dictionary<string, DateTime> sessionEnds = new Dictionary<string, DateTime>();

		/// <summary>How long a session lasts from its log-in; the game server drops it after that.</summary>
		public static TimeSpan sessionLifetime = TimeSpan.FromHours(12);

		/// <summary>Every request received, as "METHOD path?query", in order.</summary>
		public static readonly List<string> received = new List<string>();

		/// <summary>What the game server keeps for one account; made on first use (State).</summary>
		public sealed class UserState
		{
			/// <summary>When the player's account was first seen.</summary>
			public readonly DateTime memberSince = DateTime.UtcNow;
			public readonly HashSet<string> deviceTokens = new HashSet<string>();
			/// <summary>The items waiting in the player's inbox (GetItemInbox), as their reply elements.</summary>
			public readonly List<string> inbox = new List<string>();
			/// <summary>The flags of the last FacebookLike operation: FBLikePressed, InitialLoadFBLikeShown, ScorecardFBLikeShown.</summary>
			public bool[] facebookLike;
			public Guid swingDeviceSessionId;
			public int swingDeviceType;
			/// <summary>"gameId/hole" of every hole finished by an auto putt.</summary>
			public readonly HashSet<string> autoPuttHoles = new HashSet<string>();
			public readonly List<string> clubs = new List<string> { "driver_starter", "ironset_starter", "putter_starter" };
			public readonly List<string> bags = new List<string> { "bag_starter" };
			public readonly List<string> balls = new List<string> { "ball_starter" };
			public readonly HashSet<string> expiredClubs = new HashSet<string>();
			public string equippedBag = "bag_starter";
			public int equippedBagSetNumber;
			public string equippedBall = "ball_starter";
			public List<string> equippedClubs = new List<string> { "driver_starter", "ironset_starter", "putter_starter" };
			public string[] equippedGear = new string[0];
			public string[] appearanceGear = new string[0];
			public bool countPutterPalPutts;
			public bool countShotPalShots;
			public int languageId = 1;
			public int autoActivateCCPass;
			public int autoAllowCCPassFund;
			public int customEquipment;
			public readonly HashSet<string> mobileProgression = new HashSet<string>();
			public int credits;
			/// <summary>Purchase code (the developer payload) to the product it was opened for.</summary>
			public readonly Dictionary<string, string> transactions = new Dictionary<string, string>();
			/// <summary>The events waiting for the player's next GetEvents, as their reply elements.</summary>
			public readonly List<string> events = new List<string>();
			public bool inWeeklyTournament = true;
			public int weeklyCoins;
			public int level = 1;
			public int division = 1;
			public int divisionGroup = 1;
			public int csClubId;
			public readonly List<ClubInvitation> clubInvitations = new List<ClubInvitation>();
			/// <summary>A TurfWarData.TurfWarState name: None, CallToArms, Active or Pooled.</summary>
			public string turfWarState = "None";
			public DateTime turfWarEndDate = DateTime.UtcNow.AddDays(7);
			public bool hasActiveClashEvent;
			public int passesSpent;
			public int passesRequired = 1;
			/// <summary>Friends, and the players whose friend requests wait for this player's answer, by name.</summary>
			public readonly HashSet<string> friends = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			public readonly HashSet<string> friendRequests = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			/// <summary>User ids of the players this player blocked.</summary>
			public readonly HashSet<string> blockedUserIds = new HashSet<string>();
			/// <summary>The player's CountryClubTitle name in their club.</summary>
			public string clubTitle = "Member";
		}

		/// <summary>A country club's invitation to a player (Type Invitation), or a player's request to join (Type Request).</summary>
		public sealed class ClubInvitation
		{
			public Guid code = Guid.NewGuid();
			public int csClubId;
			public string type = "Invitation";
			public bool cancelled;
		}

		public sealed class Tournament
		{
			public Guid id = Guid.NewGuid();
			public string name;
			/// <summary>A TournamentType name.</summary>
			public string type = "StrokePlay";
			public int entryFee;
			/// <summary>A Tier name; the tier of the tournament's prize table.</summary>
			public string tier = "Default";
			/// <summary>Entrants in the order they joined.</summary>
			public readonly List<string> entrants = new List<string>();
			/// <summary>Entrant to strokes; an entrant with none has 0.</summary>
			public readonly Dictionary<string, int> scores = new Dictionary<string, int>();
			/// <summary>The course it is played on, and the cash entry fee when Cashplay offers it (0: not offered).</summary>
			public string courseCode = "links";
			public int cashplayEntryFee;
			/// <summary>The country club that runs it; 0 for the game's own tournaments.</summary>
			public int csClubId;
			/// <summary>A bracket (knock-out) tournament rather than a ready-go one.</summary>
			public bool bracket;
			/// <summary>It is listed as active from its start to its end.</summary>
			public DateTime startDate = DateTime.UtcNow.AddDays(-1);
			public DateTime endDate = DateTime.UtcNow.AddDays(6);
		}

		/// <summary>A multiplayer game open in the lobby. Actor numbers start at 2 (1 is the game's own) in the order players came.</summary>
		public sealed class LobbyGame
		{
			public string name;
			public int maxActors = 2;
			public readonly List<string> actors = new List<string>();
			/// <summary>Player to NeutronActorState value: 1 Active, 2 Inactive.</summary>
			public readonly Dictionary<string, int> states = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		}

		public static readonly List<LobbyGame> lobbyGames = new List<LobbyGame>();

		public sealed class Product
		{
			public string id;
			public int value;
			public int credits;
			public string description;
			public string category = "CREDITS";
			/// <summary>The PlatformId values (iOS 2, Google 3) that sell it.</summary>
			public int[] platforms;
		}

		public sealed class ShopItem
		{
			public string gameObjectId;
			public string name;
			/// <summary>An ItemCategory name.</summary>
			public string category;
			/// <summary>An ItemType name.</summary>
			public string itemType;
			public int price;
			public bool isCoinItem;
			/// <summary>Shown in the top shop (the topshop filter).</summary>
			public bool topShop;
			public string[] setItems = new string[0];
		}

		public sealed class Promo
		{
			/// <summary>The player segment it is shown to; null for every segment.</summary>
			public string segment;
			/// <summary>A PromoType name.</summary>
			public string type;
			public string target;
			public string assetUrl;
		}

		/// <summary>A test script the automation server hands out, and what the game reported of it.</summary>
		public sealed class AutomationScript
		{
			public string id = Guid.NewGuid().ToString("N");
			public string name;
			public readonly Dictionary<string, string> vars = new Dictionary<string, string>();
			public bool handedOut;
			/// <summary>The SetScriptStatusRequest.Status name the game reported; null until then.</summary>
			public string status;
			public readonly List<string> log = new List<string>();
		}

		/// <summary>The automation server's scripts, handed out in order.</summary>
		public static readonly List<AutomationScript> automationScripts = new List<AutomationScript>();

		/// <summary>Whether the privacy-consent rules apply where the caller is (the /gdpr answer).</summary>
		public static bool gdprApplies;

		public static readonly Dictionary<string, UserState> users = new Dictionary<string, UserState>(StringComparer.OrdinalIgnoreCase);

		/// <summary>The subjects of the items waiting in a player's inbox when the player is first seen.</summary>
		public static readonly Dictionary<string, string[]> startingInbox = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
		{
			{ "player1", new[] { "A gift from player2", "Your weekly pack" } }
		};

		public static readonly List<Tournament> tournaments = new List<Tournament>
		{
			new Tournament { id = new Guid("6a1d3c2e-0b0f-4a53-9a1e-2f7e3f1c5b01"), name = "Ready Go Classic" }
		};

		public static readonly List<Product> products = new List<Product>
		{
			new Product { id = "com.torrifen.golf.credits100", value = 99, credits = 100, description = "100 Credits", platforms = new[] { 2, 3 } },
			new Product { id = "com.torrifen.golf.credits550", value = 499, credits = 550, description = "550 Credits", platforms = new[] { 2, 3 } },
			new Product { id = "com.torrifen.golf.levelup.bronze", value = 299, description = "Level-Up Bronze Bundle", category = "BUNDLE", platforms = new[] { 2, 3 } }
		};

		public static readonly List<ShopItem> shopItems = new List<ShopItem>
		{
			new ShopItem { gameObjectId = "CountryClubPass", name = "Country Club Pass", category = "Passes", itemType = "None", price = 50 },
			new ShopItem { gameObjectId = "ball_pack_sale", name = "Ball Pack", category = "Sales", itemType = "Ball", price = 20, topShop = true },
			new ShopItem { gameObjectId = "driver_pro", name = "Pro Driver", category = "Recommended", itemType = "Club", price = 300, topShop = true }
		};

		public static readonly Dictionary<string, List<Promo>> promos = new Dictionary<string, List<Promo>>
		{
			{ "Unity_Home_C", new List<Promo> { new Promo { type = "ProShop_Category", target = "Sales", assetUrl = "https://media.localhost/promos/home_sales.png" } } }
		};

		/// <summary>Evritix user id to its subscription status: "0" none, "1" expired, "2" active. An id not listed is no Evritix user.</summary>
		public static readonly Dictionary<string, string> evritixSubscriptions = new Dictionary<string, string>
		{
			{ "evritix-user-1", "0" }
		};

		/// <summary>ContinueInAppTransactionError values the purchase check answers with.</summary>
		private const int kProductUnknown = 1;

		/// <summary>The stand-in keeps no ball positions: an auto putt always takes two strokes.</summary>
		private const int kAutoPuttStrokes = 2;

		private const int kNoWeeklyTournamentForUser = 3130;

		/// <summary>The names of the LanguageId values SetLanguage stores, by number.</summary>
		private static readonly string[] kLanguageNames = { "None", "English", "French", "Spanish", "German" };
		private static readonly HashSet<string> awardedOrders = new HashSet<string>();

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
			foreach (KeyValuePair<string, string> header in reply.headers)
				context.Response.AddHeader(header.Key, header.Value);
			context.Response.AddHeader("Content-MD5", Convert.ToBase64String(MD5.HashData(bytes)));
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		private sealed class Reply
		{
			public readonly int status;
			public readonly string contentType;
			public readonly string body;
			public readonly Dictionary<string, string> headers = new Dictionary<string, string>();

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
			if (path.StartsWith("/media/") && path.EndsWith("/countries.xml"))
				return Countries();
			if (path.StartsWith("/v1/countryclub") || path.StartsWith("/v1/tournament/countryclub/"))
				return CountryClubProShop(path.Substring("/v1".Length), form, session);
			if (path.StartsWith("/v1/"))
				return ProShop(path.Substring("/v1".Length), form);
			if (path.StartsWith("/automation/"))
				return Automation(path.Substring("/automation/".Length), form);
			if (path.StartsWith("/evritix/"))
				return Evritix(path.Substring("/evritix/".Length), body);
			// Pictures on the media paths are blank art.
			if (path.StartsWith("/media/") && new[] { ".png", ".jpg", ".gif" }.Contains(Path.GetExtension(path).ToLowerInvariant()))
				return new Reply(200, "image/png", "");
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
				case "/items/item":
					ShopItem item = shopItems.FirstOrDefault(i => i.gameObjectId == Get(form, "id"));
					if (item == null)
						return ProShopError("ProShop_ItemNotFound", "No item " + Get(form, "id"));
					return Xml("<ItemResponse>" + ItemWrapper(item) + "</ItemResponse>");
				case "/items/category":
					return Xml("<ItemListResponse><ItemList><Items>" + string.Concat(shopItems.Where(i => i.category == Get(form, "category") && (Get(form, "topshop") != "1" || i.topShop))
						.Select(ShopItemXml)) + "</Items></ItemList></ItemListResponse>");
				case "/gdpr":
					return Xml("<BoolResult><Bool>" + (gdprApplies ? "true" : "false") + "</Bool></BoolResult>");
				case "/promo":
					string[] segments = Get(form, "segments").Split(',');
					Promo promo = promos.TryGetValue(Get(form, "name"), out List<Promo> named) ? named.FirstOrDefault(p => p.segment == null || segments.Contains(p.segment)) : null;
					if (promo == null)
						return Xml("<PromoResponse />");
					return Xml("<PromoResponse><PromoAsset><AssetUrl>" + Escape(promo.assetUrl) + "</AssetUrl><Type>" + promo.type + "</Type><Target>" + Escape(promo.target) + "</Target></PromoAsset></PromoResponse>");
				default:
					return new Reply(404, "text/plain", "Not found: " + path);
			}
		}

		// The automation server: hands out test scripts and takes their log lines and end status. A
		// request that names no script is refused with an ERROR header.
		private static Reply Automation(string path, Dictionary<string, string> form)
		{
			if (path == "getscript")
			{
				AutomationScript next = automationScripts.FirstOrDefault(s => !s.handedOut);
				if (next == null)
					return Xml("<getScriptResponse result=\"SCRIPT_NOT_FOUND\" />");
				next.handedOut = true;
				return Xml("<getScriptResponse result=\"SUCCESS\" script=\"" + Escape(next.name) + "\" scriptId=\"" + next.id + "\">"
					+ string.Concat(next.vars.Select(v => "<setvar name=\"" + Escape(v.Key) + "\" value=\"" + Escape(v.Value) + "\" />")) + "</getScriptResponse>");
			}
			if (path != "addlogmessage" && path != "setstatus")
				return new Reply(404, "text/plain", "Not found: " + path);
			if (Get(form, "scriptId").Length == 0)
			{
				Reply refused = new Reply(200, "text/xml", "");
				refused.headers["ERROR"] = "No script named";
				return refused;
			}
			string root = path == "addlogmessage" ? "addLogMessageResponse" : "setScriptStatusResponse";
			AutomationScript script = automationScripts.FirstOrDefault(s => s.id == Get(form, "scriptId"));
			if (script == null)
				return Xml("<" + root + " result=\"SCRIPT_NOT_FOUND\" />");
			if (path == "addlogmessage")
				script.log.Add(Get(form, "message"));
			else
				script.status = Get(form, "status");
			return Xml("<" + root + " result=\"SUCCESS\" />");
		}

		// The Evritix subscription API: the status of the user id posted as JSON.
		private static Reply Evritix(string path, string body)
		{
			if (path != "production")
				return new Reply(404, "text/plain", "Not found: " + path);
			Dictionary<string, object> request = MiniJSON.Json.Deserialize(body) as Dictionary<string, object>;
			string uid = request != null && request.TryGetValue("evritix_uid", out object value) ? value as string : null;
			if (uid == null || !evritixSubscriptions.TryGetValue(uid, out string status))
				return new Reply(400, "application/json", MiniJSON.Json.Serialize(new Dictionary<string, object> { { "errorMessage", "No Evritix user " + uid } }));
			return new Reply(200, "application/json", MiniJSON.Json.Serialize(new Dictionary<string, object> { { "evritix_uid", uid }, { "subscription_status", status } }));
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

		private static string ItemWrapper(ShopItem item)
		{
			string set = item.setItems.Length == 0 ? "" : "<ItemSetItems>" + string.Concat(item.setItems.Select(id => ItemWrapper(shopItems.First(i => i.gameObjectId == id)))) + "</ItemSetItems>";
			return "<ItemWrapper>" + ShopItemXml(item) + set + "</ItemWrapper>";
		}

		private static string ShopItemXml(ShopItem item)
		{
			return "<Item><GameObjectID>" + Escape(item.gameObjectId) + "</GameObjectID><Name>" + Escape(item.name) + "</Name><ItemType>" + item.itemType + "</ItemType><Price>" + item.price
				+ "</Price><IsCoinItem>" + (item.isCoinItem ? "true" : "false") + "</IsCoinItem></Item>";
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
				sessionEnds[cookie] = DateTime.UtcNow + sessionLifetime;
				Reply loggedIn = Neutron(0, "TorrifenCookie=\"" + cookie + "\" UserId=\"" + UserId(username) + "\" Username=\"" + Escape(username) + "\"");
				loggedIn.headers["Set-Cookie"] = "TORRIFEN=" + cookie + "; path=/; HttpOnly";
				return loggedIn;
			}
			if (session == null || !sessions.TryGetValue(session, out string user) || DateTime.UtcNow >= sessionEnds[session])
				return NeutronError(107, "Session expired");
			Reply clubReply = CountryClubOperation(operation, form, user);
			if (clubReply != null)
				return clubReply;
			switch (operation)
			{
				case "GetProfile":
					UserState profile = State(user);
					return NeutronContent("UserId=\"" + UserId(user) + "\" Username=\"" + Escape(user) + "\" CsUserId=\"" + CsUserId(user) + "\" PreferredLanguage=\"" + kLanguageNames[profile.languageId] + "\" MemberSince=\"" + profile.memberSince.ToString("o") + "\" Level=\"" + profile.level
						+ "\" CountShotPalShots=\"" + (profile.countShotPalShots ? "true" : "false") + "\" CountPutterPalPutts=\"" + (profile.countPutterPalPutts ? "true" : "false") + "\" CustomEquipment=\"" + (profile.customEquipment == 1 ? "true" : "false") + "\"" + ClubAttributes(user),
						"<AutoActivateCCPass>" + profile.autoActivateCCPass + "</AutoActivateCCPass><AutoAllowCCPassFund>" + profile.autoAllowCCPassFund + "</AutoAllowCCPassFund><PlayerEquippedGear>" + string.Concat(profile.equippedGear.Select(g => "<GearCode>" + Escape(g) + "</GearCode>")) + "</PlayerEquippedGear>"
						+ "<PlayerAppearanceGear>" + string.Concat(profile.appearanceGear.Select(g => "<GearCode>" + Escape(g) + "</GearCode>")) + "</PlayerAppearanceGear>" + TurfWarXml(profile));
				case "AddDeviceToken":
					if (Get(form, "DeviceToken").Length == 0)
						return NeutronError(1063, "No device token");
					State(user).deviceTokens.Add(Get(form, "DeviceToken"));
					return Neutron(0, "");
				case "FacebookLike":
					State(user).facebookLike = new[] { "FBLikePressed", "InitialLoadFBLikeShown", "ScorecardFBLikeShown" }.Select(f => Get(form, f) == "1").ToArray();
					return Neutron(0, "");
				case "RemoveRegistrationId":
					State(user).deviceTokens.Remove(Get(form, "RegistrationId"));
					return Neutron(0, "");
				case "GetItemInbox":
					return NeutronContent("", "<Items>" + string.Concat(State(user).inbox) + "</Items>");
				case "StartSwingDeviceSession":
					UserState starting = State(user);
					starting.swingDeviceSessionId = Guid.NewGuid();
					starting.swingDeviceType = int.Parse(Get(form, "SwingDeviceType"));
					return Neutron(0, "SwingDeviceSessionId=\"" + starting.swingDeviceSessionId + "\"");
				case "EndSwingDeviceSession":
					if (!InSwingDeviceSession(user, form))
						return NeutronError(3126, "Swing device session not valid");
					State(user).swingDeviceSessionId = Guid.Empty;
					return Neutron(0, "");
				case "GetSwingDeviceBuddyList":
					if (!InSwingDeviceSession(user, form))
						return NeutronError(3126, "Swing device session not valid");
					// Buddies are the other players in a session on the same kind of device.
					return NeutronContent("", "<SwingDeviceBuddyList>" + string.Concat(users.Where(u => !u.Key.Equals(user, StringComparison.OrdinalIgnoreCase) && u.Value.swingDeviceSessionId != Guid.Empty && u.Value.swingDeviceType == State(user).swingDeviceType)
						.Select(u => "<e attValue=\"" + UserId(u.Key) + "\" />")) + "</SwingDeviceBuddyList>");
				case "AutoPutt":
					if (!InSwingDeviceSession(user, form))
						return NeutronError(3126, "Swing device session not valid");
					if (!State(user).autoPuttHoles.Add(Get(form, "GameId") + "/" + Get(form, "HoleNumber")))
						return NeutronError(3040, "Hole already finished");
					return NeutronContent("", "<Data HoleNumber=\"" + int.Parse(Get(form, "HoleNumber")) + "\" Strokes=\"" + kAutoPuttStrokes + "\"><Awards /></Data>");
				case "GetAvailableProducts":
					int platform = int.Parse(Get(form, "ClientType"));
					return NeutronContent("", "<Products>" + string.Concat(products.Where(p => p.platforms.Contains(platform))
						.Select(p => "<e Id=\"" + Escape(p.id) + "\" Value=\"" + p.value + "\" Credits=\"" + p.credits + "\" Description=\"" + Escape(p.description) + "\" Category=\"" + p.category + "\" />")) + "</Products>");
				case "InitiateInAppTransaction":
					Product product = products.FirstOrDefault(p => p.id == Get(form, "ProductCode") && p.platforms.Contains(int.Parse(Get(form, "ClientType"))));
					if (product == null)
						return NeutronError(1063, "Unknown product " + Get(form, "ProductCode"));
					string code = Guid.NewGuid().ToString("N");
					State(user).transactions[code] = product.id;
					return Neutron(0, "Code=\"" + code + "\"");
				case "ContinueInAppTransaction":
					return ContinueInAppTransaction(State(user), form);
				case "GetEvents":
					UserState polled = State(user);
					string events = string.Concat(polled.events);
					polled.events.Clear();
					return NeutronContent("", "<Events>" + events + "</Events>");
				case "GetCoinsLeaderboard":
					UserState weekly = State(user);
					string week = Get(form, "Week");
					// Only the current week is kept.
					if ((week.Length > 0 && week != CurrentWeek()) || !weekly.inWeeklyTournament)
						return NeutronError(kNoWeeklyTournamentForUser, "No weekly tournament for user");
					int position = 0;
					return NeutronContent("Division=\"" + weekly.division + "\" Group=\"" + weekly.divisionGroup + "\"", "<LeaderboardEntries>"
						+ string.Concat(accounts.Keys.Where(a => State(a).inWeeklyTournament && State(a).division == weekly.division && State(a).divisionGroup == weekly.divisionGroup)
							.OrderByDescending(a => State(a).weeklyCoins).ThenBy(a => a, StringComparer.OrdinalIgnoreCase)
							.Select(a => "<e UserId=\"" + UserId(a) + "\" Username=\"" + Escape(a) + "\" Position=\"" + (++position) + "\" Level=\"" + State(a).level + "\" Coins=\"" + State(a).weeklyCoins + "\" />"))
						+ "</LeaderboardEntries>");
				case "GetCountryClubInvitations":
					return NeutronContent("", "<Invitations>" + string.Concat(State(user).clubInvitations
						.Select(i => "<e InvitationCode=\"" + i.code + "\" IsCancelled=\"" + (i.cancelled ? "true" : "false") + "\" Type=\"" + i.type + "\" />")) + "</Invitations>");
				case "AcceptCountryClubInvitation":
					UserState invited = State(user);
					ClubInvitation invitation = invited.clubInvitations.FirstOrDefault(i => i.code == new Guid(Get(form, "InvitationCode")) && !i.cancelled);
					if (invitation == null)
						return NeutronError(1133, "Invitation cancelled");
					if (Get(form, "Accept") == "1")
					{
						if (invited.csClubId != 0)
							return NeutronError(1132, "Player already in a country club");
						invited.csClubId = invitation.csClubId;
					}
					invited.clubInvitations.Remove(invitation);
					return Neutron(0, "");
				case "GetInventory":
					UserState owner = State(user);
					return NeutronContent("", "<Clubs>" + string.Concat(owner.clubs.Select(c => InventoryItem(c, owner.equippedClubs.Contains(c), owner.expiredClubs.Contains(c)))) + "</Clubs>"
						+ "<Bags>" + string.Concat(owner.bags.Select(b => InventoryItem(b, b == owner.equippedBag, false))) + "</Bags>"
						+ "<Balls>" + string.Concat(owner.balls.Select(b => InventoryItem(b, b == owner.equippedBall, false))) + "</Balls>");
				case "EquipBag":
					UserState bagOwner = State(user);
					if (!bagOwner.bags.Contains(Get(form, "BagId")))
						return NeutronError(3037, "Bag not owned");
					bagOwner.equippedBag = Get(form, "BagId");
					bagOwner.equippedBagSetNumber = int.Parse(Get(form, "BagSetNumber"));
					return Neutron(0, "");
				case "SaveBag":
					UserState saver = State(user);
					if (form.ContainsKey("BagId") && !saver.bags.Contains(Get(form, "BagId")))
						return NeutronError(3037, "Bag not owned");
					if (!saver.balls.Contains(Get(form, "BallId")))
						return NeutronError(1063, "Ball not owned");
					if (form.ContainsKey("BagId"))
					{
						saver.equippedBag = Get(form, "BagId");
						saver.equippedBagSetNumber = int.Parse(Get(form, "BagSetNumber"));
					}
					saver.equippedBall = Get(form, "BallId");
					saver.equippedClubs = List(Get(form, "ClubIds"));
					return Neutron(0, "");
				case "SetCountPutterPalPutts":
					State(user).countPutterPalPutts = Get(form, "IsEnabled") == "1";
					return Neutron(0, "");
				case "SetCountShotPalShots":
					State(user).countShotPalShots = Get(form, "IsEnabled") == "1";
					return Neutron(0, "");
				case "SetLanguage":
					State(user).languageId = int.Parse(Get(form, "LanguageId"));
					return Neutron(0, "");
				case "SetPlayerPreferences":
					UserState preferences = State(user);
					if (form.ContainsKey("AutoActivateCCPass"))
						preferences.autoActivateCCPass = int.Parse(Get(form, "AutoActivateCCPass"));
					if (form.ContainsKey("AutoAllowCCPassFund"))
						preferences.autoAllowCCPassFund = int.Parse(Get(form, "AutoAllowCCPassFund"));
					if (form.ContainsKey("CustomEquipment"))
						preferences.customEquipment = int.Parse(Get(form, "CustomEquipment"));
					return Neutron(0, "");
				case "SetPlayerEquippedGear":
					if (form.ContainsKey("EquippedGear"))
						State(user).equippedGear = List(Get(form, "EquippedGear")).ToArray();
					if (form.ContainsKey("AppearanceGear"))
						State(user).appearanceGear = List(Get(form, "AppearanceGear")).ToArray();
					return Neutron(0, "");
				case "SetPlayerMobileProgression":
					// The server keeps the client's progression keys (tips and first-time steps, "tip.*") and echoes those it kept.
					List<string> keys = List(Get(form, "MobileProgression")).Where(k => k.StartsWith("tip.")).ToList();
					State(user).mobileProgression.UnionWith(keys);
					return NeutronContent("", "<MobileProgression>" + string.Concat(keys.Select(k => "<e>" + Escape(k) + "</e>")) + "</MobileProgression>");
				case "TurfWarStatus":
					return NeutronContent("", TurfWarXml(State(user)));
				case "TurfWarActivate":
					UserState activating = State(user);
					if (activating.turfWarState != "CallToArms")
						return NeutronError(1072, "No call to arms to answer");
					activating.turfWarState = "Pooled";
					activating.passesSpent++;
					return Neutron(0, "");
				case "OpenGame":
					// The lobby name carries the game's player count as its MP item.
					System.Text.RegularExpressions.Match maxPlayers = System.Text.RegularExpressions.Regex.Match(Get(form, "Name"), "[/;]MP=([0-9]+)(;|$)");
					if (!maxPlayers.Success)
						return NeutronError(1071, "Game name invalid");
					if (lobbyGames.Any(g => g.name == Get(form, "Name")))
						return NeutronError(1081, "Game name in use");
					LobbyGame opened = new LobbyGame { name = Get(form, "Name"), maxActors = int.Parse(maxPlayers.Groups[1].Value) };
					opened.actors.Add(user);
					opened.states[user] = 2;
					lobbyGames.Add(opened);
					return LobbyGameReply(opened);
				case "Activate":
					LobbyGame activated = lobbyGames.FirstOrDefault(g => g.name == Get(form, "Name"));
					if (activated == null)
						return NeutronError(1062, "No game " + Get(form, "Name"));
					if (!activated.actors.Contains(user, StringComparer.OrdinalIgnoreCase))
					{
						if (activated.actors.Count == activated.maxActors)
							return NeutronError(1072, "The game is full");
						foreach (string actor in activated.actors)
							QueueEvent(actor, "Join", "SourceActorNum=\"" + (activated.actors.Count + 2) + "\" ModeratorActorNum=\"2\" Status=\"Active\" UserId=\"" + UserId(user) + "\" Username=\"" + Escape(user) + "\"");
						activated.actors.Add(user);
					}
					activated.states[user] = 1;
					return LobbyGameReply(activated);
				case "BuddyOp":
					string buddy = accounts.Keys.FirstOrDefault(a => UserId(a) == Get(form, "UserId"));
					if (buddy == null || buddy.Equals(user, StringComparison.OrdinalIgnoreCase))
						return NeutronError(1100, "User id invalid");
					UserState asking = State(user), asked = State(buddy);
					// The types of BuddyOpRequest.Type: accept and add, reject, remove on both sides, send.
					switch (Get(form, "Type"))
					{
						case "0":
							if (!asking.friendRequests.Remove(buddy))
								return NeutronError(1072, "No friend request from " + buddy);
							asking.friends.Add(buddy);
							asked.friends.Add(user);
							break;
						case "1":
							if (!asking.friendRequests.Remove(buddy))
								return NeutronError(1072, "No friend request from " + buddy);
							break;
						case "2":
							if (!asking.friends.Remove(buddy))
								return NeutronError(1072, buddy + " is not a friend");
							asked.friends.Remove(user);
							break;
						case "3":
							// A friend, or a player who blocked the sender, gets no request.
							if (asking.friends.Contains(buddy) || asked.blockedUserIds.Contains(UserId(user)))
								return Neutron(0, "");
							asked.friendRequests.Add(user);
							break;
						default:
							return NeutronError(1063, "Parameter invalid");
					}
					QueueEvent(buddy, "Buddy", "Type=\"" + Get(form, "Type") + "\" UserId=\"" + UserId(user) + "\"");
					return Neutron(0, "");
				case "JoinTournament":
					Tournament joined = FindTournament(Get(form, "TournamentId"));
					if (joined == null)
						return NeutronError(1059, "Tournament not found");
					if (!joined.entrants.Contains(user, StringComparer.OrdinalIgnoreCase))
					{
						// The entry fee is paid in credits on joining.
						if (State(user).credits < joined.entryFee)
							return NeutronError(3000, "Not enough credits");
						State(user).credits -= joined.entryFee;
						joined.entrants.Add(user);
					}
					return Neutron(0, "");
				default:
					return NeutronError(1002, "Unknown operation " + operation);
			}
		}

		/// <summary>A lobby game with its actors as "number userId name state invited revision equipping"; the first player moderates.</summary>
		private static Reply LobbyGameReply(LobbyGame game)
		{
			return NeutronContent("MinAS=\"1\" MaxAS=\"" + game.maxActors + "\" Moderator=\"2\" Name=\"" + Escape(game.name) + "\" Pool=\"Random\" ReservedSlots=\"0\"", "<Actors>"
				+ string.Concat(game.actors.Select((a, i) => "<e attValue=\"" + (i + 2) + " " + UserId(a) + " " + Escape(a) + " " + game.states[a] + " 0 0 0\" />")) + "</Actors>");
		}

		private static Reply Neutron(int errorCode, string attributes)
		{
			return Xml("<response ErrorCode=\"" + errorCode + "\" " + attributes + " />");
		}

		private static Reply NeutronError(int errorCode, string message)
		{
			return Xml("<response ErrorCode=\"" + errorCode + "\" DebugMessage=\"" + Escape(message) + "\" />");
		}

		private static Reply NeutronContent(string attributes, string content)
		{
			return Xml("<response ErrorCode=\"0\" " + attributes + ">" + content + "</response>");
		}

		private static UserState State(string username)
		{
			if (!users.TryGetValue(username, out UserState state))
			{
				users[username] = state = NewUser(username);
				// Inbox items are game entities of the item-inbox family (7) with only their main component.
				state.inbox.AddRange(startingInbox.GetValueOrDefault(username, new string[0]).Select(subject => "<e gameEntityId=\"" + Guid.NewGuid() + "\" componentsBitField=\"0\" gameEntityFamilyId=\"7\"><components />"
					+ "<mainComponent created=\"" + DateTime.UtcNow.ToString("s") + "\" subject=\"" + Escape(subject) + "\" /></e>"));
			}
			return state;
		}

		/// <summary>Queues an event for the player's next GetEvents, as the game server does when another player's act or the game concerns them.</summary>
		public static void QueueEvent(string username, string code, string attributes)
		{
			lock (sync)
				State(username).events.Add("<e Code=\"" + code + "\" " + attributes + " />");
		}

		/// <summary>Whether the request names the player's open swing device session and its device.</summary>
		private static bool InSwingDeviceSession(string user, Dictionary<string, string> form)
		{
			UserState state = State(user);
			return state.swingDeviceSessionId != Guid.Empty && Get(form, "SwingDeviceSessionId") == state.swingDeviceSessionId.ToString()
				&& Get(form, "SwingDeviceType") == state.swingDeviceType.ToString();
		}

		/// <summary>
		/// Checks a store receipt: it must be one the billing stand-in took payment for, for the
		/// product named and with the purchase code this player opened. The result goes to the
		/// player as a purchase event.
		/// </summary>
		private static Reply ContinueInAppTransaction(UserState state, Dictionary<string, string> form)
		{
			string productCode = Get(form, "ProductCode");
			if (!products.Any(p => p.id == productCode))
				return NeutronError(kProductUnknown, "Unknown product " + productCode);
			Prime31.GooglePurchase receipt = Prime31.GoogleIAB.FindPaidPurchase(Get(form, "Token"));
			if (receipt == null || receipt.orderId != Get(form, "OrderId"))
				return NeutronError(3001, "The store took no payment for this receipt");
			string status;
			if (receipt.purchaseState != 0)
				status = "Cancelled";
			else if (receipt.productId != productCode)
				status = "InvalidProduct";
			else if (awardedOrders.Contains(receipt.orderId))
				status = "AlreadyAwarded";
			else if (receipt.developerPayload != Get(form, "Code") || !state.transactions.TryGetValue(Get(form, "Code"), out string opened) || opened != productCode)
				status = "InvalidPayload";
			else
			{
				awardedOrders.Add(receipt.orderId);
				state.credits += products.First(p => p.id == productCode).credits;
				state.transactions.Remove(Get(form, "Code"));
				status = "Success";
			}
			state.events.Add("<e Code=\"GooglePlayPurchase\" OrderId=\"" + Escape(receipt.orderId) + "\" ProductCode=\"" + Escape(receipt.productId) + "\" Status=\"" + status + "\" />");
			return Neutron(0, "");
		}

		private static string InventoryItem(string id, bool isEquipped, bool isExpired)
		{
			return "<e Id=\"" + Escape(id) + "\" IsEquipped=\"" + (isEquipped ? "true" : "false") + "\" IsExpired=\"" + (isExpired ? "true" : "false") + "\" />";
		}

		/// <summary>The comma-separated values, without empty ones.</summary>
		private static List<string> List(string csv)
		{
			return csv.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
		}

		/// <summary>The current week as "year-Wweek" (ISO 8601).</summary>
		private static string CurrentWeek()
		{
			DateTime now = DateTime.UtcNow;
			return System.Globalization.ISOWeek.GetYear(now) + "-W" + System.Globalization.ISOWeek.GetWeekOfYear(now).ToString("D2");
		}

		/// <summary>The player's call router id, a positive number fixed by the name.</summary>
		private static int CsUserId(string username)
		{
			return BitConverter.ToInt32(MD5.HashData(Encoding.UTF8.GetBytes(username.ToLowerInvariant())), 0) & 0x7fffffff;
		}

		private static Tournament FindTournament(string id)
		{
			return tournaments.FirstOrDefault(t => t.id.ToString() == id);
		}

		private static string UserId(string username)
		{
			return new Guid(MD5.HashData(Encoding.UTF8.GetBytes(username.ToLowerInvariant()))).ToString();
		}

		// The call router: SOAP 1.1 replies, {method}Response/{method}Result in the game server namespace.
		private static Reply CallRouter(string method, Dictionary<string, string> form)
		{
			Reply clubCall = CountryClubCall(method, form);
			if (clubCall != null)
				return clubCall;
			switch (method)
			{
				case "GetActiveReadyGoTournaments":
					// Each tournament is its own root: it has one round. Club and bracket tournaments are listed apart.
					return Soap(method, 0, "", "<ReadyGoTournamentDatas>" + string.Concat(tournaments.Where(t => t.csClubId == 0 && !t.bracket && Running(t)).Select(t => "<ReadyGoTournamentData>" + TournamentXml(t) + "<Course><Code>" + Escape(t.courseCode)
						+ "</Code></Course><CashplayEntryFee>" + t.cashplayEntryFee + "</CashplayEntryFee><ReadyGoRootTourneyId>" + t.id + "</ReadyGoRootTourneyId></ReadyGoTournamentData>")) + "</ReadyGoTournamentDatas>");
				case "GetReadyGoTournament":
					Tournament readyGo = FindTournament(Get(form, "tournamentId"));
					if (readyGo == null)
						return Soap(method, 1059, "Tournament not found", "");
					return Soap(method, 0, readyGo.name, "<ReadyGoTournamentDatas><ReadyGoTournamentData>" + TournamentXml(readyGo) + "</ReadyGoTournamentData></ReadyGoTournamentDatas>");
				case "GetTournamentInfo":
					Tournament info = FindTournament(Get(form, "tournamentId"));
					if (info == null)
						return Soap(method, 1059, "Tournament not found", "");
					string entrant = info.entrants.FirstOrDefault(e => CsUserId(e).ToString() == Get(form, "csUserId"));
					string playerPosition = entrant == null ? "" : "<PlayerPosition><Position>" + (Standings(info).IndexOf(entrant) + 1) + "</Position></PlayerPosition>";
					return Soap(method, 0, info.name, "<TournamentData>" + TournamentXml(info) + playerPosition + "<Prizes><PrizeWrapper><Tier>" + info.tier + "</Tier></PrizeWrapper></Prizes></TournamentData>");
				case "FindPlayers":
					// Players whose name holds the text asked for, online ones (with a session) only when asked.
					string[] online = sessions.Values.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
					return Soap(method, 0, "", "<PlayerSearchDataArray>" + string.Concat(accounts.Keys
						.Where(a => a.IndexOf(Get(form, "username"), StringComparison.OrdinalIgnoreCase) >= 0 && (Get(form, "onlinePlayersOnly") != "true" || online.Contains(a, StringComparer.OrdinalIgnoreCase)))
						.Select(a => "<PlayerSearchData Status=\"" + (online.Contains(a, StringComparer.OrdinalIgnoreCase) ? "Online" : "Offline") + "\"><CsUserID>" + CsUserId(a) + "</CsUserID><Level>" + State(a).level
							+ "</Level><UserID>" + UserId(a) + "</UserID><Username>" + Escape(a) + "</Username></PlayerSearchData>")) + "</PlayerSearchDataArray>");
				case "GetBlockedPlayers":
					string blocker = UserOf(Get(form, "csUserId"));
					if (blocker == null)
						return Soap(method, 1100, "User id invalid", "");
					return Soap(method, 0, "", "<StringArray>" + string.Concat(State(blocker).blockedUserIds
						.Select(id => "<string xmlns=\"http://schemas.microsoft.com/2003/10/Serialization/Arrays\">" + id + "</string>")) + "</StringArray>");
				case "GetTournamentLeaderboardExt":
					Tournament board = FindTournament(Get(form, "tournamentId"));
					if (board == null)
						return Soap(method, 1059, "Tournament not found", "");
					if (Get(form, "tier") != board.tier)
						return Soap(method, 0, board.name, "<TournamentLeaderboardData><TournamentId>" + board.id + "</TournamentId><Entries /></TournamentLeaderboardData>");
					List<string> standings = Standings(board);
					return Soap(method, 0, board.name, "<TournamentLeaderboardData><TournamentId>" + board.id + "</TournamentId><Entries>"
						+ string.Concat(standings.Take(int.Parse(Get(form, "numberOfItems"))).Select((e, i) => "<LeaderboardEntry><Position>" + (i + 1) + "</Position><Username>" + Escape(e) + "</Username><Score>"
							+ Score(board, e) + "</Score></LeaderboardEntry>")) + "</Entries></TournamentLeaderboardData>");
				default:
					return SoapFault("Unknown method " + method);
			}
		}

		private static string TournamentXml(Tournament tournament)
		{
			return "<ID>" + tournament.id + "</ID><Name>" + Escape(tournament.name) + "</Name><EntryFee>" + tournament.entryFee + "</EntryFee><Type>" + tournament.type + "</Type><EndDate>" + tournament.endDate.ToString("o") + "</EndDate>";
		}

		/// <summary>Entrants by strokes, fewest first; ties keep the order they joined.</summary>
		private static List<string> Standings(Tournament tournament)
		{
			return tournament.entrants.OrderBy(e => Score(tournament, e)).ToList();
		}

		private static int Score(Tournament tournament, string entrant)
		{
			return tournament.scores.TryGetValue(entrant, out int score) ? score : 0;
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
