/// <summary>
/// Three share button states, numbered zero to two.
/// </summary>
public enum ButtonShareState
{
	isClosed = 0,
	isIcon = 1,
	isShareWindows = 2,
}
