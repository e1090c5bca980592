/*
 * Plots an exponential moving average of the input over Period bars and colours each bar by
 * whether the average rose. Configure derives the two blending weights from Period and applies the
 * stored width, dash style and plot style to the single plot. OnBarUpdate then combines each new
 * input with the previous average using those weights.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations; // For Display Attributes
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	public class VELROZAEMA : Indicator
	{
		/// <summary>
		/// These weights are computed in Configure: constant1 = 2 / (Period + 1) and constant2 = 1
		/// - constant1, so together they sum to 1. For Period 20 they are about 0.0952 and 0.9048.
		/// </summary>
		private double constant1;
		private double constant2;
		private Gui.DashStyleHelper eLineStyle;
		private System.Windows.Media.Brush	pUptrendLineColor		= Brushes.Green;
		private System.Windows.Media.Brush	pDowntrendLineColor		= Brushes.Red;
		private PlotStyle ePlotStyle 	= PlotStyle.Line;
		private int nLineWidth = 2;
		private DashStyleHelper eLineStyle1;

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description							= @"EMA Color";
				Name								= "OBVIVAN_EMA";
				IsOverlay							= true;
				IsSuspendedWhileInactive			= true;
				Period = 20;
				ArePlotsConfigurable = false;
				// The stroke is built from the field values at this point. Configure reapplies the
				// width, dash style and plot style once user settings are in place.
				AddPlot(new Stroke(Brushes.Green, eLineStyle, nLineWidth), ePlotStyle, "Trend");
			}
			else if (State == State.Configure)
			{
				// Period is read only here, so both weights stay fixed while bars are processed.
				constant1	= 2.0 / (1.0 + Period);
				constant2	= 1.0 - 2.0 / (1 + Period);
				
				Plots[0].Width	= nLineWidth;
				Plots[0].DashStyleHelper = eLineStyle;
				Plots[0].PlotStyle	= ePlotStyle;
			}
		}

		/// <summary>
		/// Example with Period 20: a previous average of 100 and an input of 110 give 110 * 2/21 +
		/// 100 * 19/21 ≈ 100.95. That is above 100, so the bar takes the uptrend brush.
		/// </summary>
		protected override void OnBarUpdate()
		{
			// Each value blends the new input with the previous EMA using the weights set in
			// Configure; bar 0 is seeded with its input.
			Value[0]	= CurrentBar == 0 ? Input[0] : Input[0] * constant1 + constant2*Value[1];
			// Bar 0 has no previous EMA to compare with, so it takes no colour.
			if (CurrentBar < 1)
				return;

			// Equal values take the downtrend brush.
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
		/// <summary>
		/// This is the only NinjaScriptProperty, and so the only value the factory methods set.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Bars Back", GroupName = "Trend Parameters", Order = 0)]
		[Range(1, int.MaxValue)]
		[NinjaScriptProperty]
		public int Period
		{ get; set; }

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Up Trend Color", GroupName = "Trend Parameters", Order = 4)]
		public System.Windows.Media.Brush UptrendLineColor
		{
			get { return pUptrendLineColor; }
			set { pUptrendLineColor = value; }
		}

		/// <summary>
		/// A hidden string twin of the XmlIgnore brush property; it converts through Serialize so
		/// the colour survives saving and restoring settings.
		/// </summary>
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
		public DashStyleHelper LineStyle
		{
			get { return eLineStyle; }
			set { eLineStyle = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Width", GroupName = "Trend Parameters", Order = 3)]
		public int LineWidth
		{
			// Clamped to at least 1 on both read and write, so Configure never applies a width
			// below 1.
			get { return Math.Max(1, nLineWidth); }
			set { nLineWidth = Math.Max(1, value); }
		}		
		public bool MyBool { get; set; }
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Style1223", GroupName = "Trend Parameters", Order = 2)]
		public DashStyleHelper LineStyle1
		{
			get { return eLineStyle1; }
			set { eLineStyle1 = value; }
		}
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZAEMA VELROZAEMA(int period)
		{
			return VELROZAEMA(Input, period);
		}

		public VELROZAEMA VELROZAEMA(ISeries<double> input, int period)
		{
			return CacheIndicator(new VELROZAEMA() { Period = period }, input);
		}
	}
}
#endregion
