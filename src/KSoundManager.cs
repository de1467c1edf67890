/*
 * Plays sound effects and background music, each on its own child GameObject carrying an
 * AudioSource and a KSound that can stop, fade or end its own life. KSoundManager loads clips
 * through Resources and caches them by path. It tracks effects and BGM in two lists, which Tick
 * empties of sources that have stopped playing. Effects honour the sound flag and skip a repeat of
 * the same name within three app ticks. BGM always plays, at volume 0 when music is off. Both
 * flags are false until Init reads the settings.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KSound : MonoBehaviour
{
    /// <summary>
    /// Matched by IsAlreadyPlaySound, IsPlayBGM and StopBGM(name).
    /// </summary>
    public string m_name;        //사운드 이름
    /// <summary>
    /// App tick at creation, used for duplicate suppression; BGM leaves it at 0.
    /// </summary>
    public int m_tick;
    public float m_duration;

    public AudioSource m_source;

    /// <summary>
    /// A time of zero or less stops at once; otherwise any running coroutine, including a CoStop
    /// timer, is cancelled and a fade of that length begins.
    /// </summary>
    public void Stop(float time)
    {
        if (time <= 0)
        {
            m_source.Stop();
            return;
        }
        StopAllCoroutines();
        StartCoroutine(CoFadeStop(time));
    }

    public void SetVolume(float volume)
    {
        m_source.volume = volume;
    }

    /// <summary>
    /// Pausing only mutes, so playback keeps advancing; unpausing rewinds to the start and unmutes.
    /// </summary>
    public void SetPause(bool pause)
    {
        if (pause == true)
        {
            m_source.mute = true;
        }
        else
        {
            m_source.time = 0f;
            m_source.mute = false;
        }
    }

    /// <summary>
    /// 즉시 정지 한다.
    /// </summary>
    public void StopImmediate()
    {
        m_source.Stop();
    }

    /// <summary>
    /// Volume falls linearly from its current value to zero over time seconds: with 0.8 and time 2,
    /// it is 0.4 after one second. Lerp clamps t, so the loop ends, and a source already at volume
    /// 0 stops at once.
    /// </summary>
    IEnumerator CoFadeStop(float time)
    {
        float vol = m_source.volume;
        float accumTime = 0;
        while (m_source.volume > 0f)
        {
            accumTime += KTime.deltaTime;
            float t = accumTime / time;
            m_source.volume = Mathf.Lerp(vol, 0f, t);
            yield return null;
        }
        m_source.Stop();
    }

    /// <summary>
    /// Sets a lifetime in seconds after which the object fades out and destroys itself.
    /// </summary>
    public void Play(float duration)
    {
        StopAllCoroutines();
        StartCoroutine(CoStop(duration));
    }

    IEnumerator CoStop(float lifeTime)
    {
        // Counts down until one second is left, so the final second is used for the fade; a
        // duration of 1 or less starts fading at once.
        while (lifeTime > 1f)
        {
            lifeTime -= KTime.deltaTime;
            yield return null;
        }

        // 1초전부터 사운드가 줄어든다.
        float vol = m_source.volume;
        float accumTime = 0;
        while (m_source.volume > 0f)
        {
            accumTime += KTime.deltaTime;
            // t is the elapsed time itself, so the fade always lasts one second: duration 5 gives
            // about 4 seconds at full volume, then 1 second of fading.
            float t = accumTime;
            m_source.volume = Mathf.Lerp(vol, 0f, t);
            yield return null;
        }

        // Destroys its own object, because sounds started this way are not in the manager's lists
        // and Tick never removes them.
        NGUITools.Destroy(this.gameObject);
    }
}

public class KSoundManager : KMonoSingletonGeneratable<KSoundManager>
{
    private AudioListener m_listener;
    private AudioSource m_as;

    /// <summary>
    /// m_playSound gates effects; m_playBMG only decides the volume of BGM created later, since
    /// neither setter touches sounds already playing.
    /// </summary>
    private bool m_playSound;
    private bool m_playBMG;

    /// <summary>
    /// Clip cache keyed by full Resources path, such as "sound/fx/" plus the effect name; a failed
    /// load is cached as null.
    /// </summary>
    private Dictionary<string, AudioClip> m_resources = new Dictionary<string, AudioClip>();

    //NOTE 화면에 등장과 동시에 서로다른 사운드를 터뜨리는 경우가 많으니까. 여러개를 관리 해야 한다.
    private List<KSound> m_bgms = new List<KSound>();
    private List<KSound>m_sounds = new List<KSound>();
    
    public bool PlaySound{
        set {
            m_playSound = value;
        }
    }

    public bool OnBGM{
        set { 
            m_playBMG = value;
        }
    }

    /// <summary>
    /// 초기화
    /// </summary>
    /// <returns></returns>
    public bool Init()
    {
        if (null == m_listener)
        {
            m_listener = gameObject.AddComponent<AudioListener>();
        }
	
        if (null == m_as)
        {
            m_as = gameObject.AddComponent<AudioSource>();
        }

        m_as.playOnAwake = false;
        m_as.loop = true;
        m_as.volume = 0.4f;

        m_playSound = KMonoSingletonGeneratable<KSettingManager>.Instance.Sound;
        m_playBMG = KMonoSingletonGeneratable<KSettingManager>.Instance.Music;
        return true;
    }

    /// <summary>
    /// 해제 
    /// </summary>
    public void Clear()
    {
        // Empties only the clip cache; sounds already playing keep their clips.
        m_resources.Clear();
    }

    public void Tick()
    {
        // Walks backwards so removing the current entry does not shift entries still to be
        // visited; a source that has stopped playing is dropped and destroyed.
        for (int i = m_bgms.Count - 1; i >= 0; --i)
        {
            KSound sound = m_bgms[i];
            if (sound.m_source.isPlaying == false)
            {
                m_bgms.Remove(sound);
                NGUITools.Destroy(sound.gameObject);
            }
        }

        for (int i = m_sounds.Count - 1; i >= 0; --i)
        {
            KSound sound = m_sounds[i];
            if (sound.m_source.isPlaying == false)
            {
                m_sounds.Remove(sound);
                NGUITools.Destroy(sound.gameObject);
            }
        }
    }

    /// <summary>
    /// 플레이중인 사운드를 정지한다.
    /// </summary>
    public void StopAllSound()
    {
        // Stops effects at once; their objects stay until the next Tick destroys them. BGM is not
        // affected.
        for (int i = 0; i < m_sounds.Count; ++i)
        {
            KSound sound = m_sounds[i];
            sound.StopImmediate();
        }

        
    }

    /// <summary>
    /// 플레이중인 배경음악 볼륨을 조절한다.
    /// </summary>
    public void SetVolumeAllBGM(float volume)
    {
        for (int i = 0; i < m_bgms.Count; ++i)
        {
            KSound sound = m_bgms[i];
            sound.SetVolume(volume);
        }
    }

    /// <summary>
    /// 배경음악 플레이
    /// </summary>
    public void PlayBGM(string name)
    {
        // Nothing checks for a BGM of the same name already playing; IsPlayBGM lets callers check
        // first.
        CreateBGM(name);
    }

	/// <summary>
	/// 해당 배경 음이 진행중인지 체크
	/// </summary>
	/// <param name="name">배경 음</param>
	/// <returns>플레이중 이면 true, 아니면 false</returns>
	public bool IsPlayBGM(string name)
	{
		for (int i = 0; i < m_bgms.Count; ++i)
		{
			KSound sound = m_bgms[i];
			if (sound.m_name.Equals(name))
				return true;
		}
		return false;
	}

    public void StopBGM(string name)
    {
        for (int i = 0; i < m_bgms.Count; ++i)
        {
            KSound sound = m_bgms[i];
            if (sound.m_name == name)
            {
                // Each BGM with a matching name fades over one second and is cleaned up by Tick
                // once it stops.
                sound.Stop(1.0f);
            }
        }
    }

    /// <summary>
    /// 배경음악 정지
    /// </summary>
    public void StopBGM(float time = 0)
    {
        for (int i = 0; i < m_bgms.Count; ++i)
        {
            KSound sound = m_bgms[i];
            // The default time of 0 stops every BGM at once; a positive time fades each one.
            sound.Stop(time);
        }
    }

    bool IsAlreadyPlaySound(string key, int tick)
    {
        for (int i = 0; i < m_sounds.Count; ++i)
        {
            KSound sound = m_sounds[i];
            
            if (key.Equals(sound.m_name))
            {
                // Two plays of one name count as duplicates if their ticks differ by less than 3:
                // ticks 100 and 102 clash, ticks 100 and 103 do not.
                int diff = Mathf.Abs(tick-sound.m_tick);
                if (diff < 3)
                {
                    return true;
                }
            }
        }

        return false;
    }

    GameObject CreateSound(string name, bool loop = false)
    {
        if (IsAlreadyPlaySound(name, KMonoSingleton<KApp>.Instance.m_tick))
        {
            // A duplicate returns null, so callers of CreateSound can receive no object.
            return null;
        }

        GameObject soundObj = new GameObject("sound");
        KUtil.AttachNode(this.gameObject, soundObj);

        AudioSource audio = soundObj.AddComponent<AudioSource>();

        KSound k_sound = soundObj.AddComponent<KSound>();
        k_sound.m_name = name;
        k_sound.m_tick = KMonoSingleton<KApp>.Instance.m_tick;
        k_sound.m_source = audio;
        // Listed so Tick, StopAllSound and duplicate checks can find it.
        m_sounds.Add(k_sound);

        string path = KString.Format("sound/fx/{0}", name);
        audio.clip = GetResource(path); 
        audio.loop = loop;
        audio.Play();

        return soundObj;
    }

    GameObject CreateBGM(string name)
    {
        string path = KString.Format("sound/bgm/{0}", name);

        GameObject soundObj = new GameObject("BGM");
        KUtil.AttachNode(gameObject, soundObj);

        AudioSource audio = soundObj.AddComponent<AudioSource>();
        
        KSound k_sound = soundObj.AddComponent<KSound>();
        k_sound.m_name = name;
        k_sound.m_source = audio;
        m_bgms.Add(k_sound);
        
        audio.clip = GetResource(path);
        // The music setting is read only here, at creation; a muted BGM still plays at volume 0.
        if (m_playBMG == true)
            audio.volume = 1.0f;
        else
            audio.volume = 0.0f;

        audio.loop = true;
        audio.Play();
        return soundObj;
    }

    /// <summary>
    /// 사운드 제거 
    /// </summary>
    /// <param name="go"></param>
    public void RemoveSound(GameObject go)
    {
        // A null object is ignored; otherwise the sound is taken out of the effect list and
        // destroyed.
        if (null == go)
        {
            return;
        }

        KSound sound = go.GetComponent<KSound>();
        m_sounds.Remove(sound);
        NGUITools.Destroy(sound.gameObject);
    }

    /// <summary>
    /// 무한으로 사운드 발생하고 주어진 시간에 사운드 죽이기 
    /// </summary>
    /// <param name="name"></param>
    public GameObject PlaySoundFx(string name, float duration)
    {
        // Skips the sound flag and the duplicate check, and is not added to m_sounds; it loops
        // until KSound.Play's timer fades and destroys it.
        GameObject soundObj = new GameObject("sound");
        KUtil.AttachNode(this.gameObject, soundObj);

        AudioSource audio = soundObj.AddComponent<AudioSource>();

        KSound k_sound = soundObj.AddComponent<KSound>();
        k_sound.m_name = name;
        k_sound.m_tick = KMonoSingleton<KApp>.Instance.m_tick;
        k_sound.m_source = audio;

        string path = KString.Format("sound/fx/{0}", name);
        audio.clip = GetResource(path);
        audio.loop = true;
        audio.Play();

        k_sound.Play(duration);

        return soundObj;
    }

    /// <summary>
    /// 일회성 사운드 플레이.
    /// </summary>
    public void PlaySoundFx(string name)
    {
        if (false == m_playSound)
        {
            return;
        }

        CreateSound(name);
    }

    /// <summary>
    /// 일회성 사운드 플레이.
    /// </summary>
    public void PlaySoundFx(AudioClip ac)
    {
        if (false == m_playSound)
        {
            return;
        }

        // Only the clip's name is used, loaded again under sound/fx, not the AudioClip passed in.
        CreateSound(ac.name);
    }

    public GameObject PlayLoopSoundFx(string name)
    {
        if (false == m_playSound)
        {
            return null;
        }

        // Looping effect; it can be null when the duplicate check suppresses it.
        GameObject soundObject = CreateSound(name, true);
        KUtil.AttachNode(this.gameObject, soundObject);
        return soundObject;
    }

    public AudioClip GetResource(string path)
    {
        AudioClip ac = null;
        if (m_resources.TryGetValue(path, out ac))
        {
            return ac;
        }
        
        // Resources.Load returns null for a missing path, and that null is cached, so later calls
        // return null without trying to load again.
        ac = Resources.Load(path) as AudioClip;
        m_resources.Add(path, ac);
        return ac;
    }

	public void Load(string path)
	{
		AudioClip ac = null; 
		if (m_resources.TryGetValue(path, out ac))
		{
			return;
		}
		
		// Preloads into the same cache GetResource reads, so the first play does not have to load
		// the clip.
		ac = Resources.Load(path) as AudioClip;
		m_resources.Add(path, ac);
	}
}
