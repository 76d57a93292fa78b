/*
 * Holds a MirrorReflection reference; its Awake does nothing.
 */
using UnityEngine;

public class ReflectionEnabler : MonoBehaviour
{
	public MirrorReflection _MirrorReflection;

	void Awake()
	{
	}
}
