// Stand-in for the screen capture script (ScreenCapture with CaptureMethod). There is no renderer:
// a capture is a blank texture of the asked rectangle's size.
using UnityEngine;

public enum CaptureMethod { ReadPixels_Asynch, RenderToTex_Asynch, RenderToTex_Synch }

public class ScreenCapture : MonoBehaviour
{
    public static ScreenCapture Inst;

    void Awake() { Inst = this; }

    public Texture2D GetPartialScreenshot(CaptureMethod method, Rect rect, Camera[] cameras)
    {
        return new Texture2D((int)rect.width, (int)rect.height);
    }
}
