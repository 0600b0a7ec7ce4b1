/*
 * Drags a strip horizontally by the pointer's pixel delta, within limits set by its two edge
 * markers.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Pallete : MonoBehaviour, IDragHandler {
    [SerializeField]
    private Transform leftTexture, rightTexture;
    [SerializeField]
    private float minX = 0.1f, maxX = 0.9f;
    private bool canDrag = true;
    public void OnDrag(PointerEventData eventData) {
        // Past minX, rightward drags are blocked; with the right edge under maxX, leftward drags
        // are blocked, and this second check wins when both hold. Otherwise canDrag keeps its
        // previous value.
        if(Camera.main.ScreenToViewportPoint(leftTexture.transform.position).x > minX) {
            canDrag = !(eventData.delta.x > 0);
        }
        if (Camera.main.ScreenToViewportPoint(rightTexture.transform.position).x < maxX) {
            canDrag = !(eventData.delta.x < 0);
        }
        if (canDrag) {
            transform.position = new Vector3(transform.position.x + eventData.delta.x, transform.position.y, transform.position.z);
        }
    }
}
