/*
 * JSON node kinds numbered from one, and two text output modes, compact and indented.
 */
namespace SimpleJSON
{
	public enum JSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7,
	}

	public enum JSONTextMode
	{
		Compact = 0,
		Indent = 1,
	}
}
