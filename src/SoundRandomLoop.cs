using UnityEngine;

public class SoundRandomLoop : MonoBehaviour
{

	public Vector2 Span;
	private float wait;

	// Use this for initialization
	void Start ()
	{
		SetWait ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		wait -= Time.deltaTime;
		if (wait <= 0) {
				// Stop before Play makes the clip restart from the beginning.
				this.audio.Stop ();
				this.audio.Play ();
				SetWait ();
		}
	}

	void SetWait ()
	{
		// Float Range includes both ends of Span.
		wait = Random.Range (Span.x, Span.y);
	}
}
