/*
 * Fetches an effect instance from the resource manager, places it relative to an optional parent,
 * and destroys it after a delay. PlayGameEffect positions and aims the transform, adds or reuses a
 * PlayEffect component, stores the callback and calls Init. Init restarts the object and schedules
 * OnReleaseObj, which runs the callback once, clears it, then destroys the game object.
 */
using UnityEngine;
using System;

namespace Game
{
    /// <summary>
    /// 播放一个绑定的特效
    /// </summary>
    public class PlayEffect : MonoBehaviour
    {
        public System.Action m_CallBack;

        /// <summary>
        /// 播放一个指定的特效
        /// </summary>
        public static PlayEffect PlayGameEffect(ObjType eType, Vector3 vPos, Vector3 vDir, GameObject FollowObj = null, float TotalTime = 0f, System.Action action = null)
        {
			Transform t = ResourceMgr.GetEffect(eType);

            if (t != null)
            {
                if(FollowObj != null)
                {
                    t.parent = FollowObj.transform;
                }

                t.localScale = Vector3.one;
                // vPos is relative to FollowObj when one is given; otherwise it is relative to the
                // transform's current parent, or to world space if there is none.
                t.localPosition = vPos;
                
                t.localRotation = Quaternion.identity;
                // The rotation is reset first, then the forward axis is pointed along vDir in
                // world space.
                t.forward = vDir;

                PlayEffect scrEffectCtrl = t.gameObject.AddMissingComponent<PlayEffect>();
                scrEffectCtrl.m_CallBack = action;

                scrEffectCtrl.Init(TotalTime);

                return scrEffectCtrl;
            }
            return null;
        }

        public void Init(float TotalTime)
        {
            gameObject.SetActive(false);
            // Switching the object off and on makes it go through its disable and enable cycle
            // again, even if it was already active.
            gameObject.SetActive(true);
            Invoke("OnReleaseObj", TotalTime);
        }

        private void OnReleaseObj()
        {
            if (m_CallBack != null)
            {
                m_CallBack();
                m_CallBack = null;
            }

            Release();
        }      

        public void Release()
        {
			Destroy(gameObject);
        }
    }
}
