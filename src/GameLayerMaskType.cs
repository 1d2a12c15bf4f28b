/// <summary>
/// Numbers layers from loading at 1, through nine popups, to SELFAD at 12.
/// </summary>
public enum GameLayerMaskType
{
	loading = 1,
	main = 2,
	POPUP1 = 3,
	POPUP2 = 4,
	POPUP3 = 5,
	POPUP4 = 6,
	POPUP5 = 7,
	POPUP6 = 8,
	POPUP7 = 9,
	POPUP8 = 10,
	POPUP9 = 11,
	SELFAD = 12,
}
