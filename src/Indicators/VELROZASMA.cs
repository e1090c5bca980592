/*
 * Computes a simple moving average of the input over Period bars and plots it on the price panel.
 * Bar types that support removing the last bar get the average rebuilt from the previous plotted
 * value. Other bar types keep a running sum in fields, and each bar's segment is coloured up or
 * down by comparing it with the last computed value. The colour, style and width properties are
 * stored in fields that the Configure state copies onto the single plot.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// Simple moving average script with Trend Colors option.
	/// </summary>
	public class VELROZASMA : Indicator
	{
		private System.Windows.Media.Brush pUptrendLineColor = System.Windows.Media.Brushes.Green;
		private System.Windows.Media.Brush pDowntrendLineColor = System.Windows.Media.Brushes.Red;
		private NinjaTrader.NinjaScript.PlotStyle ePlotStyle = NinjaTrader.NinjaScript.PlotStyle.Line;
		private int nLineWidth = 2;
		private NinjaTrader.Gui.DashStyleHelper eLineStyle = NinjaTrader.Gui.DashStyleHelper.Solid;
        /// <summary>
        /// Running-sum state for the non-removable branch: sum is the current window total, and
        /// priorSum is that total as it stood before the current bar.
        /// </summary>
        private double priorSum;
        private double sum;
        /// <summary>
        /// Starts at 0, so the first bar's average is compared against 0 when choosing its colour.
        /// </summary>
        private double dLastSMA;

		protected override void OnStateChange()
		{
			if (State == NinjaTrader.NinjaScript.State.SetDefaults)
			{
				Description					= @"Enter the description for your new custom Indicator here.";
				Name						= "OBVIVAN_SMA";
				Calculate					= Calculate.OnBarClose;
				IsOverlay					= true;
				DisplayInDataBox			= true;
				DrawOnPricePanel			= true;
				DrawHorizontalGridLines		= true;
				DrawVerticalGridLines		= true;
				PaintPriceMarkers			= true;
				ScaleJustification			= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				IsSuspendedWhileInactive	= true;
				// Plot settings are hidden from the user (ArePlotsConfigurable is false), so
				// Configure reapplies width, dash and style from the properties chosen after
				// defaults were set.
				AddPlot(new NinjaTrader.Gui.Stroke(System.Windows.Media.Brushes.Green, eLineStyle, nLineWidth), ePlotStyle, "SMATrend");
				ArePlotsConfigurable        = false;
				Period						= 14;
			}
			else if (State == NinjaTrader.NinjaScript.State.Configure)
			{
                Plots[0].Width = nLineWidth;
                Plots[0].DashStyleHelper = eLineStyle;
                Plots[0].PlotStyle = ePlotStyle;				
			}
		}

		protected override void OnBarUpdate()
		{
			if (BarsArray[0].BarsType.IsRemoveLastBarSupported)
			{
				if (CurrentBar == 0) {
					Value[0] = Input[0]; return;
				}
				// This local sum is rebuilt as the previous average times the number of bars it
				// covered. For example, with Period 3 at bar 5 and a previous value of 10, sum is
				// 30 and the new value is (30 + Input[0] - Input[3]) / 3. At bar 1, sum is
				// Input[1], so the value is the mean of two inputs.
				double sum = Value[1] * Math.Min(CurrentBar, Period);
				if (CurrentBar >= Period)
					Value[0] = (sum + Input[0] - Input[Period]) / Math.Min(CurrentBar, Period);
				else
					Value[0] = (sum + Input[0]) / (Math.Min(CurrentBar, Period) + 1);
			}
			else
			{
				// The total is snapshotted on the first tick of a bar, so repeated updates within
				// the same bar start again from the previous bar's total instead of adding the
				// same input twice.
				if (IsFirstTickOfBar)
					priorSum = sum;				
				// Input[Period] leaves the window only once there are more than Period bars.
				// Before that the divisor grows: at bar 1 it is 2.
				sum = priorSum + Input[0] - (CurrentBar >= Period ? Input[Period] : 0);
				Value[0] = sum / (CurrentBar < Period ? CurrentBar + 1 : Period);
				// A strictly higher value gets the up colour, and an equal or lower value gets the
				// down colour.
				if (Value[0] > dLastSMA)
					PlotBrushes[0][0] = pUptrendLineColor;
				else
					PlotBrushes[0][0] = pDowntrendLineColor;
				// This is updated on every call, intrabar ones included.
				dLastSMA = Value[0];
			}
		}

		#region Properties

		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Bars Back", GroupName = "Trend Parameters", Order = 0)]
		public int Period { get; set; }
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Up Trend Color", GroupName = "Trend Parameters", Order = 4)]
		public System.Windows.Media.Brush UptrendLineColor { get { return pUptrendLineColor; } set { pUptrendLineColor = value; } }
		
		/// <summary>
		/// The brush property itself is excluded from XML, so this hidden string form carries the
		/// colour through save and load.
		/// </summary>
		[Browsable(false)]
		public string pUptrendLineColorSerialize { get { return NinjaTrader.Gui.Serialize.BrushToString(pUptrendLineColor); } set { pUptrendLineColor = NinjaTrader.Gui.Serialize.StringToBrush(value); } }
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Down Trend Color", GroupName = "Trend Parameters", Order = 5)]
		public System.Windows.Media.Brush DowntrendLineColor { get { return pDowntrendLineColor; } set { pDowntrendLineColor = value; } }
		
		[Browsable(false)]
		public string pDowntrendLineColorSerialize { get { return NinjaTrader.Gui.Serialize.BrushToString(pDowntrendLineColor); } set { pDowntrendLineColor = NinjaTrader.Gui.Serialize.StringToBrush(value); } }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Plot Style", GroupName = "Trend Parameters", Order = 1)]
		public NinjaTrader.NinjaScript.PlotStyle PlotStyle { get { return ePlotStyle; } set { ePlotStyle = value; } }
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Style", GroupName = "Trend Parameters", Order = 2)]
		public NinjaTrader.Gui.DashStyleHelper LineStyle { get { return eLineStyle; } set { eLineStyle = value; } }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Width", GroupName = "Trend Parameters", Order = 3)]
		public int LineWidth { get { return nLineWidth; } set { nLineWidth = Math.Max(1, value); } }
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZASMA VELROZASMA(int period)
		{
			return VELROZASMA(Input, period);
		}

		/// <summary>
		/// The new instance, with its Period set, is passed to CacheIndicator together with the
		/// input series.
		/// </summary>
		public VELROZASMA VELROZASMA(ISeries<double> input, int period)
		{
			return CacheIndicator(new VELROZASMA() { Period = period }, input);
		}
	}
}
#endregion
