using UnityEngine;

public class MusicManager : Singleton<MusicManager> {

    [SerializeField]
    private AudioSource m_AudioSource;

    [SerializeField]
    private AudioClip m_MenuClip, m_InGameClip;

    void Awake()
    {
        // Persists across scene loads so the music keeps playing between scenes.
        DontDestroyOnLoad(gameObject);
    }

    public void PlayMusic(string type)
    {
        switch(type)
        {
            case "menu":
                // Asking for the clip already assigned does not restart it. Unknown type strings
                // are ignored.
                if(m_AudioSource.clip != m_MenuClip)
                {
                    m_AudioSource.clip = m_MenuClip;
                    m_AudioSource.Play();
                }
                break;
            case "ingame":
                if(m_AudioSource.clip != m_InGameClip)
                {
                    m_AudioSource.clip = m_InGameClip;
                    m_AudioSource.Play();
                }
                break;
        }
    }

    public void Pause()
    {
        if(m_AudioSource.isPlaying)
        {
            m_AudioSource.Pause();
        }
    }

    public void Resume()
    {
        // UnPause on a source that was never paused does not start playback.
        if(!m_AudioSource.isPlaying)
        {
            m_AudioSource.UnPause();
        }
    }

}
