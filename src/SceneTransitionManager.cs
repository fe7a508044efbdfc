using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTransitionManager : Singleton<SceneTransitionManager>
{
    [SerializeField]
    TweenAlpha m_LoadingCurtainTween;

    [SerializeField]
    TweenScale m_LoadingCurtainTweenScale;

    [SerializeField]
    GameObject m_LoadingText;

    bool m_isShowing;
    bool m_isReady;

    /// <summary>
    /// Persists across loads so the curtain can cover both the old and the new scene.
    /// </summary>
    void Awake() {
        DontDestroyOnLoad(gameObject);
    }

    public void LoadScene(string sceneName, bool skipAnimation = false, bool showText = true)
    {
        // A new load cancels any transition in progress. The curtain may be left in whatever state
        // it reached.
        StopAllCoroutines();
        StartCoroutine(ILoadScene(sceneName, skipAnimation, showText));
    }

    public void LoadScene(int sceneId, bool skipAnimation = false, bool showText = true, float delay = 0.0f)
    {
        StopAllCoroutines();
        StartCoroutine(ILoadScene(sceneId ,skipAnimation, showText, delay));
    }

    public bool IsShowing() { return m_isShowing; }
    public bool IsReady
    {
        get { return m_isReady; }
        set { m_isReady = value; }
    }

    IEnumerator ILoadScene(string sceneName, bool skipAnimation, bool showText)
    {
        m_isShowing = true;
        m_isReady = false;

        if (!skipAnimation)
        {
            m_LoadingCurtainTween.ResetToBeginning();
            m_LoadingCurtainTween.gameObject.SetActive(true);
            m_LoadingText.SetActive(showText);
        }

        // Runs before the synchronous LoadScene. The hitch happens while the curtain is already
        // up.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        SceneManager.LoadScene(sceneName);

        if (!skipAnimation)
        {
            // Gives the new scene a moment to appear before the curtain fades away.
            yield return new WaitForSeconds(0.05f);
            m_LoadingText.SetActive(false);
            m_LoadingCurtainTween.PlayForward();
            yield return new WaitForSeconds(0.3f);
            m_LoadingCurtainTween.gameObject.SetActive(false);
        }

        m_isShowing = false;
        m_isReady = true;
    }


    IEnumerator ILoadScene(int sceneId, bool skipAnimation, bool showText, float delay)
    {
        m_isReady = false;
        m_isShowing = true;

        if(!skipAnimation)
        {
            m_LoadingCurtainTweenScale.gameObject.SetActive(true);
            // The curtain opens on real time because the game may be paused when the load starts.
            m_LoadingCurtainTweenScale.ignoreTimeScale = true;
            m_LoadingCurtainTweenScale.PlayForward();
            float pauseEndTime = Time.realtimeSinceStartup + 0.4f;
            // Waits on realtimeSinceStartup because WaitForSeconds would stall while timeScale is
            // 0.
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            m_LoadingText.SetActive(showText);
        }

        if(showText)
        {
            float pauseEndTime = Time.realtimeSinceStartup + 0.04f;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
        }
            
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (delay > 0)
        {
            float pauseEndTime = Time.realtimeSinceStartup + delay;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
        }

        SceneManager.LoadScene(sceneId);
		// Loading from a paused state would otherwise leave the new scene frozen.
		Time.timeScale=1.0f;

        if (!skipAnimation)
        {
            float pauseEndTime = Time.realtimeSinceStartup + 0.04f;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            m_LoadingText.SetActive(false);
            // Closing runs on scaled time, which is back at 1 after the reset above.
            m_LoadingCurtainTweenScale.ignoreTimeScale = false;
            m_LoadingCurtainTweenScale.PlayReverse();
            pauseEndTime = Time.realtimeSinceStartup + 0.4f;
            while (Time.realtimeSinceStartup < pauseEndTime)
            {
                yield return 0;
            }
            m_LoadingCurtainTweenScale.gameObject.SetActive(false);
        }

        m_isShowing = false;
        m_isReady = true;
    }
}
