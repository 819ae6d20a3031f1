/*
 * A lazily created singleton that wraps one GamePrefabPool and hands out pooled instances by name
 * and resource folder. The word-cell style factories all take their objects from the WordCell
 * folder. Each returns the named component, adding it when the prefab lacks it, or returns null
 * when the pool gives nothing. Effects are fetched from the Effects folder by an ObjType name or a
 * raw string. RecycleGameObj returns instances to the same pool, optionally after a delay.
 * LoadSprite bypasses the pool and loads a SpriteRenderer asset straight from Resources.
 */
using UnityEngine; 
using Tools;

namespace Game
{
    public class ResourceMgr
    {
        private static string cfg_MonsterBasePath = "Prefab/Monster";
        private static string cfg_EffectsBasePath = "Prefab/Effects";

        private static string cfg_WordCellBasePath = "Prefab/WordCell";

        /// <summary>
        /// Created on the first GetInstance call; every static helper goes through it, so all of
        /// them share one pool.
        /// </summary>
        private static ResourceMgr g_Instance;

        /// <summary>
        /// The single pool behind every factory, effect getter and recycle call; objects are keyed
        /// by the names passed to GetObject.
        /// </summary>
        private GamePrefabPool m_Pool = new GamePrefabPool();
        
        public ResourceMgr()
        {

        }

        public static ResourceMgr GetInstance()
        {
            // Builds the instance on first use and returns the same one on every later call.
            if (g_Instance == null)
            {
                g_Instance = new ResourceMgr();
            }
            return g_Instance;
        }

        /// <summary>
        /// 获得单词卡片节点
        /// </summary>
        public static CellUnit CreateWordCell()
        {
            // A null result from the pool skips the component lookup, so this method returns null.
            Transform t = GetInstance().m_Pool.GetObject("CellUnit", cfg_WordCellBasePath);
            CellUnit c = null;

            if (t != null)
            {
                c = t.GetComponent<CellUnit>();
                // A prefab without the script still gets one added, so callers receive a component
                // whenever the object exists.
                if (c == null)
                {
                    c = t.gameObject.AddComponent<CellUnit>();
                }
            }
            return c;
        }

        /// <summary>
        /// 获取答题区域节点
        /// </summary>
        public static AnswerCellUnit CreateAnswerWordCell()
        {
            // Same pattern as CreateWordCell, using the AnswerCellUnit name and component from the
            // same WordCell folder.
            Transform t = GetInstance().m_Pool.GetObject("AnswerCellUnit", cfg_WordCellBasePath);
            AnswerCellUnit c = null;

            if (t != null)
            {
                c = t.GetComponent<AnswerCellUnit>();
                if (c == null)
                {
                    c = t.gameObject.AddComponent<AnswerCellUnit>();
                }
            }
            return c;
        }

        /// <summary>
        /// slot奖励提示
        /// </summary>
        public static SlotBonusTipsItem CreateSlotBonusTipsItem()
        {
            // Same fetch-then-ensure-component pattern, but for the SlotBonusTipsItem name.
            Transform t = GetInstance().m_Pool.GetObject("SlotBonusTipsItem", cfg_WordCellBasePath);
            SlotBonusTipsItem c = null;

            if (t != null)
            {
                c = t.GetComponent<SlotBonusTipsItem>();
                if (c == null)
                {
                    c = t.gameObject.AddComponent<SlotBonusTipsItem>();
                }
            }
            return c;
        }


        /// <summary>
        /// 预览--妻子
        /// </summary>
        public static WifePreview CreateWifePreview()
        {
            // Same pattern for WifePreview; it also comes from the WordCell folder.
            Transform t = GetInstance().m_Pool.GetObject("WifePreview", cfg_WordCellBasePath);
            WifePreview c = null;

            if (t != null)
            {
                c = t.GetComponent<WifePreview>();
                if (c == null)
                {
                    c = t.gameObject.AddComponent<WifePreview>();
                }
            }
            return c;
        }

        /// <summary>
        /// 预览--宝宝
        /// </summary>
        public static ChildPreview CreateChildPreview()
        {
            // Same pattern for ChildPreview.
            Transform t = GetInstance().m_Pool.GetObject("ChildPreview", cfg_WordCellBasePath);
            ChildPreview c = null;

            if (t != null)
            {
                c = t.GetComponent<ChildPreview>();
                if (c == null)
                {
                    c = t.gameObject.AddComponent<ChildPreview>();
                }
            }
            return c;
        }

        /// <summary>
        /// 特效获取
        /// </summary>
        public static Transform GetEffect(ObjType eType)
        {
            // The enum member's name string is used as the pool key inside the Effects folder.
            return GetInstance().m_Pool.GetObject(eType.ToString(), cfg_EffectsBasePath);
        }

        /// <summary>
        /// 特效获取
        /// </summary>
        public static Transform GetEffect(string eType)
        {
            return GetInstance().m_Pool.GetObject(eType, cfg_EffectsBasePath);
        }
       
        public static Sprite LoadSprite(string path)
        {
            // If nothing of type SpriteRenderer exists at path, the as-cast yields null and
            // reading .sprite throws a NullReferenceException.
            return (Resources.Load(path, typeof(SpriteRenderer)) as SpriteRenderer).sprite;
        }

        /// <summary>
        /// 回收
        /// </summary>
        public static void RecycleGameObj(string eType, Transform t, float delayTime = 0f)
        {
            // With the default delayTime of 0 the delay handling is left entirely to the pool.
            GetInstance().m_Pool.RecycleGameObj(eType, t, delayTime);
        }
    }
}
