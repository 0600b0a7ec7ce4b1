/*
 * Switches the view between two cameras and shows or hides two pillow objects. ChangeCamera gives
 * the bed's Interactable whichever camera becomes active and copies the old camera's pose onto it,
 * so the orbit carries on from the same viewpoint.
 */
using UnityEngine;

public class ApplicationSet : MonoBehaviour {
    [SerializeField]
    private GameObject bed;
    [SerializeField]
    private Camera mainCamera, outlineCamera;
    [SerializeField]
    private GameObject[] pillows;
    public Camera activeCamera;
    /// <summary>
    /// The two camera flags start opposite and flip together, so exactly one camera object is
    /// active after each ChangeCamera call.
    /// </summary>
    private bool isMainCameraActive = false, isOutlineCameraActive = true, isPillowVisible = false;
    private void Awake() {
        Application.targetFrameRate = 60;
        activeCamera = outlineCamera;
    }
    public void ChangeCamera() {
        if (!isMainCameraActive) {
            bed.GetComponent<Interactable>().cam = mainCamera;
            activeCamera = mainCamera;
            mainCamera.transform.position = outlineCamera.transform.position;
            mainCamera.transform.rotation = outlineCamera.transform.rotation;
        } else if (!isOutlineCameraActive) {
            bed.GetComponent<Interactable>().cam = outlineCamera;
            activeCamera = outlineCamera;
            outlineCamera.transform.position = mainCamera.transform.position;
            outlineCamera.transform.rotation = mainCamera.transform.rotation;
        }
        
        isMainCameraActive = !isMainCameraActive;
        isOutlineCameraActive = !isOutlineCameraActive;

        mainCamera.gameObject.SetActive(isMainCameraActive);
        outlineCamera.gameObject.SetActive(isOutlineCameraActive);
    }
    public void ChangePillowsVisibility() {
        isPillowVisible = !isPillowVisible;
        // Indexes the first two entries directly; any further pillows are left untouched.
        pillows[0].SetActive(isPillowVisible);
        pillows[1].SetActive(isPillowVisible);
    }
}
