/*
 * Orbits a camera around a target with a mouse or single-touch drag, and zooms with a two-finger
 * pinch by changing the field of view. All input is ignored while the pointer is over a UI
 * element.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Interactable : MonoBehaviour {
    [SerializeField]
    private float distanceToTarget = 10;

    [SerializeField]
    public Camera cam;
    [SerializeField]
    private Transform target;
    private Vector3 previousPosition;

    private float zoomOutMin = 25;
    private float zoomOutMax = 80;
    private void Update() {
        if (EventSystem.current.IsPointerOverGameObject(0))
            return;

        if (Input.touchCount == 2) {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers spread: a gap growing from 200 to 300 pixels gives 100, an
            // increment of 5, and lowers the field of view from 60 to 55, zooming in within the 25
            // to 80 clamp.
            float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;

            Zoom(deltaMagnitudeDiff * 0.05f);
        } else if (Input.GetMouseButtonDown(0)) {
            previousPosition = cam.ScreenToViewportPoint(Input.mousePosition);
        } else if (Input.GetMouseButton(0)) {
            Vector3 newPosition = cam.ScreenToViewportPoint(Input.mousePosition);
            Vector3 direction = previousPosition - newPosition;
            // Viewport coordinates run from 0 to 1, so a drag across the full screen width turns
            // the view 180 degrees.
            float xRotStep = -direction.x * 180f;
            float yRotStep = direction.y * 180f;
            // The camera is placed just above the target, rotated there, and then pushed back
            // along its own view axis by distanceToTarget, keeping it on a sphere around the
            // target.
            cam.transform.position = target.position + Vector3.up;
            cam.transform.Rotate(Vector3.right, yRotStep);
            cam.transform.Rotate(Vector3.up, xRotStep, Space.World);
            // Limits pitch: a roll of 170 or more means the camera flipped over the top, so pitch
            // is pinned at 90, and a pitch above 300 (a negative tilt) is reset to 0.
            if (cam.transform.eulerAngles.z >= 170) {
                cam.transform.localEulerAngles = new Vector3(90, cam.transform.localEulerAngles.y, cam.transform.localEulerAngles.z);
            } else if (cam.transform.eulerAngles.x > 300) {
                cam.transform.localEulerAngles = new Vector3(0, cam.transform.localEulerAngles.y, cam.transform.localEulerAngles.z);
            }

            cam.transform.Translate(new Vector3(0, 0, -distanceToTarget));

            previousPosition = newPosition;
        }
    }
    private void Zoom(float increment) {
        Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView - increment, zoomOutMin, zoomOutMax);
    }
}
