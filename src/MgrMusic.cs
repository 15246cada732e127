/*
 * Keeps one persistent audio manager that preloads every clip listed in RefMusicList from
 * Resources into an id-keyed cache, then plays music and effects from that cache. Background music
 * runs on a single looping child object, which is destroyed and recreated on each BGMPlay. Normal
 * effects get one child object per id, reused while it exists and destroyed by a coroutine once
 * playback ends. One-shot effects share one lazily created source. Settings for music, effects,
 * FPS and ping display are read from PlayerPrefs into public flags. init must run before any play
 * call, because lookups miss until the clips have loaded.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MgrMusic : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later copy destroys itself in Awake.
    /// </summary>
    public static MgrMusic Instance = null;
    private enum eResType
    {
        AB,
        CLIP
    }
    private const int MaxAudioCount = 10;
    /// <summary>
    /// PlayerPrefs keys; a setting is on when its stored int equals
    /// EnumBooleanType.EBOOLEANTYPE_TRUE. Reads of the music, effect, FPS and ping keys default to
    /// 1 when unset, while BattleOpTypeKey defaults to 0.
    /// </summary>
    public const string BattleOpTypeKey = "BattleOpTypeKey";
    public const string IsPlayBGMKey = "IsPlayBGMKey";
    public const string IsPlayClipKey = "IsPlayClipKey";
    public const string IsShowFpsKey = "IsShowFpsKey";
    public const string IsShowPingKey = "IsShowPingKey";
    private const string ResourcePath = "Audio/";
    private AudioSource BGMAudioSource = null;
    private AudioSource LastAudioSource = null;
    private AudioSource ShotAudioSource = null;
    private GameObject Obj_ShotAudioSource = null;
    /// <summary>
    /// Clips keyed by RefMusic.musicId, filled only by the load callbacks set up in init.
    /// </summary>
    private Dictionary<long, AudioClip> clipDic = new Dictionary<long, AudioClip>();
    public bool isPlayBGM = true;
    public bool isPlayClip = true;
    public bool BattleOpType = false;
    public bool isShowFps = false;
    public bool isShowPing = false;
    GameObject bgmObj;
    /// <summary>
    /// Live effect objects keyed by clip id; an entry is removed when PlayClipEndDestroy destroys
    /// its object.
    /// </summary>
    private Dictionary<long, GameObject> poolList = new Dictionary<long, GameObject>();
    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // The object is kept across scene loads, so the cache and any playing sources survive.
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this)
        {
            Destroy(transform.gameObject);
        }
    }

    public void init()
    {
        List<RefMusic> reflist = BaseRefDataSingleton<RefMusicList>.Instance.refList;
        for (int i = 0; i < reflist.Count; i++)
        {
            // Each clip loads in its own coroutine, so callbacks arrive in completion order, not
            // in list order.
            StartCoroutine(StartLoadObj(reflist[i], delegate (MusicItem musicItem)
            {
                // Add throws on a repeated key, so music ids in the list must be unique.
                clipDic.Add(musicItem.id, musicItem.auidoClip);

                // Settings are applied only once the cache holds as many clips as the list has
                // rows. Example: with 12 rows, the twelfth callback starts music id 0 if it is
                // enabled. If any clip fails to load, its callback never runs, the count never
                // gets there, the flags keep their field defaults and no music starts.
                if (clipDic.Count >= reflist.Count)
                {
                    if (PlayerPrefs.GetInt(IsPlayBGMKey, 1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
                    {
                        isPlayBGM = false;
                    }
                    else
                    {
                        isPlayBGM = true;
                        Instance.BGMPlay(0, 1f);
                    }
                    if (PlayerPrefs.GetInt(IsPlayClipKey, 1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
                    {
                        isPlayClip = false;
                    }
                    else
                    {
                        isPlayClip = true;
                    }
                    if (PlayerPrefs.GetInt(IsShowFpsKey,1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
                    {
                        isShowFps = false;
                    }
                    else
                    {
                        isShowFps = true;
                    }
                    if (PlayerPrefs.GetInt(IsShowPingKey,1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
                    {
                        isShowPing = false;
                    }
                    else
                    {
                        isShowPing = true;
                    }
                }
            }));
        }
        // Unlike the other settings, this one is set at once without waiting for the clips, and it
        // defaults to off.
        if(PlayerPrefs.GetInt(BattleOpTypeKey,0)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
        {
            BattleOpType = false;
        }
        else
        {
            BattleOpType = true;
        }
    }
    /// <summary>
    /// Re-reads only the music and effect flags; it does not start, stop or pause anything.
    /// </summary>
    public void ResetIsOn()
    {
        if (PlayerPrefs.GetInt(IsPlayBGMKey, 1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
        {
            isPlayBGM = false;

        }
        else
        {
            isPlayBGM = true;

        }
        if (PlayerPrefs.GetInt(IsPlayClipKey, 1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
        {
            isPlayClip = false;
        }
        else
        {
            isPlayClip = true;
        }
    }
    public void ResetFpsIsOn()
    {
        if (PlayerPrefs.GetInt(IsShowFpsKey,1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
        {
            isShowFps = false;
        }
        else
        {
            isShowFps = true;
        }
    }
    public void ResetPingIsOn()
    {
        if (PlayerPrefs.GetInt(IsShowPingKey,1)!= (int)EnumBooleanType.EBOOLEANTYPE_TRUE)
        {
            isShowPing = false;
        }
        else
        {
            isShowPing = true;
        }
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="id"></param>
    public void SoundPlay(long id, float volume = 1f)
    {
        // The effects flag gates playback; a cache miss logs a warning in GetABaudioClip and plays
        // nothing.
        if (!isPlayClip)
            return;

        AudioClip audioClip = GetAudioClip(id, eResType.AB);
        if (audioClip != null)
        {
            PlayClip(audioClip, volume, id);
        }
    }
    /// <summary>
    /// 播放音效(单次)
    /// </summary>
    /// <param name="id"></param>
    public void SoundPlayShot(long id, float volume = 1f)
    {
        if (!isPlayClip)
            return;

        AudioClip audioClip = GetAudioClip(id, eResType.AB);
        if (audioClip != null)
        {
            PlayClipByShot(audioClip, volume, id);
        }
    }
    /// <summary>
    /// 播放语音片段
    /// </summary>
    /// <param name="_sound"></param>
    public void Test(AudioClip _sound)
    {
        if (_sound != null)
        {
            // Plays an arbitrary clip through the pool under key 1.
            PlayClip(_sound, 1, 1);
        }
    }
    public void SoundPause(string audioname)
    {
        // The name argument is not used; this pauses whichever source PlayClip started last.
        if (LastAudioSource != null)
        {
            LastAudioSource.Pause();
        }
    }
    /// <summary>
    /// 将所有的音效都暂时
    /// </summary>
    public void SoundAllPause()
    {
        // Searches the whole scene, not just this manager's children; looping sources such as the
        // music keep playing.
        AudioSource[] allAudioSouces = UnityEngine.Object.FindObjectsOfType<AudioSource>();
        if (allAudioSouces != null && allAudioSouces.Length > 0)
        {
            for (int i = 0; i < allAudioSouces.Length; i++)
            {
                if (!allAudioSouces[i].loop)
                {
                    allAudioSouces[i].Pause();
                }
            }
        }
    }
    public void SoundStop(string audioname)
    {
        // Finds a direct child by its GameObject name, for example "SoundClip _ 5" for effect id
        // 5, and pauses it rather than stopping it.
        Transform t = transform.Find(audioname);
        if (t != null)
        {
            GameObject obj = t.gameObject;
            if (obj != null)
            {
                AudioSource audiosource = obj.GetComponent<AudioSource>();
                if (audiosource != null)
                {
                    audiosource.Pause();
                }
            }
        }
    }
    /// <summary>
    /// 设置音量
    /// </summary>
    public void BGMSetVolume(float volume)
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.volume = volume;
        }
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="id"></param>
    public void BGMPlay(long id = 0, float volume = 1f)
    {
        // Stopping first destroys the previous music object, so at most one music source exists,
        // and music still stops when the flag is off.
        this.BGMStop();

        if (!isPlayBGM)
        {
            return;
        }
        if (BGMAudioSource != null && BGMAudioSource.isPlaying)
        {
            return;
        }
        AudioClip audioClip = GetAudioClip(id, eResType.AB);
        if (audioClip != null)
        {
            PlayLoopBGMAudioClip(audioClip, volume);
        }
    }
    /// <summary>
    /// 暂停背景音乐
    /// </summary>
    public void BGMPause()
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.Pause();
        }
    }
    /// <summary>
    /// 停止播放背景音乐
    /// </summary>
    public void BGMStop()
    {
        // The whole object is destroyed, not just the source, so BGMPause, BGMReplay and
        // BGMSetVolume have nothing to act on until BGMPlay runs again.
        if ((BGMAudioSource != null)&&BGMAudioSource.gameObject)
        {
            UnityEngine.Object.Destroy(BGMAudioSource.gameObject);
            BGMAudioSource = null;
        }
    }
    public void BGMReplay()
    {
        if (BGMAudioSource != null)
        {
            BGMAudioSource.Play();
        }
    }
    /// <summary>
    /// 根据id获取声音文件
    /// </summary>
    private AudioClip GetAudioClip(long id, eResType type = eResType.AB)
    {
        AudioClip audioClip = null;
        // Only the AB path reads the cache; CLIP returns null.
        switch (type)
        {
            case eResType.AB:
                audioClip = GetABaudioClip(id);
                break;
            case eResType.CLIP:
                break;
        }
        return audioClip;
        
    }
    /// <summary>
    /// 异步获取资源文件(AB包加载方式)
    /// </summary>
    /// <param name="aduioname"></param>
    /// <returns></returns>
    private IEnumerator GetAbAudioClip(string aduioname)
    {
        yield return null;
    }
    /// <summary>
    /// 从已加载的声音中获取资源文件
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private AudioClip GetABaudioClip(long id)
    {
        if (clipDic.ContainsKey(id))
        {
            return clipDic[id];
        }
        Debug.LogWarning("music资源文件没有找到 -----  "+id);
        return null;
    }
    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    /// <param name="isloop"></param>
    /// <param name="name"></param>
    private void PlayBGMAudioClip(AudioClip audioClip, float volume = 1f, bool isloop = false, string name = null)
    {
        if (audioClip == null)
        {
            return;
        }
        // The object is a child of this manager, so it persists with it across scenes;
        // BGMAudioSource then points at this newest source.
        bgmObj = new GameObject(name);//创建的物体
        bgmObj.transform.parent = transform;//任何东西当它的子物体的时候
        AudioSource audioSource = bgmObj.AddComponent<AudioSource>();//把音频添加给创建的物体
        audioSource.clip = audioClip;//音频源
        audioSource.volume = volume;
        audioSource.loop = isloop;
        audioSource.pitch = 1f;
        audioSource.Play();
        BGMAudioSource = audioSource;
    }
    /// <summary>
    /// 只播放一次
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    /// <param name="name"></param>
    private void PlayOnceBGMAudioClip(AudioClip audioClip, float volume = 1f, string name = null)
    {
        this.PlayBGMAudioClip(audioClip, volume, false, (name == null) ? "BGMSound" : name);
    }
    /// <summary>
    /// 播放背景音乐(循环)
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    /// <param name="name"></param>
    private void PlayLoopBGMAudioClip(AudioClip audioClip, float volume = 1f, string name = null)
    {
        this.PlayBGMAudioClip(audioClip, volume, true, (name == null) ? "LoopSound" : name);
    }
    /// <summary>
    /// 播放声音片段
    /// </summary>
    /// <param name="audioClip"></param>
    /// <param name="volume"></param>
    /// <param name="id"></param>
    /// <param name="delayTime"></param>
    private void PlayClip(AudioClip audioClip, float volume, long id, float delayTime = 0f)
    {
        if (audioClip == null)
        {
            return;
        }
        GameObject obj;
        AudioSource audioSource;
        // A new object is built only for an id with no live object. A reused object keeps the clip
        // it was created with, and only its volume changes.
        if (!poolList.ContainsKey(id))
        {
            obj = new GameObject("SoundClip _ " + id);//创建的物体
            obj.transform.parent = transform;//任何东西当它的子物体的时候
            audioSource = obj.AddComponent<AudioSource>();//把音频添加给创建的物体
            poolList.Add(id, obj);
            audioSource.pitch = 1f;
            audioSource.volume = volume;
            audioSource.clip = audioClip;
        }
        else
        {
            obj = poolList[id];
            audioSource = poolList[id].GetComponent<AudioSource>();
            audioSource.volume = volume;
        }

        audioSource.Play();
        // Each play starts another cleanup coroutine for the same object; whichever one finds the
        // source stopped destroys the object and frees the id.
        StartCoroutine(PlayClipEndDestroy(audioClip, obj, audioSource, id));
        LastAudioSource = audioSource;
    }
    private void PlayClipByShot(AudioClip audioClip, float volume, long id, float delayTime = 0f)
    {
        if (audioClip == null)
        {
            return;
        }
        // Created on first use and not parented to this manager; PlayOneShot lets overlapping
        // shots mix on this single source.
        if(Obj_ShotAudioSource == null)
        {
            Obj_ShotAudioSource = new GameObject("SoundClip Shot");//创建的物体
            ShotAudioSource = Obj_ShotAudioSource.AddComponent<AudioSource>();//把音频添加给创建的物体
        }
        ShotAudioSource.pitch = 1f;
        ShotAudioSource.volume = volume;
        ShotAudioSource.clip = audioClip;
        ShotAudioSource.PlayOneShot(audioClip);
    }
    /// <summary>
    /// 播放完成该音效组件销毁
    /// </summary>
    /// <param name="audioclip"></param>
    /// <param name="soundobj"></param>
    /// <param name="source"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    IEnumerator PlayClipEndDestroy(AudioClip audioclip, GameObject soundobj, AudioSource source, long id)
    {
        if (soundobj == null || audioclip == null)
        {
            yield break;
        }
        // Waits the clip length times timeScale plus one second: a 2 s clip waits 3 s at timeScale
        // 1 and 2 s at timeScale 0.5.
        yield return new WaitForSeconds(audioclip.length * Time.timeScale + 1);
        if (source == null)
        {
            yield break;
        }
        // Still playing means the source was replayed meanwhile, so the wait starts over in a
        // fresh coroutine.
        if (source.isPlaying)//还在播放
        {
            StartCoroutine(PlayClipEndDestroy(audioclip, soundobj, source, id));
            yield return (null);
        }
        else
        {
            // Removing the id lets the next PlayClip for it build a new object.
            poolList.Remove(id);
            Destroy(soundobj);

        }
    }
    /// <summary>
    /// 等待音效播放完成
    /// </summary>
    /// <param name="audioclip"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    IEnumerator PlayClipEnd(AudioClip audioclip, long id)
    {
        if (audioclip != null)
        {
            yield return new WaitForSeconds(audioclip.length * Time.timeScale);
        }
        yield break;
    }
    public IEnumerator StartLoadObj(RefMusic refMusic, System.Action<MusicItem> _callback)
    {
        // Loads from a Resources folder at Audio/ plus the row's musicName, given without a file
        // extension.
        ResourceRequest resouceRequest = Resources.LoadAsync<AudioClip>(ResourcePath + refMusic.musicName);
        yield return resouceRequest;
        if (resouceRequest.asset != null)
        {
            AudioClip audioClip = resouceRequest.asset as AudioClip;
            MusicItem musicItem = new MusicItem();
            musicItem.id = refMusic.musicId;
            musicItem.auidoClip = audioClip;
            _callback(musicItem);
        }
        else
        {
            // A missing asset only logs a warning, and the callback is not called.
            DebugGame.LogWarning(ResourcePath + refMusic.musicName + " 没有obj预制  ");
        }

        yield return null;
    }

}
/// <summary>
/// Pairs a loaded clip with its music id so that init's callback can cache it.
/// </summary>
public class MusicItem
{
    public long id;
    public AudioClip auidoClip;

}
