/*
 * Computes the population standard deviation of the input over the last Period bars, using fewer
 * bars while history is short, and plots it in its own panel. A running window total in sumSeries
 * gives the mean. A loop over the same window then sums the squared deviations. From the third bar
 * on, each point is coloured with the uptrend brush when it rises above the previous value and
 * with the downtrend brush otherwise.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using NinjaTrader.Gui;

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// StdDev with custom colors option
	/// </summary>
	public class VELROZAStdDev : Indicator
	{
		private int nLowerLineSize = 1;
		private System.Windows.Media.Brush	pUpperLowerLineColor	= System.Windows.Media.Brushes.SteelBlue;
		private System.Windows.Media.Brush	pLowerDownTrendLineColor= System.Windows.Media.Brushes.Yellow;
		private NinjaTrader.NinjaScript.PlotStyle eLowerBandPlotStyle = NinjaTrader.NinjaScript.PlotStyle.Line;
		/// <summary>
		/// Holds the sum of the last Period inputs for each bar; only the previous bar's entry is
		/// read back.
		/// </summary>
		private Series<double> sumSeries;

		protected override void OnStateChange()
		{
			if (State == NinjaTrader.NinjaScript.State.SetDefaults)
			{
				Description						= @"Enter the description for your new custom Indicator here.";
				Name							= "OBVIVAN_StdDev";
				Calculate						= Calculate.OnBarClose;
				IsOverlay						= false;
				IsSuspendedWhileInactive		= true;
				Period							= 14;
				AddPlot(new NinjaTrader.Gui.Stroke(pUpperLowerLineColor, nLowerLineSize), NinjaTrader.NinjaScript.PlotStyle.Line, "StandardDeviation");
			}
			else if (State == NinjaTrader.NinjaScript.State.Configure)
			{
				Plots[0].Width			= nLowerLineSize;
				Plots[0].PlotStyle		= eLowerBandPlotStyle;

			}
			else if (State == NinjaTrader.NinjaScript.State.DataLoaded)
            {				
				// 256 bars of lookback are kept when the period fits within them; otherwise the
				// series keeps all bars.
				sumSeries = new Series<double>(this, Period <= 256 ? MaximumBarsLookBack.TwoHundredFiftySix : MaximumBarsLookBack.Infinite);
            }
		}

		protected override void OnBarUpdate()
		{
			// The first bar has a single value, so its deviation is 0 and the running total is
			// seeded with that input.
			if (CurrentBar < 1)
			{
				this.Value[0] = 0;
				sumSeries[0] = Input[0];
				return;
			}

			// With Period 3 at bar 4, the previous total covers Input[1..3]; adding Input[0] and
			// removing Input[3] leaves Input[0..2].
			sumSeries[0]	= Input[0] + sumSeries[1] - (CurrentBar >= Period ? Input[Period] : 0);			
			double Mean		= sumSeries[0] / Math.Min(CurrentBar + 1, Period);
			double tmpSum	= 0;
			
			// Walks the same window as the total: at bar 1 with Period 14 it visits indices 1 and
			// 0.
			for (int idx = Math.Min(CurrentBar, Period - 1); idx >= 0; idx--)
				tmpSum += (Input[idx] - Mean) * (Input[idx] - Mean);
			
			// Divides by the count, not the count minus one. For example, inputs 1, 2, 3 give a
			// mean of 2, squared deviations summing to 2, and sqrt(2/3) ≈ 0.816.
			Value[0] = Math.Sqrt(tmpSum / Math.Min(CurrentBar + 1, Period));
			
			// Bars 0 and 1 keep the plot's default brush; a value equal to the previous one gets
			// the downtrend colour.
			if(CurrentBar > 1)
			{
				if ((this.StandardDeviation[0] > this.StandardDeviation[1]))
				{
					PlotBrushes[0][0]		= pUpperLowerLineColor;
				}
				else
				{
					PlotBrushes[0][0]		= pLowerDownTrendLineColor;
				}
            }

		}

		#region Properties
		
		[NinjaScriptProperty]
		[Range(1, int.MaxValue)]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Period", GroupName = "Parameters", Order = 0)]
		public int Period
		{ get; set; }

		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Line Size", GroupName = "Parameters", Order = 8)]
		public int LowerLineSize
        { get { return nLowerLineSize; }
			// Sizes below 1 are raised to 1.
			set { nLowerLineSize = Math.Max(1, value); }
        }

        [Display(ResourceType = typeof(Custom.Resource), Name = "Uptrend", GroupName = "Parameters", Order = 9)]
        [XmlIgnore]
        public System.Windows.Media.Brush UpperLowerLineColor
        {
			get { return pUpperLowerLineColor; }
			set { pUpperLowerLineColor = value; }
        }

        /// <summary>
        /// Hidden string form of the brush that lets it be saved and restored, since the brush
        /// itself is excluded from XML.
        /// </summary>
        [Browsable(false)]
        public string pUpperLowerLineColorSerialize
        { get { return Serialize.BrushToString(pUpperLowerLineColor); }
			set { pUpperLowerLineColor = Serialize.StringToBrush(value); }
        }

		[XmlIgnore]
        [Display(ResourceType = typeof(Custom.Resource), Name = "DownTrend", GroupName = "Parameters", Order = 10)]
        public System.Windows.Media.Brush LowerDownTrendLineColor
        {
			get { return pLowerDownTrendLineColor; }
			set { pLowerDownTrendLineColor = value; }
        }

        [Browsable(false)]
        public string pLowerDownTrendLineColorSerialize
        { get { return Serialize.BrushToString(pLowerDownTrendLineColor); }
			set { pLowerDownTrendLineColor = Serialize.StringToBrush(value); }
        }

        [Display(Name = "Plot Style", Description = "", GroupName = "Parameters", Order = 11)]
        public NinjaTrader.NinjaScript.PlotStyle LowerBandPlotStyle
        { get { return eLowerBandPlotStyle; }
			set { eLowerBandPlotStyle = value; }
        }

		/// <summary>
		/// Exposes the plotted values so other scripts can read them by name; it is hidden from the
		/// grid and not serialized.
		/// </summary>
		[Browsable(false)]
        [XmlIgnore()]
        public Series<double> StandardDeviation
        { get { return Values[0]; } }

		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZAStdDev VELROZAStdDev(int period)
		{
			return VELROZAStdDev(Input, period);
		}

		public VELROZAStdDev VELROZAStdDev(ISeries<double> input, int period)
		{
			return CacheIndicator(new VELROZAStdDev() { Period = period }, input);
		}
	}
}
#endregion
