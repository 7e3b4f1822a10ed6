/// <summary>
/// Values kept between scenes: the level a menu button chose and whether the grown-ups data came from the network.
/// </summary>
public static class NextLevelName
{
	public static string nextLevelName = string.Empty;
	public static bool downloadedGrownUpsSuccesfully;
}
