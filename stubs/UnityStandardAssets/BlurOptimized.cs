// Stand-in for Unity Standard Assets' BlurOptimized image effect: only its enabled state, no blur.
namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : UnityEngine.MonoBehaviour { }
}
