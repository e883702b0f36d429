/*
 * A singleton that keeps the registered cameras in a list and enables exactly those at the highest
 * depth. It records one of them as NowActive. AutoCameraCut components add and remove themselves,
 * and each change re-runs the selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class CameraController : MonoBehaviour
{
    public static CameraController instance;

    private List<Camera> list = new List<Camera>();
    private Camera NowActive;

    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        NowActive = Main.instance.MainCamera.camera;
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetNewCamera()
    {
        // Takes the deepest camera. On a tie every camera at that depth stays enabled, and
        // NowActive ends as the last of them in list order.
        var t = list.OrderByDescending(c => c.depth).FirstOrDefault();
        foreach (var c in list)
        {
            c.enabled = (t.depth == c.depth);
            if (c.enabled) NowActive = c;
        }
    }

    public static void AddNewCamera(Camera c)
    {
        instance.list.Add(c);
        Debug.Log("Camera " + c.name + " Added.");
        instance.SetNewCamera();
    }

    public static void RemoveCamera(Camera c)
    {
        instance.list.Remove(c);
        Debug.Log("Camera " + c.name + " Removed.");
        instance.SetNewCamera();
    }
}
