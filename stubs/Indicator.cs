// Stand-in for the charting host's study base class. The project's generated factory regions
// extend this partial class; CacheIndicator is the host's part of those factories.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.NinjaScript.Indicators
{
	/// <summary>A study read as a series is its first plot.</summary>
	public partial class Indicator : NinjaScriptBase, ISeries<double>
	{
		private Series<Brush> barBrushes, candleOutlineBrushes;

		public string Description { get; set; }
		public string Name { get; set; }
		public Calculate Calculate { get; set; }
		public bool IsOverlay { get; set; }
		public bool DisplayInDataBox { get; set; }
		public bool DrawOnPricePanel { get; set; }
		public bool DrawHorizontalGridLines { get; set; }
		public bool DrawVerticalGridLines { get; set; }
		public bool PaintPriceMarkers { get; set; }
		public ScaleJustification ScaleJustification { get; set; }
		public bool IsSuspendedWhileInactive { get; set; }
		public bool ArePlotsConfigurable { get; set; }
		public bool IsAutoScale { get; set; }

		public List<Plot> Plots { get; } = new List<Plot>();
		public List<Line> Lines { get; } = new List<Line>();
		public List<Series<double>> Values { get; } = new List<Series<double>>();
		public List<Series<Brush>> PlotBrushes { get; } = new List<Series<Brush>>();
		public Series<double> Value { get { return Values[0]; } }
		public double this[int barsAgo] { get { return Value[barsAgo]; } }
		public double GetValueAt(int index) { return Value.GetValueAt(index); }
		public Series<Brush> BarBrushes { get { return barBrushes = barBrushes ?? new Series<Brush>(this); } }
		public Series<Brush> CandleOutlineBrushes { get { return candleOutlineBrushes = candleOutlineBrushes ?? new Series<Brush>(this); } }
		public Brush BarBrush { get { return BarBrushes[0]; } set { BarBrushes[0] = value; } }

		public ISeries<double> Open { get { return Bars.Open; } }
		public ISeries<double> High { get { return Bars.High; } }
		public ISeries<double> Low { get { return Bars.Low; } }
		public ISeries<double> Close { get { return Bars.Close; } }
		public ISeries<double> Volume { get { return Bars.Volume; } }
		public ISeries<double> Typical { get { return Bars.Typical; } }
		public ISeries<DateTime> Time { get { return Bars.Time; } }
		/// <summary>
		/// This stub always gives a new one-element array holding just the primary bars, whereas
		/// NinjaTrader's BarsArray also holds every data series the script adds.
		/// </summary>
		public Data.Bars[] BarsArray { get { return new[] { Bars }; } }
		public Cbi.Instrument Instrument { get { return Bars.Instrument; } }
		public double TickSize { get { return Bars.Instrument.TickSize; } }
		/// <summary>Bars are run on their close, so every update is a bar's first tick.</summary>
		public bool IsFirstTickOfBar { get { return true; } }
		public ChartPanel ChartPanel { get { return ChartControl.ChartPanel; } }
		public SharpDX.Direct2D1.RenderTarget RenderTarget { get { return ChartControl.RenderTarget; } }

		public void AddPlot(Brush brush, string name) { AddPlot(new Stroke(brush, 1), PlotStyle.Line, name); }

		public void AddPlot(Stroke stroke, PlotStyle plotStyle, string name)
		{
			Plots.Add(new Plot { Name = name, Brush = stroke.Brush, Width = stroke.Width, DashStyleHelper = stroke.DashStyleHelper, PlotStyle = plotStyle });
			Values.Add(new Series<double>(this));
			PlotBrushes.Add(new Series<Brush>(this));
		}

		public void AddLine(Brush brush, double value, string name) { Lines.Add(new Line(brush, value, name)); }

		/// <summary>
		/// Unlike NinjaTrader, which plays the named sound file, this stub only records the file
		/// name in the chart's Sounds list.
		/// </summary>
		public void PlaySound(string file) { ChartControl.Sounds.Add(file); }

		/// <summary>
		/// The study made before on the same input with the same [NinjaScriptProperty] settings, else
		/// this new one, owned by this script and put on its chart.
		/// </summary>
		private T CacheIndicator<T>(T study, ISeries<double> input) where T : Indicator
		{
			var settings = typeof(T).GetProperties().Where(p => p.IsDefined(typeof(NinjaScriptPropertyAttribute), true)).ToList();
			lock (NinjaScripts)
			{
				T made = NinjaScripts.OfType<T>().FirstOrDefault(s => s.Input == input && settings.All(p => Equals(p.GetValue(s), p.GetValue(study))));
				if (made != null)
					return made;
				study.Parent = this;
				study.Input = input;
				NinjaScripts.Add(study);
			}
			if (Bars != null)
				study.Attach(ChartControl, Bars, input);
			return study;
		}
	}
}
