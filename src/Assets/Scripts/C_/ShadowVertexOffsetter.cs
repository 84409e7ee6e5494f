/*
 * Tints a shadow mesh with the current theme's shadow colour. Every frame it also rebuilds some of
 * the mesh's vertices as copies of other vertices moved 0.6 world units down. The vertices to copy
 * are chosen by the exact name of the spawned prefab, with one fixed index map per shape, and an
 * object whose name matches no map is never edited. No map writes to an index it also reads from,
 * so recomputing every frame follows the object's current transform and the offset does not build
 * up.
 */
using UnityEngine;
[System.Serializable]
public class ShadowVertexOffsetter : MonoBehaviour
{
    private GameController game;
    public float yOffset;
    public float limit;
    public ShadowVertexOffsetter()
    {
    }
    public void Start()
    {
        game = (GameController)(GameObject.Find("_main").GetComponent(typeof(GameController)));
        yOffset = 0.6f;
        limit = -10f;
        Color color;
        // The theme entry is read by property name at runtime, so whatever ThemeList holds at
        // LevelIndex must expose a shadowColor that converts to Color.
        color = (Color)UnityScript.Lang.UnityRuntimeServices.GetProperty(game.ThemeList[game.LevelIndex], "shadowColor");
        renderer.material.SetColor("_Color", color);
    }
    private Vector3 Lowered(Vector3 vertex)
    {
        // Going through world space keeps the drop straight down in the scene whatever the
        // object's rotation or scale: a vertex at world (2, 3, 1) becomes world (2, 2.4, 1) and is
        // then converted back into local coordinates.
        return transform.InverseTransformPoint(transform.TransformPoint(vertex) + new Vector3(0, -yOffset, 0));
    }
    public void Update()
    {
        Mesh mesh;
        // Reading MeshFilter.mesh gives this object its own mesh instance, so edits don't reach
        // the shared asset. mesh.vertices returns an array copy that takes effect only when it is
        // assigned back.
        mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices;
        vertices = mesh.vertices;
        bool changed;
        changed = false;
        // Each map uses fixed positions, so the mesh must have more vertices than the highest
        // index used (20 for this shape, 26 for the z shape) or the indexing throws.
        if (gameObject.name == "L3_shadow_pref(Clone)")
        {
            vertices[9] = Lowered(vertices[3]);
            vertices[8] = Lowered(vertices[5]);
            vertices[15] = Lowered(vertices[7]);
            vertices[14] = Lowered(vertices[6]);
            vertices[12] = Lowered(vertices[2]);
            vertices[13] = Lowered(vertices[0]);
            vertices[11] = Lowered(vertices[4]);
            vertices[10] = Lowered(vertices[1]);
            vertices[18] = Lowered(vertices[2]);
            vertices[19] = Lowered(vertices[5]);
            mesh.vertices = vertices;
            changed = true;
        }
        // This is the same map as the L3 shape.
        if (gameObject.name == "L4_shadow_pref(Clone)")
        {
            vertices[9] = Lowered(vertices[3]);
            vertices[8] = Lowered(vertices[5]);
            vertices[15] = Lowered(vertices[7]);
            vertices[14] = Lowered(vertices[6]);
            vertices[12] = Lowered(vertices[2]);
            vertices[13] = Lowered(vertices[0]);
            vertices[11] = Lowered(vertices[4]);
            vertices[10] = Lowered(vertices[1]);
            vertices[18] = Lowered(vertices[2]);
            vertices[19] = Lowered(vertices[5]);
            mesh.vertices = vertices;
            changed = true;
        }
        if (gameObject.name == "z_shadow_pref(Clone)")
        {
            vertices[18] = Lowered(vertices[8]);
            vertices[17] = Lowered(vertices[7]);
            vertices[16] = Lowered(vertices[6]);
            vertices[10] = Lowered(vertices[0]);
            vertices[14] = Lowered(vertices[4]);
            vertices[15] = Lowered(vertices[5]);
            vertices[13] = Lowered(vertices[3]);
            vertices[12] = Lowered(vertices[2]);
            vertices[11] = Lowered(vertices[1]);
            vertices[19] = Lowered(vertices[9]);
            vertices[24] = Lowered(vertices[7]);
            vertices[23] = Lowered(vertices[0]);
            vertices[25] = Lowered(vertices[1]);
            mesh.vertices = vertices;
            changed = true;
        }
        // The four i shapes share one map, and vertex 3 is lowered twice, into 4 and into 8.
        if (gameObject.name == "i4_shadow_pref(Clone)")
        {
            vertices[4] = Lowered(vertices[3]);
            vertices[6] = Lowered(vertices[2]);
            vertices[7] = Lowered(vertices[0]);
            vertices[5] = Lowered(vertices[1]);
            vertices[8] = Lowered(vertices[3]);
            mesh.vertices = vertices;
            changed = true;
        }
        if (gameObject.name == "i3_shadow_pref(Clone)")
        {
            vertices[4] = Lowered(vertices[3]);
            vertices[6] = Lowered(vertices[2]);
            vertices[7] = Lowered(vertices[0]);
            vertices[5] = Lowered(vertices[1]);
            vertices[8] = Lowered(vertices[3]);
            mesh.vertices = vertices;
            changed = true;
        }
        if (gameObject.name == "i2_shadow_pref(Clone)")
        {
            vertices[4] = Lowered(vertices[3]);
            vertices[6] = Lowered(vertices[2]);
            vertices[7] = Lowered(vertices[0]);
            vertices[5] = Lowered(vertices[1]);
            vertices[8] = Lowered(vertices[3]);
            mesh.vertices = vertices;
            changed = true;
        }
        if (gameObject.name == "i1_shadow_pref(Clone)")
        {
            vertices[4] = Lowered(vertices[3]);
            vertices[6] = Lowered(vertices[2]);
            vertices[7] = Lowered(vertices[0]);
            vertices[5] = Lowered(vertices[1]);
            vertices[8] = Lowered(vertices[3]);
            mesh.vertices = vertices;
            changed = true;
        }
        // The cube map lowers vertices 0 to 3 into 4 to 7, one for one.
        if (gameObject.name == "cube_shadow_pref(Clone)")
        {
            vertices[4] = Lowered(vertices[0]);
            vertices[5] = Lowered(vertices[1]);
            vertices[6] = Lowered(vertices[2]);
            vertices[7] = Lowered(vertices[3]);
            mesh.vertices = vertices;
            changed = true;
        }
        // The T shape reads indices up to 9 and writes up to 19.
        if (gameObject.name == "T_shadow_pref(Clone)")
        {
            vertices[15] = Lowered(vertices[7]);
            vertices[10] = Lowered(vertices[6]);
            vertices[16] = Lowered(vertices[3]);
            vertices[17] = Lowered(vertices[0]);
            vertices[13] = Lowered(vertices[5]);
            vertices[12] = Lowered(vertices[1]);
            vertices[19] = Lowered(vertices[8]);
            vertices[18] = Lowered(vertices[9]);
            vertices[11] = Lowered(vertices[4]);
            vertices[14] = Lowered(vertices[2]);
            mesh.vertices = vertices;
            changed = true;
        }
        // The renderer is switched on only after a map has been applied, so a disabled shadow
        // stays hidden until its vertices have been moved; nothing here switches it off.
        if (changed && !gameObject.renderer.enabled) gameObject.renderer.enabled = true;
    }
}
