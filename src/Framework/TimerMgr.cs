/*
 * Runs keyed timers from a MonoBehaviour's Update: a dictionary maps each key to a Timer, and each
 * frame a snapshot of its entries is ticked by Time.deltaTime. Callbacks fire while the snapshot
 * is walked, so they can change the dictionary freely; entries removed or replaced since the
 * snapshot are skipped by comparing the stored Timer reference. Instance is set in Awake and
 * cleared in OnDestroy only if it still points at this component.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按 key 管理的计时器 (挂在 GameRoot 上，按 Time.deltaTime 计时):
/// AddTimer 到时回调一次并释放 key，AddTimerRepeat 每隔 interval 回调直到 Destroy。
/// 同一个 key 再加会替换旧的; Destroy 不存在的 key 不做事; 回调里可以增删 key (包括自己的)。
/// </summary>
public class TimerMgr : MonoBehaviour
{
    private class Timer
    {
        public float interval;
        public float left;
        public bool repeat;
        public Action callback;
    }

    public static TimerMgr Instance { get; private set; }

    private Dictionary<string, Timer> _timers = new Dictionary<string, Timer>();
    /// <summary>
    /// Reused every frame so the snapshot does not allocate a new list each Update.
    /// </summary>
    private List<KeyValuePair<string, Timer>> _ticking = new List<KeyValuePair<string, Timer>>();

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public void AddTimer(string key, float delay, Action callback)
    {
        _timers[key] = new Timer { interval = delay, left = delay, repeat = false, callback = callback };
    }

    public void AddTimerRepeat(string key, float interval, Action callback)
    {
        _timers[key] = new Timer { interval = interval, left = interval, repeat = true, callback = callback };
    }

    public void Destroy(string key)
    {
        if (key != null)
        {
            _timers.Remove(key);
        }
    }

    void Update()
    {
        if (_timers.Count == 0)
        {
            return;
        }
        _ticking.Clear();
        _ticking.AddRange(_timers);
        float dt = Time.deltaTime;
        for (int i = 0; i < _ticking.Count; i++)
        {
            string key = _ticking[i].Key;
            Timer timer;
            // 本帧里已被删除或替换的不再走
            if (!_timers.TryGetValue(key, out timer) || timer != _ticking[i].Value)
            {
                continue;
            }
            timer.left -= dt;
            if (timer.left > 0)
            {
                continue;
            }
            if (timer.repeat)
            {
                // Carries the overshoot to keep the rhythm: interval 1, left -0.2 becomes 0.8. A
                // frame longer than a whole interval (left -1.5 becomes -0.5) resets to 1, so a
                // timer fires at most once per frame.
                timer.left += timer.interval;
                if (timer.left <= 0)
                {
                    timer.left = timer.interval;
                }
            }
            else
            {
                // Removed before the callback so the callback can add a new timer under the same
                // key.
                _timers.Remove(key);
            }
            if (timer.callback != null)
            {
                timer.callback();
            }
        }
        _ticking.Clear();
    }
}
