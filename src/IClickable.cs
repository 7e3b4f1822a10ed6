/// <summary>
/// Contract for press, release and release-outside handling, each given a TouchInfo.
/// </summary>
public interface IClickable
{
	void Press(TouchInfo ti);
	void ReleaseOutside(TouchInfo ti);
	void Release(TouchInfo ti);
}
