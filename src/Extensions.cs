using System;
using System.Globalization;

namespace TorledorLib
{
	/// <summary>
	/// Short number texts for labels with little room.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Whole coins under 1000 as they are ("950"), larger amounts with a unit and at most one
		/// decimal, cut rather than rounded so the text never shows more than the amount:
		/// 1500 -> "1.5K", 25000 -> "25K", 1999999 -> "1.9M".
		/// </summary>
		public static string KiloFormat(this int num)
		{
			return Format(num);
		}

		/// <summary>
		/// Same as for int; amounts under 1000 keep up to two decimals ("12.5").
		/// </summary>
		public static string KiloFormat(this float num)
		{
			return Format(num);
		}

		private static string Format(double num)
		{
			string sign = num < 0 ? "-" : string.Empty;
			double abs = Math.Abs(num);

			if (abs < 1000)
			{
				return sign + abs.ToString("0.##", CultureInfo.InvariantCulture);
			}

			double value;
			string unit;
			if (abs < 1000000)
			{
				value = abs / 1000;
				unit = "K";
			}
			else if (abs < 1000000000)
			{
				value = abs / 1000000;
				unit = "M";
			}
			else
			{
				value = abs / 1000000000;
				unit = "B";
			}

			// One decimal, cut: 1.99 -> 1.9.
			value = Math.Floor(value * 10) / 10;

			return sign + value.ToString("0.#", CultureInfo.InvariantCulture) + unit;
		}
	}
}

/// <summary>
/// KiloFormat for the files that do not use TorledorLib (global extension methods are found
/// before imported ones, so files with the using still compile).
/// </summary>
public static class KiloFormatExtensions
{
	public static string KiloFormat(this int num)
	{
		return TorledorLib.Extensions.KiloFormat(num);
	}

	public static string KiloFormat(this float num)
	{
		return TorledorLib.Extensions.KiloFormat(num);
	}
}
