/*
 * Holds a fixed 50-degree pitch while matching the camera's yaw.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
    [SerializeField] public Camera camera;

    void Update() {
        transform.eulerAngles = new Vector3(50, camera.transform.eulerAngles.y, 0);
    }
}
