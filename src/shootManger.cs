/*
 * Singleton MonoBehaviour that starts a game through GameEvents.uiEvent.StartGame, owns the
 * IdiomCreateMgr, and each frame passes Time.deltaTime to whatever is subscribed to BulletUpdate.
 */
using System;
using Config;
using UnityEngine;

public class shootManger : MonoBehaviour
{

    private static shootManger _inst;
    private IdiomCreateMgr _idiomMgr;
    /// <summary>
    /// Per-frame tick; Update invokes it only when something is subscribed.
    /// </summary>
    public Action<float> BulletUpdate;

    //抖动动画组件
    [SerializeField] private Animator shakeCameraAni;

    //游戏胜利
    [SerializeField] public bool isVictory;

    public static shootManger Inst
    {
        get
        {
            if (_inst == null)
            {
                _inst = GameRoot.Inst.RootObject.AddComponent<shootManger>();
            }
            return _inst;
        }
    }

    void Awake()
    {
        if (_inst == null)
        {
            _inst = this;
        }
        GameEvents.uiEvent.StartGame = _inst.StartGame;
        _idiomMgr = new IdiomCreateMgr();
    }

    void OnDestroy()
    {
        // Clears the singleton only when this object is the registered instance.
        if (_inst == this) _inst = null;
    }
    /// <summary>
    /// Enables Update again and clears the victory flag.
    /// </summary>
    private void StartGame(int stage)
    {
        _idiomMgr.StartGame();
        PageMgr.ShowPage<UIGameLayer>();
        enabled = true;
        isVictory = false;
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;
        if (BulletUpdate != null)
        {
            BulletUpdate(deltaTime);
        }
    }

    public void ClearCurGunScene()
    {

    }

    public IdiomCreateMgr idiomCreateMgr
    {
        get
        {
            return _idiomMgr;
        }
    }

    //游戏视图抖动动画
    public void PlayShakeAni()
    {
        // Update(0) applies the shake state immediately.
        shakeCameraAni.Play("cameraShake");
        shakeCameraAni.Update(0);
    }
}
