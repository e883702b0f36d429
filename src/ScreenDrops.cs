/*
 * Sits one unit forward with no local rotation and rescales every frame to fill the camera's view
 * at that distance. The component disables itself when no camera is found.
 */
using System;
using UnityEngine;

public class ScreenDrops : MonoBehaviour
{
    public Camera cam = null;

    public void Start()
    {
        if (cam == null) cam = Camera.main;
        if (cam == null) this.enabled = false;
        else if (cam.nearClipPlane >= 1.0) Debug.LogWarning("ScreenDrops::Start() Camera nearClipPlane should be lower than 1.0");
        transform.localPosition = Vector3.forward;
        transform.localEulerAngles = Vector3.zero;
    }

    public void Update()
    {
        // At distance 1 the visible height is 2·tan(fov/2), which is about 1.155 for fov 60; in
        // landscape this is multiplied by the aspect to cover the wider width.
        if (cam.pixelHeight >= cam.pixelWidth) transform.localScale = 2f * (float)Math.Tan(cam.fieldOfView / 2f * Mathf.Deg2Rad) * Vector3.one;
        else transform.localScale = 2f * (float)Math.Tan(cam.fieldOfView / 2f * Mathf.Deg2Rad) * cam.aspect * Vector3.one;
    }
}
