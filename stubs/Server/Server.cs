// Stands in for the game's backend: the JSON API at GameConfig.ApiUrl, answering from memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine.Purchasing;
using UnityStandIn;

namespace GameServerStandIn
{
	/// <summary>
	/// POST {ApiUrl}/{method} with a JSON object; every reply carries "ok" and the server "time".
	/// </summary>
	public class Server
	{
		class Account
		{
			public string id, socialId, name, photo;
			public List<int> level = new List<int>(), box = new List<int>();
			public List<double> paymentHistory = new List<double>();
			public List<string> pending = new List<string>(), referral = new List<string>(), friends = new List<string>();
			public Dictionary<string, int> boosters = new Dictionary<string, int>();
			public int launch, previousLaunch, lastLaunch, created, coins, lives = MaxLives, livesTime, unlimitedUntil;
			public int dailyDay, dailyClaimDay = -1;
		}

		class Payment
		{
			public string pid, product, accountId;
			public double price;
			public bool paid, accepted;
		}

		const int MaxLives = 5;
		static readonly string[] DailyBoosters = { "Start_BombStripe", "Start_Super", "Start_Moves5", "Bomb", "Stripes" };
		static readonly int[] DailyQuantities = { 1, 1, 2, 2, 3 };
		// coins per tier of a collection's star boxes
		static readonly int[] BoxCoins = { 5, 15, 40 };
		static readonly Dictionary<string, string> BoosterProducts = new Dictionary<string, string> {
			{ "bomb", "Bomb" }, { "stripes", "Stripes" }, { "shuffle", "Shuffle" }, { "swipe", "Swipe" },
			{ "start_moves5", "Start_Moves5" }, { "start_bomb", "Start_BombStripe" }, { "start_super", "Start_Super" } };
		// real-money products: coins, unlimited-lives hours
		static readonly Dictionary<string, int[]> Packs = new Dictionary<string, int[]> {
			{ "coins_10", new[] { 10, 0 } }, { "coins_20", new[] { 20, 0 } }, { "coins_55", new[] { 55, 0 } },
			{ "coins_110", new[] { 110, 0 } }, { "coins_260", new[] { 260, 3 } }, { "coins_510", new[] { 510, 8 } },
			{ "coins_1300", new[] { 1300, 48 } }, { "weekend_sale", new[] { 10, 0 } }, { "weekend_sale_2", new[] { 50, 0 } },
			{ "weekend_sale_3", new[] { 100, 0 } }, { "weekend_sale_4", new[] { 300, 0 } }, { "weekend_sale_5", new[] { 600, 0 } },
			{ "weekend_sale_6", new[] { 1700, 0 } }, { "starter_pack_6", new[] { 50, 0 } }, { "promo_sale", new[] { 110, 0 } } };
		static readonly string[] StarterPackBoosters = { "Bomb", "Start_BombStripe", "Start_Super" };

		static Server _running;
		readonly HttpListener _listener = new HttpListener();
		readonly Dictionary<string, Account> _by_device = new Dictionary<string, Account>();
		readonly Dictionary<string, Account> _by_social = new Dictionary<string, Account>();
		readonly Dictionary<string, Account> _sessions = new Dictionary<string, Account>();
		readonly Dictionary<string, Payment> _payments = new Dictionary<string, Payment>();
		int _next_id;

		/// <summary>
		/// Starts the server in this process unless something already listens on the port.
		/// </summary>
		public static void start(int port = 4445)
		{
			lock (typeof(Server)) {
				if (_running != null || isListening(port)) return;
				var server = new Server();
				server._listener.Prefixes.Add("http://localhost:" + port + "/");
				server._listener.Start();
				var thread = new Thread(server.serve) { IsBackground = true, Name = "GameServerStandIn" };
				thread.Start();
				_running = server;
			}
		}

		static bool isListening(int port)
		{
			try {
				using (var client = new TcpClient()) {
					return client.ConnectAsync("localhost", port).Wait(500) && client.Connected;
				}
			} catch (Exception) {
				return false;
			}
		}

		void serve()
		{
			while (_listener.IsListening) {
				var context = _listener.GetContext();
				string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
				string method = context.Request.Url.Segments.Last().Trim('/');
				JsonObject reply = null;
				var response = context.Response;
				try {
					lock (this) {
						reply = answer(method, JsonNode.Parse(body == "" ? "{}" : body) as JsonObject);
					}
					if (reply == null) response.StatusCode = 404;
				} catch (Exception e) {
					Console.WriteLine("GameServerStandIn " + method + ": " + e.Message);
					response.StatusCode = 400;
				}
				if (reply != null) {
					reply["time"] = now;
					var bytes = Encoding.UTF8.GetBytes(reply.ToJsonString());
					response.ContentType = "application/json";
					response.OutputStream.Write(bytes, 0, bytes.Length);
				}
				response.Close();
			}
		}

		static int now { get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); } }

		JsonObject answer(string method, JsonObject req)
		{
			if (method == "auth") return auth(req);
			Account acc;
			string session = (string)req["session"];
			if (session == null || !_sessions.TryGetValue(session, out acc)) {
				return new JsonObject { ["ok"] = false, ["error"] = "session" };
			}
			switch (method) {
				case "levelScore": return levelScore(acc, (int)req["levelId"], (int)req["score"]);
				case "saveLives":
					acc.lives = (int)req["lives"];
					acc.livesTime = (int)req["livesTime"];
					return ok(acc, "lives", "livesTime", "unlimitedLivesUntil");
				case "useBoosters": return useBoosters(acc, req["boosters"].AsArray().Select(b => (string)b).ToList());
				case "dailyBonus": return dailyBonus(acc);
				case "box": return openBox(acc, (int)req["box"]);
				case "innerPayment": return innerPayment(acc, (string)req["product"], (int)req["price"]);
				case "paymentId": return paymentId(acc, (string)req["product"], (double)req["price"]);
				case "transaction": return transaction(acc, req);
				case "acceptPayment": return acceptPayment(acc, (string)req["pid"]);
				case "gift": return gift(acc, (string)req["gift"]);
				case "referral": return referral(acc, (string)req["token"]);
			}
			return null;
		}

		/// <summary>
		/// The social account when a social user id is given (a device's guest account becomes it at
		/// the first social sign-in), else the device's guest account.
		/// </summary>
		JsonObject auth(JsonObject req)
		{
			string device = (string)req["device"];
			var social = req["social"] as JsonObject;
			string social_id = social != null ? (string)social["userId"] : null;
			Account acc;
			if (!string.IsNullOrEmpty(social_id)) {
				if (!_by_social.TryGetValue(social_id, out acc)) {
					if (!_by_device.TryGetValue(device, out acc) || acc.socialId != null) {
						acc = newAccount(null);
					}
					_by_device.Remove(device);
					acc.socialId = social_id;
					_by_social[social_id] = acc;
				}
				if (social["name"] != null) acc.name = (string)social["name"];
				if (social["photo"] != null) acc.photo = (string)social["photo"];
				if (social["friends"] != null) acc.friends = social["friends"].AsArray().Select(f => (string)f).ToList();
				// friendship goes both ways
				foreach (var f in acc.friends) {
					Account friend;
					if (_by_social.TryGetValue(f, out friend) && !friend.friends.Contains(social_id)) friend.friends.Add(social_id);
				}
			} else if (!_by_device.TryGetValue(device, out acc)) {
				acc = newAccount(device);
			}
			acc.launch++;
			acc.previousLaunch = acc.lastLaunch;
			acc.lastLaunch = now;
			string session = Guid.NewGuid().ToString("N");
			_sessions[session] = acc;
			var friends = new JsonArray();
			foreach (var f in acc.friends) {
				Account friend;
				if (_by_social.TryGetValue(f, out friend)) friends.Add(shortJson(friend));
			}
			var account = playerJson(acc, "launch", "previousLaunch", "box", "paymentHistory", "pendingPayments", "referral",
				"coins", "lives", "livesTime", "unlimitedLivesUntil", "boosters", "dailyBonus");
			foreach (var pair in shortJson(acc)) account[pair.Key] = pair.Value?.DeepClone();
			account["created"] = acc.created;
			return new JsonObject { ["ok"] = true, ["session"] = session, ["account"] = account, ["friends"] = friends, ["promos"] = promos() };
		}

		/// <summary>
		/// The other games promoted at the map's placements: the pop-up and the bottom button.
		/// </summary>
		static JsonArray promos()
		{
			return new JsonArray(new JsonObject { ["placement"] = "popup", ["package"] = "com.example.puzzle" },
				new JsonObject { ["placement"] = "bottom", ["package"] = "com.example.words" });
		}

		Account newAccount(string device)
		{
			var acc = new Account { id = "p" + (++_next_id), name = "Player", photo = "", created = now, livesTime = now, lastLaunch = now };
			if (device != null) _by_device[device] = acc;
			return acc;
		}

		JsonObject levelScore(Account acc, int level_id, int score)
		{
			if (level_id < 1) return new JsonObject { ["ok"] = false };
			while (acc.level.Count < level_id) acc.level.Add(0);
			acc.level[level_id - 1] = Math.Max(acc.level[level_id - 1], score);
			return ok(acc);
		}

		/// <summary>
		/// One of each name listed; nothing is taken when any is missing.
		/// </summary>
		JsonObject useBoosters(Account acc, List<string> names)
		{
			foreach (var group in names.GroupBy(n => n)) {
				if (quantity(acc, group.Key) < group.Count()) return new JsonObject { ["ok"] = false };
			}
			foreach (var name in names) acc.boosters[name]--;
			return ok(acc, "boosters");
		}

		static int quantity(Account acc, string booster)
		{
			int q;
			return acc.boosters.TryGetValue(booster, out q) ? q : 0;
		}

		static void addBooster(Account acc, string booster, int q)
		{
			acc.boosters[booster] = quantity(acc, booster) + q;
		}

		static int today { get { return now / 86400; } }

		/// <summary>
		/// The day of the 5-day strip that today's gift is for: the next one after a claim yesterday,
		/// else the first.
		/// </summary>
		static int dailyDay(Account acc)
		{
			if (acc.dailyClaimDay == today) return acc.dailyDay;
			return acc.dailyClaimDay == today - 1 ? (acc.dailyDay + 1) % DailyBoosters.Length : 0;
		}

		JsonObject dailyBonus(Account acc)
		{
			if (acc.dailyClaimDay == today) return ok(acc, "dailyBonus");
			int day = dailyDay(acc);
			acc.dailyDay = day;
			acc.dailyClaimDay = today;
			addBooster(acc, DailyBoosters[day], DailyQuantities[day]);
			var reply = ok(acc, "boosters", "dailyBonus");
			reply["gift"] = new JsonObject { ["booster"] = DailyBoosters[day], ["quantity"] = DailyQuantities[day] };
			return reply;
		}

		JsonObject openBox(Account acc, int box_id)
		{
			if (box_id < 0 || (box_id < acc.box.Count && acc.box[box_id] != 0)) return new JsonObject { ["ok"] = false };
			while (acc.box.Count <= box_id) acc.box.Add(0);
			acc.box[box_id] = 1;
			int coins = BoxCoins[box_id % BoxCoins.Length];
			acc.coins += coins;
			var reply = ok(acc, "box", "coins");
			reply["quantity"] = coins;
			return reply;
		}

		/// <summary>
		/// Takes price coins; a "name_xN" booster product adds N boosters, the last-life offer an hour of
		/// unlimited lives.
		/// </summary>
		JsonObject innerPayment(Account acc, string product, int price)
		{
			if (price < 0 || acc.coins < price) return new JsonObject { ["ok"] = false };
			acc.coins -= price;
			int x = product.LastIndexOf("_x");
			string booster;
			int q;
			if (x > 0 && BoosterProducts.TryGetValue(product.Substring(0, x), out booster) && int.TryParse(product.Substring(x + 2), out q)) {
				addBooster(acc, booster, q);
			}
			if (product == "additional_moves_no_lives_discount") addUnlimitedLives(acc, 1);
			return ok(acc, "coins", "boosters", "unlimitedLivesUntil");
		}

		JsonObject paymentId(Account acc, string product, double price)
		{
			if (!Packs.ContainsKey(product)) return new JsonObject { ["ok"] = false };
			var payment = newPayment(acc, product, price);
			return new JsonObject { ["ok"] = true, ["pid"] = payment.pid };
		}

		Payment newPayment(Account acc, string product, double price)
		{
			var payment = new Payment { pid = acc.id + "-" + Guid.NewGuid().ToString("N"), product = product, price = price, accountId = acc.id };
			_payments[payment.pid] = payment;
			return payment;
		}

		/// <summary>
		/// A payment becomes paid, and pending for its player, with a transaction that the store
		/// reports paid for its product; each transaction pays once. Without a pid (a purchase the
		/// store delivered later) the payment is made here from the store's record.
		/// </summary>
		JsonObject transaction(Account acc, JsonObject req)
		{
			string pid = (string)req["pid"], tid = (string)req["tid"];
			Product bought;
			StoreStandIn.paid.TryGetValue(tid ?? "", out bought);
			Payment payment;
			if (string.IsNullOrEmpty(pid) && bought != null && Packs.ContainsKey(bought.definition.id)) {
				payment = newPayment(acc, bought.definition.id, (double)bought.metadata.localizedPrice);
			} else if (pid == null || !_payments.TryGetValue(pid, out payment) || payment.accountId != acc.id) {
				return status(acc, "Failed");
			}
			if (payment.accepted) return status(acc, "AlreadyPurchased");
			if (!payment.paid) {
				if (bought == null || bought.definition.id != payment.product) return status(acc, "NotFinished");
				StoreStandIn.paid.TryRemove(tid, out bought);
				payment.paid = true;
				acc.pending.Add(payment.pid);
			}
			return status(acc, "Finished");
		}

		JsonObject status(Account acc, string status)
		{
			var reply = ok(acc, "pendingPayments");
			reply["status"] = status;
			return reply;
		}

		/// <summary>
		/// Credits a paid payment once: its coins, unlimited-lives hours and starter-pack boosters, and
		/// its price into the payment history.
		/// </summary>
		JsonObject acceptPayment(Account acc, string pid)
		{
			Payment payment;
			if (pid == null || !_payments.TryGetValue(pid, out payment) || payment.accountId != acc.id || !payment.paid || payment.accepted) {
				return new JsonObject { ["ok"] = false };
			}
			payment.accepted = true;
			acc.pending.Remove(pid);
			var pack = Packs[payment.product];
			acc.coins += pack[0];
			if (pack[1] > 0) addUnlimitedLives(acc, pack[1]);
			if (payment.product == "starter_pack_6") {
				foreach (var b in StarterPackBoosters) addBooster(acc, b, 3);
			}
			acc.paymentHistory.Add(payment.price);
			return ok(acc, "coins", "unlimitedLivesUntil", "boosters", "paymentHistory", "pendingPayments");
		}

		static void addUnlimitedLives(Account acc, int hours)
		{
			acc.unlimitedUntil = Math.Max(acc.unlimitedUntil, now) + hours * 3600;
		}

		JsonObject gift(Account acc, string gift)
		{
			if (gift != "ulives") return new JsonObject { ["ok"] = false };
			addUnlimitedLives(acc, 3);
			return ok(acc, "unlimitedLivesUntil");
		}

		JsonObject referral(Account acc, string token)
		{
			if (token == null || !acc.referral.Remove(token)) return new JsonObject { ["ok"] = false };
			acc.coins += 10;
			return ok(acc, "referral", "coins");
		}

		JsonObject ok(Account acc, params string[] fields)
		{
			return new JsonObject { ["ok"] = true, ["player"] = playerJson(acc, fields) };
		}

		static JsonObject shortJson(Account acc)
		{
			return new JsonObject { ["playerId"] = acc.id, ["socialId"] = acc.socialId, ["name"] = acc.name, ["photo"] = acc.photo, ["level"] = ints(acc.level) };
		}

		static JsonArray ints(IEnumerable<int> values)
		{
			return new JsonArray(values.Select(v => (JsonNode)v).ToArray());
		}

		JsonObject playerJson(Account acc, params string[] fields)
		{
			var obj = new JsonObject();
			foreach (var field in fields) {
				switch (field) {
					case "launch": obj[field] = acc.launch; break;
					case "previousLaunch": obj[field] = acc.previousLaunch; break;
					case "box": obj[field] = ints(acc.box); break;
					case "paymentHistory": obj[field] = new JsonArray(acc.paymentHistory.Select(v => (JsonNode)v).ToArray()); break;
					case "pendingPayments":
						obj[field] = new JsonArray(acc.pending.Select(pid => (JsonNode)new JsonObject { ["pid"] = pid, ["product"] = _payments[pid].product }).ToArray());
						break;
					case "referral": obj[field] = new JsonArray(acc.referral.Select(r => (JsonNode)r).ToArray()); break;
					case "coins": obj[field] = acc.coins; break;
					case "lives": obj[field] = acc.lives; break;
					case "livesTime": obj[field] = acc.livesTime; break;
					case "unlimitedLivesUntil": obj[field] = acc.unlimitedUntil; break;
					case "boosters":
						var boosters = new JsonObject();
						foreach (var pair in acc.boosters) boosters[pair.Key] = pair.Value;
						obj[field] = boosters;
						break;
					case "dailyBonus":
						obj[field] = new JsonObject { ["nowNextDay"] = acc.dailyClaimDay != today, ["todayDay"] = dailyDay(acc) };
						break;
				}
			}
			return obj;
		}
	}
}
