/// <summary>
/// The steering schemes on TV: the accelerometer's tilt, or the horizontal axis as torque.
/// </summary>
public enum TVControlType
{
	TILT = 0,
	HORIZONTAL_AXIS = 1
}
