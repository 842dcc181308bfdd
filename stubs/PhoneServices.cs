// Stand-in for the phone bridge (store, ads, share, sign-in, leaderboard, achievements), its dialogs
// and messages, the rating plug-in and the Android package check plug-in, written from the game's
// calls. Each call prints one line of what was asked. The store is loaded once asked to load and
// connected while the phone is online; it answers one placeholder price and pays for nothing; no
// ad video is available, nobody signs in, no other app is installed. The phone's answers reach the
// game through the scene object "AppEventHandler".
using System;

namespace AlleTro
{
	public class Bridge
	{
		protected Bridge()
		{
		}

		static bool storeLoaded;

		public static bool IsConnected
		{
			get { return UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable; }
		}

		public static bool IsStoreLoaded
		{
			get { return storeLoaded; }
		}

		public static void loadStore()
		{
			Console.Out.WriteLine("store: loadStore");
			storeLoaded = true;
		}

		public static void buyProduct(string productId)
		{
			Console.Out.WriteLine("store: buyProduct " + productId);
		}

		public static void restorePurchases()
		{
			Console.Out.WriteLine("store: restorePurchases");
		}

		// One plain placeholder price for every product.
		public static string getProductLocalizedPrice(string productId)
		{
			Console.Out.WriteLine("store: getProductLocalizedPrice " + productId + " -> 0.99");
			return "0.99";
		}

		public static void showHZInterstitialAd(string tag)
		{
			Console.Out.WriteLine("ad: showHZInterstitialAd " + tag);
		}

		public static void fetchHZInterstitialAd(string tag)
		{
			Console.Out.WriteLine("ad: fetchHZInterstitialAd " + tag);
		}

		public static bool isAvailableHZIncentivizedAd(string tag)
		{
			Console.Out.WriteLine("ad: isAvailableHZIncentivizedAd " + tag + " -> false");
			return false;
		}

		public static void showHZIncentivizedAd(string tag)
		{
			Console.Out.WriteLine("ad: showHZIncentivizedAd " + tag + " (no video available)");
		}

		public static void startShareIntent(string subject, string text)
		{
			Console.Out.WriteLine("share: subject=" + subject + " text=" + text);
		}

		public static void initGameCenterManager()
		{
			Console.Out.WriteLine("signin: initGameCenterManager (nobody signs in)");
		}

		public static void showLeaderboard(string id)
		{
			Console.Out.WriteLine("leaderboard: show " + id);
		}

		public static void reportScore(long score, string id)
		{
			Console.Out.WriteLine("leaderboard: reportScore " + score + " " + id);
		}

		public static void UnlockAchievement(string id)
		{
			Console.Out.WriteLine("achievement: unlock " + id);
		}
	}

	public class Dialog
	{
		private static Dialog open;

		public event Action<bool> OnComplete;

		public static Dialog Create(string title, string message, string yes, string no)
		{
			Console.Out.WriteLine("dialog: " + title + ": " + message + " [" + yes + "/" + no + "]");
			open = new Dialog();
			return open;
		}

		// The host's answer to the open dialog; false when none is open.
		public static bool AnswerOpen(bool yes)
		{
			Dialog dialog = open;
			if (dialog == null)
			{
				return false;
			}

			open = null;
			Console.Out.WriteLine("dialog: answered " + (yes ? "yes" : "no"));
			if (dialog.OnComplete != null)
			{
				dialog.OnComplete(yes);
			}
			return true;
		}
	}

	public class Message
	{
		public static Message Create(string title, string message)
		{
			Console.Out.WriteLine("message: " + title + ": " + message);
			return new Message();
		}
	}
}

namespace LabCave
{
	// The same bridge under the name the shop uses.
	public class Bridge : AlleTro.Bridge
	{
		protected Bridge()
		{
		}
	}
}

public class UniRate
{
	public static readonly UniRate Instance = new UniRate();

	public void RateIfNetworkAvailable()
	{
		Console.Out.WriteLine("rate: asks for a rating");
	}
}

public class SA_Singleton<T> where T : new()
{
	public static readonly T instance = new T();
}

public class AndroidNativeUtility : SA_Singleton<AndroidNativeUtility>
{
	public event Action<AN_PackageCheckResult> OnPackageCheckResult;

	public void CheckIsPackageInstalled(string packageId)
	{
		Console.Out.WriteLine("android: CheckIsPackageInstalled " + packageId + " -> not installed");
		if (OnPackageCheckResult != null)
		{
			OnPackageCheckResult(new AN_PackageCheckResult(false));
		}
	}
}

public class AN_PackageCheckResult
{
	public readonly bool IsSucceeded;

	public AN_PackageCheckResult(bool isSucceeded)
	{
		IsSucceeded = isSucceeded;
	}
}
