/*
 * Runs the two moving-average studies through Host.Run on short close series and checks their
 * values and the plot colour they give each bar. The cases cover removable last bars and colours
 * loaded from saved strings.
 */
using System.Linq;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;
using static System.Windows.Media.Brushes;

namespace VelrozaStudies.Tests
{
	public class MovingAverageTests
	{
		[Fact]
		public void SmaAveragesTheLastPeriodInputsAndColoursOnlyARiseUp()
		{
			var sma = new VELROZASMA { Period = 3 };
			Host.Run(sma, TestBars.Closes(1, 2, 3, 6, 6, 3, 0));

			TestBars.Values(sma.Value, 1, 1.5, 2, 11 / 3.0, 5, 5, 3);
			// Bar 5 repeats 5 and is already red, so only a rise keeps the plot green.
			Assert.Equal(new[] { Green, Green, Green, Green, Green, Red, Red }, TestBars.Brushes(sma.PlotBrushes[0], 7));
		}

		[Fact]
		public void SmaWithRemoveLastBarSupportedRebuildsFromThePreviousValueAndDoesNotColour()
		{
			var bars = TestBars.Closes(1, 2, 3, 6, 6, 3, 0);
			bars.BarsType.IsRemoveLastBarSupported = true;
			var sma = new VELROZASMA { Period = 3 };
			Host.Run(sma, bars);

			TestBars.Values(sma.Value, 1, 1.5, 2, 11 / 3.0, 5, 5, 3);
			Assert.All(TestBars.Brushes(sma.PlotBrushes[0], 7), Assert.Null);
		}

		[Fact]
		public void EmaIsSeededWithBarZerosInputAndColoursAFlatOrFallingEmaDown()
		{
			var ema = new VELROZAEMA { Period = 3 };
			Host.Run(ema, TestBars.Closes(10, 10, 12, 11, 10));

			Assert.True(ema.Value.IsValidDataPointAt(0));
			// With a period of 3 the weight is 0.5: 10, then 10, (12 + 10) / 2 = 11, 11, and (10 +
			// 11) / 2 = 10.5.
			TestBars.Values(ema.Value, 10, 10, 11, 11, 10.5);
			Assert.Equal(new[] { null, Red, Green, Red, Red }, TestBars.Brushes(ema.PlotBrushes[0], 5));
		}

		[Fact]
		public void ColourSettingsRestoredFromTheirSerializeStringsPaintThePlot()
		{
			var sma = new VELROZASMA { Period = 2, pUptrendLineColorSerialize = "Lavender", pDowntrendLineColorSerialize = "#FF102030" };
			Host.Run(sma, TestBars.Closes(1, 2, 1));

			// Bars 0 and 1 take the up colour named Lavender, and the fall at bar 2 takes the hex
			// colour; the hex string reads back unchanged.
			Assert.Equal(new[] { "Lavender", "Lavender", "#FF102030" }, TestBars.Brushes(sma.PlotBrushes[0], 3).Select(b => b.ToString()));
			Assert.Equal("#FF102030", sma.pDowntrendLineColorSerialize);
		}
	}
}
