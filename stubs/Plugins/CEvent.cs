// Stand-in for Stan's Assets FLE event class (UnionAssets.FLE.CEvent); not its code.
namespace UnionAssets.FLE
{
	public class CEvent
	{
	}
}
