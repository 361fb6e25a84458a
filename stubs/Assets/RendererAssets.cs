// Stand-in for the renderer assets CS_Cloud, ParticleScaler and ColorCorrectionCurves: the fields the scripts set, no rendering.
using UnityEngine;

public class CS_Cloud : MonoBehaviour
{
    public float Fading;
    public float VerticalShadingInfluence;
}

public class ParticleScaler : MonoBehaviour
{
    public float particleScale = 1;
}

public class ColorCorrectionCurves : MonoBehaviour
{
    public float saturation = 1;
}
