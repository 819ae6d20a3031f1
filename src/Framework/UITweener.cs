/*
 * Base for the tweens: while _playing, Update adds Time.deltaTime to _time, turns it into a 0..1
 * factor and hands the lerped value to Apply, stopping once the factor reaches 1.
 */
using UnityEngine;

namespace Assets.CSScripts
{
    /// <summary>
    /// 把一个 Vector3 值从 from 匀速变到 to，用时 duration 秒; 子类决定这个值用在哪里。
    /// </summary>
    public abstract class UITweener : MonoBehaviour
    {
        public Vector3 from;
        public Vector3 to;
        public float duration = 1f;

        protected float _time;
        protected bool _playing;

        protected abstract void Apply(Vector3 value);

        void Update()
        {
            if (!_playing)
            {
                return;
            }
            _time += Time.deltaTime;
            // Duration 2 at _time 0.5 gives 0.25; a duration of zero or less jumps straight to the
            // end value.
            float factor = duration > 0 ? Mathf.Clamp01(_time / duration) : 1f;
            Apply(Vector3.Lerp(from, to, factor));
            if (factor >= 1f)
            {
                _playing = false;
            }
        }
    }
}
