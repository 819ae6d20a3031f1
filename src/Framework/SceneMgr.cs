/*
 * Reports the active scene's name and switches scenes asynchronously in a coroutine on a lazily
 * created singleton object. While loading it passes the engine's progress to onProgress once per
 * frame, then passes 1 and calls onEnd; either callback may be null.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 场景管理: 当前场景名，异步切场景 (进度 0..1，完成后回调一次)。
/// 挂在跨场景保留的 "SceneMgr" 节点上，切场景时不会被销毁。
/// </summary>
public class SceneMgr : MonoBehaviour
{
    private static SceneMgr _inst;
    public static SceneMgr Inst
    {
        get
        {
            if (_inst == null)
            {
                GameObject go = new GameObject("SceneMgr");
                // Keeping the object alive across loads lets the coroutine survive the scene
                // switch it started.
                DontDestroyOnLoad(go);
                _inst = go.AddComponent<SceneMgr>();
            }
            return _inst;
        }
    }

    public string CurAcitveSceneName
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    public void LoadSceneAsync(string sceneName, Action onEnd, Action<float> onProgress)
    {
        StartCoroutine(LoadScene(sceneName, onEnd, onProgress));
    }

    private IEnumerator LoadScene(string sceneName, Action onEnd, Action<float> onProgress)
    {
        AsyncOperation op = SceneManager.LoadSceneAsync(sceneName);
        if (op == null)
        {
            // 场景不存在，引擎已报错
            yield break;
        }
        while (!op.isDone)
        {
            if (onProgress != null)
            {
                onProgress(op.progress);
            }
            yield return null;
        }
        if (onProgress != null)
        {
            // The loop stops as soon as isDone is true, so the last progress it reported may be
            // below 1; this call makes sure listeners always see 1 before onEnd.
            onProgress(1f);
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }
}
