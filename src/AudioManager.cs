/*
 * Plays the game's sound effects and background music from one scene-wide instance. The first
 * Awake registers Instance; any later copy only logs an error and is left in place. Sound effects
 * go through the single AudioSource on this GameObject and are skipped when PlayerData.IsSFXOn is
 * off. Music is a prefab, picked by the current scene's music type, spawned into the music field
 * and shown or hidden by SetMusic. Clips and prefabs are loaded by path from Resources under
 * "Audio/".
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance { get; private set; }

    void Awake()
    {
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Debug.LogError("Too many AudioManager!");
        }
    }

    // UI
    public AudioClip buttonClick;
    public AudioClip getCoin;

    /// <summary>
    /// Fetched on first use in PlaySfx, so this GameObject must carry an AudioSource component.
    /// </summary>
    private AudioSource audioSource;
    /// <summary>
    /// The spawned music prefab instance; null until LoadMusic runs.
    /// </summary>
    GameObject music;
    /// <summary>
    /// Spawns music only when the player's music setting is on.
    /// </summary>
    public void LevelLoaded()
    {
        if (!PlayerData.IsMusicOn)
            return;
        LoadMusic();
    }

    public void LoadMusic()
    {
        // Maps the current scene's build index to a music type, which then picks the prefab path.
        SceneMusicType type = SceneManager.GetMusicType(Application.loadedLevel);
        string musicName = string.Empty;
        switch (type)
        {
            case SceneMusicType.UI:
                musicName = "Audio/BG_Sound_UI";
                break;
            case SceneMusicType.Light:
                musicName = "Audio/BG_Sound_s1";
                break;

            case SceneMusicType.Black:
                musicName = "Audio/BG_Sound_s2";
                break;
        }
        Object obj = Resources.Load(musicName);
        // Each call spawns a new copy. SetMusic only calls this when music is null, so turning
        // music on again does not stack copies.
        music = Instantiate(obj) as GameObject;
    }

    public void Pause()
    {
    }

    public void Resume()
    {
    }
    
    /// <summary>
    /// Unlike most clips here, the click and coin clips are cached in their fields after the first
    /// load, so later calls skip Resources.Load.
    /// </summary>
    public void ButtonClick()
    {
        if (buttonClick == null)
        {
            buttonClick = LoadSfx("UI/button");
        }
        PlaySfx(buttonClick);
    }

    public void GetCoin()
    {
        if (getCoin == null)
        {
            getCoin = LoadSfx("UI/GetCoin");
        }
        PlaySfx(getCoin);
    }

    public void GetDrop()
    {
        PlaySfx(LoadSfx("UI/GetDrop"));
    }

    public void Traffic1()
    {
        PlaySfx(LoadSfx("UI/Traffic1"));
    }
    public void Traffic2()
    {
        PlaySfx(LoadSfx("UI/Traffic2"));
    }

    public void SetSfx(bool on)
    {
        // Searches the scene on every call and does nothing when no SoundController exists.
        SoundController soundController = (SoundController)FindObjectOfType(typeof(SoundController));
        if (soundController)
        {
            soundController.SetSfx(on);
        }
    }

    /// <summary>
    /// This does not check PlayerData.IsMusicOn. It reactivates the existing music object, or loads
    /// a new one if none exists yet.
    /// </summary>
    public void SetMusic(bool on)
    {
        if (on)
        {
            if (music)
                music.SetActiveRecursively(true);
            else
                LoadMusic();
        }
        else
        {
            if (music)
                music.SetActiveRecursively(false);
        }
    }

    public void PlayPropSfx(PropType prop)
    {
        // Both missile prop types share the prop/Missile clip. Prop types without a case play
        // nothing.
        switch (prop)
        {
            case PropType.ink:
                PlaySfx(LoadSfx("prop/Ink"));
                break;
            case PropType.Charm:
                PlaySfx(LoadSfx("prop/Charm"));
                break;
            case PropType.UFO:
                PlaySfx(LoadSfx("prop/UFO"));
                break;
            case PropType.Lightning:
                PlaySfx(LoadSfx("prop/Lighting"));
                break;
            case PropType.SeekerMissile:
                PlaySfx(LoadSfx("prop/Missile"));
                break;
            case PropType.SimpleMissile:
                PlaySfx(LoadSfx("prop/Missile"));
                break;
        }
    }

    public void PlayBloom()
    {
        PlaySfx(LoadSfx("prop/Bloom"));
    }

    public void PlayGetStar()
    {
        PlaySfx(LoadSfx("UI/GetStar"));
    }

    public void PlayLevelUp(float delay = 0f)
    {
        // Delays under 0.01 s play at once. Longer delays use Invoke by method name, so renaming
        // PlayLevelUpSfx would silently stop the delayed sound.
        if (delay < 0.01f)
        {
            PlayLevelUpSfx();
        }
        else
        {
            Invoke("PlayLevelUpSfx", delay);
        }
    }

    private void PlayLevelUpSfx()
    {
        PlaySfx(LoadSfx("UI/LevelUp"));
    }

    public void PlayWin()
    {
        PlaySfx(LoadSfx("UI/Win"));
    }
    public void PlayLose()
    {
        PlaySfx(LoadSfx("UI/Lose"));
    }

    /// <summary>
    /// 播放音效
    /// </summary>
    /// <param name="audioClip">声音剪辑</param>
    private void PlaySfx(AudioClip audioClip)
    {
        if (!PlayerData.IsSFXOn)
            return;
        if (!audioSource)
        {
            audioSource = GetComponent<AudioSource>();
        }

        // A repeat request for the clip already playing is ignored until 30% of it has played. For
        // example, with a 44100-sample clip the threshold is 13230: at timeSamples 10000 the call
        // returns, and at 20000 the clip restarts.
        if ((audioSource.clip == audioClip) && audioSource.isPlaying)
        {
            if (audioClip.samples * 0.3f > audioSource.timeSamples)
                return;
        }

        // Play restarts the source from the beginning, so a new clip cuts off whatever was
        // playing.
        audioSource.clip = audioClip;
        audioSource.Play();
    }

    /// <summary>
    /// 不播放，加载音效
    /// </summary>
    public AudioClip LoadSfx(string name)
    {
        MyDebug.Log("[AudioManger] Load Audio : " + name);
        // Prefixes "Audio/", so LoadSfx("UI/Win") loads "Audio/UI/Win". The as-cast yields null if
        // the asset is missing or is not an AudioClip.
        return Resources.Load(string.Format("Audio/{0}", name)) as AudioClip;
    }
}
