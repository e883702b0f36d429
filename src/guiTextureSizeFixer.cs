/*
 * Resizes the attached GUITexture every frame so that one side is a fixed fraction of the screen.
 * The other side follows the texture's aspect ratio, and the anchors set where the rectangle sits
 * relative to the object's position.
 */
using UnityEngine;

public class guiTextureSizeFixer : MonoBehaviour {
	
	public enum ANCHOR_X {
		LEFT
		,CENTER
		,RIGHT
	}
	public ANCHOR_X anchorX;
	
	public enum ANCHOR_Y {
		TOP
		,CENTER
		,BOTTOM
	}
	public ANCHOR_Y anchorY;

	public enum SIZEFIX { // fixTo に使う打刻
		HEIGHT
		, WIDTH
	}
	public SIZEFIX fixTo;

	public float size; // X当たりのサイズ
	
	// Use this for initialization
	void Start () {
		Resize ();
	}
	
	// Update is called once per frame
	void Update () {
		Resize ();
	}
	
	void Resize() {
		if (guiTexture == null) {
			Debug.LogError("guiTextureSizeFixer Error : No guiTexture exists.");
		}
		float anchor = 0;
		float min = 0;
		float width, height;
		// fixTo picks the screen side and the texture side to match, so size is a fraction of that
		// screen side.
		float dHeight = fixTo == SIZEFIX.HEIGHT ? Screen.height : Screen.width;
		float texSize = fixTo == SIZEFIX.HEIGHT ? guiTexture.texture.height : guiTexture.texture.width;
		
		height = dHeight * size;
		
		//倍率計算
		float scale = height / texSize;
		
		//サイズ調整
		width = fixTo == SIZEFIX.HEIGHT ? 0 : height;
		// Example: with fixTo HEIGHT, a screen height of 800, size 0.1 and a 200x100 texture,
		// height is 80, scale is 0.8 and width is 160.
		height = fixTo == SIZEFIX.HEIGHT ? height : 0;
		width = fixTo == SIZEFIX.HEIGHT ? guiTexture.texture.width * scale : width;
		height = fixTo == SIZEFIX.HEIGHT ? height : guiTexture.texture.height * scale;
		
		// anchor is the inset's x offset: 0 keeps the left edge on the position, -width/2 centres
		// it and -width puts the right edge there.
		switch (anchorX) {
		case ANCHOR_X.LEFT:
			anchor = 0;
			break;
		case ANCHOR_X.CENTER:
			anchor = -width / 2;
			break;
		case ANCHOR_X.RIGHT:
			anchor = -width;
			break;
		}
		// min is the y offset: TOP gives -height so the rectangle hangs below the position. With
		// the example above and CENTER on both axes, the inset is (-80, -40, 160, 80).
		switch (anchorY) {
		case ANCHOR_Y.TOP:
			min = -height;
			break;
		case ANCHOR_Y.CENTER:
			min = -height / 2;
			break;
		case ANCHOR_Y.BOTTOM:
			min = 0;
			break;
		}
		
		guiTexture.pixelInset = new Rect (anchor, min, width, height);
	}
	
}
