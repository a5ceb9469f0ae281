// Stand-in for the camera image effects CC_RadialBlur, SimpleLuminance and GlassBroken: plain
// holders of the values the game sets; nothing is drawn.
using UnityEngine;

public class CC_RadialBlur : MonoBehaviour
{
	public float amount = 0.1f;
}

public class SimpleLuminance : MonoBehaviour
{
	public float saturation = 1f;
}

public class GlassBroken : MonoBehaviour
{
}
