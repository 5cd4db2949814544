// Stand-ins for the online services the game talks to: Tapjoy (connect, currency, placements),
// Play Games (sign-in, events, leaderboards, quests), Facebook share and Google Analytics, and the
// JSONObject parser (its parsing is handed on to System.Text.Json). What a user of a service would
// choose is set on the stand-in: TAPJOY_EARNED (currency earned on the wall), PLAY_GAMES_QUEST
// ("accept", or the reward data of a milestone to claim) and FB_SHARE ("cancel" or "error").
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi.Quests;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		/// <summary>Currency earned on the wall and not yet paid out to the game.</summary>
		public static int EarnedCurrency = int.TryParse (Environment.GetEnvironmentVariable ("TAPJOY_EARNED"), out int earned) ? earned : 0;
		public static bool IsConnected { get; private set; }
		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnEarnedCurrency;

		/// <summary>Connects on the next frame, as the service answers later.</summary>
		public static void Connect (string sdkKey) => Engine.NextFrame (() => {
			IsConnected = true;
			Debug.Log ("[tapjoy] connected");
			OnConnectSuccess?.Invoke ();
		});

		/// <summary>A new start of the app: not connected, no listeners.</summary>
		internal static void Reset ()
		{
			IsConnected = false;
			OnConnectSuccess = OnConnectFailure = null;
			OnEarnedCurrency = null;
			TJPlacement.Reset ();
		}

		public static void GetCurrencyBalance ()
		{
			int amount = EarnedCurrency;
			EarnedCurrency = 0;
			if (amount > 0) OnEarnedCurrency?.Invoke ("coins", amount);
		}
	}

	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		readonly string name;

		TJPlacement (string name) { this.name = name; }
		internal static void Reset () { OnRequestSuccess = OnContentReady = null; OnRequestFailure = null; }
		public static TJPlacement CreatePlacement (string name) => new TJPlacement (name);
		public bool IsContentAvailable () => true;
		public void ShowContent () => Debug.Log ("[tapjoy] placement " + name + " shown");

		/// <summary>
		/// Both events fire at once, inside the call, for any placement, while the real service
		/// answers only after a network request.
		/// </summary>
		public void RequestContent ()
		{
			OnRequestSuccess?.Invoke (this);
			OnContentReady?.Invoke (this);
		}
	}
}

namespace GooglePlayGames
{
	public class EventsClient
	{
		public readonly Dictionary<string, long> Counts = new Dictionary<string, long> ();
		public void IncrementEvent (string eventId, uint steps) => Counts[eventId] = (Counts.TryGetValue (eventId, out long n) ? n : 0) + steps;
	}

	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();
		public readonly EventsClient Events = new EventsClient ();
		public readonly QuestsClient Quests = new QuestsClient ();
		/// <summary>Each leaderboard's best score.</summary>
		public readonly Dictionary<string, long> Leaderboards = new Dictionary<string, long> ();
		public bool authenticated { get; private set; }

		public static PlayGamesPlatform Activate ()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate (Action<bool> callback)
		{
			// There is no sign-in flow: the user is signed in exactly when the platform is
			// Android, which Player sets before loading, and the callback runs before Authenticate
			// returns.
			authenticated = Application.platform == RuntimePlatform.Android;
			Debug.Log ("[play games] signed in: " + authenticated);
			callback (authenticated);
		}

		public void ReportScore (long score, string board, Action<bool> callback)
		{
			// Keeps only each board's best score and always reports success, with nothing sent.
			if (!Leaderboards.TryGetValue (board, out long best) || score > best) Leaderboards[board] = score;
			callback (true);
		}

		public void ShowLeaderboardUI (string board) =>
			Debug.Log ("[play games] leaderboard " + board + ": best " + (Leaderboards.TryGetValue (board, out long best) ? best : 0));
	}

	public class QuestsClient
	{
		class Quest : IQuest, IQuestMilestone
		{
			public byte[] CompletionRewardData { get; set; }
		}

		/// <summary>What the user does on the quests screen: "accept", the reward data of a milestone
		/// to claim, or nothing (closes it).</summary>
		public static string Choice = Environment.GetEnvironmentVariable ("PLAY_GAMES_QUEST");

		public void ShowAllQuestsUI (Action<QuestUiResult, IQuest, IQuestMilestone> callback)
		{
			Debug.Log ("[play games] quests shown");
			Quest quest = new Quest ();
			if (string.IsNullOrEmpty (Choice))
				callback (QuestUiResult.UserCanceled, null, null);
			else if (Choice == "accept")
				callback (QuestUiResult.UserRequestsQuestAccepting, quest, null);
			else {
				quest.CompletionRewardData = Encoding.UTF8.GetBytes (Choice);
				callback (QuestUiResult.UserRequestsMilestoneClaiming, quest, quest);
			}
		}

		public void Accept (IQuest quest, Action<QuestAcceptStatus, IQuest> callback)
		{
			Debug.Log ("[play games] quest accepted");
			callback (QuestAcceptStatus.Success, quest);
		}

		public void ClaimMilestone (IQuestMilestone milestone, Action<QuestClaimMilestoneStatus, IQuest, IQuestMilestone> callback)
		{
			Debug.Log ("[play games] milestone claimed");
			callback (QuestClaimMilestoneStatus.Success, (IQuest)milestone, milestone);
		}
	}
}

namespace GooglePlayGames.BasicApi.Quests
{
	public interface IQuest { }

	public interface IQuestMilestone
	{
		byte[] CompletionRewardData { get; }
	}

	public enum QuestUiResult { UserRequestsQuestAccepting, UserRequestsMilestoneClaiming, BadInput, InternalError, UserCanceled, Timeout }
	public enum QuestAcceptStatus { Success, BadInput, InternalError, NotAuthorized, Timeout, QuestNoLongerAvailable, QuestNotStarted }
	public enum QuestClaimMilestoneStatus { Success, BadInput, InternalError, NotAuthorized, Timeout, MilestoneAlreadyClaimed, MilestoneClaimFailed }
}

namespace Facebook.Unity
{
	public delegate void FacebookDelegate<T> (T result);

	public interface IShareResult
	{
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	public static class FB
	{
		class ShareResult : IShareResult
		{
			public bool Cancelled { get; set; }
			public string Error { get; set; }
			public string PostId { get; set; }
		}

		/// <summary>How the user ends the share dialog: shared, "cancel" or "error".</summary>
		public static string Outcome = Environment.GetEnvironmentVariable ("FB_SHARE") ?? "";

		public static void ShareLink (Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback)
		{
			Debug.Log ("[facebook] share: " + contentDescription);
			// No dialog opens, and any FB_SHARE value other than cancel, error or empty gives a
			// result with no post id, error or cancel.
			callback (new ShareResult {
				Cancelled = Outcome == "cancel",
				Error = Outcome == "error" ? "Share failed" : null,
				PostId = Outcome == "" ? "post-" + Engine.FrameCount : null
			});
		}
	}
}

public class GoogleAnalyticsV3
{
	public static GoogleAnalyticsV3 instance = new GoogleAnalyticsV3 ();
	public readonly List<string> Screens = new List<string> ();
	public void StartSession () { }
	public void StopSession () { }
	public void LogScreen (string title) => Screens.Add (title);
}

public class JSONObject
{
	readonly JsonElement root;

	public JSONObject (string json, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		// Parses with System.Text.Json and ignores the depth and strictness arguments.
		root = JsonDocument.Parse (json).RootElement;
	}

	public bool GetField (ref int field, string name)
	{
		if (root.ValueKind != JsonValueKind.Object || !root.TryGetProperty (name, out JsonElement e) || !e.TryGetInt32 (out int value))
			return false;
		field = value;
		return true;
	}
}
