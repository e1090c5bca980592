/*
 * Runs each oscillator and band study through Host.Run on short TestBars series. It checks the
 * plotted values against hand-computed numbers and the brushes set bar by bar. Closes gives each
 * bar a high and low one point either side of its close, so the CCI's typical price equals the
 * close. In the expected brush arrays, null marks a bar the study leaves uncoloured.
 */
using System.Linq;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;
using static System.Windows.Media.Brushes;

namespace VelrozaStudies.Tests
{
	public class OscillatorTests
	{
		[Fact]
		public void CciMeasuresTheTypicalPriceAgainstItsSmaAndGivesZeroWhenAllAreEqual()
		{
			var cci = new VELROZACCI { Period = 3 };
			Host.Run(cci, TestBars.Closes(10, 11, 12, 12, 12));

			// With period 3, the window at bar 3 is 11, 12, 12: the SMA is 35/3 and the mean
			// deviation is 4/9, so (12 − 35/3) / (0.015 · 4/9) = 50. The flat final window gives
			// 0.
			TestBars.Values(cci.Value, 0, 200 / 3.0, 100, 50, 0);
			// The colour follows the direction from the previous value: the rises to 200/3 and 100
			// are Green, and the falls to 50 and 0 are Red.
			Assert.Equal(new[] { null, Green, Green, Red, Red }, TestBars.Brushes(cci.PlotBrushes[0], 5));
			Assert.Equal(new double[] { 200, 100, 0, -100, -200 }, cci.Lines.Select(l => l.Value));
		}

		[Fact]
		public void StdDevIsThePopulationDeviationColouredFromBarTwo()
		{
			var stdDev = new VELROZAStdDev { Period = 3 };
			Host.Run(stdDev, TestBars.Closes(2, 3, 4, 4, 6));

			// The variance divides by the count, not count − 1. For the window 3, 4, 4 the mean is
			// 11/3 and the squared deviations sum to 6/9, so the result is sqrt(2/9).
			TestBars.Values(stdDev.Value, 0, 0.5, System.Math.Sqrt(2 / 3.0), System.Math.Sqrt(2 / 9.0), System.Math.Sqrt(8 / 9.0));
			// Bar 1 rises from 0 yet stays uncoloured. From bar 2 on, a rise gives SteelBlue and a
			// fall gives Yellow.
			Assert.Equal(new[] { null, null, SteelBlue, Yellow, SteelBlue }, TestBars.Brushes(stdDev.PlotBrushes[0], 5));
		}

		[Fact]
		public void BollingerBandsSitNumStdDevDeviationsAroundTheSmaEachColouredByItsOwnRule()
		{
			var bands = new VELROZABollingerBand { Period = 3, NumStdDev = 2 };
			Host.Run(bands, TestBars.Closes(2, 3, 4, 4));

			double sd = System.Math.Sqrt(2 / 9.0);
			TestBars.Values(bands.UpperBand, 2, 3.5, 3 + 2 * System.Math.Sqrt(2 / 3.0), 11 / 3.0 + 2 * sd);
			TestBars.Values(bands.MiddleBand, 2, 2.5, 3, 11 / 3.0);
			TestBars.Values(bands.LowerBand, 2, 1.5, 3 - 2 * System.Math.Sqrt(2 / 3.0), 11 / 3.0 - 2 * sd);
			// Each band is compared with its own previous value. The upper band falls at bar 3
			// (about 4.633 to 4.609), while the lower band falls only at bar 2.
			Assert.Equal(new[] { null, null, SteelBlue, Yellow }, TestBars.Brushes(bands.PlotBrushes[0], 4));
			Assert.Equal(new[] { null, null, SteelBlue, SteelBlue }, TestBars.Brushes(bands.PlotBrushes[1], 4));
			Assert.Equal(new[] { null, null, Yellow, SteelBlue }, TestBars.Brushes(bands.PlotBrushes[2], 4));
		}

		[Fact]
		public void FlatBollingerBandsWithNumStdDevZeroKeepTheLowerBandUpAndTurnTheOthersDown()
		{
			var bands = new VELROZABollingerBand { Period = 3, NumStdDev = 0 };
			Host.Run(bands, TestBars.Closes(2, 3, 3, 3));

			TestBars.Values(bands.UpperBand, 2, 2.5, 8 / 3.0, 3);
			TestBars.Values(bands.LowerBand, 2, 2.5, 8 / 3.0, 3);
			// Three equal closes leave every band unchanged at bar 2. There the upper and middle
			// bands take Yellow and the lower band takes SteelBlue.
			Host.Run(bands = new VELROZABollingerBand { Period = 2, NumStdDev = 0 }, TestBars.Closes(5, 5, 5));
			Assert.Equal(new[] { Yellow, Yellow, SteelBlue }, bands.PlotBrushes.Select(p => p.GetValueAt(2)));
		}

		[Fact]
		public void TradePointColoursReversalCandlesAgainstTheEma20Direction()
		{
			var tradePoint = new VELROZATradePoint();
			Host.Run(tradePoint, TestBars.Ohlc((20, 21, 19, 20), (19, 20, 18, 19), (18, 19, 17, 18),
				(17.5, 18, 16, 17), (16.2, 16.5, 15.5, 15.6), (15, 15, 15, 15), (29, 31, 28, 28.5), (30, 31, 29.5, 30.8)));

			// Only bar 3, inside the falling run, and bar 6, where prices jump, get brushes. The
			// rest stay null.
			Assert.Equal(new[] { null, null, null, Lavender, null, null, Blue, null }, TestBars.Brushes(tradePoint.BarBrushes, 8));
			Assert.Equal(TestBars.Brushes(tradePoint.BarBrushes, 8), TestBars.Brushes(tradePoint.CandleOutlineBrushes, 8));
			// The study holds exactly one child script.
			Assert.Single(tradePoint.NinjaScripts);
		}
	}
}
