// Stand-in for the charting host's own studies. SMA, EMA, StdDev, MIN and MAX compute for real
// over the last min(Period, CurrentBar + 1) inputs; the others, which the column only hands
// settings to, keep the settings they are given and nothing more.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace NinjaTrader.NinjaScript.Indicators
{
	public enum HLCCalculationModeWoodie { CalcFromIntradayData, DailyBars }
	public enum CumulativeDeltaType { BidAsk, UpDownTick }
	public enum CumulativeDeltaPeriod { Bar, Session }
	public enum BaseVolumeRange { Fixed, Visible }
	public enum OpacityDistribution { Linear, Logarithmic }
	public enum VWAPResolution { Standard, Tick }
	public enum VWAPStandardDeviations { None, One, Two, Three }
	public enum TradeDetectorBaseLargeVolumeOn { Fixed, Average }
	public enum TradeDetectorSizeBase { Fixed, Volume }

	/// <summary>A study over the last min(Period, CurrentBar + 1) inputs, newest first.</summary>
	public abstract class WindowIndicator : Indicator
	{
		[NinjaScriptProperty]
		public int Period { get; set; }

		protected IEnumerable<double> Window() { return Enumerable.Range(0, Math.Min(Period, CurrentBar + 1)).Select(i => Input[i]); }

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
				AddPlot(Brushes.Goldenrod, GetType().Name);
		}
	}

	public class SMA : WindowIndicator
	{
		protected override void OnBarUpdate() { Value[0] = Window().Average(); }
	}

	public class MIN : WindowIndicator
	{
		protected override void OnBarUpdate() { Value[0] = Window().Min(); }
	}

	public class MAX : WindowIndicator
	{
		protected override void OnBarUpdate() { Value[0] = Window().Max(); }
	}

	/// <summary>Population standard deviation.</summary>
	public class StdDev : WindowIndicator
	{
		protected override void OnBarUpdate()
		{
			double mean = Window().Average();
			Value[0] = Math.Sqrt(Window().Average(x => (x - mean) * (x - mean)));
		}
	}

	/// <summary>The first input, then each input weighted 2 / (1 + Period) against the last value.</summary>
	public class EMA : WindowIndicator
	{
		protected override void OnBarUpdate()
		{
			double k = 2.0 / (1 + Period);
			Value[0] = CurrentBar == 0 ? Input[0] : Input[0] * k + (1 - k) * Value[1];
		}
	}

	/// <summary>
	/// From here to OrderFlowTradeDetector each study only holds the settings its factory passes in
	/// and has no OnBarUpdate or OnRender. The host's studies of these names compute and draw from
	/// market data. So a test can check which setting an argument reached, but not any output.
	/// </summary>
	public class WoodiesCCI : Indicator
	{
		[NinjaScriptProperty] public int ChopIndicatorWidth { get; set; }
		[NinjaScriptProperty] public int NeutralBars { get; set; }
		[NinjaScriptProperty] public int Period { get; set; }
		[NinjaScriptProperty] public int PeriodEma { get; set; }
		[NinjaScriptProperty] public int PeriodLinReg { get; set; }
		[NinjaScriptProperty] public int PeriodTurbo { get; set; }
		[NinjaScriptProperty] public int SideWinderLimit0 { get; set; }
		[NinjaScriptProperty] public int SideWinderLimit1 { get; set; }
		[NinjaScriptProperty] public int SideWinderWidth { get; set; }
	}

	public class WoodiesPivots : Indicator
	{
		[NinjaScriptProperty] public HLCCalculationModeWoodie PriorDayHlc { get; set; }
		[NinjaScriptProperty] public int Width { get; set; }
	}

	public class WisemanAlligator : Indicator
	{
		[NinjaScriptProperty] public int JawPeriod { get; set; }
		[NinjaScriptProperty] public int TeethPeriod { get; set; }
		[NinjaScriptProperty] public int LipsPeriod { get; set; }
		[NinjaScriptProperty] public int JawOffset { get; set; }
		[NinjaScriptProperty] public int TeethOffset { get; set; }
		[NinjaScriptProperty] public int LipsOffset { get; set; }
	}

	public class WisemanAwesomeOscillator : Indicator { }

	public class WisemanFractal : Indicator
	{
		[NinjaScriptProperty] public int Strength { get; set; }
		[NinjaScriptProperty] public int TriangleOffset { get; set; }
	}

	public class OrderFlowCumulativeDelta : Indicator
	{
		[NinjaScriptProperty] public CumulativeDeltaType DeltaType { get; set; }
		[NinjaScriptProperty] public CumulativeDeltaPeriod Period { get; set; }
		[NinjaScriptProperty] public int SizeFilter { get; set; }
	}

	public class OrderFlowMarketDepthMap : Indicator
	{
		[NinjaScriptProperty] public BaseVolumeRange BaseRange { get; set; }
		[NinjaScriptProperty] public int MaxRange { get; set; }
		[NinjaScriptProperty] public int MinRange { get; set; }
		[NinjaScriptProperty] public OpacityDistribution OpacityDistribution { get; set; }
		[NinjaScriptProperty] public int DepthMargin { get; set; }
		[NinjaScriptProperty] public bool ExtendLastKnown { get; set; }
		[NinjaScriptProperty] public bool ShowBidAskLine { get; set; }
	}

	public class OrderFlowVWAP : Indicator
	{
		[NinjaScriptProperty] public VWAPResolution Resolution { get; set; }
		[NinjaScriptProperty] public Data.TradingHours TradingHoursInstance { get; set; }
		[NinjaScriptProperty] public VWAPStandardDeviations NumStandardDeviations { get; set; }
		[NinjaScriptProperty] public double SD1Multiplier { get; set; }
		[NinjaScriptProperty] public double SD2Multiplier { get; set; }
		[NinjaScriptProperty] public double SD3Multiplier { get; set; }
	}

	public class OrderFlowTradeDetector : Indicator
	{
		[NinjaScriptProperty] public TradeDetectorBaseLargeVolumeOn BaseLargeVolumeOn { get; set; }
		[NinjaScriptProperty] public int MinimumVolumeForMarker { get; set; }
		[NinjaScriptProperty] public int MaximumMarkerSize { get; set; }
		[NinjaScriptProperty] public TradeDetectorSizeBase BaseMarkerSizeOn { get; set; }
		[NinjaScriptProperty] public bool HoverValues { get; set; }
	}

	public partial class Indicator
	{
		public SMA SMA(int period) { return SMA(Input, period); }
		public SMA SMA(ISeries<double> input, int period) { return CacheIndicator(new SMA { Period = period }, input); }
		public EMA EMA(int period) { return EMA(Input, period); }
		public EMA EMA(ISeries<double> input, int period) { return CacheIndicator(new EMA { Period = period }, input); }
		public StdDev StdDev(int period) { return StdDev(Input, period); }
		public StdDev StdDev(ISeries<double> input, int period) { return CacheIndicator(new StdDev { Period = period }, input); }
		public MIN MIN(int period) { return MIN(Input, period); }
		public MIN MIN(ISeries<double> input, int period) { return CacheIndicator(new MIN { Period = period }, input); }
		public MAX MAX(int period) { return MAX(Input, period); }
		public MAX MAX(ISeries<double> input, int period) { return CacheIndicator(new MAX { Period = period }, input); }

		/// <summary>
		/// This study and those below get only the overload that takes an input series. The host's
		/// generated factories also offer one without it that runs on Input, as the SMA to MAX
		/// pairs above do.
		/// </summary>
		public WoodiesCCI WoodiesCCI(ISeries<double> input, int chopIndicatorWidth, int neutralBars, int period, int periodEma, int periodLinReg, int periodTurbo, int sideWinderLimit0, int sideWinderLimit1, int sideWinderWidth)
		{
			return CacheIndicator(new WoodiesCCI { ChopIndicatorWidth = chopIndicatorWidth, NeutralBars = neutralBars, Period = period, PeriodEma = periodEma, PeriodLinReg = periodLinReg, PeriodTurbo = periodTurbo, SideWinderLimit0 = sideWinderLimit0, SideWinderLimit1 = sideWinderLimit1, SideWinderWidth = sideWinderWidth }, input);
		}

		public WoodiesPivots WoodiesPivots(ISeries<double> input, HLCCalculationModeWoodie priorDayHlc, int width)
		{
			return CacheIndicator(new WoodiesPivots { PriorDayHlc = priorDayHlc, Width = width }, input);
		}

		public WisemanAlligator WisemanAlligator(ISeries<double> input, int jawPeriod, int teethPeriod, int lipsPeriod, int jawOffset, int teethOffset, int lipsOffset)
		{
			return CacheIndicator(new WisemanAlligator { JawPeriod = jawPeriod, TeethPeriod = teethPeriod, LipsPeriod = lipsPeriod, JawOffset = jawOffset, TeethOffset = teethOffset, LipsOffset = lipsOffset }, input);
		}

		public WisemanAwesomeOscillator WisemanAwesomeOscillator(ISeries<double> input)
		{
			return CacheIndicator(new WisemanAwesomeOscillator(), input);
		}

		public WisemanFractal WisemanFractal(ISeries<double> input, int strength, int triangleOffset)
		{
			return CacheIndicator(new WisemanFractal { Strength = strength, TriangleOffset = triangleOffset }, input);
		}

		public OrderFlowCumulativeDelta OrderFlowCumulativeDelta(ISeries<double> input, CumulativeDeltaType deltaType, CumulativeDeltaPeriod period, int sizeFilter)
		{
			return CacheIndicator(new OrderFlowCumulativeDelta { DeltaType = deltaType, Period = period, SizeFilter = sizeFilter }, input);
		}

		public OrderFlowMarketDepthMap OrderFlowMarketDepthMap(ISeries<double> input, BaseVolumeRange baseRange, int maxRange, int minRange, OpacityDistribution opacityDistribution, int depthMargin, bool extendLastKnown, bool showBidAskLine)
		{
			return CacheIndicator(new OrderFlowMarketDepthMap { BaseRange = baseRange, MaxRange = maxRange, MinRange = minRange, OpacityDistribution = opacityDistribution, DepthMargin = depthMargin, ExtendLastKnown = extendLastKnown, ShowBidAskLine = showBidAskLine }, input);
		}

		public OrderFlowVWAP OrderFlowVWAP(ISeries<double> input, VWAPResolution resolution, Data.TradingHours tradingHoursInstance, VWAPStandardDeviations numStandardDeviations, double sD1Multiplier, double sD2Multiplier, double sD3Multiplier)
		{
			return CacheIndicator(new OrderFlowVWAP { Resolution = resolution, TradingHoursInstance = tradingHoursInstance, NumStandardDeviations = numStandardDeviations, SD1Multiplier = sD1Multiplier, SD2Multiplier = sD2Multiplier, SD3Multiplier = sD3Multiplier }, input);
		}

		public OrderFlowTradeDetector OrderFlowTradeDetector(ISeries<double> input, TradeDetectorBaseLargeVolumeOn baseLargeVolumeOn, int minimumVolumeForMarker, int maximumMarkerSize, TradeDetectorSizeBase baseMarkerSizeOn, bool hoverValues)
		{
			return CacheIndicator(new OrderFlowTradeDetector { BaseLargeVolumeOn = baseLargeVolumeOn, MinimumVolumeForMarker = minimumVolumeForMarker, MaximumMarkerSize = maximumMarkerSize, BaseMarkerSizeOn = baseMarkerSizeOn, HoverValues = hoverValues }, input);
		}
	}
}
