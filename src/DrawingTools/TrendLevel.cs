/*
 * Declares a drawing tool that takes all its behaviour from PriceLevel and adds only an empty
 * parameterless constructor.
 */
#region Using declarations
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using NinjaTrader.NinjaScript.DrawingTools;
#endregion

namespace NinjaTrader.NinjaScript.DrawingTools
{
	public class TrendLevel : PriceLevel
	{
		public TrendLevel()
		{}
	}
}
