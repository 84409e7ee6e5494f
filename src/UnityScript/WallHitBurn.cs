[System.Serializable]
public partial class TimedLightFade : UnityEngine.MonoBehaviour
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
        intensity -= UnityEngine.Time.deltaTime;
        this.gameObject.light.intensity = intensity;
        lifeTime -= UnityEngine.Time.deltaTime;
        if (!(lifeTime > 0))
            UnityEngine.Object.Destroy(this.gameObject);
    }
    
    public virtual void ApplyModelShader()
    {
        UnityEngine.Transform temp_transform;
        foreach (UnityEngine.Transform temp_transform_1 in this.transform.parent)
        {
            temp_transform = ((UnityEngine.Transform)(Boo.Lang.Runtime.RuntimeServices.Coerce(temp_transform_1, typeof(UnityEngine.Transform))));
            if (temp_transform.name == "model")
            {
                temp_transform.renderer.material.shader = UnityEngine.Shader.Find("BmpDefSpec");
                continue;
            }
        }
    }
}
