/*
 * Renders this camera into a 758 by 1024 render texture that ShadowOverlayRenderer draws over the
 * main view. Each Update sets the viewport height from the screen's proportions against a 600 by
 * 800 reference. After each render the viewport is shrunk to a tiny corner until the next Update
 * restores it. The texture is released when the component is destroyed.
 */
using UnityEngine;
[System.Serializable]
public class ShadowCameraController : MonoBehaviour
{
    public RenderTexture shadowRenderTexture;
    public ShadowOverlayRenderer overlayRenderer;
    public int warmupFrames;
    public Rect viewportRect;
    public float widthRatio;
    public float heightRatio;
    public float screenWidth;
    public float screenHeight;
    public ShadowCameraController()
    {
    }
    public void Awake()
    {
        shadowRenderTexture = new RenderTexture(512, 512, 24);
        shadowRenderTexture.isPowerOfTwo = false;
        shadowRenderTexture.width = 758;
        shadowRenderTexture.height = 1024;
        RenderTexture.active = shadowRenderTexture;
        camera.targetTexture = shadowRenderTexture;
    }
    public void Start()
    {
        warmupFrames = 2;
        overlayRenderer = (ShadowOverlayRenderer)(GameObject.Find("Main Camera").GetComponent(typeof(ShadowOverlayRenderer)));
    }
    public void Update()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        widthRatio = screenWidth / 600;
        heightRatio = screenHeight / 800;
        // The height works out to heightRatio / widthRatio: on a 1200 by 800 screen that is 1 / 2,
        // so the camera fills the lower half.
        camera.rect = new Rect(0f, 0f, 1f, heightRatio * 100 / widthRatio * 0.01f);
    }
    public void OnPostRender()
    {
        camera.rect = new Rect(0.999f, 0.999f, 0.001f, 0.001f);
    }
    public void OnDestroy()
    {
        shadowRenderTexture.Release();
    }
}
