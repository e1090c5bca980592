// Stand-in for the charting host's user-interface types: strokes, brush serialisation, the chart
// control with its objects, scale and panel, and the host's resource strings and helpers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Media;

namespace NinjaTrader.Gui
{
	public enum DashStyleHelper { Solid, Dash, Dot }

	public class Stroke
	{
		public Stroke(Brush brush, int width) : this(brush, DashStyleHelper.Solid, width) { }
		public Stroke(Brush brush, DashStyleHelper dashStyleHelper, int width) { Brush = brush; DashStyleHelper = dashStyleHelper; Width = width; }
		public Brush Brush { get; set; }
		public DashStyleHelper DashStyleHelper { get; set; }
		public int Width { get; set; }
		public override string ToString() { return $"{Brush} {DashStyleHelper} {Width}"; }
	}

	/// <summary>Brushes as saved in a workspace: a colour's name, or #AARRGGBB.</summary>
	public static class Serialize
	{
		public static string BrushToString(Brush brush) { return brush?.ToString(); }

		public static Brush StringToBrush(string text)
		{
			if (string.IsNullOrEmpty(text))
				return null;
			if (!text.StartsWith("#"))
				return Brushes.FromName(text) ?? throw new FormatException("no brush named " + text);
			uint argb = uint.Parse(text.Substring(1), NumberStyles.HexNumber);
			return new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb));
		}
	}

	public static class DxExtensions
	{
		public static SharpDX.Direct2D1.Brush ToDxBrush(this Brush brush, SharpDX.Direct2D1.RenderTarget renderTarget)
		{
			Color c = ((SolidColorBrush)brush).Color;
			return new SharpDX.Direct2D1.SolidColorBrush(renderTarget, new SharpDX.Color { R = c.R, G = c.G, B = c.B, A = c.A });
		}
	}

	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyEditorAttribute : Attribute
	{
		public PropertyEditorAttribute(string editorKey) { }
		public string Filter { get; set; }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class CategoryOrderAttribute : Attribute
	{
		public CategoryOrderAttribute(string category, int order) { }
	}
}

namespace NinjaTrader.Gui.NinjaScript
{
	/// <summary>Anything on a chart: drawings by tag, horizontal lines.</summary>
	public interface IChartObject
	{
		string Tag { get; }
	}
}

namespace NinjaTrader.Gui.Chart
{
	public enum ScaleJustification { Right, Overlay }

	public class ChartControlProperties
	{
		public Brush ChartBackground { get; set; } = Brushes.White;
	}

	public class ChartPanel
	{
		public int W { get; set; } = 800;
		public int H { get; set; } = 400;
	}

	/// <summary>Maps the chart's price range linearly onto the panel's height, top down.</summary>
	public class ChartScale
	{
		public double MinValue { get; set; }
		public double MaxValue { get; set; }
		public int Height { get; set; }
		public float GetYByValue(double value) { return (float)(Height * (MaxValue - value) / (MaxValue - MinValue)); }
	}

	/// <summary>
	/// The chart: its objects (drawings by tag and the user's lines), its panel and renderer, and
	/// what the host was asked to do for the scripts on it: sounds played, prompts shown to the user
	/// and the text on the chart's toolbar.
	/// </summary>
	public class ChartControl
	{
		public List<NinjaTrader.Gui.NinjaScript.IChartObject> ChartObjects { get; } = new List<NinjaTrader.Gui.NinjaScript.IChartObject>();
		public ChartControlProperties Properties { get; } = new ChartControlProperties();
		public ChartPanel ChartPanel { get; } = new ChartPanel();
		public SharpDX.Direct2D1.RenderTarget RenderTarget { get; } = new SharpDX.Direct2D1.RenderTarget();
		public List<string> Sounds { get; } = new List<string>();
		public List<string> Prompts { get; } = new List<string>();
		public string ToolbarText { get; set; }
	}
}

namespace NinjaTrader.Custom
{
	/// <summary>The host's resource strings that the studies name.</summary>
	public static class Resource
	{
		public static string NinjaScriptIndicatorNameCCI { get { return "CCI"; } }
		public static string NinjaScriptIndicatorZeroLine { get { return "Zero line"; } }
		public static string CCILevel1 { get { return "Level 1"; } }
		public static string CCILevel2 { get { return "Level 2"; } }
		public static string CCILevelMinus1 { get { return "Level -1"; } }
		public static string CCILevelMinus2 { get { return "Level -2"; } }
	}
}

namespace NinjaTrader.Core
{
	public static class Globals
	{
		/// <summary>A number format with as many decimals as the tick size has.</summary>
		public static string GetTickFormatString(double tickSize)
		{
			string text = ((decimal)tickSize).ToString(CultureInfo.InvariantCulture);
			int point = text.IndexOf('.');
			return "F" + (point < 0 ? 0 : text.Length - point - 1);
		}
	}
}

namespace NinjaTrader.Core.FloatingPoint
{
	public static class Extensions
	{
		/// <summary>0 when the two are equal within 1e-10, else -1 or 1.</summary>
		public static int ApproxCompare(this double value, double other)
		{
			return Math.Abs(value - other) < 1e-10 ? 0 : value.CompareTo(other);
		}
	}
}
