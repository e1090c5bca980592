/*
 * Gives a market analyzer column direct access to a set of indicator factory methods by forwarding
 * each call to one private Indicators.Indicator instance created with the column. The constructor
 * builds that helper, points its Parent back at the column and adds it to the shared NinjaScripts
 * collection under a lock. The IsDataSeriesRequired property keeps the column and the helper in
 * step, so a change made on the column also reaches the helper once it exists. Each indicator has
 * two overloads: one feeds the column's own Input series and one takes an explicit
 * ISeries<double>. Both return whatever the helper's method of the same name returns.
 */
using System;
using System.ComponentModel;

namespace NinjaTrader.NinjaScript.MarketAnalyzerColumns
{	
	/// <summary>
	/// Inherits its data and the NinjaScripts collection from MarketAnalyzerColumnBase; the only
	/// state added here is the helper indicator that the forwarding methods below call into.
	/// </summary>
	public class MarketAnalyzerColumn : MarketAnalyzerColumnBase
	{
		/// <summary>
		/// Assigned once in the constructor and never reassigned in this class, so each forwarding
		/// method uses the same helper; it is null only until the constructor body has run.
		/// </summary>
		private Indicators.Indicator	indicator;

		/// <summary>
		/// The base constructor runs first, so the helper is built after the base state is ready
		/// and can read the base value of IsDataSeriesRequired through the getter below.
		/// </summary>
		public MarketAnalyzerColumn() : base()
		{
			// Locking NinjaScripts serializes this Add with any other code that locks the same
			// collection. The assignment inside the Add call stores the helper in the field in the
			// same expression that registers it, so the field and the collection refer to the same
			// object.
			lock (NinjaScripts)
				NinjaScripts.Add(indicator = new Indicators.Indicator { IsDataSeriesRequired = IsDataSeriesRequired, Parent = this });
		}
		
		/// <summary>
		/// Browsable(false) hides this from property grids. This declaration replaces the base
		/// member so that writes can also be copied onto the helper.
		/// </summary>
		[Browsable(false)]
		public bool IsDataSeriesRequired
		{
			// Reads come straight from the base class, so the column stays the one source of the
			// value and the helper only holds a copy.
			get { return base.IsDataSeriesRequired; }
			// The base value is stored first and then copied to the helper. The null check lets a
			// set that happens before the constructor body assigns the field go through, storing
			// only the base value; the constructor then copies that value across when it creates
			// the helper.
			set { base.IsDataSeriesRequired = value; if (indicator != null) indicator.IsDataSeriesRequired = value; }
		}
		
		
		
		/// <summary>
		/// Uses the column's own Input as the source series, so WoodiesCCI(a, b, ...) returns the
		/// same as the explicit overload called with Input followed by the same nine integers in
		/// the same order.
		/// </summary>
		public Indicators.WoodiesCCI WoodiesCCI(Int32 chopIndicatorWidth, Int32 neutralBars, Int32 period, Int32 periodEma, Int32 periodLinReg, Int32 periodTurbo, Int32 sideWinderLimit0, Int32 sideWinderLimit1, Int32 sideWinderWidth)
		{
			return indicator.WoodiesCCI(Input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
		}

		/// <summary>
		/// Passes the caller's series instead of Input, so the column can build this indicator on
		/// another series; the remaining arguments are forwarded in unchanged order.
		/// </summary>
		public Indicators.WoodiesCCI WoodiesCCI(ISeries<double> input , Int32 chopIndicatorWidth, Int32 neutralBars, Int32 period, Int32 periodEma, Int32 periodLinReg, Int32 periodTurbo, Int32 sideWinderLimit0, Int32 sideWinderLimit1, Int32 sideWinderWidth)
		{
			return indicator.WoodiesCCI(input, chopIndicatorWidth, neutralBars, period, periodEma, periodLinReg, periodTurbo, sideWinderLimit0, sideWinderLimit1, sideWinderWidth);
		}

		
		
		/// <summary>
		/// Same pattern with an enum and a width: priorDayHlc and width pass through untouched
		/// after Input.
		/// </summary>
		public Indicators.WoodiesPivots WoodiesPivots(Indicators.HLCCalculationModeWoodie priorDayHlc, Int32 width)
		{
			return indicator.WoodiesPivots(Input, priorDayHlc, width);
		}

		public Indicators.WoodiesPivots WoodiesPivots(ISeries<double> input , Indicators.HLCCalculationModeWoodie priorDayHlc, Int32 width)
		{
			return indicator.WoodiesPivots(input, priorDayHlc, width);
		}

		
		
		/// <summary>
		/// The six integers are forwarded by position, so the three periods must come before the
		/// three offsets; swapping the groups would still compile because all six are Int32.
		/// </summary>
		public Indicators.WisemanAlligator WisemanAlligator(Int32 jawPeriod, Int32 teethPeriod, Int32 lipsPeriod, Int32 jawOffset, Int32 teethOffset, Int32 lipsOffset)
		{
			return indicator.WisemanAlligator(Input, jawPeriod, teethPeriod, lipsPeriod, jawOffset, teethOffset, lipsOffset);
		}

		public Indicators.WisemanAlligator WisemanAlligator(ISeries<double> input , Int32 jawPeriod, Int32 teethPeriod, Int32 lipsPeriod, Int32 jawOffset, Int32 teethOffset, Int32 lipsOffset)
		{
			return indicator.WisemanAlligator(input, jawPeriod, teethPeriod, lipsPeriod, jawOffset, teethOffset, lipsOffset);
		}

		
		
		/// <summary>
		/// Takes no settings, so the only difference between this overload and the next is which
		/// series is used: Input here, the argument there.
		/// </summary>
		public Indicators.WisemanAwesomeOscillator WisemanAwesomeOscillator()
		{
			return indicator.WisemanAwesomeOscillator(Input);
		}

		public Indicators.WisemanAwesomeOscillator WisemanAwesomeOscillator(ISeries<double> input)
		{
			return indicator.WisemanAwesomeOscillator(input);
		}

		
		
		public Indicators.WisemanFractal WisemanFractal(Int32 strength, Int32 triangleOffset)
		{
			return indicator.WisemanFractal(Input, strength, triangleOffset);
		}

		public Indicators.WisemanFractal WisemanFractal(ISeries<double> input , Int32 strength, Int32 triangleOffset)
		{
			return indicator.WisemanFractal(input, strength, triangleOffset);
		}

		
		
		/// <summary>
		/// Forwards two enum choices and an integer size filter after Input; this method does no
		/// range checking of its own, so any limits on sizeFilter belong to the helper's method.
		/// </summary>
		public Indicators.OrderFlowCumulativeDelta OrderFlowCumulativeDelta(Indicators.CumulativeDeltaType deltaType, Indicators.CumulativeDeltaPeriod period, Int32 sizeFilter)
		{
			return indicator.OrderFlowCumulativeDelta(Input, deltaType, period, sizeFilter);
		}

		public Indicators.OrderFlowCumulativeDelta OrderFlowCumulativeDelta(ISeries<double> input , Indicators.CumulativeDeltaType deltaType, Indicators.CumulativeDeltaPeriod period, Int32 sizeFilter)
		{
			return indicator.OrderFlowCumulativeDelta(input, deltaType, period, sizeFilter);
		}

		
		
		/// <summary>
		/// Seven settings follow the series; maxRange and minRange are adjacent Int32 values, so
		/// callers must keep the order max then min.
		/// </summary>
		public Indicators.OrderFlowMarketDepthMap OrderFlowMarketDepthMap(Indicators.BaseVolumeRange baseRange, Int32 maxRange, Int32 minRange, Indicators.OpacityDistribution opacityDistribution, Int32 depthMargin, Boolean extendLastKnown, Boolean showBidAskLine)
		{
			return indicator.OrderFlowMarketDepthMap(Input, baseRange, maxRange, minRange, opacityDistribution, depthMargin, extendLastKnown, showBidAskLine);
		}

		public Indicators.OrderFlowMarketDepthMap OrderFlowMarketDepthMap(ISeries<double> input , Indicators.BaseVolumeRange baseRange, Int32 maxRange, Int32 minRange, Indicators.OpacityDistribution opacityDistribution, Int32 depthMargin, Boolean extendLastKnown, Boolean showBidAskLine)
		{
			return indicator.OrderFlowMarketDepthMap(input, baseRange, maxRange, minRange, opacityDistribution, depthMargin, extendLastKnown, showBidAskLine);
		}

		
		
		/// <summary>
		/// The trading hours argument and the three Double multipliers are forwarded after Input,
		/// with the multipliers in the order sD1, sD2, sD3.
		/// </summary>
		public Indicators.OrderFlowVWAP OrderFlowVWAP(Indicators.VWAPResolution resolution, Data.TradingHours tradingHoursInstance, Indicators.VWAPStandardDeviations numStandardDeviations, Double sD1Multiplier, Double sD2Multiplier, Double sD3Multiplier)
		{
			return indicator.OrderFlowVWAP(Input, resolution, tradingHoursInstance, numStandardDeviations, sD1Multiplier, sD2Multiplier, sD3Multiplier);
		}

		public Indicators.OrderFlowVWAP OrderFlowVWAP(ISeries<double> input , Indicators.VWAPResolution resolution, Data.TradingHours tradingHoursInstance, Indicators.VWAPStandardDeviations numStandardDeviations, Double sD1Multiplier, Double sD2Multiplier, Double sD3Multiplier)
		{
			return indicator.OrderFlowVWAP(input, resolution, tradingHoursInstance, numStandardDeviations, sD1Multiplier, sD2Multiplier, sD3Multiplier);
		}

		
		
		/// <summary>
		/// Forwards two enum settings, two integer sizes and a hover flag after Input, keeping the
		/// declared order.
		/// </summary>
		public Indicators.OrderFlowTradeDetector OrderFlowTradeDetector(Indicators.TradeDetectorBaseLargeVolumeOn baseLargeVolumeOn, Int32 minimumVolumeForMarker, Int32 maximumMarkerSize, Indicators.TradeDetectorSizeBase baseMarkerSizeOn, Boolean hoverValues)
		{
			return indicator.OrderFlowTradeDetector(Input, baseLargeVolumeOn, minimumVolumeForMarker, maximumMarkerSize, baseMarkerSizeOn, hoverValues);
		}

		public Indicators.OrderFlowTradeDetector OrderFlowTradeDetector(ISeries<double> input , Indicators.TradeDetectorBaseLargeVolumeOn baseLargeVolumeOn, Int32 minimumVolumeForMarker, Int32 maximumMarkerSize, Indicators.TradeDetectorSizeBase baseMarkerSizeOn, Boolean hoverValues)
		{
			return indicator.OrderFlowTradeDetector(input, baseLargeVolumeOn, minimumVolumeForMarker, maximumMarkerSize, baseMarkerSizeOn, hoverValues);
		}

		
		
		/// <summary>
		/// numStdDev comes before period here. The StdDev and SMA methods further down take only a
		/// period.
		/// </summary>
		public Indicators.VELROZABollingerBand VELROZABollingerBand(Double numStdDev, Int32 period)
		{
			return indicator.VELROZABollingerBand(Input, numStdDev, period);
		}

		public Indicators.VELROZABollingerBand VELROZABollingerBand(ISeries<double> input , Double numStdDev, Int32 period)
		{
			return indicator.VELROZABollingerBand(input, numStdDev, period);
		}

		
		
		public Indicators.VELROZACCI VELROZACCI(Int32 period)
		{
			return indicator.VELROZACCI(Input, period);
		}

		public Indicators.VELROZACCI VELROZACCI(ISeries<double> input , Int32 period)
		{
			return indicator.VELROZACCI(input, period);
		}

		
		
		public Indicators.VELROZAEMA VELROZAEMA(Int32 period)
		{
			return indicator.VELROZAEMA(Input, period);
		}

		public Indicators.VELROZAEMA VELROZAEMA(ISeries<double> input , Int32 period)
		{
			return indicator.VELROZAEMA(input, period);
		}

		
		
		/// <summary>
		/// The two Brush arguments are handed on exactly as given; this method does not copy or
		/// change them.
		/// </summary>
		public Indicators.VELROZAFibRetrace VELROZAFibRetrace(Boolean useColorBars, Boolean showArrows, System.Windows.Media.Brush fibuUpColor, System.Windows.Media.Brush fibDownColor, Int32 lineWidth, Indicators.eRetraceType eRetraceTypeSelected)
		{
			return indicator.VELROZAFibRetrace(Input, useColorBars, showArrows, fibuUpColor, fibDownColor, lineWidth, eRetraceTypeSelected);
		}

		public Indicators.VELROZAFibRetrace VELROZAFibRetrace(ISeries<double> input , Boolean useColorBars, Boolean showArrows, System.Windows.Media.Brush fibuUpColor, System.Windows.Media.Brush fibDownColor, Int32 lineWidth, Indicators.eRetraceType eRetraceTypeSelected)
		{
			return indicator.VELROZAFibRetrace(input, useColorBars, showArrows, fibuUpColor, fibDownColor, lineWidth, eRetraceTypeSelected);
		}

		
		
		public Indicators.VELROZAHorizonalLine VELROZAHorizonalLine()
		{
			return indicator.VELROZAHorizonalLine(Input);
		}

		public Indicators.VELROZAHorizonalLine VELROZAHorizonalLine(ISeries<double> input)
		{
			return indicator.VELROZAHorizonalLine(input);
		}

		
		
		/// <summary>
		/// The Gui.Stroke argument and the three flags are forwarded as given after Input.
		/// </summary>
		public Indicators.VELROZARollover VELROZARollover(Boolean hideUntilRoll, Boolean prompt, Gui.Stroke rollMarkerStroke, Boolean onToolbar)
		{
			return indicator.VELROZARollover(Input, hideUntilRoll, prompt, rollMarkerStroke, onToolbar);
		}

		public Indicators.VELROZARollover VELROZARollover(ISeries<double> input , Boolean hideUntilRoll, Boolean prompt, Gui.Stroke rollMarkerStroke, Boolean onToolbar)
		{
			return indicator.VELROZARollover(input, hideUntilRoll, prompt, rollMarkerStroke, onToolbar);
		}

		
		
		public Indicators.VELROZASMA VELROZASMA(Int32 period)
		{
			return indicator.VELROZASMA(Input, period);
		}

		public Indicators.VELROZASMA VELROZASMA(ISeries<double> input , Int32 period)
		{
			return indicator.VELROZASMA(input, period);
		}

		
		
		public Indicators.VELROZAStdDev VELROZAStdDev(Int32 period)
		{
			return indicator.VELROZAStdDev(Input, period);
		}

		public Indicators.VELROZAStdDev VELROZAStdDev(ISeries<double> input , Int32 period)
		{
			return indicator.VELROZAStdDev(input, period);
		}

		
		
		public Indicators.VELROZATimeBand VELROZATimeBand(Gui.DashStyleHelper upperLineLineStyle, Gui.DashStyleHelper lowerLineLineStyle)
		{
			return indicator.VELROZATimeBand(Input, upperLineLineStyle, lowerLineLineStyle);
		}

		public Indicators.VELROZATimeBand VELROZATimeBand(ISeries<double> input , Gui.DashStyleHelper upperLineLineStyle, Gui.DashStyleHelper lowerLineLineStyle)
		{
			return indicator.VELROZATimeBand(input, upperLineLineStyle, lowerLineLineStyle);
		}

		
		
		public Indicators.VELROZATradePoint VELROZATradePoint()
		{
			return indicator.VELROZATradePoint(Input);
		}

		public Indicators.VELROZATradePoint VELROZATradePoint(ISeries<double> input)
		{
			return indicator.VELROZATradePoint(input);
		}

		
		
		/// <summary>
		/// Twenty-three settings follow Input, and many are adjacent Int32 values. A call with two
		/// of those arguments out of place still compiles, so named arguments make the intended
		/// order explicit.
		/// </summary>
		public Indicators.VELROZAVolumeProfile VELROZAVolumeProfile(Int32 eLineTransparency, Int32 eTextDecimals, Int32 eTextPosition, Int32 eLineHeight, Boolean inclWeekendVol, TimeSpan openTime, Double pctOfVolumeInVA, Int32 presentMethod, Int32 previousSessions, _dValueEnums.dValueAreaTypes profileType, Int32 screenMapType, Int32 screenPercent, Int32 screenPosition, Double sessionLengthHours, Boolean showDailyPlots, Int32 showEvolvingPOCs, Boolean showRtPOC, Int32 slotMinHeight, Int32 slotTransparency, Int32 totalSlots, Boolean useSessTemplate, Int32 vACalcType, Boolean zOrderPutBehind)
		{
			return indicator.VELROZAVolumeProfile(Input, eLineTransparency, eTextDecimals, eTextPosition, eLineHeight, inclWeekendVol, openTime, pctOfVolumeInVA, presentMethod, previousSessions, profileType, screenMapType, screenPercent, screenPosition, sessionLengthHours, showDailyPlots, showEvolvingPOCs, showRtPOC, slotMinHeight, slotTransparency, totalSlots, useSessTemplate, vACalcType, zOrderPutBehind);
		}

		/// <summary>
		/// Same list with an explicit series first. Each overload forwards every argument by
		/// position, so both parameter lists must stay in step with the helper's method.
		/// </summary>
		public Indicators.VELROZAVolumeProfile VELROZAVolumeProfile(ISeries<double> input , Int32 eLineTransparency, Int32 eTextDecimals, Int32 eTextPosition, Int32 eLineHeight, Boolean inclWeekendVol, TimeSpan openTime, Double pctOfVolumeInVA, Int32 presentMethod, Int32 previousSessions, _dValueEnums.dValueAreaTypes profileType, Int32 screenMapType, Int32 screenPercent, Int32 screenPosition, Double sessionLengthHours, Boolean showDailyPlots, Int32 showEvolvingPOCs, Boolean showRtPOC, Int32 slotMinHeight, Int32 slotTransparency, Int32 totalSlots, Boolean useSessTemplate, Int32 vACalcType, Boolean zOrderPutBehind)
		{
			return indicator.VELROZAVolumeProfile(input, eLineTransparency, eTextDecimals, eTextPosition, eLineHeight, inclWeekendVol, openTime, pctOfVolumeInVA, presentMethod, previousSessions, profileType, screenMapType, screenPercent, screenPosition, sessionLengthHours, showDailyPlots, showEvolvingPOCs, showRtPOC, slotMinHeight, slotTransparency, totalSlots, useSessTemplate, vACalcType, zOrderPutBehind);
		}

		
		
		/// <summary>
		/// The single-period overloads from here down (StdDev, MIN, MAX, SMA, EMA) all share one
		/// shape. For example, StdDev(20) becomes indicator.StdDev(Input, 20).
		/// </summary>
		public Indicators.StdDev StdDev(Int32 period)
		{
			return indicator.StdDev(Input, period);
		}

		public Indicators.StdDev StdDev(ISeries<double> input , Int32 period)
		{
			return indicator.StdDev(input, period);
		}

		
		
		public Indicators.MIN MIN(Int32 period)
		{
			return indicator.MIN(Input, period);
		}

		public Indicators.MIN MIN(ISeries<double> input , Int32 period)
		{
			return indicator.MIN(input, period);
		}

		
		
		public Indicators.MAX MAX(Int32 period)
		{
			return indicator.MAX(Input, period);
		}

		public Indicators.MAX MAX(ISeries<double> input , Int32 period)
		{
			return indicator.MAX(input, period);
		}

		
		
		public Indicators.SMA SMA(Int32 period)
		{
			return indicator.SMA(Input, period);
		}

		public Indicators.SMA SMA(ISeries<double> input , Int32 period)
		{
			return indicator.SMA(input, period);
		}

		
		
		public Indicators.EMA EMA(Int32 period)
		{
			return indicator.EMA(Input, period);
		}

		/// <summary>
		/// The result comes from the helper on each call; this class keeps no reference to the
		/// returned indicator.
		/// </summary>
		public Indicators.EMA EMA(ISeries<double> input , Int32 period)
		{
			return indicator.EMA(input, period);
		}
	}
}
