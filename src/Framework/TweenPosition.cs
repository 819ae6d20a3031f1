using UnityEngine;

namespace Assets.CSScripts
{
    /// <summary>
    /// 把节点的 localPosition 从 from 匀速移到 to，用时 duration 秒; 节点首次激活时播一次，Reset 从 from 重播。
    /// </summary>
    public class TweenPosition : UITweener
    {
        public TweenPosition()
        {
            _playing = true;
        }

        /// <summary>
        /// 回到 from 重新开始
        /// </summary>
        public void Reset()
        {
            _time = 0;
            _playing = true;
            transform.localPosition = from;
        }

        protected override void Apply(Vector3 value)
        {
            transform.localPosition = value;
        }
    }
}
