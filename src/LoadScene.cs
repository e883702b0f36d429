/*
 * Loads the scene named by Target when clicked, when the screen is pressed, or after LoadTime
 * seconds, depending on the flags set. Every trigger passes through _LoadScene, which acts only
 * once allowed is true. That happens right away, or after AllowTime seconds.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour
{
		public string Target;
		public bool OnClickLoad;
		public bool OnScreenClickLoad;
		public bool OnTimeLoad;
		public float LoadTime;
		public float AllowTime;

		private float timer;
		private bool allowed = false;

		// Use this for initialization
		void Start () {
				// A value of zero or less skips the wait entirely.
				if (AllowTime <= 0) {
						allowed = true;
				} else {
						StartCoroutine (AllowWait ());
				}
		
				if (OnTimeLoad == true) {
						StartCoroutine (OnTimer ());		
				}
		}

		IEnumerator OnTimer ()
		{
				yield return new WaitForSeconds (LoadTime);
		
				_LoadScene ();
		
		}

		IEnumerator AllowWait ()
		{
				yield return new WaitForSeconds (AllowTime);
		
				allowed = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (Input.GetMouseButtonDown (0) == true && OnScreenClickLoad == true) {
						_LoadScene ();
				}
		
		}

		void OnClick ()
		{
				if (OnClickLoad == true) {
						_LoadScene ();
				}
		}
	
		void OnMouseUpAsButton ()
		{
				if (OnClickLoad == true) {
						_LoadScene ();
				}
		}

		void _LoadScene ()
		{
				// A trigger that arrives before allowed is set is dropped, not queued. For
				// example, with AllowTime 2 and LoadTime 1, the timed load at 1 s does nothing,
				// and only a later click loads the scene.
				if (allowed) {
						Application.LoadLevel (Target);
				}
		}
}
