/*
 * Shows one diary page at a time, starting from UserData.NowDiary(). Prev and next go through the
 * DiaryData links. Each page change plays the attached audio, updates the button states and
 * colours, then loads the page's two textures. The static Fadein flag asks for a single fade-in on
 * the next image load.
 */
using UnityEngine;
using System.Collections;

public class DiaryPanel : MonoBehaviour {
	
	public UITexture texture1;
	public UITexture texture2;
	
	public UIButton buttonPrev;
	public UIButton buttonNext;

	public GameObject cmButton;
	
	DiaryData Watching;
	
	// Use this for initialization
	void Start () {
		Watching = UserData.NowDiary();
		SetPage(Watching);
		// The ad button is turned on only when AppInfo.dispad is 1, and then turned off again when
		// the system language is Japanese.
		if (Main.instance.AppInfo != null && Main.instance.AppInfo.dispad == 1) {
						cmButton.SetActive (true);
				if (Application.systemLanguage == SystemLanguage.Japanese) {
						cmButton.SetActive (false);
				}
		}
	}

	void OnEnable ()
	{
		Watching = UserData.NowDiary();
		SetPage(Watching);
	}

	// Update is called once per frame
	void Update () {
	
	}
	
	public void CloseWindow() {
		GameObject.Destroy(this.gameObject);
	}
	
	public void PagePrev() {
		DiaryData prev = Watching.GetPrev();
		if(prev != null) {
			SetPage(prev);
		}
	}
	
	public void PageNext() {
		DiaryData next = Watching.GetNext();
		if(next != null) {
			SetPage(next);
		}
	}
	
	public void SetPage(DiaryData d) {
		audio.Play();
		Watching = d;
		buttonPrev.isEnabled = Watching.GetPrev() != null;
		// Next is enabled only when a next entry exists and that entry reports IsEnable; prev only
		// needs an entry to exist.
		buttonNext.isEnabled = Watching.GetNext() != null && Watching.GetNext().IsEnable();
		buttonPrev.defaultColor = buttonPrev.isEnabled ? Color.white : Color.grey;
		buttonNext.defaultColor = buttonNext.isEnabled ? Color.white : Color.grey;

		SetImage();
	}

	public static bool Fadein = false;

	public void SetImage() {
		Debug.Log("Lang="+Application.systemLanguage);
		// The first image name has the locale prefix appended and the second does not. For
		// example, with id 3 the names are "Diary/3a" plus the prefix, and "Diary/3b". If a
		// texture is missing, the previous one stays in place.
		Texture tex = Resources.Load<Texture>("Diary/"+Watching.id+"a"+Main.instance.localePrefix);
		if(tex != null) {
			texture1.mainTexture = tex;
		}
		tex = Resources.Load<Texture>("Diary/"+Watching.id+"b");
		if(tex != null) {
			texture2.mainTexture = tex;
		}
		texture1.enabled = Watching.IsEnable();
		texture2.enabled = Watching.IsFull();

		// The flag is cleared inside FadeInAction, so a single request fades in only one page.
		if (Fadein) {
				StartCoroutine(FadeInAction());		
		}
	}

	IEnumerator FadeInAction() {
		Fadein = false;
		texture2.color = texture1.color = new Color(0, 0, 0, 0);
		// c falls from 1 by 0.01, about 100 steps with at least 0.01 s each. Colour and alpha rise
		// from 0 to 1 over roughly a second or more.
		for (float c=1; c>=0; c-=.01f) {
			texture2.color = texture1.color = new Color(1-c, 1-c, 1-c, 1-c);
			yield return new WaitForSeconds(.01f);		
		}
	}
}
