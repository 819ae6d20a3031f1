/*
 * Shows a child head image chosen by a childCell. Awake finds the image, and Init loads the
 * matching sprite and resizes the image to the sprite's native size.
 */
using Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class ChildPreview : LivingObj 
    {
        Image _imgBabyHead;

        protected T RegistCompent<T>(string path) where T : UnityEngine.Component
        {
            T component = null;
            if (transform != null)
            {
                Transform trans = transform.Find (path);
                if (trans == null)
                {
                    Debug.LogWarning (path); 
                    return component;
                }

                component = trans.GetComponent<T>();
            }
            return component;
        }

        void Awake()
        {
            _imgBabyHead = RegistCompent<Image> ("img_child_head");
        }

        void OnDestroy ()
        {
        }

        public void Init(childCell cell)
        {
            // img is padded to two digits, so an img of 3 gives "UIAtlas/judge/baby/baby_03".
            string spriteName = string.Format ("{0:S}{1:D2}", "UIAtlas/judge/baby/baby_", cell.img);
            _imgBabyHead.sprite = ResourceMgr.LoadSprite (spriteName);
            _imgBabyHead.SetNativeSize ();
        }

    }
}
