using System;
using System.Linq;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using Xunit;

namespace VelrozaStudies.Tests
{
	/// <summary>Bars made for the tests: 5-minute bars from a Monday at 09:30.</summary>
	internal static class TestBars
	{
		public static readonly DateTime Start = new DateTime(2026, 1, 5, 9, 30, 0);

		/// <summary>Bars whose open and close are the given price, one point above and below.</summary>
		public static Bars Closes(params double[] closes)
		{
			return new Bars(closes.Select((c, i) => new Bar(Start.AddMinutes(5 * i), c, c + 1, c - 1, c, 100)));
		}

		public static Bars Ohlc(params (double Open, double High, double Low, double Close)[] bars)
		{
			return new Bars(bars.Select((b, i) => new Bar(Start.AddMinutes(5 * i), b.Open, b.High, b.Low, b.Close, 100)));
		}

		public static Brush[] Brushes(Series<Brush> series, int count)
		{
			return Enumerable.Range(0, count).Select(series.GetValueAt).ToArray();
		}

		public static void Values(ISeries<double> series, params double[] expected)
		{
			for (int i = 0; i < expected.Length; i++)
				Assert.True(Math.Abs(expected[i] - series.GetValueAt(i)) < 1e-9, $"bar {i}: expected {expected[i]}, got {series.GetValueAt(i)}");
		}
	}
}
