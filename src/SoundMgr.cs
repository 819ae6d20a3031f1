/*
 * Plays background music on one dedicated AudioSource and short sound effects on a pool of extra
 * AudioSources, all attached to the same GameObject. Callers go through Inst, which adds the
 * component to the root object when no instance exists yet. Each effect takes a free source from
 * the unused list, moves it to the used list and plays it, and a coroutine hands it back once it
 * stops. When enough idle sources are already waiting, a returned one is destroyed instead. Clips
 * are loaded from Resources on first request and cached by name, and every play call returns early
 * while the player's sound setting is off.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


public class SoundMgr : MonoBehaviour
{
    private static SoundMgr instance;
    public static SoundMgr Inst {
        get
        {
            if (instance == null)
            {
                // Awake builds the music source and the pool lists, so it must run before any play
                // call; AddComponent on an active object runs it at once, and Awake then keeps
                // this same object as the instance.
                instance = GameRoot.Inst.RootObject.AddComponent<SoundMgr>();
            }
            return instance;
        }
    }


   private float musicVolume = 1f;    
   private float soundVolume= 1f;
   private string musicVolumePrefs = "MusicVolume";
   private string soundVolumePrefs = "SoundVolume";
   /// <summary>
   /// Upper bound on idle effect sources kept for reuse; see UsedToUnused.
   /// </summary>
   private int poolCount = 3;

   private AudioSource musicAudioSource;
   private List<AudioSource> unusedSoundAudioSourceList;
   private List<AudioSource> usedSoundAudioSourceList;
   private Dictionary<string, AudioClip> audioClipDict;

	/// <summary>
	/// Only the first SoundMgr becomes the instance, but every copy still creates its own music
	/// source and empty pool.
	/// </summary>
	void Awake () {
        if (instance == null)
        {
            instance = this;
        }

        musicAudioSource = this.gameObject.AddComponent<AudioSource>();
        unusedSoundAudioSourceList = new List<AudioSource>();
        usedSoundAudioSourceList = new List<AudioSource>();

        audioClipDict = new Dictionary<string, AudioClip>();
	}

	// Use this for initialization
	void Start () {
       
        // Resets both volumes to full, so a volume change made between Awake and Start is
        // overwritten here.
        musicVolume = 1.0f;
        soundVolume = 1.0f;

    }
	
    /// <summary>
    /// 播放音乐
    /// </summary>
    /// <param name="id"></param>
    /// <param name="loop"></param>
    public void PlayMusic(int id, bool loop = true)
    {
		if (!Global.gPlayerData.isPlaySound)
		{
			return ;
        }
        musicAudioSource.clip = GetAudioClip(id);
        musicAudioSource.clip.LoadAudioData();
        musicAudioSource.loop = loop;
        musicAudioSource.volume = musicVolume;
        musicAudioSource.Play();

    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="id"></param>
    public void PlaySound(int id)
    {
		if (!Global.gPlayerData.isPlaySound)
		{
			return;
		}
        // A reused source keeps whatever volume and loop it already had, with ChangeSoundVolume
        // keeping pooled volumes current; only a newly created source gets soundVolume and loop
        // off below.
        if (unusedSoundAudioSourceList.Count != 0)
        {
            AudioSource audioSource = UnusedToUsed();
            audioSource.clip = GetAudioClip(id);
            audioSource.clip.LoadAudioData();
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource));
        }
        else
        {
            // The new source is placed in the unused list and UnusedToUsed immediately takes it
            // back out, so the return value of AddAudioSource is not needed here.
            AddAudioSource();

            AudioSource audioSource = UnusedToUsed();
            audioSource.clip = GetAudioClip(id);
            audioSource.clip.LoadAudioData();
            audioSource.volume = soundVolume;
            audioSource.loop = false;
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource));

        }
    }

    /// <summary>
    /// Same flow as the id overload, but the name is used directly as the path under
    /// Resources/Audio.
    /// </summary>
    public void PlaySound(string name)
    {
		if (!Global.gPlayerData.isPlaySound)
		{
			return ;
		}
        if (unusedSoundAudioSourceList.Count != 0)
        {
            AudioSource audioSource = UnusedToUsed();
            audioSource.clip = GetAudioClip(name);
            audioSource.clip.LoadAudioData();
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource));
        }
        else
        {
            AddAudioSource();
            AudioSource audioSource = UnusedToUsed();
            audioSource.clip = GetAudioClip(name);
            audioSource.clip.LoadAudioData();
            audioSource.volume = soundVolume;
            audioSource.loop = false;
            audioSource.Play();
            StartCoroutine(WaitPlayEnd(audioSource));
        }
    }

    IEnumerator WaitPlayEnd(AudioSource audioSource)
    {
        // Polls every frame until playback ends, whether it finished or was stopped, then returns
        // the source to the pool.
        yield return new WaitUntil(() => !audioSource.isPlaying);
        UsedToUnused(audioSource);
    }

    #region AudioSource操作及目录

    private AudioClip GetAudioClip(int id)
    {     
        // The numeric id is turned into a resource name through the sound config table.
        string resource = Config.soundConfig.getInstace().getCell(id).resource;
        return GetAudioClip(resource);
    }

    private AudioClip GetAudioClip(string name)
    {
        // A failed load or a non-clip asset makes the cast yield null, and that null is cached
        // under the name, so later calls return it without loading again.
        if (!audioClipDict.ContainsKey(name))
        {
            AudioClip audioClip = Resources.Load("Audio/" + name) as AudioClip;
            audioClipDict.Add(name, audioClip);
        }
        return audioClipDict[name];
    }

    /// <summary>
    /// Returns a free source already moved to the used list, or else a brand-new one left in the
    /// unused list for the caller to claim.
    /// </summary>
    private AudioSource AddAudioSource()
    {
        if (unusedSoundAudioSourceList.Count != 0)
        {
            return UnusedToUsed();
        }
        else
        {
            AudioSource audioSource = this.gameObject.AddComponent<AudioSource>();
            unusedSoundAudioSourceList.Add(audioSource);
            return audioSource;
        }
    }

    private AudioSource UnusedToUsed()
    {

        // Takes the oldest free source; the list must not be empty here or indexing throws.
        AudioSource audioSource = unusedSoundAudioSourceList[0];

        unusedSoundAudioSourceList.RemoveAt(0);
        usedSoundAudioSourceList.Add(audioSource);
        return audioSource;
    }

    private void UsedToUnused(AudioSource audioSource)
    {
        usedSoundAudioSourceList.Remove(audioSource);

        // With poolCount 3, a source finishing while three are already idle is destroyed rather
        // than kept.
        if (unusedSoundAudioSourceList.Count >= poolCount)
        {
            Object.Destroy(audioSource);
        }
        else
        {
            unusedSoundAudioSourceList.Add(audioSource);
        }
    }
    #endregion

    #region 音量管理
    public void ChangeMusicVolume(float volume)
    {
        musicVolume = volume;
        // Applies to the music already playing; the next PlayMusic call reads musicVolume again.
        musicAudioSource.volume = volume;
    }

    public void ChangeSoundVolume(float volume)
    {
        soundVolume = volume;
        // Both idle and playing effect sources are updated so reused ones start at the new volume.
        for (int i = 0; i < unusedSoundAudioSourceList.Count; i++)
        {
            unusedSoundAudioSourceList[i].volume = volume;
        }
        for (int i = 0; i < usedSoundAudioSourceList.Count; i++)
        {
            usedSoundAudioSourceList[i].volume = volume;
        }
    }
    #endregion
}
