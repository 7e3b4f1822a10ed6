/// <summary>
/// Enumerates three target platform kinds, with Android as the default zero value.
/// </summary>
public enum GameOSType
{
	Android = 0,
	iOS = 1,
	iOSFree = 2,
}
