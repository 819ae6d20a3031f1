/*
 * Renders one row of the slot bonus tips: three identical slot icons, a bonus image and a count.
 * Awake expects children img_icon0 to img_icon2, img_bonus and txt_num. Init fills them from a
 * slotCell, loading sprites from the slot atlas path and sizing each image to its sprite.
 */
using System; 
using Config;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game
{
    public class SlotBonusTipsItem : LivingObj 
    {
        Image[] _imgIcons;
        Image _imgBonus;

        Text _textNum;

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


        /// <summary>
        /// Adds a listener that plays the button sound and then passes the child's name to onClick.
        /// Returns null when the child or its Button is missing.
        /// </summary>
        protected Button RegistBtnAndClick(string path,Action<string> onClick)
        {
            Button component = null;
            if (transform!=null)
            {
                Transform trans=transform.Find (path);
                if (trans == null)
                {
                    Debug.LogWarning (path);//transform 空的
                    return component;
                }

                component =  trans.GetComponent<Button>();

                if (component == null)
                {
                    return component;
                }
                component.onClick.AddListener(()=>{
                    SoundMgr.Inst.PlaySound("button");
                    onClick(trans.name);
                });
            }
            return component;
        }

        void Awake()
        {
            // Holds exactly three icons. Init loops over the same count, so both loops must change
            // together.
            _imgIcons = new Image[3];
            for (int i = 0; i < 3; i++) {
                _imgIcons [i] = RegistCompent<Image> ("img_icon" + i);
            }

            _imgBonus = RegistCompent<Image> ("img_bonus");
            _textNum = RegistCompent<Text> ("txt_num");
        }

        void OnDestroy ()
        {
        }

        public void Init(slotCell cell)
        {
            // slotImg is padded to two digits, so 7 gives "UIAtlas/slot/07". One sprite is loaded
            // and shared by all three icons.
            string slotSpriteName = string.Format ("{0:S}{1:D2}", "UIAtlas/slot/", cell.slotImg);
            Sprite slotSprite = ResourceMgr.LoadSprite (slotSpriteName);
            for (int i = 0; i < 3; i++) {
                _imgIcons [i].sprite = slotSprite;
                _imgIcons [i].SetNativeSize ();
            }

            string bonusImgSpriteName = string.Format ("{0:S}{1:D2}", "UIAtlas/slot/", cell.bonusImg);
            _imgBonus.sprite = ResourceMgr.LoadSprite (bonusImgSpriteName);
            _imgBonus.SetNativeSize ();
            // The count gets an x prefix, so a num of 5 shows "x5".
            _textNum.text = string.Format ( "x{0:D}", cell.num);
        }
    }
}
