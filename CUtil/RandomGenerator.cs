using System;

namespace CUtil
{
	/// <summary>
	/// Random numbers from one shared generator.
	/// </summary>
	public class RandomGenerator
	{
		private static Random random = new Random();
		private static object lockObject = new object();

		/// <summary>
		/// Random whole number from min to max, both included.
		/// </summary>
		public static int Random(int min, int max)
		{
			if (max < min)
			{
				int temp = min;
				min = max;
				max = temp;
			}
			lock (lockObject)
			{
				if (max == int.MaxValue)
					return random.Next(min, max);
				return random.Next(min, max + 1);
			}
		}
	}
}
