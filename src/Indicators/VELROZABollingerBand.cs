/*
 * Draws three bands over the price panel: a simple moving average of the input over Period bars,
 * and that average plus and minus NumStdDev standard deviations over the same Period.
 * OnStateChange registers the three plots with default strokes. In Configure it applies the stored
 * widths and plot styles, and in DataLoaded it builds the SMA and StdDev helpers that OnBarUpdate
 * reads. OnBarUpdate writes the band values for the current bar, then colours each band by
 * comparing it with its value one bar earlier, using the paired brushes held in fields. Hidden
 * string properties carry the brushes into saved settings.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	public class VELROZABollingerBand : Indicator
	{
		/// <summary>
		/// Both are built in DataLoaded from the same Period and input, so their current values
		/// line up bar for bar.
		/// </summary>
		private SMA		sma;
		private StdDev	stdDev;
		/// <summary>
		/// Each band has four settings: a width, a rising brush, a falling brush and a plot style.
		/// The properties below read and write these fields, and Configure copies width and style
		/// onto the plots.
		/// </summary>
		private int nUpperLineSize = 1;
		private System.Windows.Media.Brush pUpperLineColor = System.Windows.Media.Brushes.SteelBlue;
		private System.Windows.Media.Brush pUpperDownTrendLineColor = System.Windows.Media.Brushes.Yellow;
		private PlotStyle eUpperBandPlotStyle 	= PlotStyle.Line;
		private int nMiddleLineSize = 1;
		private System.Windows.Media.Brush pUpperMiddleLineColor = System.Windows.Media.Brushes.SteelBlue;
		private System.Windows.Media.Brush pMiddleDownTrendLineColor = System.Windows.Media.Brushes.Yellow;
		/// <summary>
		/// The middle band defaults to dots and the outer bands default to lines. These defaults
		/// act only through Configure, since the AddPlot calls always register PlotStyle.Line.
		/// </summary>
		private PlotStyle eMiddleBandPlotStyle 	= PlotStyle.Dot;
		private int nLowerLineSize = 1;
		private System.Windows.Media.Brush pUpperLowerLineColor = System.Windows.Media.Brushes.SteelBlue;
		private System.Windows.Media.Brush pLowerDownTrendLineColor = System.Windows.Media.Brushes.Yellow;
		private PlotStyle eLowerBandPlotStyle 	= PlotStyle.Line;
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description									= @"Enter the description for your new custom Indicator here.";
				Name										= "OBVIVAN_BollingerBand";
				Calculate									= Calculate.OnBarClose;
				IsOverlay									= true;
				DisplayInDataBox							= true;
				DrawOnPricePanel							= true;
				DrawHorizontalGridLines						= true;
				DrawVerticalGridLines						= true;
				PaintPriceMarkers							= true;
				ScaleJustification 							= ScaleJustification.Overlay;
				//Disable this property if your indicator requires custom values that cumulate with each new market data event. 
				//See Help Guide for additional information.
				IsSuspendedWhileInactive					= true;
				// Plot order fixes the indices used throughout: 0 is UpperBand, 1 is MiddleBand
				// and 2 is LowerBand in Values, Plots and PlotBrushes.
				AddPlot(new Stroke(pUpperLineColor, nUpperLineSize), PlotStyle.Line, "UpperBand");
				AddPlot(new Stroke(pUpperMiddleLineColor, nMiddleLineSize), PlotStyle.Line, "MiddleBand");
				AddPlot(new Stroke(pUpperLowerLineColor, nLowerLineSize), PlotStyle.Line, "LowerBand");
				NumStdDev									= 2;
				Period										= 14;
			}
			else if (State == State.Configure)
			{
				// The stored widths and styles replace the ones passed to AddPlot in SetDefaults.
				Plots[0].Width	= nUpperLineSize;
				Plots[1].Width	= nMiddleLineSize;
				Plots[2].Width	= nLowerLineSize;
				Plots[0].PlotStyle		= eUpperBandPlotStyle; 
				Plots[1].PlotStyle		= eMiddleBandPlotStyle; 
				Plots[2].PlotStyle		= eLowerBandPlotStyle; 
			}
			else if (State == State.DataLoaded)
			{
				// OnBarUpdate reads both helpers, so it depends on this state having run first.
				sma				= SMA(Period);
				stdDev			= StdDev(Period);
			}
		}

		protected override void OnBarUpdate()
		{
			// Example: with an average of 100, a standard deviation of 2 and NumStdDev of 2, the
			// bands are 104, 100 and 96. A NumStdDev of 0 collapses all three bands onto the
			// average.
			double smaValue		= sma[0];
			double stdDevValue	= stdDev[0];

			UpperBand[0]	= smaValue + (NumStdDev * stdDevValue);
			MiddleBand[0]	= smaValue;
			LowerBand[0]	= smaValue - (NumStdDev * stdDevValue);
			// Colouring compares with the previous bar and starts at CurrentBar 2, so the first
			// two bars keep the plot's own stroke brush.
			if(CurrentBar > 1)
				{
					// A rising upper band takes the uptrend brush, and a flat or falling one takes
					// the downtrend brush.
					if (UpperBand[0] > UpperBand[1])
					{
						PlotBrushes[0][0] 				= pUpperLineColor;
					}
					else
					{
						PlotBrushes[0][0] 				= pUpperDownTrendLineColor;
					}
					
					if (MiddleBand[0] > MiddleBand[1])
					{
						PlotBrushes[1][0] 					= pUpperMiddleLineColor;
					}
					else
					{
						PlotBrushes[1][0] 					= pMiddleDownTrendLineColor;
					}
					
					// The lower band tests the opposite way: only a strictly falling value takes
					// the downtrend brush. So a flat lower band gets the uptrend brush, while a
					// flat upper or middle band gets the downtrend brush.
					if (LowerBand[0] < LowerBand[1])
					{
						PlotBrushes[2][0] 					= pLowerDownTrendLineColor;
					}
					else
					{
						PlotBrushes[2][0] 					= pUpperLowerLineColor;
					}
				}					
		}

		#region Properties
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> UpperBand
		{
			// Exposes plot 0's computed values; the attributes hide this output from the property
			// grid and from XML.
			get { return Values[0]; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Series<double> MiddleBand
		{
			get { return Values[1]; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Series<double> LowerBand
		{
			get { return Values[2]; }
		}

		/// <summary>
		/// These two NinjaScriptProperty values form the factory method signature below. NumStdDev
		/// may be zero, and Period must be at least one.
		/// </summary>
		[NinjaScriptProperty]
		[Range(0, int.MaxValue)]
		[Display(ResourceType = typeof(Custom.Resource), Name = "NumStdDev", GroupName = "NinjaScriptParameters", Order = 0)]
		public double NumStdDev
		{ get; set; }
		
		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Period", GroupName = "NinjaScriptParameters", Order = 1)]
		public int Period
		{ get; set; }

		[Display(ResourceType = typeof(Custom.Resource), Name = "Energy Line Size", GroupName = "Upper Band Parameters", Order = 0)]
		public int UpperLineSize
		{
			// The getter and the setter both clamp to at least 1, so a width of 0 or a negative
			// width is stored and shown as 1.
			get { return Math.Max(1, nUpperLineSize); }
			set { nUpperLineSize = Math.Max(1, value); }
		}

		/// <summary>
		/// The brush itself is kept out of XML. The hidden string property below carries it through
		/// Serialize.BrushToString and StringToBrush when settings are saved and restored.
		/// </summary>
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Upper Bollinger Uptrend", GroupName = "Upper Band Parameters", Order = 1)]
		public System.Windows.Media.Brush UpperLineColor
		{
			get { return pUpperLineColor; }
			set { pUpperLineColor = value; }
		}
		/// <summary>
		/// This property must read and write the same field as the visible brush property above, or
		/// a saved colour would restore into the wrong band.
		/// </summary>
		[Browsable(false)]
		public string pUpperLineColorSerialize
		{
			get { return Serialize.BrushToString(pUpperLineColor); }
			set { pUpperLineColor = Serialize.StringToBrush(value); }
		}
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Upper Bollinger DownTrend", GroupName = "Upper Band Parameters", Order = 2)]
		public System.Windows.Media.Brush UpperDownTrendLineColor
		{
			get { return pUpperDownTrendLineColor; }
			set { pUpperDownTrendLineColor = value; }
		}
		[Browsable(false)]
		public string pUpperDownTrendLineColorSerialize
		{
			get { return Serialize.BrushToString(pUpperDownTrendLineColor); }
			set { pUpperDownTrendLineColor = Serialize.StringToBrush(value); }
		}
		
		/// <summary>
		/// Only stored here; Configure copies it to Plots[0].PlotStyle.
		/// </summary>
		[Display(Name = " Upper Band Plot Style", Description = "", Order = 3, GroupName = "Upper Band Parameters")]
		public PlotStyle UpperBandPlotStyle
		{
			get { return eUpperBandPlotStyle; }
			set { eUpperBandPlotStyle = value; }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Middle Band Line Size", GroupName = "Middle Band Parameters", Order = 4)]
		public int MiddleLineSize
		{
			get { return Math.Max(1, nMiddleLineSize); }
			set { nMiddleLineSize = Math.Max(1, value); }
		}
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Middle Bollinger Uptrend", GroupName = "Middle Band Parameters", Order = 5)]
		public System.Windows.Media.Brush UpperMiddleLineColor
		{
			get { return pUpperMiddleLineColor; }
			set { pUpperMiddleLineColor = value; }
		}
		[Browsable(false)]
		public string pUpperMiddleLineColorSerialize
		{
			get { return Serialize.BrushToString(pUpperMiddleLineColor); }
			set { pUpperMiddleLineColor = Serialize.StringToBrush(value); }
		}
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Middle Bollinger DownTrend", GroupName = "Middle Band Parameters", Order = 6)]
		[XmlIgnore()]
		public System.Windows.Media.Brush MiddleDownTrendLineColor
		{
			get { return pMiddleDownTrendLineColor; }
			set { pMiddleDownTrendLineColor = value; }
		}
		[Browsable(false)]
		public string pMiddleDownTrendLineColorSerialize
		{
			get { return Serialize.BrushToString(pMiddleDownTrendLineColor); }
			set { pMiddleDownTrendLineColor = Serialize.StringToBrush(value); }
		}
		
		[Display(Name = "Middle Band Plot Style", Description = "", Order = 7, GroupName = "Middle Band Parameters")]
		public PlotStyle MiddleBandPlotStyle
		{
			get { return eMiddleBandPlotStyle; }
			set { eMiddleBandPlotStyle = value; }
		}
		
		/// <summary>
		/// Clamped like the other widths and copied to Plots[2].Width in Configure.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Middle Band Line Size", GroupName = "Lower Band Parameters", Order = 8)]
		public int LowerLineSize
		{
			get { return Math.Max(1, nLowerLineSize); }
			set { nLowerLineSize = Math.Max(1, value); }
		}

		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Lower Bollinger Uptrend", GroupName = "Lower Band Parameters", Order = 9)]
		public System.Windows.Media.Brush UpperLowerLineColor
		{
			get { return pUpperLowerLineColor; }
			set { pUpperLowerLineColor = value; }
		}
		[Browsable(false)]
		public string pUpperLowerLineColorSerialize
		{
			get { return Serialize.BrushToString(pUpperLowerLineColor); }
			set { pUpperLowerLineColor = Serialize.StringToBrush(value); }
		}
		
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Lower Bollinger DownTrend", GroupName = "Lower Band Parameters", Order = 10)]
		public System.Windows.Media.Brush LowerDownTrendLineColor
		{
			get { return pLowerDownTrendLineColor; }
			set { pLowerDownTrendLineColor = value; }
		}
		[Browsable(false)]
		public string pLowerDownTrendLineColorSerialize
		{
			get { return Serialize.BrushToString(pLowerDownTrendLineColor); }
			set { pLowerDownTrendLineColor = Serialize.StringToBrush(value); }
		}
		
		[Display(Name = "Lower Band Plot Style", Description = "", Order = 11, GroupName = "Lower Band Parameters")]
		public PlotStyle LowerBandPlotStyle
		{
			get { return eLowerBandPlotStyle; }
			set { eLowerBandPlotStyle = value; }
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
		/// Uses the indicator's current Input; the overload below accepts any double series.
		/// </summary>
		public VELROZABollingerBand VELROZABollingerBand(double numStdDev, int period)
		{
			return VELROZABollingerBand(Input, numStdDev, period);
		}

		public VELROZABollingerBand VELROZABollingerBand(ISeries<double> input, double numStdDev, int period)
		{
			// Only NumStdDev and Period are set here, so instances made through this method keep
			// the default widths, brushes and styles. CacheIndicator receives the new instance
			// together with the input.
			return CacheIndicator(new VELROZABollingerBand() { NumStdDev = numStdDev, Period = period }, input);
		}
	}
}
#endregion
