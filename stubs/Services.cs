// Stand-ins for the outside services, not rebuilt:
// - Ads: a rewarded video is always ready and showing one completes it (there is no ad to watch);
//   an interstitial prints a line.
// - Billing: every purchase answers unpaid and a restore finds nothing; only a test's own call to
//   MarkPaid makes a product paid.
// - Leaderboard: keeps the best score sent for each board and prints them when shown.
// - Share: the store page, the share sheet and the mail print what would open.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Services
{
	public static class Ads
	{
		public static bool VideoReady { get { return true; } }

		public static void ShowVideo (Action completed)
		{
			Debug.Log ("ad: rewarded video, completed");
			completed ();
		}

		public static void ShowInterstitial () { Debug.Log ("ad: interstitial"); }
	}

	public static class Billing
	{
		static HashSet<string> paid = new HashSet<string> ();

		public static void MarkPaid (string productId) { paid.Add (productId); }

		public static void Purchase (string productId, Action<string> onPaid)
		{
			Debug.Log ("store: purchase " + productId + (paid.Contains (productId) ? ": paid" : ": not paid"));
			if (paid.Contains (productId)) {
				onPaid (productId);
			}
		}

		public static void Restore (Action<string> onRestored)
		{
			Debug.Log ("store: restore, " + paid.Count + " found");
			foreach (string id in paid.ToList ()) {
				onRestored (id);
			}
		}
	}

	public static class Leaderboard
	{
		static Dictionary<string, int> best = new Dictionary<string, int> ();

		public static void Report (string board, int score)
		{
			int old;
			if (!best.TryGetValue (board, out old) || score > old) {
				best [board] = score;
			}
		}

		public static void Show ()
		{
			Debug.Log ("leaderboard:" + string.Concat (best.Select (p => " " + p.Key + " " + p.Value)));
		}
	}

	public static class Share
	{
		public static void OpenStorePage () { Debug.Log ("open: store page of this game"); }

		public static void ShareWithPicture (string text, string link, string picture)
		{
			Debug.Log ("share: " + text + " " + link + " [" + picture + "]");
		}

		public static void SendMail (string subject) { Debug.Log ("mail: to support, " + subject); }
	}
}
