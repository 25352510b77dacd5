/*
 * Each frame copies only the camera controller's Y rotation onto this object and zeroes X and Z,
 * so it stays upright and turns with the camera.
 */
using UnityEngine;

public class CameraFace : MonoBehaviour
{
    public Transform target;

    private void Start()
    {
        target = FindObjectOfType<CameraController>().GetComponent<Transform>();
    }

    void Update()
    {
        FaceTextMeshToCamera();
    }

    void FaceTextMeshToCamera()
    {
        Vector3 rot = this.gameObject.transform.eulerAngles;

        rot.x = 0;
        rot.y = target.eulerAngles.y;
        rot.z = 0;

        this.gameObject.transform.eulerAngles = rot;
    }
}
