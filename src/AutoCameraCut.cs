/*
 * Registers this camera with CameraController on Start and removes it again on destroy.
 */
using UnityEngine;

public class AutoCameraCut : MonoBehaviour
{
    void Start()
    {
        CameraController.AddNewCamera(this.camera);
    }

    void OnEnable()
    {
    }

    void Update()
    {

    }

    void OnDestroy()
    {
        CameraController.RemoveCamera(this.camera);
    }
}
