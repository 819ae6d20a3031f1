/*
 * Pools instances per prefab, using the prefab component itself as the key of two dictionaries:
 * one of hidden instances waiting for reuse and one of instances handed out. Spawn takes the most
 * recently recycled instance or instantiates a new one, activates it and records it as handed out.
 * Recycle accepts only an instance found in that prefab's handed-out list, then hides it and moves
 * it to the free list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按 prefab 分组的对象池 (PoolHelper 转到这里)。Spawn 先取回收过的实例，没有就复制一个 (不设父节点);
/// 取出的实例总是激活的，复用的实例保留原父节点。Recycle 隐藏实例放回池里。
/// </summary>
public class PrefabPool
{
    private static PrefabPool _inst;
    public static PrefabPool Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = new PrefabPool();
            }
            return _inst;
        }
    }

    private Dictionary<Component, List<Component>> _free = new Dictionary<Component, List<Component>>();
    private Dictionary<Component, List<Component>> _spawned = new Dictionary<Component, List<Component>>();

    private static List<Component> GetList(Dictionary<Component, List<Component>> dict, Component prefab)
    {
        List<Component> list;
        if (!dict.TryGetValue(prefab, out list))
        {
            list = new List<Component>();
            dict.Add(prefab, list);
        }
        // 被销毁的实例不再算
        list.RemoveAll(obj => obj == null);
        return list;
    }

    public T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
    {
        List<Component> free = GetList(_free, prefab);
        T obj = null;
        if (free.Count > 0)
        {
            // Taking from the end makes reuse last-in-first-out and avoids shifting the list.
            obj = (T)free[free.Count - 1];
            free.RemoveAt(free.Count - 1);
            obj.transform.SetPositionAndRotation(position, rotation);
        }
        else
        {
            obj = Object.Instantiate(prefab, position, rotation);
        }
        obj.gameObject.SetActive(true);
        GetList(_spawned, prefab).Add(obj);
        return obj;
    }

    public void Recycle<T>(T prefab, T obj) where T : Component
    {
        // A second Recycle of the same instance, or one passed with a different prefab, finds
        // nothing to remove and returns, so the instance is not added to the free list twice.
        if (obj == null || !GetList(_spawned, prefab).Remove(obj))
        {
            return;
        }
        obj.gameObject.SetActive(false);
        GetList(_free, prefab).Add(obj);
    }

    public void RecycleAll<T>(T prefab) where T : Component
    {
        // Iterates a copy because each Recycle removes from the live list being walked.
        List<Component> spawned = new List<Component>(GetList(_spawned, prefab));
        for (int i = 0; i < spawned.Count; i++)
        {
            Recycle(prefab, (T)spawned[i]);
        }
    }

    /// <summary>
    /// 由 prefab 取出且还没回收的实例数
    /// </summary>
    public int Count<T>(T prefab) where T : Component
    {
        return GetList(_spawned, prefab).Count;
    }
}
