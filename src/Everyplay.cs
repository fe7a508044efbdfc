/*
 * Exposes static recording and sharing calls that have no behaviour: both support checks return
 * false, every other call returns at once, and the ReadyForRecording event is declared but not
 * raised in this class.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class Everyplay : MonoBehaviour
{
	public Everyplay()
	{
	}

	public delegate void ReadyForRecordingDelegate(bool enabled);

	public static bool IsRecordingSupported()
	{
		
				
		return false;
	}

	public static void SetMetadata(string param, string param2)
	{


	}

	public static void StopRecording()
	{

	}

	public static void ShowSharingModal()
	{

	}

	public static void Show()
	{

	}

	public static void ResumeRecording()
	{

	}

	public static void PauseRecording()
	{

	}

	public static void StartRecording()
	{

	}

	public static bool IsSupported()
	{

		return false;
	}

	public static event Everyplay.ReadyForRecordingDelegate ReadyForRecording;
}
