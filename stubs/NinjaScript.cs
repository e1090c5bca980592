// Stand-in for the charting host's script runtime: the study base with its plots, series and
// chart access, the column base, and the host's part (Host.Run) that drives a script over bars as
// a chart does: SetDefaults when created, then Configure, DataLoaded, one OnBarUpdate per bar in
// time order, and OnRender last.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.NinjaScript
{
	public enum State { SetDefaults, Configure, DataLoaded }
	public enum Calculate { OnBarClose }
	public enum PlotStyle { Line, Dot }
	public enum MaximumBarsLookBack { TwoHundredFiftySix, Infinite }

	/// <summary>Marks a study setting: part of its factory's arguments and of its cache key.</summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class NinjaScriptPropertyAttribute : Attribute { }

	public interface ISeries<T>
	{
		/// <summary>The value so many bars before the bar being processed.</summary>
		T this[int barsAgo] { get; }
		T GetValueAt(int index);
	}

	/// <summary>
	/// Values of a script, one per bar. Reading brings the owning study up to that bar first. A
	/// double never set reads as the owner's input on that bar; any other type reads as default.
	/// </summary>
	public class Series<T> : ISeries<T>
	{
		private readonly NinjaScriptBase owner;
		private readonly List<T> values = new List<T>();
		private readonly List<bool> isSet = new List<bool>();

		public Series(NinjaScriptBase owner, MaximumBarsLookBack lookBack = MaximumBarsLookBack.Infinite) { this.owner = owner; }

		public T this[int barsAgo]
		{
			get { return GetValueAt(owner.CurrentBar - barsAgo); }
			set
			{
				int index = owner.CurrentBar - barsAgo;
				while (values.Count <= index) { values.Add(default(T)); isSet.Add(false); }
				values[index] = value;
				isSet[index] = true;
			}
		}

		public T GetValueAt(int index)
		{
			if (index < 0)
				throw new ArgumentOutOfRangeException(nameof(index), "read before the first bar");
			owner.Update(index);
			if (IsValidDataPointAt(index))
				return values[index];
			return typeof(T) == typeof(double) && owner.Input != null ? (T)(object)owner.Input.GetValueAt(index) : default(T);
		}

		public bool IsValidDataPointAt(int index) { return index < isSet.Count && isSet[index]; }
	}

	public class Plot
	{
		public string Name { get; set; }
		public Brush Brush { get; set; }
		public int Width { get; set; }
		public DashStyleHelper DashStyleHelper { get; set; }
		public PlotStyle PlotStyle { get; set; }
	}

	public record Line(Brush Brush, double Value, string Name);

	public abstract class NinjaScriptBase
	{
		private int processed = -1;

		protected NinjaScriptBase()
		{
			State = State.SetDefaults;
			OnStateChange();
		}

		public State State { get; private set; }
		public NinjaScriptBase Parent { get; set; }
		public bool IsDataSeriesRequired { get; set; }
		/// <summary>Scripts this one owns: a column's helper, the studies a study's factories made.</summary>
		public List<NinjaScriptBase> NinjaScripts { get; } = new List<NinjaScriptBase>();
		public ISeries<double> Input { get; internal set; }
		public Bars Bars { get; private set; }
		public ChartControl ChartControl { get; private set; }
		public int CurrentBar { get { return Bars.CurrentBar; } }

		protected virtual void OnStateChange() { }
		protected virtual void OnBarUpdate() { }
		protected virtual void OnRender(ChartControl chartControl, ChartScale chartScale) { }

		/// <summary>Puts the script on a chart (once) and runs Configure and DataLoaded.</summary>
		internal void Attach(ChartControl chart, Bars bars, ISeries<double> input)
		{
			if (Bars != null)
				return;
			ChartControl = chart;
			Bars = bars;
			Input = Input ?? input;
			State = State.Configure;
			OnStateChange();
			State = State.DataLoaded;
			OnStateChange();
			foreach (NinjaScriptBase script in NinjaScripts.ToList())
				script.Attach(chart, bars, Input);
		}

		/// <summary>Runs OnBarUpdate for each bar not yet processed, up to the index.</summary>
		internal void Update(int index)
		{
			if (Bars == null)
				return;
			int cursor = Bars.CurrentBar;
			try
			{
				while (processed < Math.Min(index, Bars.Count - 1))
				{
					Bars.CurrentBar = ++processed;
					OnBarUpdate();
				}
			}
			finally
			{
				Bars.CurrentBar = cursor;
			}
		}

		internal void Render(ChartScale chartScale) { OnRender(ChartControl, chartScale); }
	}

	/// <summary>The host's part: runs a script over the chart's bars as a chart does.</summary>
	public static class Host
	{
		/// <summary>
		/// Puts the script on the chart (a new one unless given or already there) with the bars'
		/// closes as its input, runs every bar it has not run, then OnRender. Returns the chart,
		/// which keeps the drawings, sounds and what was rendered.
		/// </summary>
		public static ChartControl Run(NinjaScriptBase script, Bars bars, ChartControl chart = null)
		{
			chart = script.ChartControl ?? chart ?? new ChartControl();
			script.Attach(chart, bars, bars.Close);
			for (int i = 0; i < bars.Count; i++)
			{
				bars.CurrentBar = i;
				script.Update(i);
			}
			IEnumerable<Bar> all = Enumerable.Range(0, bars.Count).Select(i => bars[i]);
			script.Render(new ChartScale { MinValue = all.Min(b => b.Low), MaxValue = all.Max(b => b.High), Height = chart.ChartPanel.H });
			return chart;
		}
	}
}

namespace NinjaTrader.NinjaScript.MarketAnalyzerColumns
{
	/// <summary>Base of the host's watch-list columns; the host gives it bars through Host.Run.</summary>
	public class MarketAnalyzerColumnBase : NinjaScriptBase { }
}
