/// <summary>
/// Contract with two callbacks, one for granted and one for denied access.
/// </summary>
public interface ILockable
{
	void AccessGranted();
	void AccessDenied();
}
