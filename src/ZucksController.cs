using UnityEngine;

public class ZucksController : MonoBehaviour {

	void Awake()
	{
		// Passing the component still keeps its whole GameObject alive across scene loads.
		DontDestroyOnLoad(this);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
