/*
 * Draws the shadow camera's render texture as a full-screen quad after the main camera renders,
 * using a shader taken from the AssetBundleLoader on "RLD_SH". Start needs both "RLD_SH" and
 * "shadow2d Camera" to exist. RefreshShadowTexture repeats the texture lookup and leaves the
 * shader alone.
 */
using UnityEngine;
[System.Serializable]
public class ShadowOverlayRenderer : MonoBehaviour
{
    public Texture shadowTexture;
    public ShadowCameraController shadowCamera;
    public Material overlayMaterial;
    public Shader overlayShader;
    public AssetBundleLoader shadowShaderHolder;
    public ShadowOverlayRenderer()
    {
    }
    public void Start()
    {
        shadowShaderHolder = (AssetBundleLoader)(GameObject.Find("RLD_SH").GetComponent(typeof(AssetBundleLoader)));
        shadowCamera = (ShadowCameraController)(GameObject.Find("shadow2d Camera").GetComponent(typeof(ShadowCameraController)));
        // This relies on ShadowCameraController.Awake having already created the texture.
        shadowTexture = shadowCamera.shadowRenderTexture;
        overlayShader = (Shader)(object)shadowShaderHolder.shadowMultiply;
    }
    public void OnPostRender()
    {
        // The material is built only once from inline ShaderLab source. Its shader is then
        // replaced by overlayShader every frame, so the inline shader serves only to create the
        // material.
        if (!overlayMaterial) overlayMaterial = new Material("Shader \"Texture Overlay\" {" + "   Properties { " + "      _MainTex (\"Base (RGB)\", 2D) = \"white\" " + "   } " + "   SubShader { " + "      Pass { " + "         SetTexture [_MainTex] " + "}" + "}" + "}");
        overlayMaterial.shader = overlayShader;
        overlayMaterial.SetTexture("_MainTex", shadowTexture);
        GL.PushMatrix();
        overlayMaterial.SetPass(0);
        GL.Color(new Color(1f, 1f, 1f, 1f));
        // LoadOrtho maps x and y from 0 to 1 across the screen, so the four vertices below cover
        // the whole viewport, each with the matching texture corner.
        GL.LoadOrtho();
        GL.Begin(GL.QUADS);
        GL.TexCoord(new Vector3(0f, 0f, 0f));
        GL.Vertex3(0f, 0f, -98.4f);
        GL.TexCoord(new Vector3(0f, 1f, 0f));
        GL.Vertex3(0f, 1f, -98.4f);
        GL.TexCoord(new Vector3(1f, 1f, 0f));
        GL.Vertex3(1f, 1f, -98.4f);
        GL.TexCoord(new Vector3(1f, 0f, 0f));
        GL.Vertex3(1f, 0f, -98.4f);
        GL.End();
        GL.PopMatrix();
    }
    public void Update()
    {
    }
    public void RefreshShadowTexture()
    {
        shadowCamera = (ShadowCameraController)(GameObject.Find("shadow2d Camera").GetComponent(typeof(ShadowCameraController)));
        shadowTexture = shadowCamera.shadowRenderTexture;
    }
}
