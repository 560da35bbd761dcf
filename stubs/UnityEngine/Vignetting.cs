// A plain stand-in for the Vignetting image effect of Unity's standard assets: it keeps the
// chromatic aberration that the camera's shake sets, and paints nothing.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public float chromaticAberration;
}
