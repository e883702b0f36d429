/*
 * Loads a Resources texture named by the localized string for key, under texturePath when that
 * isn't empty, and assigns it to this object's GUITexture.
 */
using UnityEngine;

public class GUITextureLocalize : MonoBehaviour
{
	public string key;
  public string texturePath;
	
	void Start ()
	{
		if (!string.IsNullOrEmpty(key))
		{
			value = Localization.Get(key);
		}
	}
	
	public string value
	{
      set
        {
            Debug.Log("texpath:" + texturePath);
            Debug.Log("value:" + value);
            var t = Resources.Load<Texture>( (texturePath == string.Empty ? string.Empty : texturePath + "/" ) + value);
			GUITexture gt = GetComponent<GUITexture>();
			
			gt.texture = t;
		}
	}
}
