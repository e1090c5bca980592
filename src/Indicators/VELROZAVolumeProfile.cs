/*
 * Builds a volume profile for each session from the bars and plots the profile's point of control,
 * value area high and value area low. On each bar, OnBarUpdate first decides whether the bar
 * starts a new session, using sessionStart and sessionEnd, which persist across calls. If it does,
 * profile is replaced. A bar inside the session then adds to profile at tick-rounded prices, and
 * PlotValueArea recomputes the three levels from the whole profile so far, writing them at the
 * current bar. Because profile is cumulative, the order in which bars arrive matters.
 */
#region Using declarations
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media;
#endregion

/// <summary>
/// Enums of the value-area studies.
/// </summary>
public static class _dValueEnums
{
	/// <summary>
	/// What a bar adds to a volume profile: VOC its volume at its close, TPO one count at each
	/// price the bar spans.
	/// </summary>
	public enum dValueAreaTypes
	{
		VOC,
		TPO
	}
}

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// Session volume profile: each bar adds to its session's profile at prices rounded to the tick
	/// size, and the point of control and value area of the profile so far are plotted. A session
	/// starts at the first bar at or after OpenTime each day and lasts SessionLengthHours, or is
	/// the bars' own session with UseSessTemplate.
	/// </summary>
	public class VELROZAVolumeProfile : Indicator
	{
		/// <summary>
		/// Volume or count held at each price of the session, by price in ticks.
		/// </summary>
		private SortedDictionary<long, double> profile;
		/// <summary>
		/// The open time of the current session; while it is earlier than today's open, the next
		/// bar at or after that open starts a session.
		/// </summary>
		private DateTime sessionStart;
		/// <summary>
		/// Bars at or after this time are skipped until the next session starts. In template mode
		/// it is DateTime.MaxValue, so only the next first bar of a session ends the current one.
		/// </summary>
		private DateTime sessionEnd;

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description							= @"Session volume profile with its point of control and value area.";
				Name								= "VELROZAVolumeProfile";
				Calculate							= Calculate.OnBarClose;
				IsOverlay							= true;
				IsSuspendedWhileInactive			= true;
				ELineTransparency = 50;
				ETextDecimals = 2;
				ETextPosition = 0;
				ELineHeight = 2;
				InclWeekendVol = false;
				OpenTime = new TimeSpan(9, 30, 0);
				PctOfVolumeInVA = 0.7;
				PresentMethod = 0;
				PreviousSessions = 1;
				ProfileType = _dValueEnums.dValueAreaTypes.VOC;
				ScreenMapType = 0;
				ScreenPercent = 50;
				ScreenPosition = 0;
				SessionLengthHours = 6.5;
				ShowDailyPlots = true;
				ShowEvolvingPOCs = 0;
				ShowRtPOC = true;
				SlotMinHeight = 1;
				SlotTransparency = 50;
				TotalSlots = 100;
				UseSessTemplate = false;
				VACalcType = 0;
				ZOrderPutBehind = true;
				// The plots are added in this order, and PlotValueArea writes Values[0], Values[1]
				// and Values[2] by the same order.
				AddPlot(Brushes.Goldenrod, "POC");
				AddPlot(Brushes.SteelBlue, "ValueAreaHigh");
				AddPlot(Brushes.SteelBlue, "ValueAreaLow");
			}
		}

		protected override void OnBarUpdate()
		{
			DateTime time = Time[0];
			// Weekend bars are dropped before the session test, so with InclWeekendVol false they
			// can neither start a session nor add to one.
			if (!InclWeekendVol && (time.DayOfWeek == DayOfWeek.Saturday || time.DayOfWeek == DayOfWeek.Sunday))
				return;
			DateTime open = time.Date + OpenTime;
			// For example, with OpenTime 9:30 and bars at 9:00, 9:45 and 10:00, the 9:00 bar fails
			// the test. The 9:45 bar starts the session, setting sessionStart to 9:30 rather than
			// 9:45 and sessionEnd to 16:00. At 10:00 sessionStart equals the open, so the profile
			// is not reset again until the next day's first bar at or after 9:30.
			if (UseSessTemplate ? Bars.IsFirstBarOfSession : time >= open && sessionStart < open)
			{
				sessionStart = UseSessTemplate ? time : open;
				sessionEnd = UseSessTemplate ? DateTime.MaxValue : open.AddHours(SessionLengthHours);
				profile = new SortedDictionary<long, double>();
			}
			// Bars before the first session or after a session's end belong to none.
			if (profile == null || time >= sessionEnd)
				return;

			// VOC puts the bar's whole volume at its close. TPO adds 1 at each tick from low to
			// high inclusive; for example, with TickSize 0.25, a low of 100 and a high of 100.5
			// add to ticks 400, 401 and 402.
			if (ProfileType == _dValueEnums.dValueAreaTypes.VOC)
				Add(Ticks(Close[0]), Volume[0]);
			else
				for (long price = Ticks(Low[0]); price <= Ticks(High[0]); price++)
					Add(price, 1);

			// With ShowDailyPlots false, no plot value is written for the bar.
			if (ShowDailyPlots)
				PlotValueArea();
		}

		private long Ticks(double price)
		{
			// The price is rounded to the nearest tick index with Math.Round's default to-even
			// rule: 100.3 / 0.25 = 401.2 gives 401, and 100.125 / 0.25 = 400.5 gives 400.
			return (long)Math.Round(price / TickSize);
		}

		private void Add(long price, double amount)
		{
			// Amounts accumulate per tick, and the first amount at a price creates its entry.
			profile[price] = profile.TryGetValue(price, out double held) ? held + amount : amount;
		}

		/// <summary>
		/// The point of control is the price holding the most (the lowest such price). The value
		/// area grows from it one price at a time, taking the side whose next price holds more (the
		/// upper side on a tie), until it holds PctOfVolumeInVA of the session's total.
		/// </summary>
		private void PlotValueArea()
		{
			// The keys come out in ascending price order. In VOC mode, prices with no bar closing
			// at them are absent, so the neighbour of an index is the next price held, which may
			// lie several ticks away.
			long[] prices = profile.Keys.ToArray();
			double[] held = profile.Values.ToArray();
			int poc = Array.IndexOf(held, held.Max());
			int low = poc, high = poc;
			double inArea = held[poc], total = held.Sum();
			// For example, with ticks 400:10, 401:30, 402:20 and 403:5 the total is 65 and the
			// target is 45.5. The point of control is 401; above holds 20 and below holds 10, so
			// 402 is taken, bringing inArea to 50, and the loop stops with low at 401 and high at
			// 402. The loop also stops once both ends of the profile are reached.
			while (inArea < PctOfVolumeInVA * total && (low > 0 || high < prices.Length - 1))
			{
				// A value of -1 marks a side with no price left, so the other side is always
				// taken.
				double above = high < prices.Length - 1 ? held[high + 1] : -1;
				double below = low > 0 ? held[low - 1] : -1;
				inArea += above >= below ? held[++high] : held[--low];
			}
			// The tick indices are turned back into prices, so each bar shows the value area of
			// its session up to and including that bar.
			Values[0][0] = prices[poc] * TickSize;
			Values[1][0] = prices[high] * TickSize;
			Values[2][0] = prices[low] * TickSize;
		}

		#region Properties
		[NinjaScriptProperty]
		[Display(Name = "Line Transparency", GroupName = "Parameters", Order = 0)]
		public int ELineTransparency
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Text Decimals", GroupName = "Parameters", Order = 1)]
		public int ETextDecimals
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Text Position", GroupName = "Parameters", Order = 2)]
		public int ETextPosition
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Line Height", GroupName = "Parameters", Order = 3)]
		public int ELineHeight
		{ get; set; }

		/// <summary>
		/// When this is false, Saturday and Sunday bars are skipped entirely.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Include Weekend Volume", GroupName = "Parameters", Order = 4)]
		public bool InclWeekendVol
		{ get; set; }

		/// <summary>
		/// This is added to each bar's calendar date to give that day's session open; it is not
		/// used when UseSessTemplate is true.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Open Time", GroupName = "Parameters", Order = 5)]
		public TimeSpan OpenTime
		{ get; set; }

		/// <summary>
		/// This is a fraction of the session total, not a percentage: 0.7 means 70%. A value of 1
		/// or more grows the area over the whole profile.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Value Area Volume", GroupName = "Parameters", Order = 6)]
		public double PctOfVolumeInVA
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Present Method", GroupName = "Parameters", Order = 7)]
		public int PresentMethod
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Previous Sessions", GroupName = "Parameters", Order = 8)]
		public int PreviousSessions
		{ get; set; }

		/// <summary>
		/// This chooses between closing volume (VOC) and per-tick counts (TPO) as the amount added
		/// for each bar.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Profile Type", GroupName = "Parameters", Order = 9)]
		public _dValueEnums.dValueAreaTypes ProfileType
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Screen Map Type", GroupName = "Parameters", Order = 10)]
		public int ScreenMapType
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Screen Percent", GroupName = "Parameters", Order = 11)]
		public int ScreenPercent
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Screen Position", GroupName = "Parameters", Order = 12)]
		public int ScreenPosition
		{ get; set; }

		/// <summary>
		/// The session ends this many hours after its open, and bars at or after that end are
		/// excluded; it is not used when UseSessTemplate is true.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Session Length Hours", GroupName = "Parameters", Order = 13)]
		public double SessionLengthHours
		{ get; set; }

		/// <summary>
		/// This controls whether the three plots are computed and written at all; the profile is
		/// built either way.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Show Daily Plots", GroupName = "Parameters", Order = 14)]
		public bool ShowDailyPlots
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Show Evolving POCs", GroupName = "Parameters", Order = 15)]
		public int ShowEvolvingPOCs
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Show Realtime POC", GroupName = "Parameters", Order = 16)]
		public bool ShowRtPOC
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Slot Min Height", GroupName = "Parameters", Order = 17)]
		public int SlotMinHeight
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Slot Transparency", GroupName = "Parameters", Order = 18)]
		public int SlotTransparency
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Total Slots", GroupName = "Parameters", Order = 19)]
		public int TotalSlots
		{ get; set; }

		/// <summary>
		/// When true, sessions follow Bars.IsFirstBarOfSession instead of OpenTime and
		/// SessionLengthHours, and a session lasts until the next first bar.
		/// </summary>
		[NinjaScriptProperty]
		[Display(Name = "Use Session Template", GroupName = "Parameters", Order = 20)]
		public bool UseSessTemplate
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Value Area Calculation", GroupName = "Parameters", Order = 21)]
		public int VACalcType
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Draw Behind Bars", GroupName = "Parameters", Order = 22)]
		public bool ZOrderPutBehind
		{ get; set; }
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZAVolumeProfile VELROZAVolumeProfile(int eLineTransparency, int eTextDecimals, int eTextPosition, int eLineHeight, bool inclWeekendVol, TimeSpan openTime, double pctOfVolumeInVA, int presentMethod, int previousSessions, _dValueEnums.dValueAreaTypes profileType, int screenMapType, int screenPercent, int screenPosition, double sessionLengthHours, bool showDailyPlots, int showEvolvingPOCs, bool showRtPOC, int slotMinHeight, int slotTransparency, int totalSlots, bool useSessTemplate, int vACalcType, bool zOrderPutBehind)
		{
			// This overload uses the calling script's Input as the series.
			return VELROZAVolumeProfile(Input, eLineTransparency, eTextDecimals, eTextPosition, eLineHeight, inclWeekendVol, openTime, pctOfVolumeInVA, presentMethod, previousSessions, profileType, screenMapType, screenPercent, screenPosition, sessionLengthHours, showDailyPlots, showEvolvingPOCs, showRtPOC, slotMinHeight, slotTransparency, totalSlots, useSessTemplate, vACalcType, zOrderPutBehind);
		}

		public VELROZAVolumeProfile VELROZAVolumeProfile(ISeries<double> input, int eLineTransparency, int eTextDecimals, int eTextPosition, int eLineHeight, bool inclWeekendVol, TimeSpan openTime, double pctOfVolumeInVA, int presentMethod, int previousSessions, _dValueEnums.dValueAreaTypes profileType, int screenMapType, int screenPercent, int screenPosition, double sessionLengthHours, bool showDailyPlots, int showEvolvingPOCs, bool showRtPOC, int slotMinHeight, int slotTransparency, int totalSlots, bool useSessTemplate, int vACalcType, bool zOrderPutBehind)
		{
			// A new instance with every setting copied from the arguments is passed, together with
			// the input series, to CacheIndicator, and the result is returned.
			return CacheIndicator(new VELROZAVolumeProfile() { ELineTransparency = eLineTransparency, ETextDecimals = eTextDecimals, ETextPosition = eTextPosition, ELineHeight = eLineHeight, InclWeekendVol = inclWeekendVol, OpenTime = openTime, PctOfVolumeInVA = pctOfVolumeInVA, PresentMethod = presentMethod, PreviousSessions = previousSessions, ProfileType = profileType, ScreenMapType = screenMapType, ScreenPercent = screenPercent, ScreenPosition = screenPosition, SessionLengthHours = sessionLengthHours, ShowDailyPlots = showDailyPlots, ShowEvolvingPOCs = showEvolvingPOCs, ShowRtPOC = showRtPOC, SlotMinHeight = slotMinHeight, SlotTransparency = slotTransparency, TotalSlots = totalSlots, UseSessTemplate = useSessTemplate, VACalcType = vACalcType, ZOrderPutBehind = zOrderPutBehind }, input);
		}
	}
}
#endregion
