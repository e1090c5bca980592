/*
 * Plots a commodity channel index: how far the bar's typical price sits from its Period-bar simple
 * average, scaled by the mean absolute deviation around that average. OnStateChange adds one plot
 * and fixed reference lines at 200, 100, 0, -100 and -200. It applies the stored width, plot style
 * and dash style in Configure, and builds the SMA over Typical in DataLoaded. OnBarUpdate then
 * computes each value and colours it by whether it rose from the previous bar.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.NinjaScript.Indicators;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	public class VELROZACCI : Indicator
	{
		private SMA			sma;
		private Gui.DashStyleHelper eLineStyle;
		private System.Windows.Media.Brush	pUptrendLineColor		= Brushes.Green;
		private System.Windows.Media.Brush	pDowntrendLineColor		= Brushes.Red;
		private PlotStyle ePlotStyle 	= PlotStyle.Line;
		private int nLineWidth = 2;

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description							= @"Enter the description for your new custom Indicator here.";
				Name								= "OBVIVAN_CCI";
				IsSuspendedWhileInactive			= true;
				Period = 14;
				AddPlot(Brushes.Goldenrod, Custom.Resource.NinjaScriptIndicatorNameCCI);
				AddLine(Brushes.DarkGray, 200, Custom.Resource.CCILevel2);
				AddLine(Brushes.DarkGray, 100, Custom.Resource.CCILevel1);
				AddLine(Brushes.DarkGray, 0, Custom.Resource.NinjaScriptIndicatorZeroLine);
				AddLine(Brushes.DarkGray, -100, Custom.Resource.CCILevelMinus1);
				AddLine(Brushes.DarkGray, -200, Custom.Resource.CCILevelMinus2);
				// The plot dialog cannot edit these plots, so width, style and dash come only from
				// the properties below through Configure.
				ArePlotsConfigurable				= false;
			}
			else if (State == State.Configure)
			{
				Plots[0].Width	= nLineWidth;
				Plots[0].PlotStyle	= ePlotStyle;
				Plots[0].DashStyleHelper = eLineStyle;
			}
			else if (State == State.DataLoaded)
			{					
				// The average is taken over Typical rather than the indicator's Input, so the
				// result follows typical price whatever series is passed to the factory.
				sma	= SMA(Typical, Period);
			}
		}

		protected override void OnBarUpdate()
		{
			// Bar 0 is set to 0 so that Value[1] exists for the comparison on every later bar.
			if (CurrentBar == 0)
			{	
				Value[0] = 0;
				return;
			}

			double meanDev = 0;
			double avg = sma[0];
			// Sums the absolute distances from the current average over the newest min(CurrentBar
			// + 1, Period) typical prices. That is the same count used as the divisor below, so
			// early bars use only the bars that exist.
			for (int bar = Math.Min(CurrentBar, Period - 1); bar >= 0; bar--)
				meanDev += Math.Abs(Typical[bar] - avg);

			// Example with Period 3 and typical prices 10, 12, 14 (newest last): the average is
			// 12, the deviations 2, 0, 2 sum to 4 and the mean is 4/3, so (14 - 12) / (0.015 *
			// 4/3) = 100. A mean deviation of about zero switches the divisor to 1 instead of
			// dividing by zero.
			Value[0] = (Typical[0] - avg) / (meanDev.ApproxCompare(0) == 0 ? 1 : 0.015 * (meanDev / Math.Min(Period, CurrentBar + 1)));
			// A value equal to the previous one takes the downtrend brush.
			if (Value[0] > Value[1])
					{
						PlotBrushes[0][0] 				= pUptrendLineColor;
					}
			else
					{
						PlotBrushes[0][0] 				= pDowntrendLineColor;
					}
		}

		#region Properties
		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Bars Back", GroupName = "Trend Parameters", Order = 0)]
		public int Period
		{ get; set; }

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Up Trend Color", GroupName = "Trend Parameters", Order = 4)]
		public System.Windows.Media.Brush UptrendLineColor
		{
			get { return pUptrendLineColor; }
			set { pUptrendLineColor = value; }
		}

		[Browsable(false)]
		public string pUptrendLineColorSerialize
		{
			get { return Serialize.BrushToString(pUptrendLineColor); }
			set { pUptrendLineColor = Serialize.StringToBrush(value); }
		}
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Down Trend Color", GroupName = "Trend Parameters", Order = 5)]
		public System.Windows.Media.Brush DowntrendLineColor
		{
			get { return pDowntrendLineColor; }
			set { pDowntrendLineColor = value; }
		}

		[Browsable(false)]
		public string pDowntrendLineColorSerialize
		{
			get { return Serialize.BrushToString(pDowntrendLineColor); }
			set { pDowntrendLineColor = Serialize.StringToBrush(value); }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Plot Style", GroupName = "Trend Parameters", Order = 1)]
		public PlotStyle PlotStyle
		{
			get { return ePlotStyle; }
			set { ePlotStyle = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Style", GroupName = "Trend Parameters", Order = 2)]
		public Gui.DashStyleHelper LineStyle
		{
			get { return eLineStyle; }
			set { eLineStyle = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Width", GroupName = "Trend Parameters", Order = 3)]
		public int LineWidth
		{
			// Clamped to at least 1 on both read and write.
			get { return Math.Max(1, nLineWidth); }
			set { nLineWidth = Math.Max(1, value); }
		}
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZACCI VELROZACCI(int period)
		{
			return VELROZACCI(Input, period);
		}

		public VELROZACCI VELROZACCI(ISeries<double> input, int period)
		{
			// Only Period is set, so colours and plot settings keep their defaults.
			return CacheIndicator(new VELROZACCI() { Period = period }, input);
		}
	}
}
#endregion
