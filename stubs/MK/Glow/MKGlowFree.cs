// Plain stand-in for the MK Glow Free image effect (a renderer's post effect): it only keeps its
// settings, as nothing is drawn here.
using UnityEngine;

namespace MK.Glow
{
	public class MKGlowFree : MonoBehaviour
	{
		public float BlurSpreadInner;
	}
}
