using UnityEngine;

/// <summary>
/// Small helpers shared by the scripts.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Maps value linearly from one range onto another. Nothing is clamped, so a value outside the
	/// first range lands outside the second.
	/// </summary>
	public static float Map(float value, float fromMin, float fromMax, float toMin, float toMax)
	{
		return toMin + (value - fromMin) * (toMax - toMin) / (fromMax - fromMin);
	}

	public static int BoolToInt(bool value)
	{
		return value ? 1 : 0;
	}

	public static void SetActiveRecursively(GameObject go, bool state)
	{
		go.SetActiveRecursively(state);
	}

	/// <summary>
	/// Converts an "mm:ss" target time to whole seconds ("01:15" gives 75), the unit of the floored
	/// elapsed time both callers compare it with.
	/// </summary>
	public static int FormattedTimeToSeconds(string time)
	{
		string[] parts = time.Split(':');
		return int.Parse(parts[0]) * 60 + int.Parse(parts[1]);
	}
}
