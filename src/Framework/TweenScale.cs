using UnityEngine;

namespace Assets.CSScripts
{
    /// <summary>
    /// 把节点的 localScale 从 from 匀速变到 to，用时 duration 秒。
    /// </summary>
    public class TweenScale : UITweener
    {
        /// <summary>
        /// 让 go 从当前缩放在 duration 秒内变到 scale (没有本组件就挂上)
        /// </summary>
        public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
        {
            TweenScale tween = go.GetComponent<TweenScale>();
            if (tween == null)
            {
                tween = go.AddComponent<TweenScale>();
            }
            tween.from = go.transform.localScale;
            tween.to = scale;
            tween.duration = duration;
            tween._time = 0;
            tween._playing = true;
            return tween;
        }

        protected override void Apply(Vector3 value)
        {
            transform.localScale = value;
        }
    }
}
