using System.Collections.Generic;
using UnityEngine;

public class StarsSequenceSFXManager : Singleton<StarsSequenceSFXManager> {
	public int CurrentSequenceIndex;
	/// <summary>
	/// Maps note names to clip names. Sequences may only use keys present here, or Next throws
	/// KeyNotFoundException.
	/// </summary>
	Dictionary<string,string> NotesMapper; 
	List<NotesSequence> NotesSequences;

	void Awake() {
		NotesSequences=new List<NotesSequence>{
			new NotesSequence("C4,D4,E4,F4,F#4,G4,G#4,A4,B4,A4,G#4,G4,F#4,F4,E4,D4"),
			new NotesSequence("C4,C4,G4,G4,A4,A4,G4,F4,F4,E4,E4,D4,D4,C4"),
			new NotesSequence("D4,D4,D4,E4,F#4,F#4,E4,F#4,G4,A4,D4,A4,F#4,D4,A4,G4,F#4,E4,D4"),
			new NotesSequence("E4,E4,B4,B4,C#5,C#5,B4,A4,A4,G#4,G#4,F#4,F#4,E4,B4,B4,A4,A4,G#4,G#4,F#4,B4,B4,A4,A4,G#4,G#4,F#4")
		};
		
		NotesMapper=new Dictionary<string, string>(){
			{"D#2","01_D#2"},
			{"E2","02_E2"},
			{"F2","03_F2"},
			{"F#","04_F#"},
			{"G2","05_G2"},
			{"G#2","06_G#2"},
			{"A2","07_A2"},
			{"A#2","08_A#2"},
			{"B2","09_B2"},
			{"C3","10_C3"},
			{"C#3","11_C#3"},
			{"D3","12_D3"},
			{"D#3","13_D#3"},
			{"E3","14_E3"},
			{"F3","15_F3"},
			{"F#3","16_F#3"},
			{"G3","17_G3"},
			{"G#3","18_G#3"},
			{"A3","19_A3"},
			{"A#3","20_A#3"},
			{"B3","21_B3"},
			{"C4","22_C4"},
			{"C#4","23_C#4"},
			{"D4","24_D4"},
			{"D#4","25_D#4"},
			{"E4","26_E4"},
			{"F4","27_F4"},
			{"F#4","28_F#4"},
			{"G4","29_G4"},
			{"G#4","30_G#4"},
			{"A4","31_A4"},
			{"A#4","32_A#4"},
			{"B4","33_B4"},
			{"C5","34_C5"},
			{"C#5","35_C#5"},
			{"D5","36_D5"},
			{"D#5","37_D#5"}
		};
	}

	public void PickRandomSequence(){
		// Random.Range with int bounds excludes the maximum, so it picks from 0 to Count-1.
		Instance.CurrentSequenceIndex=Random.Range(0,NotesSequences.Count);
	}

	public void PickSequence(int index){
		// Negative indexes are not rejected and would fail on the next play.
		if(index>=Instance.NotesSequences.Count){return;}
		Instance.CurrentSequenceIndex=index;
	}

	public void PlayNextInSequene(int index){
		if(index>=Instance.NotesSequences.Count){return;}
		CurrentSequenceIndex=index;
		PlayNextInSequene();
	}

	/// <summary>
	/// Each call plays one note and advances this sequence; the position wraps to the start after
	/// the last note.
	/// </summary>
	public void PlayNextInSequene(){
		string soundString=Instance.NotesSequences[Instance.CurrentSequenceIndex].Next();
		AudioController.Play(soundString);
	}

	public void ResetAll(){
		for(int i=0;i<Instance.NotesSequences.Count;++i){
			Instance.NotesSequences[i].Reset();
		}
		// Rewinds every sequence, then chooses one for the current level. Levels without a case
		// get a random sequence.
		SetupLevelSequence();
	}

	void SetupLevelSequence(){
		switch(GameManager.manager.gameLevelIndex){
			case 1:
				Instance.PickSequence(0);
			break;
			case 2:
				Instance.PickSequence(2);
			break;
			case 3:
				Instance.PickSequence(1);
			break;
			case 4:
				Instance.PickSequence(1);
			break;
			default:
				Instance.PickRandomSequence();
			break;
		}
	}

	#region NotesSequence
	public class NotesSequence{
		string[] sequenceArray;
		int sequenceArrayLength;
		int index;
		public NotesSequence(string sequence){
			// A note string with spaces after the commas would keep them and miss the mapper keys.
			sequenceArray=sequence.Split(',');
			sequenceArrayLength=sequenceArray.Length;
			index=0;
		}

		public void Reset(){
			index=0;
		}

		public string Next(){
			string soundName=sequenceArray[index];
			++index;
			if(index>=sequenceArrayLength){
				index=0;
			}
			return Instance.NotesMapper[soundName];
		}
	}
	#endregion
}
