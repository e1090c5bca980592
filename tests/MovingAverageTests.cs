using System.Linq;
using System.Windows.Media;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;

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
			Assert.Equal(new Brush[] { Brushes.Green, Brushes.Green, Brushes.Green, Brushes.Green, Brushes.Green, Brushes.Red, Brushes.Red },
				Enumerable.Range(0, 7).Select(i => sma.PlotBrushes[0].GetValueAt(i)));
		}
	}
}
