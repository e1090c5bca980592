// Stand-in for the charting host's drawing tools: the objects a study draws by tag (a tag drawn
// again replaces its object), the user's horizontal lines, and price levels.
using System;
using System.Collections.Generic;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.Gui.NinjaScript;

namespace NinjaTrader.NinjaScript.DrawingTools
{
	/// <summary>
	/// Drawings are created through Draw with a tag and one or two time and price anchors, then
	/// stored in the owner's ChartControl.ChartObjects, where any object with the same tag is
	/// removed first.
	/// </summary>
	public record ChartAnchor(DateTime Time, double Price)
	{
		public override string ToString() { return $"{Time:yyyy-MM-dd HH:mm} {Price}"; }
	}

	public abstract class DrawingTool : IChartObject
	{
		public string Tag { get; set; }
		public List<ChartAnchor> Anchors { get; } = new List<ChartAnchor>();
		public Stroke Stroke { get; set; }
		public override string ToString() { return $"{GetType().Name} {string.Join(" to ", Anchors)} {Stroke}"; }
	}

	public class ArrowUp : DrawingTool { }
	public class ArrowDown : DrawingTool { }
	public class Line : DrawingTool { }
	public class VerticalLine : DrawingTool { }

	public class Rectangle : DrawingTool
	{
		public Brush AreaBrush { get; set; }
		public int AreaOpacity { get; set; }
		public override string ToString() { return $"{base.ToString()} area {AreaBrush} {AreaOpacity}%"; }
	}

	/// <summary>A line the user put on the chart at one price.</summary>
	public class HorizontalLine : DrawingTool
	{
		public HorizontalLine(double price, Stroke stroke)
		{
			Anchors.Add(new ChartAnchor(DateTime.MinValue, price));
			Stroke = stroke;
		}
	}

	/// <summary>Stands in for the host's price level of a drawing tool, the base that TrendLevel derives from.</summary>
	public class PriceLevel { }

	public static class Draw
	{
		/// <summary>
		/// The isAutoScale argument is ignored in this stub, whereas NinjaTrader uses it to decide
		/// whether the drawing counts toward the chart's price autoscale.
		/// </summary>
		public static ArrowUp ArrowUp(NinjaScriptBase owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			return Put(owner, new ArrowUp { Tag = tag, Stroke = new Stroke(brush, 1) }, BarTime(owner, barsAgo), y);
		}

		public static ArrowDown ArrowDown(NinjaScriptBase owner, string tag, bool isAutoScale, int barsAgo, double y, Brush brush)
		{
			return Put(owner, new ArrowDown { Tag = tag, Stroke = new Stroke(brush, 1) }, BarTime(owner, barsAgo), y);
		}

		public static Line Line(NinjaScriptBase owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, DashStyleHelper dashStyle, int width)
		{
			return Put(owner, new Line { Tag = tag, Stroke = new Stroke(brush, dashStyle, width) }, startTime, startY, endTime, endY);
		}

		public static Rectangle Rectangle(NinjaScriptBase owner, string tag, bool isAutoScale, DateTime startTime, double startY, DateTime endTime, double endY, Brush brush, Brush areaBrush, int areaOpacity)
		{
			return Put(owner, new Rectangle { Tag = tag, Stroke = new Stroke(brush, 1), AreaBrush = areaBrush, AreaOpacity = areaOpacity }, startTime, startY, endTime, endY);
		}

		public static VerticalLine VerticalLine(NinjaScriptBase owner, string tag, DateTime time, Brush brush, DashStyleHelper dashStyle, int width)
		{
			return Put(owner, new VerticalLine { Tag = tag, Stroke = new Stroke(brush, dashStyle, width) }, time, 0);
		}

		private static DateTime BarTime(NinjaScriptBase owner, int barsAgo) { return owner.Bars.Time[barsAgo]; }

		private static T Put<T>(NinjaScriptBase owner, T drawing, DateTime time, double price, DateTime? endTime = null, double endPrice = 0) where T : DrawingTool
		{
			drawing.Anchors.Add(new ChartAnchor(time, price));
			if (endTime != null)
				drawing.Anchors.Add(new ChartAnchor(endTime.Value, endPrice));
			List<IChartObject> objects = owner.ChartControl.ChartObjects;
			lock (objects)
			{
				objects.RemoveAll(o => o.Tag == drawing.Tag);
				objects.Add(drawing);
			}
			return drawing;
		}
	}
}
