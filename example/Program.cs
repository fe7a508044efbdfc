using UnityEngine;

/// <summary>
/// The start. The engine's player would load scene 0 and run it; this does that part and no more:
/// it registers the build order's scene names, builds scene 0 as the engine would load it, leaves
/// the other scenes empty (scenes are not written), and runs a few seconds of frames.
/// </summary>
public static class Program
{
	public static readonly string[] SceneNames = {
		"Boot", "Intro", "LevelSelect", "Settings", "Credits",
		"Level1", "Level2", "Level3", "Level4", "Level5", "Level6", "Level7", "Level8", "Level9", "Level10"
	};

	public static void Main()
	{
		Host.AddScene(SceneNames[0], BuildBootScene);
		for (int i = 1; i < SceneNames.Length; i++)
		{
			Host.AddScene(SceneNames[i], () => { });
		}
		Host.Start(0);
		Host.Run(3f);
	}

	/// <summary>
	/// Scene 0: GameManager, Bootstrapper, SceneTransitionManager with its curtain and loading
	/// text, and MusicManager with its source and two clips.
	/// </summary>
	public static void BuildBootScene()
	{
		new GameObject("GameManager").AddComponent<GameManager>();
		new GameObject("Bootstrapper").AddComponent<Bootstrapper>();

		SceneTransitionManager transition = new GameObject("SceneTransitionManager").AddComponent<SceneTransitionManager>();
		GameObject curtain = new GameObject("LoadingCurtain");
		curtain.transform.parent = transition.transform;
		GameObject loadingText = new GameObject("LoadingText");
		loadingText.transform.parent = transition.transform;
		loadingText.AddComponent<UILabel>().text = "LOADING";
		Host.Set(transition, "m_LoadingCurtainTween", curtain.AddComponent<TweenAlpha>());
		Host.Set(transition, "m_LoadingCurtainTweenScale", curtain.AddComponent<TweenScale>());
		Host.Set(transition, "m_LoadingText", loadingText);
		curtain.SetActive(false);
		loadingText.SetActive(false);

		GameObject music = new GameObject("MusicManager");
		MusicManager musicManager = music.AddComponent<MusicManager>();
		Host.Set(musicManager, "m_AudioSource", music.AddComponent<AudioSource>());
		Host.Set(musicManager, "m_MenuClip", new AudioClip { name = "menu_music" });
		Host.Set(musicManager, "m_InGameClip", new AudioClip { name = "ingame_music" });
	}
}
