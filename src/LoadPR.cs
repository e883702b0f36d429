/*
 * Starts two downloads in parallel when it wakes: a data table from DataURL and an image from
 * ImageURL. Each one calls OpenLink when it ends, and only the call that finds both flags set
 * passes the texture and link to PRTexture. That call also turns on the target and background
 * GUITextures.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class LoadPR : MonoBehaviour
{

		public GUITexture target;
		public GUITexture blackback;
		public string DataURL;
		public string ImageURL;

		private string dist;

		private Texture2D tex;
		private bool DataLoaded;
		private bool ImageLoaded;

		void Awake()
		{
				StartCoroutine(LoadData());
				StartCoroutine(LoadImage());
		}

		IEnumerator LoadData()
		{
				var w = new WWW (DataURL);
				yield return w;
		
				Hashtable LoadedData = HashtableHelper.ParseStrToTable (w.text, '}', '{');
				// The table is looked up by the platform name, for example "Android". With no
				// entry, dist is empty, so DataLoaded stays false and nothing is shown.
				dist = LoadedData.Contains (Application.platform.ToString ()) ? (string)LoadedData [Application.platform.ToString ()] : string.Empty;

				if (dist != string.Empty) {
						DataLoaded = true;
				}
		
				OpenLink ();
		}

		IEnumerator LoadImage()
		{
				var w = new WWW (ImageURL);
				yield return w;
		
				tex = w.texture;

				ImageLoaded = true;
		
				OpenLink ();
		}

		void OpenLink()
		{
				// Whichever download finishes first fails this test and returns; the second one
				// completes the setup.
				if (DataLoaded == true && ImageLoaded == true) {
						var t = target.GetComponent<PRTexture> ();
						t.SetTexture (tex);
						t.SetURL (dist);

						target.enabled = blackback.enabled = true;
				}
		}

		// Use this for initialization
		void Start ()
		{
		}

		// Update is called once per frame
		void Update ()
		{
		}
}
