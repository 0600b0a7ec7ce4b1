using System.IO;
using UnityEngine;

/// <summary>
/// Takes the order's screenshots from the cameras placed round the bed. Every shot is written to
/// persistentDataPath/Screenshots/screen.jpg, over the one before.
/// </summary>
public class ScreenshotGenerator : MonoBehaviour {
    public static int captureWidth = 1920, captureHeight = 1080;
    [SerializeField]
    private Camera camera2, camera3, camera4;
    // The calls are static, so the component keeps itself and the camera of the next shot.
    private static ScreenshotGenerator instance;
    private static Camera shotCamera;

    private void Awake() {
        instance = this;
    }
    public static void ChangeCameraTo2() {
        shotCamera = instance.camera2;
    }
    public static void ChangeCameraTo3() {
        shotCamera = instance.camera3;
    }
    public static void ChangeCameraTo4() {
        shotCamera = instance.camera4;
    }
    public static void TakeScreenShot() {
        RenderTexture renderTexture = new RenderTexture(captureWidth, captureHeight, 24);
        shotCamera.targetTexture = renderTexture;
        shotCamera.Render();
        RenderTexture.active = renderTexture;
        Texture2D screenShot = new Texture2D(captureWidth, captureHeight, TextureFormat.RGB24, false);
        screenShot.ReadPixels(new Rect(0, 0, captureWidth, captureHeight), 0, 0);
        shotCamera.targetTexture = null;
        RenderTexture.active = null;
        string folder = Application.persistentDataPath + "/Screenshots";
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(folder + "/screen.jpg", screenShot.EncodeToJPG());
    }
}
