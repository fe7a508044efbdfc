/// <summary>
/// The steering schemes on mobile, as stored in mobileControlType; the labels read TILT, SLIDE and
/// BUTTONS.
/// </summary>
public enum MobileControlType
{
	TILT = 0,
	TOUCH = 1,
	BUTTONS = 2
}
