// Stand-ins for the outside packages that the scripts call:
// - Unity Ads (UnityEngine.Advertisements): an ad is always ready and reports it finished; nothing is shown.
// - Unity IAP (UnityEngine.Purchasing): billing. Nothing is ever paid here: only a test's own code makes a Product.
// - MiniJSON (MiniJSON, UnityEngine.Purchasing.MiniJSON): handed on to Newtonsoft.Json.
// - UnityEngine.iOS local notifications, only under UNITY_IOS.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }
	public class ShowOptions { public Action<ShowResult> resultCallback; }
	public static class Advertisement
	{
		public static bool IsReady() { return true; }
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Advertisement.Show " + placementId + " (stand-in: nothing shown)");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace UnityEngine.Purchasing
{
	public class ProductDefinition
	{
		public ProductDefinition(string id) { this.id = id; }
		public string id { get; private set; }
	}
	public class Product
	{
		public Product(string id, string receipt) { definition = new ProductDefinition(id); this.receipt = receipt; }
		public ProductDefinition definition { get; private set; }
		public string receipt { get; private set; }
	}
}

namespace UnityEngine.Purchasing.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return global::MiniJSON.Json.Deserialize(json); }
	}
}

namespace MiniJSON
{
	// parses into Dictionary<string, object>, List<object>, string, long, double, bool or null
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { return Plain(JToken.Parse(json)); } catch (Newtonsoft.Json.JsonException) { return null; }
		}
		static object Plain(JToken t)
		{
			switch (t.Type) {
			case JTokenType.Object: return ((JObject)t).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			case JTokenType.Array: return t.Select(Plain).ToList();
			case JTokenType.Integer: return t.Value<long>();
			case JTokenType.Float: return t.Value<double>();
			case JTokenType.Boolean: return t.Value<bool>();
			case JTokenType.Null: return null;
			default: return t.ToString();
			}
		}
	}
}

#if UNITY_IOS
namespace UnityEngine.iOS
{
	public class LocalNotification
	{
		public DateTime fireDate;
		public bool hasAction;
		public int applicationIconBadgeNumber;
		public string alertAction, alertBody, soundName;
		public static string defaultSoundName { get { return "default"; } }
	}
	public static class NotificationServices
	{
		public static void ScheduleLocalNotification(LocalNotification n) { Debug.Log("notification at " + n.fireDate + ": " + n.alertBody); }
	}
}
#endif
