/*
 * Runs the Fibonacci retracement study over closes that rise, fall and rise again. It checks the
 * two trailing lines FIBUP and FIBDOWN, and the arrow, sound and bar colour given at each trend
 * flip. It also checks the switches that turn arrows and colours off, and the ratio each retrace
 * type picks.
 */
using System.Linq;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;
using static System.Windows.Media.Brushes;

namespace VelrozaStudies.Tests
{
	public class FibRetraceTests
	{
		// Rises to a high of 14 (bar 3), falls to a low of 6 (bar 9), rises to a high of 15 (bar 16).
		private static readonly double[] RiseFallRise = { 10, 11, 12, 13, 12, 11, 10, 9, 8, 7, 8, 9, 10, 11, 12, 13, 14 };

		[Fact]
		public void BreakoutsFlipTheTrendAndTheRetracementLinesTrailIt()
		{
			var fib = new VELROZAFibRetrace { alertFile = "alert.wav" };
			var chart = Host.Run(fib, TestBars.Closes(RiseFallRise));

			// Up from bar 1: hh - 0.382 * (hh - ll), with no low breakout yet (ll 0); it never falls.
			TestBars.Values(fib.FIBUP, 10, 12 - 0.382 * 12, 13 - 0.382 * 13, 14 - 0.382 * 14, 14 - 0.382 * 14, 14 - 0.382 * 14, 14 - 0.382 * 14);
			// Down from bar 7 (low 8 under the prior low 9): ll + 0.382 * (hh - ll), joined to FIBUP at bar 6.
			Assert.Equal(fib.FIBUP.GetValueAt(6), fib.FIBDOWN.GetValueAt(6));
			// Bar 7's low of 8 gives 8 + 0.382 × (14 − 8), and lows of 7 and 6 at bars 8 and 9
			// pull the line down; bar 10's low of 7 is no new low, so the line holds.
			double[] down = { 8 + 0.382 * 6, 7 + 0.382 * 7, 6 + 0.382 * 8, 6 + 0.382 * 8 };
			for (int i = 0; i < down.Length; i++)
				Assert.Equal(down[i], fib.FIBDOWN.GetValueAt(7 + i), 9);
			Assert.Equal(15 - 0.382 * 9, fib.FIBUP.GetValueAt(16), 9);
			Assert.Equal(fib.FIBDOWN.GetValueAt(15), fib.FIBUP.GetValueAt(15));

			var arrows = chart.ChartObjects.Cast<DrawingTool>().ToList();
			// Arrows are tagged with the flip's bar number: up at 1, down at 7, up at 16.
			Assert.Equal(new[] { "1", "7", "16" }, arrows.Select(a => a.Tag));
			Assert.IsType<ArrowUp>(arrows[0]);
			Assert.IsType<ArrowDown>(arrows[1]);
			// The down arrow sits 0.25 above FIBDOWN at bar 7, and the up arrow 0.25 below FIBUP
			// at bar 16.
			Assert.Equal(8 + 0.382 * 6 + 0.25, arrows[1].Anchors[0].Price, 9);
			Assert.Equal(15 - 0.382 * 9 - 0.25, arrows[2].Anchors[0].Price, 9);
			Assert.Equal(new[] { "alert.wav", "alert.wav", "alert.wav" }, chart.Sounds);
			// Bar 0 has no colour, bars 1 to 6 trend up, and bar 7 turns red with the down flip.
			Assert.Equal(new[] { null, Green, Green, Green, Green, Green, Green, Red }, TestBars.Brushes(fib.BarBrushes, 8));
		}

		[Fact]
		public void ArrowsAndBarColoursCanBeSwitchedOffWhileTheAlertStillSounds()
		{
			var fib = new VELROZAFibRetrace { ShowArrows = false, UseColorBars = false };
			var chart = Host.Run(fib, TestBars.Closes(RiseFallRise));

			Assert.Empty(chart.ChartObjects);
			Assert.All(TestBars.Brushes(fib.BarBrushes, RiseFallRise.Length), Assert.Null);
			Assert.Equal(3, chart.Sounds.Count);
		}

		[Theory]
		[InlineData(eRetraceType.ZigZag, 0.382)]
		[InlineData(eRetraceType.Fifty, 0.5)]
		[InlineData(eRetraceType.SixtyOneEight, 0.618)]
		[InlineData(eRetraceType.SeventyEightSix, 0.786)]
		public void TheRetraceTypePicksThePercentage(eRetraceType type, double retracement)
		{
			var fib = new VELROZAFibRetrace { eRetraceTypeSelected = type };
			Host.Run(fib, TestBars.Closes(RiseFallRise));

			// At bar 1 no low breakout has happened, so ll is 0 and the line is 12 − ratio × 12.
			Assert.Equal(12 - retracement * 12, fib.FIBUP.GetValueAt(1), 9);
		}
	}
}
