/*
 * Shows a portrait chosen by a wifeCell. Awake finds img_wife, and Init loads the sprite and sizes
 * the image to it.
 */
using Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class WifePreview : LivingObj 
    {
        Image _imgWife;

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
            _imgWife = RegistCompent<Image> ("img_wife");
        }

        void OnDestroy ()
        {
        }

        public void Init(wifeCell cell)
        {
            // img is padded to two digits, so 12 gives "UIAtlas/woman/12".
            string spriteName = string.Format ("{0:S}{1:D2}", "UIAtlas/woman/", cell.img);
            _imgWife.sprite = ResourceMgr.LoadSprite (spriteName);
            _imgWife.SetNativeSize ();
        }
    }
}
