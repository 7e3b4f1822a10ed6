/*
 * Two callback signatures: one passing a CEvent, one taking no arguments.
 */
namespace UnionAssets.FLE
{
	public delegate void DataEventHandlerFunction(CEvent e);
	public delegate void EventHandlerFunction();
}
