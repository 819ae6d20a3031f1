/*
 * A MonoBehaviour facade over PrefabPool.Inst that forwards spawn, recycle, recycle-all and count
 * calls. The shorter Spawn overloads fill in a zero position and identity rotation. Its own role
 * is hosting coroutines, so a timed Recycle can wait the given seconds first. The single instance
 * is added lazily as a component on GameRoot's root object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class PoolHelper : MonoBehaviour {

	private static PoolHelper _inst;
	public static PoolHelper Inst {
		get
		{
			// Unity's overloaded null check means a destroyed component also counts as null here,
			// so a fresh one is added.
			if(_inst == null)
			{
				_inst = GameRoot.Inst.RootObject.AddComponent<PoolHelper>();
			}
			return _inst;
		}
	}

	public T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component {
		
		return PrefabPool.Inst.Spawn(prefab, position, rotation);
	}
	
	public T Spawn<T>(T prefab, Vector3 position) where T : Component {
		return PrefabPool.Inst.Spawn(prefab, position, Quaternion.identity);
	}
	
	public T Spawn<T>(T prefab) where T : Component {
		return PrefabPool.Inst.Spawn(prefab, Vector3.zero, Quaternion.identity);
	}

	public void Recycle<T>(T prefab, T obj) where T : Component
	{
		PrefabPool.Inst.Recycle(prefab, obj);
	}

	public void Recycle<T>(T prefab, T obj, float Time) where T : Component
	{
		// The coroutine runs on this component, so destroying it or its game object cancels any
		// pending delayed recycles.
		StartCoroutine(_recycle(prefab, obj, Time));
	}

	IEnumerator _recycle<T>(T prefab, T obj, float Time) where T : Component
	{
		yield return new WaitForSeconds(Time);
		PrefabPool.Inst.Recycle(prefab, obj);
	}

	public void RecycleAll<T>(T prefab) where T : Component {
		PrefabPool.Inst.RecycleAll(prefab);
	}
	
	public int Count<T>(T prefab) where T : Component {
		return PrefabPool.Inst.Count(prefab);
	}
}
