/*
 * Runs the volume profile and rollover studies through Host.Run on hand-built bars. It checks the
 * values plotted at each bar, or the chart objects, toolbar text and prompts the study leaves. At
 * builds each bar with its open equal to its close. Plotted joins all of a study's series at one
 * bar into one string, with - for an invalid point, so a whole row is compared at once. The same
 * bars are run through several study settings.
 */
using System;
using System.Linq;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using Xunit;

namespace VelrozaStudies.Tests
{
	public class SessionStudyTests
	{
		/// <summary>
		/// Passes high before low to match the Bar constructor's order, and reuses close as the
		/// open.
		/// </summary>
		private static Bar At(string time, double low, double high, double close, double volume)
		{
			return new Bar(DateTime.Parse(time), close, high, low, close, volume);
		}

		/// <summary>Friday before the open, in the session and after it; a Saturday; Monday.</summary>
		private static Bars TwoSessionsAndAWeekend()
		{
			return new Bars(new[] {
				At("2026-12-11 09:00", 99, 101, 100, 500), At("2026-12-11 09:30", 99.5, 100.5, 100, 100),
				At("2026-12-11 10:00", 100, 100.5, 100.25, 300), At("2026-12-11 10:30", 100.25, 100.75, 100.5, 200),
				At("2026-12-11 11:00", 100, 100.5, 100.25, 50), At("2026-12-12 10:00", 104.5, 105.5, 105, 1000),
				At("2026-12-14 09:30", 100.75, 101.25, 101, 100), At("2026-12-14 10:00", 101, 101.5, 101.25, 100) });
		}

		private static string Plotted(Indicator study, int bar)
		{
			return string.Join(" ", study.Values.Select(v => v.IsValidDataPointAt(bar) ? v.GetValueAt(bar).ToString() : "-"));
		}

		[Fact]
		public void VolumeProfilePlotsEachSessionsPointOfControlAndValueArea()
		{
			// With a 1.5-hour length, the Friday session covers the 09:30, 10:00 and 10:30 bars
			// only. The 09:00 bar comes before it, the 11:00 bar falls outside it and the Saturday
			// bar is dropped, so those rows read - - -. On Monday, 101 and 101.25 tie at 100 each:
			// the POC stays at 101 and the value area reaches 101.25.
			var profile = new VELROZAVolumeProfile { SessionLengthHours = 1.5 };
			Host.Run(profile, TwoSessionsAndAWeekend());

			// POC, value area high, value area low: 100 | 100.25 holds 300 of 400 | 300 of 600, then 100.5's 200.
			Assert.Equal(new[] { "- - -", "100 100 100", "100.25 100.25 100.25", "100.25 100.5 100.25", "- - -", "- - -", "101 101 101", "101 101.25 101" },
				Enumerable.Range(0, 8).Select(i => Plotted(profile, i)));

			// With ShowDailyPlots off, nothing plots on any bar.
			var hidden = new VELROZAVolumeProfile { ShowDailyPlots = false };
			Host.Run(hidden, TwoSessionsAndAWeekend());
			Assert.All(Enumerable.Range(0, 8), i => Assert.Equal("- - -", Plotted(hidden, i)));
		}

		[Fact]
		public void TpoProfilesCountEachPriceSpannedAndWeekendBarsCountWhenIncluded()
		{
			// In TPO mode every price from low to high counts once per bar. At bar 1 all prices
			// tie and the lowest, 99.5, is the POC. Bar 2 adds 100 to 100.5, so 100 becomes the
			// lowest of the prices counted twice. The Saturday bar forms a profile of its own.
			var profile = new VELROZAVolumeProfile { SessionLengthHours = 1.5, ProfileType = _dValueEnums.dValueAreaTypes.TPO, InclWeekendVol = true };
			Host.Run(profile, TwoSessionsAndAWeekend());

			Assert.Equal("99.5 100.25 99.5", Plotted(profile, 1));
			Assert.Equal("100 100.5 100", Plotted(profile, 2));
			Assert.Equal("104.5 105.25 104.5", Plotted(profile, 5));
		}

		[Fact]
		public void TheSessionTemplateMakesEachCalendarDayASession()
		{
			// With the template, the 09:00 and 11:00 bars join Friday's session. Price 100 then
			// holds 600 volume against 350 at 100.25, so bar 4 reads 100 100.25 100.
			var profile = new VELROZAVolumeProfile { UseSessTemplate = true, SessionLengthHours = 1.5 };
			Host.Run(profile, TwoSessionsAndAWeekend());

			Assert.Equal("100 100 100", Plotted(profile, 0));
			Assert.Equal("100 100.25 100", Plotted(profile, 4));
			Assert.Equal("101 101 101", Plotted(profile, 6));
		}

		private static Bars RollBars()
		{
			return new Bars(new[] { "2026-12-09 10:00", "2026-12-10 10:00", "2026-12-11 10:00", "2026-12-11 11:00", "2026-12-14 10:00" }
				.Select(t => At(t, 99, 101, 100, 100)));
		}

		[Fact]
		public void RolloverMarksPastRollsAndTheNextOneAhead()
		{
			Bars bars = RollBars();
			// The first roll comes before every bar and draws nothing. The second gets a line at
			// the first bar on its day. The third lies past the newest bar, so it is drawn at
			// 00:00, four days ahead, which gives the toolbar count.
			bars.Instrument.RollDates.AddRange(new[] { new DateTime(2026, 12, 1), new DateTime(2026, 12, 11), new DateTime(2026, 12, 18) });
			var chart = Host.Run(new VELROZARollover { RollMarkerStroke = new Stroke(System.Windows.Media.Brushes.Blue, DashStyleHelper.Dot, 3) }, bars);

			Assert.Equal(new[] { "VerticalLine 2026-12-11 10:00 0 Blue Dot 3", "VerticalLine 2026-12-18 00:00 0 Blue Dot 3" }, chart.ChartObjects.Select(o => o.ToString()));
			Assert.Equal(new[] { "2026-12-11", "2026-12-18" }, chart.ChartObjects.Select(o => o.Tag));
			Assert.Equal("4 days to roll", chart.ToolbarText);
			// No prompt appears, because the reached roll does not fall on the newest bar.
			Assert.Empty(chart.Prompts);
		}

		[Fact]
		public void RolloverPromptsForARollReachedOnTheNewestBarAndItsOptionsSwitchOff()
		{
			Bars bars = RollBars();
			// The first roll falls on a day with no bar, so the newest bar is the first one past
			// it and raises the prompt. HideUntilRoll leaves the later roll undrawn.
			bars.Instrument.RollDates.AddRange(new[] { new DateTime(2026, 12, 12), new DateTime(2026, 12, 18) });
			var chart = Host.Run(new VELROZARollover { HideUntilRoll = true }, bars);
			Assert.Equal(new[] { "2026-12-12" }, chart.ChartObjects.Select(o => o.Tag));
			Assert.Equal(new[] { "The contract rolled on 2026-12-12: roll to the next contract." }, chart.Prompts);

			// Reruns the same bars with both outputs turned off.
			chart = Host.Run(new VELROZARollover { Prompt = false, OnToolbar = false }, bars);
			Assert.Empty(chart.Prompts);
			Assert.Null(chart.ToolbarText);
		}
	}
}
