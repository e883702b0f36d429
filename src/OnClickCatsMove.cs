/*
 * Forwards taps and clicks on this object to Main.instance.ClickAction with its prefab and return
 * names. Mouse-up, mouse-down, OnClick and, for GUITexture objects, a touch that ends over the
 * texture all take the same path.
 */
using UnityEngine;

public class OnClickCatsMove : MonoBehaviour {
	
	public string returnName;
	public string PrefabName;

	// Use this for initialization
	void Start () {
		if (guiTexture != null) {
			gui=true;
		}
	}
	/// <summary>
	/// Set in Start only when a GUITexture is attached.
	/// </summary>
	bool gui;

	void Update() {
		if (gui) { //guitextureならば、マウスのクリック位置がguitextureのinsetのサイズ範囲内かを判定しています。
			Debug.Log("gui");
			if (Input.touchCount>0) {
				Debug.Log("touhccount");
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Ended) {
					if (guiTexture.HitTest(touch.position, Main.instance.MainCamera.camera)) {
						OnMouseUpAsButton();
					}
				}
			}
		}
	}

	void OnMouseUpAsButton() {
		// Acts only while Main.instance.DiaryArea has no child objects.
		if (Main.instance.DiaryArea.transform.childCount == 0) {
			Main.instance.ClickAction(PrefabName,returnName);
		}
	}

	void OnMouseDown() {
		OnMouseUpAsButton();
	}
	
	void OnClick() {
		OnMouseUpAsButton();
	}
}
