/*
 * Persistent root of the level editor. The first instance, whether created by Inst or placed in a
 * scene, registers itself, survives scene loads and opens the EditorSelectMode page on Start. Its
 * own GameObject is exposed as RootObject for other components to attach to.
 */
using System.Security.Cryptography;
using UnityEngine;

using Game;

using Logger;

public class EditorGameRoot : MonoBehaviour
{

	private static EditorGameRoot _Inst;
    
	public static EditorGameRoot Inst
	{
		get
		{
			if (_Inst == null)
			{
                GameObject go = new GameObject("EditorGameRoot");
				_Inst = go.AddComponent<EditorGameRoot>();
			}

			return _Inst;
		}
	}

	private GameObject _rootObject;
	public GameObject RootObject
	{
		get { return _rootObject; }
	}

	void Awake() 
    {
		if (_Inst == null) 
        {
            _Inst = this;
		}

		_rootObject = gameObject;
        
        DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
        PageMgr.ShowPage<EditorSelectMode>();
	}

	void OnEnable()
	{
	}

	void Update()
	{
	}

	void LateUpdate()
	{
	}

	void OnDestroy()
	{
	}

	void OnApplicationFocus(bool hasFocus)
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}

    void OnApplicationQuit()
    {
        RegistNotification();
    }
    
    /// <summary>
    /// Set on the first RegistNotification call, so later calls return at once.
    /// </summary>
    bool isRegisted = false;
    void RegistNotification()
    {
        if (isRegisted)
        {
            return;
        }
        
        isRegisted = true;
    }

    void InitThirdPart()
	{
        
	}

}
