#region Using declarations
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// Marks the instrument's contract rolls on the chart: a vertical line at the first bar on or
	/// after each roll date and, unless HideUntilRoll, one ahead at the next roll's date.
	/// </summary>
	public class VELROZARollover : Indicator
	{
		protected override void OnStateChange()
		{
			if (State == State.SetDefaults)
			{
				Description							= @"Marks the contract rolls on the chart.";
				Name								= "VELROZARollover";
				Calculate							= Calculate.OnBarClose;
				IsOverlay							= true;
				IsSuspendedWhileInactive			= true;
				HideUntilRoll						= false;
				Prompt								= true;
				RollMarkerStroke					= new Stroke(Brushes.Red, DashStyleHelper.Dash, 2);
				OnToolbar							= true;
			}
		}

		protected override void OnBarUpdate()
		{
			bool newest = CurrentBar == Bars.Count - 1;
			foreach (DateTime roll in Instrument.RollDates)
			{
				// A roll before the first bar's day is not on the chart.
				if (Time[0] >= roll && (CurrentBar > 0 ? Time[1] < roll : Time[0].Date == roll.Date))
				{
					Mark(roll, Time[0]);
					if (Prompt && newest)
						ChartControl.Prompts.Add("The contract rolled on " + roll.ToString("yyyy-MM-dd") + ": roll to the next contract.");
				}
			}
			if (!newest)
				return;

			// Only the newest bar looks ahead, to the next roll after it.
			DateTime[] ahead = Instrument.RollDates.Where(d => d > Time[0]).OrderBy(d => d).ToArray();
			if (ahead.Length == 0)
				return;
			if (!HideUntilRoll)
				Mark(ahead[0], ahead[0]);
			if (OnToolbar)
				ChartControl.ToolbarText = (ahead[0].Date - Time[0].Date).Days + " days to roll";
		}

		/// <summary>
		/// Tagged with the roll date, so each roll has one line.
		/// </summary>
		private void Mark(DateTime roll, DateTime time)
		{
			Draw.VerticalLine(this, roll.ToString("yyyy-MM-dd"), time, RollMarkerStroke.Brush, RollMarkerStroke.DashStyleHelper, RollMarkerStroke.Width);
		}

		#region Properties
		[NinjaScriptProperty]
		[Display(Name = "Hide Until Roll", GroupName = "Parameters", Order = 0)]
		public bool HideUntilRoll
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "Prompt", GroupName = "Parameters", Order = 1)]
		public bool Prompt
		{ get; set; }

		[NinjaScriptProperty]
		[XmlIgnore]
		[Display(Name = "Roll Marker", GroupName = "Parameters", Order = 2)]
		public Stroke RollMarkerStroke
		{ get; set; }

		[NinjaScriptProperty]
		[Display(Name = "On Toolbar", GroupName = "Parameters", Order = 3)]
		public bool OnToolbar
		{ get; set; }
		#endregion
	}
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZARollover VELROZARollover(bool hideUntilRoll, bool prompt, Gui.Stroke rollMarkerStroke, bool onToolbar)
		{
			return VELROZARollover(Input, hideUntilRoll, prompt, rollMarkerStroke, onToolbar);
		}

		public VELROZARollover VELROZARollover(ISeries<double> input, bool hideUntilRoll, bool prompt, Gui.Stroke rollMarkerStroke, bool onToolbar)
		{
			return CacheIndicator(new VELROZARollover() { HideUntilRoll = hideUntilRoll, Prompt = prompt, RollMarkerStroke = rollMarkerStroke, OnToolbar = onToolbar }, input);
		}
	}
}
#endregion
