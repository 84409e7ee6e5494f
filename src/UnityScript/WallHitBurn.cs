/// <summary>
/// Lowers the attached light's intensity by one unit per second and destroys the object once 0.6
/// seconds have passed; ApplyModelShader separately gives sibling objects named "model" the
/// BmpDefSpec shader.
/// </summary>
[System.Serializable]
public class TimedLightFade : UnityEngine.MonoBehaviour
{
    private float intensity;
    private float lifeTime;
    private float fadeStep;
    
    public TimedLightFade()
    {
    }
    public virtual void Start()
    {
        intensity = this.gameObject.light.intensity;
        lifeTime = 0.6f;
        fadeStep = 0.015f;
    }
    
    public virtual void Update()
    {
        // A light starting at 2 ends near 1.4 when destroyed.
        intensity -= UnityEngine.Time.deltaTime;
        this.gameObject.light.intensity = intensity;
        lifeTime -= UnityEngine.Time.deltaTime;
        if (!(lifeTime > 0))
            UnityEngine.Object.Destroy(this.gameObject);
    }
    
    public virtual void ApplyModelShader()
    {
        // Enumerating the parent transform visits only its direct children, this object included.
        foreach (UnityEngine.Transform child in this.transform.parent)
        {
            if (child.name == "model")
            {
                child.renderer.material.shader = UnityEngine.Shader.Find("BmpDefSpec");
                continue;
            }
        }
    }
}
