/*
 * Reads a table of app strings and store links once, on first use, and hands them out through
 * static getters. init runs load to completion on the calling thread by stepping its enumerator
 * and sleeping until the download finishes. Every key getter calls init first, so whichever getter
 * runs first pays for the load. The three platform getters pick a per-platform key getter from
 * Application.platform and DeviceHelper.IsKindle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class AppStringHelper : ScriptableObject
{
		/// <summary>
		/// Once set, later init calls return at once, even if the load produced no table.
		/// </summary>
		public static bool _init = false;

		/// <summary>
		/// Stays null until load finishes parsing.
		/// </summary>
		public static Hashtable LoadedData = null;

		public static void init ()
		{
				if (_init == true)
						return;		
		
				// The flag is set before loading starts, so a getter reached again during the load
				// does not start a second load.
				_init = true;
		
				// The load runs to its end here, waiting for its download, so the getters answer
				// from the table.
				var loading = load ();
				// The first MoveNext runs load up to its yield and makes the WWW the Current
				// value. The next MoveNext runs the parse and ends the loop. If the text asset is
				// missing, the first MoveNext returns false and Current is never read.
				while (loading.MoveNext ())
						while (!((WWW)loading.Current).isDone) System.Threading.Thread.Sleep (10);
		}

		public static System.Collections.IEnumerator load ()
		{
				// The asset's text is used as the address handed to WWW, not as the data itself.
				TextAsset txtast = Resources.Load<TextAsset> ("Data/ReviewHelper");
				if (txtast != null) {
						var w = new WWW (txtast.text);
						yield return w;
			
						// The downloaded text is split by HashtableHelper.ParseStrToTable, with
						// '}' and '{' as its separators.
						LoadedData = HashtableHelper.ParseStrToTable (w.text, '}', '{');
				}
		}

		public static string AppName {
				get {
						init ();
						// A key that is absent from the table yields an empty string instead of an
						// exception.
						return LoadedData.ContainsKey ("AppName") ? (string)LoadedData ["AppName"] : string.Empty;
				}
		}

		public static string AppSiteURL {
				get {
						init ();
						return LoadedData.ContainsKey ("AppSite") ? (string)LoadedData ["AppSite"] : string.Empty;
				}
		}

		public static string TwitterURL {
				get {
						init ();
						return LoadedData.ContainsKey ("TwitterURL") ? (string)LoadedData ["TwitterURL"] : string.Empty;
				}
		}

		public static string FacebookURL {
				get {
						init ();
						return LoadedData.ContainsKey ("FacebookURL") ? (string)LoadedData ["FacebookURL"] : string.Empty;
				}
		}

		public static string ReviewURL {
				get {
			
						// This getter does not call init itself; the key getter it returns calls
						// it. Example: on Android with IsKindle true, the result comes from
						// KindleReviewURL and the "KindleReview" key. In the editor or on any
						// other platform, the result is an empty string.
						switch (Application.platform) {
						case RuntimePlatform.Android:
								return DeviceHelper.IsKindle ? KindleReviewURL : AndroidReviewURL;
						case RuntimePlatform.IPhonePlayer:
								return IOSReviewURL;
						default:
								return string.Empty;
						}
				}
		}

		public static string RecommendURL {
				get {
						switch (Application.platform) {
						case RuntimePlatform.Android:
								return DeviceHelper.IsKindle ? KindleRecommendURL : AndroidRecommendURL;
						case RuntimePlatform.IPhonePlayer:
								return IOSRecommendURL;
						default:
								return string.Empty;
						}
				}
		}

		public static string CompanyURL {
				get {

						switch (Application.platform) {
						case RuntimePlatform.Android:
								return DeviceHelper.IsKindle ? KindleCompanyURL : AndroidCompanyURL;
						case RuntimePlatform.IPhonePlayer:
								return IOSCompanyURL;
						default:
								return string.Empty;
						}
				}
		}

		public static string AndroidReviewURL {
				get {
						init ();
						return LoadedData.ContainsKey ("AndroidReview") ? (string)LoadedData ["AndroidReview"] : string.Empty;
				}
		}

		public static string IOSReviewURL {
				get {
						init ();
						return LoadedData.ContainsKey ("IOSReview") ? (string)LoadedData ["IOSReview"] : string.Empty;
				}
		}

		public static string KindleReviewURL {
				get {
						init ();
						return LoadedData.ContainsKey ("KindleReview") ? (string)LoadedData ["KindleReview"] : string.Empty;
				}
		}

		public static string AndroidRecommendURL {
				get {
						init ();
						return LoadedData.ContainsKey ("AndroidRecommend") ? (string)LoadedData ["AndroidRecommend"] : string.Empty;
				}
		}

		public static string IOSRecommendURL {
				get {
						init ();
						return LoadedData.ContainsKey ("IOSRecommend") ? (string)LoadedData ["IOSRecommend"] : string.Empty;
				}
		}

		public static string KindleRecommendURL {
				get {
						init ();
						return LoadedData.ContainsKey ("KindleRecommend") ? (string)LoadedData ["KindleRecommend"] : string.Empty;
				}
		}

		public static string AndroidCompanyURL {
				get {
						init ();
						return LoadedData.ContainsKey ("AndroidCompany") ? (string)LoadedData ["AndroidCompany"] : string.Empty;
				}
		}

		public static string IOSCompanyURL {
				get {
						init ();
						return LoadedData.ContainsKey ("IOSCompany") ? (string)LoadedData ["IOSCompany"] : string.Empty;
				}
		}

		public static string KindleCompanyURL {
				get {
						init ();
						return LoadedData.ContainsKey ("KindleCompany") ? (string)LoadedData ["KindleCompany"] : string.Empty;
				}
		}

}
