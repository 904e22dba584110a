// net48 has no public System.Numerics.BitOperations (newer frameworks do); the parts count bits with it.
namespace System.Numerics
{
	public static class BitOperations
	{
		public static int PopCount(uint value)
		{
			int count = 0;
			for (; value != 0; value &= value - 1)
				count++;
			return count;
		}
	}
}
