/*
 * Plays background music and sound effects from one object that outlives scene loads. The first
 * read of Instance spawns the "SoundManger" prefab from Resources; Awake restores an on/off volume
 * from PlayerPrefs, and Start picks one of two background clips at random and plays it. Named
 * effects share one AudioSource, so a new effect cuts off the one playing, while UI clips play as
 * one-shots that can overlap. openSound and closeSound switch the volume between 1 and 0 and store
 * it.
 */
using UnityEngine;

public class SoundManger : MonoBehaviour
{
    private static SoundManger instance;

    public static SoundManger Instance
    {
        get
        {
            if (instance == null)
            {
                // Loads and instantiates the prefab on first access; the prefab must carry a
                // SoundManger component or GetComponent returns null.
                instance = Instantiate(Resources.Load<GameObject>("SoundManger")).GetComponent<SoundManger>();
            }
            return instance;
        }
    }

    /// <summary>
    /// 背景音乐的总播放的音频
    /// </summary>
    public AudioSource bgAudioSource;
    /// <summary>
    /// 点击按钮的总播放的音频
    /// </summary>
    public AudioSource soundAudioSource;

    //用于保存背景和 按钮的音频文件
    public AudioClip bg1;
    public AudioClip bg2;
    public AudioClip button;
    public AudioClip start;
    public AudioClip finish;
    public AudioClip fail;
    public AudioClip victory;
    public AudioClip Kill;
    /// <summary>
    /// 界面音效列表，按名字播放
    /// </summary>
    public AudioClip[] uiClips;
    /// <summary>
    /// 天气背景音
    /// </summary>
    public AudioSource weatherAudioSource;

    public float volume = 1;

    

    private void Awake()
    {
        // Only a stored value of exactly 1 turns sound on; with no stored value the default 1
        // applies, and the 0 written by closeSound mutes.
        if (PlayerPrefs.GetFloat("SoundVolume", 1f) == 1f)
        {
            volume = 1f;
        }
        else
        {
            volume = 0f;
        }

        // Keeps the audio object, and the music playing on it, alive across scene loads.
        DontDestroyOnLoad(gameObject);
        //声音大小
        bgAudioSource.volume = volume;

        soundAudioSource.volume = volume;

    }
    // Start is called before the first frame update
    void Start()
    {
        //随机赋予背景音乐
        if (Random.Range(0, 2) == 0)
        {
            bgAudioSource.clip = bg1;
        }
        else
        {
            bgAudioSource.clip = bg2;
        }

        //设置自动播放
        bgAudioSource.Play();
    }

    public void SetUp()
    {

    }

    public void openSound()
    {
        volume = 1;
        // Stored so that Awake restores the same on or off state on the next launch.
        PlayerPrefs.SetFloat("SoundVolume", volume);
        bgAudioSource.volume = volume; 
        soundAudioSource.volume = volume;
    }

    public void closeSound()
    {
        volume = 0;
        PlayerPrefs.SetFloat("SoundVolume", volume);
        bgAudioSource.volume = 0;
        soundAudioSource.volume = 0;
    }

    /// <summary>
    /// 播放音频
    /// </summary>
    /// <param name="audioName"></param>
    public void PlaySound(string audioName)
    {
        // A name matching none of these leaves the previous clip assigned, and that clip plays
        // again.
        if (audioName == "button")
        {
            soundAudioSource.clip = button;
        }
        else if (audioName == "start")
        {
            soundAudioSource.clip = start;
        }
        else if (audioName == "finish")
        {
            soundAudioSource.clip = finish;
        }
        else if (audioName == "fail")
        {
            soundAudioSource.clip = fail;
        }
        else if (audioName == "victory")
        {
            soundAudioSource.clip = victory;
        }
        else if (audioName == "Kill")
        {
            soundAudioSource.clip = Kill;
        }
        soundAudioSource.Play();
    }

    public void PlaySoundUI(string audioName, float scale)
    {
        foreach (AudioClip clip in uiClips)
        {
            if (clip.name == audioName)
            {
                // Loudness is the master volume times scale; e.g. volume 1 with scale 0.5 plays at
                // half, and volume 0 stays silent whatever the scale.
                soundAudioSource.PlayOneShot(clip, volume * scale);
            }
        }
    }

    public void StopWeatherBG()
    {
        weatherAudioSource.Stop();
    }

}
