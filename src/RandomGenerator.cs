using System;
using System.Collections.Generic;

/// <summary>
/// Random numbers for the games. Every instance gets its own seed from one shared source, so
/// generators created in the same moment (e.g. in a loop) do not repeat each other.
/// </summary>
public class RandomGenerator
{
	private static readonly Random seedSource = new Random();
	private static readonly object seedLock = new object();

	private Random random;

	public RandomGenerator()
	{
		lock (seedLock)
		{
			random = new Random(seedSource.Next());
		}
	}

	/// <summary>
	/// A non-negative number, 0 to int.MaxValue - 1, for use with %.
	/// </summary>
	public int GetInt()
	{
		return random.Next();
	}

	/// <summary>
	/// A number from min to max, both included: GetInt(0, array.Length - 1) is a valid index.
	/// </summary>
	public int GetInt(int min, int max)
	{
		long range = (long)max - min + 1;
		return (int)(min + (long)(random.NextDouble() * range));
	}

	/// <summary>
	/// count different numbers from min to max (both included), in random order.
	/// </summary>
	public List<int> GetListWithNoRepetition(int count, int min, int max)
	{
		List<int> values = new List<int>();
		for (int v = min; v <= max; v++)
		{
			values.Add(v);
		}

		// Partial shuffle: position i takes a random value from the ones not picked yet.
		for (int i = 0; i < count; i++)
		{
			int j = GetInt(i, values.Count - 1);
			int t = values[i];
			values[i] = values[j];
			values[j] = t;
		}

		return values.GetRange(0, count);
	}
}
