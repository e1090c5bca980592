/*
 * Recolors candles from the direction of a 20-period EMA and the position of the open and close
 * within the bar's high-low range. When the EMA is lower than on the previous bar, a bar whose
 * open and close both sit at least 45% of the range above the low gets the uptrend color.
 * Otherwise, a bar whose open and close both sit at least 45% of the range below the high gets the
 * downtrend color. Bars that match neither keep the chart's default colors.
 */
#region Using declarations
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Cbi;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using Brush = System.Windows.Media.Brush;
using DrawingTools = NinjaTrader.NinjaScript.DrawingTools;
#endregion

//This namespace holds Indicators in this folder and is required. Do not change it. 
namespace NinjaTrader.NinjaScript.Indicators
{
	public class VELROZATradePoint : Indicator
	{
		private double EMA20;
 		private double EMA20Old;
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "ABC123FTradePoint";
				Calculate									= Calculate.OnBarClose;
				IsOverlay									= true;
				DisplayInDataBox = true;
				DrawOnPricePanel = true;
				DrawHorizontalGridLines = true;
				DrawVerticalGridLines = true;
				PaintPriceMarkers = true;
				ScaleJustification = NinjaTrader.Gui.Chart.ScaleJustification.Right;
				IsSuspendedWhileInactive = true;

			}
		}

		protected override void OnBarUpdate()
		{
			// Starts at the fourth bar, so the EMA value one bar back exists.
			if ( CurrentBar > 2 ) {
				
				EMA20 = EMA(20)[0];
				EMA20Old = EMA(20)[1];
			
				double fs = High[0] - Low[0];
			
				// Each ratio is a distance divided by the bar's range. For example, with High 10,
				// Low 0, Open 6 and Close 8, op is 0.6, cp is 0.8, oh is 0.4 and hc is 0.2.
				double op = (Open[0] - Low[0])/fs;
				double cp = (Close[0] - Low[0])/fs;
				
				double oh = (High[0] - Open[0])/fs;
				double hc = (High[0] - Close[0])/fs;
				
				double pd = 0.45;
			
				// A flat EMA falls into the else branch. In the example, a falling EMA recolors
				// the bar because op and cp are both at least 0.45, while a rising EMA leaves it
				// unchanged because oh is only 0.4.
				if ( EMA20 < EMA20Old ) {
					if ( op >= pd && cp >= pd ) {
						BarBrushes[0] = pUptrendCandleColor;
						CandleOutlineBrushes[0] = pUptrendCandleColor;
					}
				
				} else {
					if ( oh >= pd && hc >= pd) {
						BarBrushes[0] = pDowntrendCandleColor;
						CandleOutlineBrushes[0] = pDowntrendCandleColor;
					}
				}
			}
		}

		#region Properties
		private Brush						pUptrendCandleColor	= Brushes.Lavender;

		/// <summary>
		/// Skipped by XML serialization, and stored instead through the string property that
		/// follows.
		/// </summary>
		[XmlIgnore]
 		[Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend Candle Color", GroupName = "Candle Reversal", Order = 1)]
		public Brush UptrendCandleColor
		{
			get { return pUptrendCandleColor; }
			set { pUptrendCandleColor = value; }
		}
		
		[Browsable(false)]
		public string pUptrendCandleColorSerialize
		{
			get { return Serialize.BrushToString(pUptrendCandleColor); }
			set { pUptrendCandleColor = Serialize.StringToBrush(value); }
		}

		private Brush						pDowntrendCandleColor	= Brushes.Blue;
		
		[XmlIgnore]
 		[Display(ResourceType = typeof(Custom.Resource), Name = "Downtrend Candle Color", GroupName = "Candle Reversal", Order = 2)]
		public Brush DowntrendCandleColor
		{
			get { return pDowntrendCandleColor; }
			set { pDowntrendCandleColor = value; }
		}

		[Browsable(false)]
		public string pDowntrendCandleColorSerialize
		{
			get { return Serialize.BrushToString(pDowntrendCandleColor); }
			set { pDowntrendCandleColor = Serialize.StringToBrush(value); }
		}
		
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		/// <summary>
		/// Builds the indicator on the calling script's Input series.
		/// </summary>
		public VELROZATradePoint VELROZATradePoint()
		{
			return VELROZATradePoint(Input);
		}

		public VELROZATradePoint VELROZATradePoint(ISeries<double> input)
		{
			return CacheIndicator(new VELROZATradePoint(), input);
		}
	}
}
#endregion
