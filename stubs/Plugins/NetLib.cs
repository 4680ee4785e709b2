// Stand-in for the NetLib networking library: only so that `using NetLib;` (GameState_Gaming.cs) resolves; nothing of it is used.
namespace NetLib
{
	internal class NetLibPlaceholder
	{
	}
}
