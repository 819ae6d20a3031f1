/*
 * Loads one prefab per type key from Resources at BasePath/eType and caches an inactive instance
 * of it as a template. Spawning and recycling copies are handed to PoolHelper.Inst.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tools
{
public class GamePrefabPool : MonoBehaviour
{
	Dictionary<string, Transform> CacheDict = new Dictionary<string, Transform>();

	public Transform GetObject(string eType, string BasePath)
	{
		Transform tran = null;
		// Failed loads are cached too, so a missing prefab is never reloaded. BasePath is used
		// only on the first request for a key.
		if (!CacheDict.TryGetValue(eType, out tran))
		{
			tran = CreateNew(eType, BasePath);
			CacheDict.Add(eType, tran);
		}
		// A missing prefab gives null, which the callers check.
		return tran == null ? null : PoolHelper.Inst.Spawn(tran);
	}
    public void RecycleGameObj(string eType, Transform tran, float delayTime )
    {
        Transform tempTran = null;
        if (CacheDict.TryGetValue(eType, out tempTran))
        {
            PoolHelper.Inst.Recycle(tempTran, tran, delayTime);
        }
        else { Object.Destroy(tran.gameObject, delayTime); }
    }

    private Transform CreateNew(string eType, string BasePath)
	{
		string path = BasePath + "/" + eType;
		GameObject pObj = Resources.Load<GameObject>(path);
		if (pObj != null)
		{
			pObj = GameObject.Instantiate(pObj);
			// The template is kept inactive so the cached copy itself does not show or run in the
			// scene.
			pObj.SetActive(false);
            return pObj.transform;
		}
        return null;
	}


}
}
