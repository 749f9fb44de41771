/*
 * Keeps one SoundManager across scene loads and gives it pools of AudioSources for BGM, SE and
 * voice clips, each chosen by index from its clip array. Awake removes extra copies and builds the
 * pools. Start loads the saved BGM and SE volumes. Every frame, Update copies the shared
 * SoundVolume's mute flag and volumes onto every source, so a write such as ConfigManager's to
 * volume.BGM takes effect on the next frame. Instance finds the object lazily with
 * FindObjectOfType.
 */
using UnityEngine;

/// <summary>
/// サウンドを一元管理するクラスです。
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Instance caches the object here. Reset clears it, so the next access searches the scene
    /// again.
    /// </summary>
    protected static SoundManager instance = null;

    /// <summary>
    /// BGM再生に使用するオーディオソースの数を決めます。
    /// </summary>
    protected const int BGM_SOURCE_NUM = 4;

    /// <summary>
    /// SE再生に使用するオーディオソースの数を決めます。
    /// </summary>
    protected const int SE_SOURCE_NUM = 8;

    /// <summary>
    /// ボイス再生に使用するオーディオソースの数を決めます。
    /// </summary>
    protected const int VOICE_SOURCE_NUM = 8;

    public AudioClip[] bgm;
    public AudioClip[] se;
    public AudioClip[] voice;
    public SoundVolume volume = new SoundVolume();

    private AudioSource[] bgmSources = new AudioSource[BGM_SOURCE_NUM];
    private AudioSource[] seSources = new AudioSource[SE_SOURCE_NUM];
    private AudioSource[] voiceSources = new AudioSource[VOICE_SOURCE_NUM];
    
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (SoundManager)FindObjectOfType(typeof(SoundManager));

                if (instance == null)
                {
                    // The error is only logged, so callers of Instance then get null.
                    Debug.LogError("SoundManager Instance Error");
                }
            }
            
            return instance;
        }
    }

    /// <summary>
    /// インスタンスが存在していたとしても、強制的にインスタンスを生成し直します。
    /// </summary>
    public void Reset()
    {
        SoundManager.instance = null;
    }

    void Awake()
    {
		// Check if another instance of the SoundManager exists || 检查是否存在另一个SoundManager
        if (GameObject.FindGameObjectsWithTag("SoundManager").Length > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            // SoundManager shouldn't be destroyed in new scene || SoundManager 不应该在新的场景中被摧毁
            DontDestroyOnLoad(gameObject);
        }

        // BGM sources loop, while SE and voice sources play their clip once.
        for (int i = 0; i < bgmSources.Length; ++i)
        {
            bgmSources[i] = gameObject.AddComponent<AudioSource>();
            bgmSources[i].loop = true;
        }

        for (int i = 0; i < seSources.Length; ++i)
        {
            seSources[i] = gameObject.AddComponent<AudioSource>();
        }

        for (int i = 0; i < voiceSources.Length; ++i)
        {
            voiceSources[i] = gameObject.AddComponent<AudioSource>();
        }
    }

    void Start()
    {
        // Reads the same keys ConfigManager saves its sliders under. Voice volume is not loaded
        // and stays at its default.
        this.volume.BGM = PlayerPrefs.GetFloat("__SOUND_BGM__", CommonConsts.INIT_SOUND_BGM);
        this.volume.SE = PlayerPrefs.GetFloat("__SOUND_SE__", CommonConsts.INIT_SOUND_SE);
    }

    void Update()
    {
        foreach (AudioSource source in bgmSources)
        {
            source.mute = this.volume.Mute;
        }

        foreach (AudioSource source in seSources)
        {
            source.mute = this.volume.Mute;
        }

        foreach (AudioSource source in voiceSources)
        {
            source.mute = this.volume.Mute;
        }

        foreach (AudioSource source in bgmSources)
        {
            source.volume = this.volume.BGM;
        }

        foreach (AudioSource source in seSources)
        {
            source.volume = this.volume.SE;
        }

        foreach (AudioSource source in voiceSources)
        {
            source.volume = this.volume.Voice;
        }
    }

    public void PlayBGM(int index)
    {
        // Each BGM index has its own source, so index 2 plays bgm[2] on bgmSources[2]. Only
        // indices below 4 and below bgm.Length play. If that source already holds the same clip,
        // it is not restarted.
        if (0 > index || bgm.Length <= index || bgmSources.Length <= index || bgmSources[index].clip == bgm[index])
        {
            return;
        }

        bgmSources[index].Stop();
        bgmSources[index].clip = bgm[index];
        bgmSources[index].Play();
    }

    public void StopBGM()
    {
        foreach (AudioSource source in bgmSources)
        {
            source.Stop();
            // Clearing the clip lets a later PlayBGM start the same index again.
            source.clip = null;
        }
    }

    public void PlaySE(int index)
    {
        if (0 > index || se.Length <= index)
        {
            return;
        }

        // The first idle source out of the eight takes the clip. If all eight are playing, the
        // request is dropped.
        foreach (AudioSource source in seSources)
        {
            if (!(source.isPlaying))
            {
                source.clip = se[index];
                source.Play();
                break;
            }
        }
    }

    public void StopSE()
    {
        foreach (AudioSource source in seSources)
        {
            source.Stop();
            source.clip = null;
        }
    }

    public void PlayVoice(int index)
    {
        if (0 > index || voice.Length <= index)
        {
            return;
        }

        // Voice uses the same rule: the first idle source plays, and otherwise the request is
        // dropped.
        foreach (AudioSource source in voiceSources)
        {
            if (!(source.isPlaying))
            {
                source.clip = voice[index];
                source.Play();
                break;
            }
        }
    }

    public void StopVoice()
    {
        foreach (AudioSource source in voiceSources)
        {
            source.Stop();
            source.clip = null;
        }
    }
}
