/*
 * Fits the camera's viewport to the aspect.x:aspect.y ratio by letterboxing or pillarboxing
 * against the screen, then shrinks and shifts the rect by offset. It runs every frame unless
 * RunAtOnce removes it after the first pass.
 */
using UnityEngine;

public class CameraLetterbox : MonoBehaviour
{
	public Vector2 aspect;
	public Rect offset;
	public bool RunAtOnce = false;

	// Use this for initialization
	void Start () {
		SetCamera ();
		if (RunAtOnce)
						Destroy (this);
	}
	
	// Update is called once per frame
	void Update () {
		SetCamera ();
	}
	
	private void SetCamera()
	{
		float targetaspect = aspect.x / aspect.y;
		float windowaspect = (float) Screen.width / Screen.height;
		float scaleheight = windowaspect / targetaspect;
		
		// A screen narrower than the target keeps full width with a centred, reduced height. A
		// 16:9 target on a 4:3 screen gives scaleheight 0.75 and y 0.125.
		if (scaleheight < 1.0f)
		{
			Rect figuresize = camera.rect;
			
			figuresize.width = 1.0f - offset.width;
			figuresize.height = scaleheight - offset.height;
			figuresize.x = 0 + offset.x;
			figuresize.y = (1.0f - scaleheight) / 2.0f + offset.y;
			
			camera.rect = figuresize;
		}
		else
		{
			float scalewidth = 1.0f / scaleheight;
			
			Rect figuresize = camera.rect;
			
			figuresize.width = scalewidth - offset.width;
			figuresize.height = 1.0f - offset.height;
			figuresize.x = (1.0f - scalewidth) / 2.0f + offset.x;
			figuresize.y = 0 + offset.y;
			
			camera.rect = figuresize;
		}
	}
}
