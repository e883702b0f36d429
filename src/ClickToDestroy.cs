/*
 * Destroys target on an NGUI OnClick or on a mouse click released over this collider.
 */
using UnityEngine;

public class ClickToDestroy : MonoBehaviour {
    public GameObject target;

	void OnClick () {
        DestroyTarget();
	}

    void OnMouseUpAsButton()
    {
        DestroyTarget();
    }

    void DestroyTarget()
    {
        Destroy(target);
    }
}
