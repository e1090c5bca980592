/*
 * Runs two chart studies through Host.Run on made-up bars and checks what they leave behind. For
 * the band study, that is the drawings found by tag in ChartObjects; for the line-label study, it
 * is the boxes and texts read in draw order from RenderTarget.Rendered. Day builds one session of
 * rising bars. Labelled hands Host.Run a chart that already holds drawings, so the study finds
 * them when it renders.
 */
using System;
using System.Linq;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;
using static System.Windows.Media.Brushes;

namespace VelrozaStudies.Tests
{
	public class ChartDrawingTests
	{
		/// <summary>Half-hourly bars from 09:00 to 16:30 on the day, opening 100, 100.5, 101 ...</summary>
		private static Bars Day(DateTime day)
		{
			// Bar i starts at 09:00 plus 30 i minutes, and every value steps up 0.5 a bar, so the
			// 09:30 bar is bar 1 and opens 100.5, and the 10:00 bar is bar 2 and opens 101.
			return new Bars(Enumerable.Range(0, 16).Select(i => new Bar(day.AddHours(9).AddMinutes(30 * i), 100 + i / 2.0, 101 + i / 2.0, 99 + i / 2.0, 100 + i / 2.0, 100)));
		}

		[Fact]
		public void TimeBandDrawsTodaysBandFromTheOpenAtTheStartTime()
		{
			var band = new VELROZATimeBand { LowerLineLineStyle = DashStyleHelper.Dot, LowerLineLineWidth = 2, TicksOffset = 4 };
			var drawings = Host.Run(band, Day(DateTime.Today)).ChartObjects.Cast<DrawingTool>().ToDictionary(d => d.Tag);

			// The test sets no times, so the expected 09:30 start and 16:00 end come from the
			// study's defaults; the upper line sits on 100.5, the open of the 09:30 bar.
			DateTime start = DateTime.Today.AddHours(9.5), end = DateTime.Today.AddHours(16);
			Assert.Equal(new[] { new ChartAnchor(start, 100.5), new ChartAnchor(end, 100.5) }, drawings["UpperLine"].Anchors);
			Assert.Equal(new[] { new ChartAnchor(start, 99.5), new ChartAnchor(end, 99.5) }, drawings["LowerLine"].Anchors);
			Assert.Equal("SteelBlue Solid 1", drawings["UpperLine"].Stroke.ToString());
			Assert.Equal("Red Dot 2", drawings["LowerLine"].Stroke.ToString());
			var region = (Rectangle)drawings["Region"];
			Assert.Equal(new[] { new ChartAnchor(start, 100.5), new ChartAnchor(end, 99.5) }, region.Anchors);
			Assert.Equal((Transparent, SteelBlue, 30), (region.Stroke.Brush, region.AreaBrush, region.AreaOpacity));
		}

		[Fact]
		public void TimeBandRunsPastMidnightWhenTheEndIsBeforeTheStartAndDrawsOnEachBarsOwnDay()
		{
			DateTime day = new DateTime(2026, 3, 2);
			// Only the time of day in these settings counts, since they carry a 2017 date while
			// the expected anchors fall in 2026; a 10:00 start after a 02:00 end makes the window
			// cross midnight.
			Func<VELROZATimeBand> overnight = () => new VELROZATimeBand { dMarketOpen = new DateTime(2017, 1, 1, 10, 0, 0), dMarketClose = new DateTime(2017, 1, 1, 2, 0, 0) };
			var line = Host.Run(overnight(), Day(day)).ChartObjects.Cast<DrawingTool>().First(d => d.Tag == "UpperLine");
			Assert.Equal(new[] { new ChartAnchor(day.AddHours(10), 101), new ChartAnchor(day.AddDays(1).AddHours(2), 101) }, line.Anchors);

			// Bars after midnight still belong to the window that opened the day before.
			var afterMidnight = new Bars(Enumerable.Range(0, 4).Select(i => new Bar(day.AddDays(1).AddMinutes(30 * i), 105, 106, 104, 105, 100)));
			line = Host.Run(overnight(), afterMidnight).ChartObjects.Cast<DrawingTool>().First(d => d.Tag == "UpperLine");
			Assert.Equal(new[] { new ChartAnchor(day.AddHours(10), 105), new ChartAnchor(day.AddDays(1).AddHours(2), 105) }, line.Anchors);
		}

		/// <summary>The default label size of 10 points in pixels, 13 1/3.</summary>
		private static readonly float LabelPixels = (float)(10 * 96.0 / 72);

		/// <summary>Bars from 97.5 to 106.25 on a 400-pixel panel: 101 sits at y 240.</summary>
		private static ChartControl Labelled(VELROZAHorizonalLine study)
		{
			var chart = new ChartControl();
			chart.ChartObjects.Add(new HorizontalLine(101, new Stroke(Blue, 4)));
			chart.ChartObjects.Add(new NinjaTrader.NinjaScript.DrawingTools.Line { Tag = "not a horizontal line", Stroke = new Stroke(Red, 1) });
			// The study has no chart yet, so Host.Run keeps this one, with its line at 101 and a
			// drawing of another kind that must get no label. The single bar spans 97.5 to 106.25,
			// so 101 lies 5.25 / 8.75 of the way down 400 pixels, at y 240.
			Host.Run(study, TestBars.Ohlc((100, 106.25, 97.5, 101)), chart);
			return chart;
		}

		[Fact]
		public void HorizonalLineLabelsEachHorizontalLineWithItsPriceOnATintedBox()
		{
			var rendered = Labelled(new VELROZAHorizonalLine()).RenderTarget.Rendered;

			Assert.Equal(2, rendered.Count);
			// The six characters measure 40 wide, right-aligned on 800.
			float px = LabelPixels;
			// The box's bottom sits 2 pixels above the line at 240, and its height is one font
			// size.
			var box = new SharpDX.RectangleF(800 - 3 * px, 240 - (px + 2), 3 * px, px);
			// The box is white at alpha 180 of 255, while the text takes the line's own Blue at
			// full opacity.
			Assert.Equal(("FillRectangle", box, new SharpDX.Color4(1, 1, 1, 180 / 255f)), (rendered[0].What, rendered[0].Rect, rendered[0].Color));
			Assert.Equal(("101.00", box, new SharpDX.Color4(0, 0, 1, 1)), (rendered[1].Text, rendered[1].Rect, rendered[1].Color));
			Assert.Equal((px, SharpDX.DirectWrite.FontWeight.Bold), (rendered[1].Format.FontSize, rendered[1].Format.FontWeight));
		}

		[Fact]
		public void HorizonalLineLabelOnTheLeftBelowTheLine()
		{
			var rendered = Labelled(new VELROZAHorizonalLine { Side = VELROZAHorizonalLine.SideEnum.Left, Position = VELROZAHorizonalLine.PositionEnum.Below, Bold = false }).RenderTarget.Rendered;

			float px = LabelPixels;
			Assert.Equal(new SharpDX.RectangleF(0, 240 + 2, 3 * px, px), rendered[1].Rect);
			Assert.Equal(SharpDX.DirectWrite.FontWeight.Normal, rendered[1].Format.FontWeight);
		}
	}
}
