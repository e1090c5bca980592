#region Using declarations
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Gui;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>
	/// Marks the instrument's contract rolls on the chart.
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
