// Stand-ins for the camera image effects of the engine's standard assets, which the game looks up by
// name on the main camera and only turns on and off: plain behaviours that draw nothing.
public class GlowEffect : UnityEngine.MonoBehaviour
{
}

public class SSAOEffect : UnityEngine.MonoBehaviour
{
}

public class BlurEffect : UnityEngine.MonoBehaviour
{
}
