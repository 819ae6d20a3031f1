using UnityEngine;

namespace Assets.CSScripts
{
    /// <summary>
    /// 把节点的 localPosition 从 from 匀速移到 to，用时 duration 秒; 节点首次激活时播一次，Reset 从 from 重播。
    /// </summary>
    public class TweenPosition : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;

        private float _time;
        private bool _playing = true;

        /// <summary>
        /// 回到 from 重新开始
        /// </summary>
        public void Reset()
        {
            _time = 0;
            _playing = true;
            transform.localPosition = from;
        }

        void Update()
        {
            if (!_playing)
            {
                return;
            }
            _time += Time.deltaTime;
            float factor = duration > 0 ? Mathf.Clamp01(_time / duration) : 1f;
            transform.localPosition = Vector3.Lerp(from, to, factor);
            if (factor >= 1f)
            {
                _playing = false;
            }
        }
    }
}
