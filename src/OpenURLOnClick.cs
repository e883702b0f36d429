/*
 * Opens a link on click, chosen by the running platform. platform and url are parallel arrays, so
 * platform[i] pairs with url[i].
 */
using UnityEngine;

public class OpenURLOnClick : MonoBehaviour
{

		public RuntimePlatform[] platform;
		public string[] url;
		public string urlOther;
		public string Kindle;

		// Use this for initialization
		void Start ()
		{
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}

		private void OpenURL (string url)
		{
				Application.OpenURL (url);
		}

		void OnClick ()
		{
				OpenURL (GetURL ());
		
		}

		string GetURL ()
		{
		
				int i = 0;
				// The first match wins. For example, with platform {Android, IPhonePlayer} on an
				// iPhone, the result is url[1]. On Android with ReleaseController.Kindle set, the
				// Kindle field is used. With no match, the result is urlOther.
				foreach (RuntimePlatform v in platform) {
						if (Application.platform == v) {
								if (Application.platform == RuntimePlatform.Android && ReleaseController.Kindle) {
										return Kindle;
								} else {
										return url [i];
								}
						}
						i++;
				}
		
				return urlOther;
		}

}
