/// <summary>
/// Four rendering modes, from Opaque at zero to Transparent at three.
/// </summary>
public enum RenderingMode
{
	Opaque = 0,
	Cutout = 1,
	Fade = 2,
	Transparent = 3,
}
