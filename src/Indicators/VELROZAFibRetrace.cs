/*
 * Follows breakouts of a rolling high/low window and plots a retracement level of the latest
 * breakout range as two stepped lines. Each bar, OnBarUpdate stores the bar's high and low (or the
 * close twice) in h and l. It compares them with MAX and MIN of the previous window to set trend,
 * hh and ll. SellPrice and BuyPrice are computed from hh, ll and the retrace percent picked in
 * Configure. When trend flips, the matching plot restarts at the new level with an optional arrow
 * and sound; while trend holds, the up line only rises and the down line only falls.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Xml.Serialization;
using System.Media;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.NinjaScript;
using NinjaTrader.Data;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{        
        
    public class VELROZAFibRetrace : Indicator
    {
               
        #region Variables

        // Wizard generated variables
            private bool useHighLow = true; // Default setting for UseHighLow
            private bool colorBars = true; // Default setting for ColorBars
            /// <summary>
            /// Percent, not fraction; Configure always overwrites it from eRetraceTypeSelected
            /// because each of the four enum members has its own branch there.
            /// </summary>
            private double retrace = 38.2; // Default setting for Retrace
            private bool audioAlerts = true; // Default setting for AudioAlerts
            /// <summary>
            /// Window size for MIN and MAX; it is read only once, in DataLoaded, when those are
            /// built.
            /// </summary>
            private int length = 14; // Default setting for Length
            private bool bUseColorBars = true;
            private bool bShowArrows = true;
            private System.Windows.Media.Brush pFibuUpColor = System.Windows.Media.Brushes.Green;
            private System.Windows.Media.Brush pFibDownColor = System.Windows.Media.Brushes.Red;
            private int nLineWidth = 5;
        #endregion
        
        /// <summary>
        /// 1 after a break above the window high, -1 after a break below the window low, and 0
        /// before any breakout.
        /// </summary>
        private int trend;
        /// <summary>
        /// Last breakout high and last breakout low; each keeps its value until the next breakout
        /// in its direction, so the range spans the most recent high break and the most recent low
        /// break.
        /// </summary>
        private double hh;
        private double ll;
        // TREND flat trigger series
        private NinjaTrader.NinjaScript.Series<bool> TrendSeries;
        /// <summary>
        /// Per-bar copies of the chosen high and low inputs, so MIN and MAX can run over either
        /// High/Low or Close.
        /// </summary>
        private NinjaTrader.NinjaScript.Series<double> h;
        private NinjaTrader.NinjaScript.Series<double> l;
        private MIN min;
        private MAX max;
        protected override void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description											= @"Enter the description for your new custom Indicator here.";
                Name										= "VELROZAFibRetrace";
                Calculate											= Calculate.OnBarClose;
                IsOverlay											= true;
                DisplayInDataBox									= true;
                DrawOnPricePanel									= false;
                DrawHorizontalGridLines								= true;
                DrawVerticalGridLines								= true;
                PaintPriceMarkers									= true;
                ScaleJustification									= NinjaTrader.Gui.Chart.ScaleJustification.Right;
                //Disable this property if your indicator requires custom values that cumulate with each new market data event. 
                //See Help Guide for additional information.
                IsSuspendedWhileInactive							= true;
                // Plot order matters: index 0 is FIBUP and index 1 is FIBDOWN, matching Values,
                // Plots and PlotBrushes indexes used below.
                AddPlot(new Stroke(pFibuUpColor, DashStyleHelper.Solid,3), PlotStyle.Line, "FIBUP"); // Plot Color
                AddPlot(new Stroke(System.Windows.Media.Brushes.Red, DashStyleHelper.Solid,3), PlotStyle.Line, "FIBDOWN"); // Plot Color
            }
            else if (State == State.Configure)
            {
                this.Name = "";

                // Width comes from LineWidth, which never goes below 1.
                Plots[0].Width = nLineWidth;
                Plots[1].Width = nLineWidth;

                
                // Turns the chosen enum into the percent used by Retracement, e.g. SixtyOneEight
                // gives 61.8, so Retracement is 0.618.
                if(eRetraceTypeSelected == eRetraceType.ZigZag)
                {
                    retrace =  38.2;
                }
                if (eRetraceTypeSelected == eRetraceType.Fifty)
                {
                    retrace = 50;
                }
                if (eRetraceTypeSelected == eRetraceType.SixtyOneEight)
                {
                    retrace = 61.8;
                }
                if (eRetraceTypeSelected == eRetraceType.SeventyEightSix)
                {
                    retrace = 78.6;
                }
             
            }
            else if (State == State.DataLoaded)
            {				
                // Infinite lookback keeps every bar's value, because TrendSeries[1], h and l are
                // read through MIN/MAX back over the whole window.
                TrendSeries					  = new NinjaTrader.NinjaScript.Series<bool>(this, MaximumBarsLookBack.Infinite);
                h = new Series<double>(this, MaximumBarsLookBack.Infinite);
                l = new Series<double>(this, MaximumBarsLookBack.Infinite);
                // Built on h and l, which OnBarUpdate writes each bar.
                min = MIN(l, length);
				max = MAX(h, length);
            }

      
        }
        protected override	void OnBarUpdate()
        {
            // With useHighLow off, both high and low are the close, so breakouts are judged on
            // closes only.
            double high;
            double low;
            if(useHighLow)
            {
              high = High[0];
              low = Low[0];
            }else{
              high = Close[0];
              low = Close[0];
            }
            // Written before the CurrentBar check so bar 0 is already part of the window when
            // MIN/MAX are first read.
            h[0] = high;
            l[0] = low;
            // max[1] and min[1] need a previous bar, so the first bar only records inputs.
            if(CurrentBar < 1) return;

            // Index 1 gives the window ending at the prior bar, so the current bar is excluded;
            // against max[0] the current high could never exceed itself. If a bar breaks both
            // sides, the high break wins.
            if(high > max[1])
            {
              hh = high;
              trend = 1;
            }else if(low < min[1])
            {
              ll = low;
              trend = -1;
            }

            // Only trend 1 counts as up; both -1 and 0 are stored as false, so the no-breakout
            // start is handled like a down trend.
            if(trend == 1){
              TrendSeries[0] = true;
            }
            else
            {
              TrendSeries[0] = false;
            }
            
            
            // Flip to up: FIBUP starts at SellPrice, and the previous bar of FIBUP takes FIBDOWN's
            // last value so the new line joins the old one.
            if(TrendSeries[0] && !TrendSeries[1])
            {
              FIBUP[0] = SellPrice;
              FIBUP[1] = FIBDOWN[1];
              PlotBrushes[0][0] = pFibuUpColor; // Plot Set 0
              if(bShowArrows == true){
                // The tag is the bar number, so each flip adds its own arrow instead of replacing
                // the last; the arrow sits one tick below the level.
                Draw.ArrowUp(this, CurrentBar.ToString(), true, 0, FIBUP[0] - TickSize, pFibuUpColor); 
              }
              if(audioAlerts) 
              {
                PlaySound(alertFile);
              }
            }
            else if(!TrendSeries[0] && TrendSeries[1])
            {
              // Flip to down, mirrored: FIBDOWN starts at BuyPrice and its previous bar takes
              // FIBUP's last value.
              FIBDOWN[0] = BuyPrice;
              FIBDOWN[1] = FIBUP[1];
              PlotBrushes[1][0] = pFibDownColor;
              
              
              if(bShowArrows == true){
                Draw.ArrowDown(this, CurrentBar.ToString(), true, 0, FIBDOWN[0] + TickSize, pFibDownColor);
              }
              if(audioAlerts) 
              {
                PlaySound(alertFile);
              }
            }
            else if(TrendSeries[0])
            {
              // While up, the line ratchets: it moves to SellPrice only if that is higher,
              // otherwise it repeats the prior value.
              if(SellPrice > FIBUP[1])
              {
                FIBUP[0] = SellPrice;
              }
              else
              {
                FIBUP[0] = FIBUP[1];
              }
              PlotBrushes[0][0] = pFibuUpColor; // Plot Set 0
            }else
            {
              // While not up, the down line only moves lower, to BuyPrice if that is below the
              // prior value.
              if(BuyPrice < FIBDOWN[1])
              {
                FIBDOWN[0] = BuyPrice;
              }
              else
              {
                FIBDOWN[0] = FIBDOWN[1];
              }
              PlotBrushes[1][0] = pFibDownColor;
            }

            // Bar colors follow trend; with trend 0 the first bar's brush is reset to null,
            // leaving it at the chart's default color.
            if(bUseColorBars){
              if(trend == 1) 
              { 
                if(bUseColorBars) BarBrush = pFibuUpColor; 
              }
              else if(trend == -1) 
              { 
                if(bUseColorBars) BarBrush = pFibDownColor;
              }else{
                BarBrushes[0] = null;
              }
            }
            
        }

        #region Properties
    
        /// <summary>
        /// Example with hh 110 and ll 100: range is 10.
        /// </summary>
        private double MyRange
        {
          get {
           return hh - ll;
          }
        }
      
        /// <summary>
        /// Level measured up from the low; with retrace 38.2, 100 + 0.382 * 10 = 103.82.
        /// </summary>
        private double BuyPrice
        {
          get {
            return ll + (Retracement * MyRange);
          }
        }

        /// <summary>
        /// Level measured down from the high; with the same numbers, 110 - 3.82 = 106.18.
        /// </summary>
        private double SellPrice
        {
          get { 
            return hh - (Retracement * MyRange);
          }
        }

        private double Retracement
        {
          get {
            return retrace / 100.0;
          }
        }
        #region Output Values
        [Browsable(false)]
        [XmlIgnore()]
        public Series<double> FIBUP { get { return Values[0]; } }
        [Browsable(false)]
        [XmlIgnore()]
        public Series<double> FIBDOWN { get { return Values[1]; } }
        #endregion

        /// <summary>
        /// Path of the wav file played on both up and down flips when audio alerts are on.
        /// </summary>
        [Display(Name="Buy Alert sound", Order=2, GroupName="Sounds")]
        [PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter="Wav Files (*.wav)|*.wav")]
        public string alertFile
        {
            get;
            set;
        }


         #region Colored Bar Inputs
        [NinjaScriptPropertyAttribute, Display(ResourceType = typeof(Custom.Resource), Name = "Show Color Bars", GroupName = "Colored Bars", Order = 1)]
        public bool UseColorBars
        {
            get { return bUseColorBars; }
            set { bUseColorBars = value; }
        }

        [NinjaScriptPropertyAttribute, Display(ResourceType = typeof(Custom.Resource), Name = "Show Arrows", GroupName = "Colored Bars", Order = 2)]
        public bool ShowArrows
        {
            get { return bShowArrows; }
            set { bShowArrows = value; }
        }
        #endregion


        #region FIBUPPLOT Color Inputs
        [XmlIgnore()]
            [NinjaScriptPropertyAttribute, Display(ResourceType = typeof(Custom.Resource), Name = "Up Color", GroupName = "Fib Line Colors", Order = 2)]
            public System.Windows.Media.Brush FibuUpColor
            {
                get { return pFibuUpColor; }
                set { pFibuUpColor = value; }
            }
            /// <summary>
            /// Brushes cannot be XML-serialized directly, so FibuUpColor is XmlIgnore and its
            /// string form here is what gets saved and restored.
            /// </summary>
            [Browsable(false)]
            public string pFibuUpColorSerialize
            {
                get { return Serialize.BrushToString(pFibuUpColor); }
                set { pFibuUpColor = Serialize.StringToBrush(value); }
            }
            #endregion

            #region FIBDOWNPLOT Color Inputs
            [XmlIgnore()]
            [NinjaScriptPropertyAttribute, Display(ResourceType = typeof(Custom.Resource), Name = "Down Color", GroupName = "Fib Line Colors", Order = 2)]
            public System.Windows.Media.Brush FibDownColor
            {
                get { return pFibDownColor; }
                set { pFibDownColor = value; }
            }
            [Browsable(false)]
            public string pFibDownColorSerialize
            {
                get { return Serialize.BrushToString(pFibDownColor); }
                set { pFibDownColor = Serialize.StringToBrush(value); }
            }
            #endregion

            
            [NinjaScriptPropertyAttribute]
            [Display(Name = "Width", Description = "", GroupName = "Fib Line Colors", Order = 7)]
            public int LineWidth
            {
                get { return nLineWidth; }
                // Values below 1 are raised to 1, e.g. 0 becomes 1.
                set { nLineWidth = Math.Max(1, value); }
            }


            /// <summary>
            /// Read in Configure to set retrace; changing it after that has no effect on a running
            /// instance.
            /// </summary>
            [NinjaScriptPropertyAttribute]
                [Display(ResourceType = typeof(Custom.Resource), Name = "Pivot Type (Swing/ZigZag)", GroupName = "Pivot Type")]
            public eRetraceType eRetraceTypeSelected{ get; set;}
            #endregion
        }

    /// <summary>
    /// Retracement level picked by eRetraceTypeSelected: 38.2, 50, 61.8 or 78.6 percent.
    /// </summary>
    public enum eRetraceType
    {
        ZigZag,
        Fifty,
        SixtyOneEight,
        SeventyEightSix
    }
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZAFibRetrace VELROZAFibRetrace(bool useColorBars, bool showArrows, System.Windows.Media.Brush fibuUpColor, System.Windows.Media.Brush fibDownColor, int lineWidth, eRetraceType eRetraceTypeSelected)
		{
			// Uses Input, the host script's default series, as the data source.
			return VELROZAFibRetrace(Input, useColorBars, showArrows, fibuUpColor, fibDownColor, lineWidth, eRetraceTypeSelected);
		}

		public VELROZAFibRetrace VELROZAFibRetrace(ISeries<double> input, bool useColorBars, bool showArrows, System.Windows.Media.Brush fibuUpColor, System.Windows.Media.Brush fibDownColor, int lineWidth, eRetraceType eRetraceTypeSelected)
		{
			return CacheIndicator(new VELROZAFibRetrace() { UseColorBars = useColorBars, ShowArrows = showArrows, FibuUpColor = fibuUpColor, FibDownColor = fibDownColor, LineWidth = lineWidth, eRetraceTypeSelected = eRetraceTypeSelected }, input);
		}
	}
}
#endregion
