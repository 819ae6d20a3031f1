/*
 * Wraps a Unity object that plays a particle effect. The child particle systems are cached when
 * the wrapper is built, so Active and Disable only reach systems that were active at that moment.
 */
using UnityEngine;

public class EffectBase
{
	private GameObject obj;
	private ParticleSystem[] AllParInChildren;
	private int MaxN;
	public GameObject gameObject { get { return obj;} }
	public EffectBase(GameObject go)
	{
		obj = go;
		AllParInChildren = go.GetComponentsInChildren<ParticleSystem>(false);
        MaxN = AllParInChildren.Length;
    }

	public void Active()
	{
		// If the object is inactive, the first call only activates it and returns. The cached
		// particle systems are replayed only when the object was already active.
		if (!obj.activeSelf)
		{
			obj.SetActive(true);
			return;
		}
		for (int i = 0; i < MaxN; i++)
			AllParInChildren[i].Play();
	}
	public void Disable()
	{
		for (int i = 0; i < MaxN; i++)
		{
			// Clear removes live particles and Stop halts emission, but the object itself stays
			// active.
			AllParInChildren[i].Clear();
			AllParInChildren[i].Stop();
		}
 	}
	public EffectBase Clone()
	{
		return new EffectBase(GameObject.Instantiate(gameObject));
	}
}
