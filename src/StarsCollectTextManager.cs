using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fixed ring of popup texts. When more than numOfObjects show at once, the oldest popup is reused
/// and restarts mid-animation.
/// </summary>
public class StarsCollectTextManager : Singleton<StarsCollectTextManager>
{

	[SerializeField]
	GameObject m_starCollect_prefab;
	//StarCollectText
	List<GameObject> starCollectTextPool;
	int nextItemIndex;
	[SerializeField]
	int numOfObjects=10;

	void Awake() {
		DontDestroyOnLoad(gameObject);
		starCollectTextPool=new List<GameObject>();
		for(int i=0;i<numOfObjects;++i){
			// Each pooled prefab needs a Text and an Animator component; SpawnAtWithValue reads
			// both.
			starCollectTextPool.Add(Instantiate(m_starCollect_prefab,transform));
		}
		Reset();
	}

	public void Reset(){
		for(int i=0;i<numOfObjects;++i){
			GameObject g=starCollectTextPool[i];
			g.SetActive(false);
		}
		nextItemIndex=0;
	}

	public void SpawnAtWithValue(Vector3 position,string value){
		GameObject star=starCollectTextPool[nextItemIndex];
		star.transform.position=position;

		Text t=star.GetComponent<Text>();
		t.text=value;
		
		star.SetActive(true);

		Animator anim=star.GetComponent<Animator>();
		// Restarts the animation from its first frame in the default layer even if this object was
		// still playing.
		anim.Play("StarCollectTextAnimation",-1,0.0f);

		IncrementNextItemIndex();
	}

	void IncrementNextItemIndex(){
		++nextItemIndex;
		if(nextItemIndex>=numOfObjects){
			nextItemIndex=0;
		}
	}


}
