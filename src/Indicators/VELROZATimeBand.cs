/*
 * Draws a horizontal band over a daily time window on the price panel. Each bar re-anchors the
 * user's start and end clock times to that bar's day through setMarketOpenCloseTimes. Once data is
 * loaded and the bar time falls inside the window, DrawTimeBand reads the open price of the
 * window's first bar once and draws an upper line at that price, a lower line TicksOffset ticks
 * below it, and a shaded rectangle between them. The draw calls use fixed tags, so each call
 * replaces the previous objects and only the latest window's band stays on the chart.
 */
#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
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
	[CategoryOrder("End Time", 2)]
	[CategoryOrder("Start Time", 1)]
	[CategoryOrder("Upper Line Parameters", 3)]
	[CategoryOrder("Lower Line Parameters", 4)]
	[CategoryOrder("Range Parameters", 5)]
	public class VELROZATimeBand : Indicator
	{
		private bool	bMarketTimesUpdated;
		/// <summary>
		/// Set to true once the window's open price has been read. It is cleared on the last bar of
		/// a session so the next session reads a new price.
		/// </summary>
		private bool	bTimeDrawn;
		private bool	bInitialTimeSet;
		/// <summary>
		/// DrawTimeBand draws nothing until OnStateChange reaches State.DataLoaded and sets this to
		/// true.
		/// </summary>
		private bool	bDataLoaded = false;
		/// <summary>
		/// Holds the open price shared by every bar of the current window until bTimeDrawn is
		/// cleared.
		/// </summary>
		private double	dOpenPrice;
		private DateTime	expiry = new DateTime(2019, 3, 21, 0, 0, 0);
		private DateTime tExpiry;

		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description = @"Enter the description for your new custom Indicator here.";
				Name        = "ABC123_TimeBand";
				Calculate										= Calculate.OnBarClose;
				IsOverlay                   = true;
				PaintPriceMarkers = true;
				ScaleJustification  = NinjaTrader.Gui.Chart.ScaleJustification.Right;
				// The band objects are also drawn with isAutoScale false, so neither the indicator
				// nor its lines stretch the chart's price scale.
				IsAutoScale     = false;
				IsSuspendedWhileInactive    = true;
				// Only the hour, minute and second of these defaults are used;
				// setMarketOpenCloseTimes replaces the date part with the bar's date.
				dMarketOpen			= new DateTime(2017, 1, 1, 9, 30, 0);
				dMarketClose		= new DateTime(2017,1,1,16,00,0);
			}
			else if (State == State.Configure)
				{
					// Clears the flags on each configure, so a reload re-anchors the times and
					// waits again for DataLoaded before drawing.
					bMarketTimesUpdated = false;
					bDataLoaded = false;
				}
				else if (State == State.DataLoaded)
				{
					bDataLoaded = true;
				}
		}


		protected override void OnBarUpdate()
		{
			DrawTimeBand();                    	
		}

		public void DrawTimeBand()
		{
			if ( Bars.IsLastBarOfSession ) {
				
				DateTime z = dMarketOpen;
				z.AddDays(1);
				dMarketClose.AddDays(1);
				// The next bar inside a window after a session ends reads a fresh open price
				// instead of reusing the previous session's price.
				bTimeDrawn = false;
			}
			
			// Rebuilds the start and end times for the bar's day whenever the flag is false.
			if ( !bMarketTimesUpdated ) {
				setMarketOpenCloseTimes();
			}
			if ( bDataLoaded ) {
				//Draw Chart Line
				if ( Time[0] >= dMarketOpen && Time[0] <= dMarketClose ) {
					
					// Reads the open price only on the first in-window bar after a reset, so later
					// bars in the same window keep the same anchor price.
					if ( !bTimeDrawn ) {
										
						// Turns the bar index that Bars.GetBar returns for the start time into a
						// bars-ago offset. For example, CurrentBar 500 and GetBar 490 give 10, so
						// Open[10] is read.
						int barCount = CurrentBar - Bars.GetBar(dMarketOpen);
						
						dOpenPrice = Open[barCount];
						
						bTimeDrawn = true;

					}
					DrawingTools.Draw.Line(this, "UpperLine",  false, dMarketOpen, dOpenPrice, dMarketClose, dOpenPrice, pUpperLineColor, eUpperLineLineStyle, nUpperLineLineWidth);
					// The lower price is the open minus the offset in price units. For example, an
					// open of 4000.00 with TickSize 0.25 and 6 ticks gives 3998.50.
					DrawingTools.Draw.Line(this, "LowerLine",  false, dMarketOpen, dOpenPrice - nTicksOffset*TickSize, dMarketClose, dOpenPrice - nTicksOffset*TickSize, pLowerLineColor, eLowerLineLineStyle, nLowerLineLineWidth);
					// The outline brush is transparent, and the area is filled with the upper line
					// color at nRegionOpacity percent, spanning from the upper price down to the
					// lower price.
					DrawingTools.Draw.Rectangle(this, "Region", false, dMarketOpen, dOpenPrice, dMarketClose, dOpenPrice- nTicksOffset*TickSize, Brushes.Transparent, pUpperLineColor, nRegionOpacity);
					
				}
			}
		}

		/// <summary>
		/// Moves the user's start and end clock times onto the date of the bar being processed,
		/// or the day before for a bar after midnight in a window that runs past midnight.
		/// </summary>
		public void setMarketOpenCloseTimes() {
			
			double iMarketOpen = 0;
			double iMarketClose = 0;
			
			DateTime dDay = Time[0].Date;
			// Handles a window that crosses midnight, where the start clock time is later than the
			// end. For a window from 18:00 to 02:00, a bar at 01:00 on day D belongs to the window
			// that started the evening before, so the date becomes D-1.
			if ( dMarketOpen.TimeOfDay > dMarketClose.TimeOfDay && Time[0].TimeOfDay <= dMarketClose.TimeOfDay )
				dDay = dDay.AddDays(-1);
			
			//Market Open
			dMarketOpen = new DateTime (dDay.Year, dDay.Month, dDay.Day,
			                            dMarketOpen.Hour, dMarketOpen.Minute, dMarketOpen.Second);
			
			// OLE Automation dates compare in the same order as the DateTime values, so the two
			// doubles decide whether the end time lies before the start time on the same date.
			iMarketOpen = dMarketOpen.ToOADate();
				
			dMarketClose = new DateTime (dDay.Year, dDay.Month, dDay.Day,
			                           dMarketClose.Hour, dMarketClose.Minute, dMarketClose.Second);
			
			iMarketClose = dMarketClose.ToOADate();
			
			// Moves the end to the following day for midnight-crossing windows. For the 18:00 to
			// 02:00 window, a bar at 20:00 on D gives a start of D 18:00 and an end of D 02:00,
			// and the end becomes D+1 02:00.
			if ( iMarketOpen > iMarketClose ) {
				dMarketClose = dMarketClose.AddDays(1);
			}
		}
		
		#region Start Time
		/// <summary>
		/// The date part of this value is replaced with the bar's date before any drawing.
		/// </summary>
		[PropertyEditor("NinjaTrader.Gui.Tools.TimeEditorKey")]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Start Time", GroupName = "Start Time", Order = 2)]
		public DateTime	dMarketOpen
		{ get; set; }
		#endregion
		
		#region End Time
		[PropertyEditor("NinjaTrader.Gui.Tools.TimeEditorKey")]
		[Display(ResourceType = typeof(Custom.Resource), Name = "End Time", GroupName = "End Time", Order = 3)]
		public DateTime	dMarketClose
		{ get; set; }
		#endregion

		#region Upper Line Paramaeters
		private bool						bDisplayUpperLineColor	= true;
		
		/// <summary>
		/// Hidden from the property grid by Browsable(false), and the drawing code never reads it.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Target 2", GroupName = "Upper Line Parameters", Order = 1)]
		[Browsable(false)]
		public bool DisplayUpperLineColor
		{
			get { return bDisplayUpperLineColor; }
			set { bDisplayUpperLineColor = value; }
		}

		private Brush						pUpperLineColor	= Brushes.SteelBlue;
		
		/// <summary>
		/// A Brush cannot be written to XML directly, so it is skipped here and saved through the
		/// string property below.
		/// </summary>
		[XmlIgnore]
 		[Display(ResourceType = typeof(Custom.Resource), Name = "Upper Line Color", GroupName = "Upper Line Parameters", Order = 2)]
		public Brush UpperLineColor
		{
			get { return pUpperLineColor; }
			set { pUpperLineColor = value; }
		}
		
		/// <summary>
		/// Converts the brush to and from a string so the color survives saving and reloading of
		/// workspaces and templates.
		/// </summary>
		[Browsable(false)]
		public string pUpperLineColorSerialize
		{
			get { return Serialize.BrushToString(pUpperLineColor); }
			set { pUpperLineColor = Serialize.StringToBrush(value); }
		}

		private DashStyleHelper						eUpperLineLineStyle		= DashStyleHelper.Solid;

		[Display(ResourceType = typeof(Custom.Resource), Name = "Upper Line Style", GroupName = "Upper Line Parameters", Order = 3)]
		[NinjaScriptPropertyAttribute]
		public DashStyleHelper UpperLineLineStyle
		{
			get { return eUpperLineLineStyle; }
			set { eUpperLineLineStyle = value; }
		}

		private int						nUpperLineLineWidth		= 1;
		
		[Display(Name = "Upper Line Width", Order = 4, GroupName = "Upper Line Parameters")]		
		public int UpperLineLineWidth
		{
			get { return nUpperLineLineWidth; }
			// Values below 1 become 1, so a line is never drawn with zero or negative width.
			set { nUpperLineLineWidth = Math.Max(1, value); }
		}
		#endregion
		
		#region Lower Line Paramaeters
		private bool						bDisplayLowerLineColor	= true;
		
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Target 2", GroupName = "Lower Line Parameters", Order = 1)]
		[Browsable(false)]
		public bool DisplayLowerLineColor
		{
			get { return bDisplayLowerLineColor; }
			set { bDisplayLowerLineColor = value; }
		}

		private Brush						pLowerLineColor	= Brushes.Red;
		
		[XmlIgnore]
 		[Display(ResourceType = typeof(Custom.Resource), Name = "Lower Line Color", GroupName = "Lower Line Parameters", Order = 2)]
		public Brush LowerLineColor
		{
			get { return pLowerLineColor; }
			set { pLowerLineColor = value; }
		}
		
		[Browsable(false)]
		public string pLowerLineColorSerialize
		{
			get { return Serialize.BrushToString(pLowerLineColor); }
			set { pLowerLineColor = Serialize.StringToBrush(value); }
		}

		private DashStyleHelper						eLowerLineLineStyle		= DashStyleHelper.Solid;

		[Display(ResourceType = typeof(Custom.Resource), Name = "Lower Line Style", GroupName = "Lower Line Parameters", Order = 3)]
		[NinjaScriptPropertyAttribute]
		public DashStyleHelper LowerLineLineStyle
		{
			get { return eLowerLineLineStyle; }
			set { eLowerLineLineStyle = value; }
		}

		private int						nLowerLineLineWidth		= 1;
		
		[Display(Name = "Lower Line Width", Order = 4, GroupName = "Lower Line Parameters")]		
		public int LowerLineLineWidth
		{
			get { return nLowerLineLineWidth; }
			set { nLowerLineLineWidth = Math.Max(1, value); }
		}
		#endregion
		
		#region Range Paramaters
		
		private int	nTicksOffset = 6;
		
		[Display(Name = "Ticks Offset", Order = 4, GroupName = "Range Parameters")]		
		public int TicksOffset
		{
			get { return nTicksOffset; }
			// Keeps the band at least one tick tall. Entering 0 or a negative number stores 1.
			set { nTicksOffset = Math.Max(1, value); }
		}
		
		private int	nRegionOpacity = 30;
		
		[Display(Name = "Region Opacity", Order = 4, GroupName = "Range Parameters")]		
		public int RegionOpacity
		{
			get { return nRegionOpacity; }
			// Values below 1 become 1, so the rectangle fill is never fully invisible through this
			// setting.
			set { nRegionOpacity = Math.Max(1, value); }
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
		/// Only the two line styles marked as NinjaScript properties are factory arguments, and
		/// every other setting keeps its default. This overload uses the calling script's Input
		/// series.
		/// </summary>
		public VELROZATimeBand VELROZATimeBand(Gui.DashStyleHelper upperLineLineStyle, Gui.DashStyleHelper lowerLineLineStyle)
		{
			return VELROZATimeBand(Input, upperLineLineStyle, lowerLineLineStyle);
		}

		public VELROZATimeBand VELROZATimeBand(ISeries<double> input, Gui.DashStyleHelper upperLineLineStyle, Gui.DashStyleHelper lowerLineLineStyle)
		{
			// CacheIndicator returns an existing instance when one with the same settings and
			// input is already cached, and otherwise registers the new one.
			return CacheIndicator(new VELROZATimeBand() { UpperLineLineStyle = upperLineLineStyle, LowerLineLineStyle = lowerLineLineStyle }, input);
		}
	}
}
#endregion
