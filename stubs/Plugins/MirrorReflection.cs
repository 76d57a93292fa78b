// Stand-in for the MirrorReflection renderer script (a planar reflection effect on the lane):
// an empty component, since nothing is rendered here.
using UnityEngine;

public class MirrorReflection : MonoBehaviour
{
}
