// Plain stand-in for the standard assets' image effect (ColorCorrectionCurves): a renderer effect,
// not rebuilt; it keeps its saturation and whether it is enabled.
namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : UnityEngine.MonoBehaviour
	{
		public float saturation = 1f;
	}
}
