/// <summary>
/// Display ad sizes and view types, each numbered from 0, so SIZE_320X50 and OFFERWALL are the
/// defaults.
/// </summary>
public enum TapjoyDisplayAdSize
{
	SIZE_320X50,
	SIZE_640X100,
	SIZE_768X90
}
public enum TapjoyViewType
{
	OFFERWALL,
	FULL_SCREEN_AD,
	VIDEO_AD
}
