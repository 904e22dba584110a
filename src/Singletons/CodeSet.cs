/*
 * Declares four unsigned codes numbered 1 to 4; zero has no named member.
 */
namespace Singletons
{
	internal enum CodeSet : uint
	{
		Code01 = 1U,
		Code02,
		Code03,
		Code04
	}
}
