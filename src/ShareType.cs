/// <summary>
/// Share targets: a native option plus three named services, numbered zero to three.
/// </summary>
public enum ShareType
{
	Native = 0,
	Facebook = 1,
	Twitter = 2,
	Whatsapp = 3,
}
