using UnityEngine;

public class Drops : Singleton<Drops> {

	SpriteRenderer[] sprites;
	Color[] colours_opache;
	Color[] colours_transparent;

	bool doFadeOut;

	float fps = 15.0f;

	void Awake () {
		doFadeOut = false;
		sprites = GetComponentsInChildren<SpriteRenderer>();
		colours_opache = new Color[sprites.Length];
		colours_transparent = new Color[sprites.Length];
		for(int i = 0; i < sprites.Length; i++)
			colours_opache[i] = sprites[i].color;
		for(int i = 0; i < colours_opache.Length; i++)
			colours_transparent[i] = new Color(colours_opache[i].r, colours_opache[i].g, colours_opache[i].b, 0.5f);
	}

	void Start(){
		fps = GameManager.manager.fpsAux;
		// A zero or negative fpsAux would give a non-positive repeat interval, so it falls back to
		// 15 per second.
		if (fps > 0.0f) {
			InvokeRepeating ("UpdateRevised", 0.1f, 1f / fps);
		} else {
			fps = 15f;
			InvokeRepeating ("UpdateRevised", 0.1f, 1f / fps);
		}
	}

	/// <summary>
	/// Runs on a repeating invoke at fps rate and lerps by that interval, so the fade takes the
	/// same time whatever the frame rate.
	/// </summary>
	void UpdateRevised () {
		for (int i = 0; i < sprites.Length; i++)
			sprites [i].color = Color.Lerp (sprites [i].color, doFadeOut ? colours_transparent [i] : colours_opache [i], 1f / fps);
	}

	public void FadeOut () {
		doFadeOut = true;
	}

	public void FadeIn () {
		doFadeOut = false;
	}
}
