// Stand-in for the charting host's market data: the bars of one chart, its instrument and the
// settings-only trading hours. A session is a calendar day.
using System;
using System.Collections.Generic;
using System.Linq;
using NinjaTrader.NinjaScript;

namespace NinjaTrader.Cbi
{
	public class Instrument
	{
		public double TickSize { get; set; } = 0.25;
		/// <summary>The dates the instrument's contract rolls to the next one.</summary>
		public List<DateTime> RollDates { get; } = new List<DateTime>();
	}
}

namespace NinjaTrader.Data
{
	public record Bar(DateTime Time, double Open, double High, double Low, double Close, double Volume);

	public class BarsType
	{
		public bool IsRemoveLastBarSupported { get; set; }
	}

	public class TradingHours { }

	/// <summary>
	/// The bars every script on one chart shares, oldest first, and the bar being processed.
	/// </summary>
	public class Bars
	{
		private readonly List<Bar> bars;

		public Bars(IEnumerable<Bar> bars)
		{
			this.bars = bars.OrderBy(b => b.Time).ToList();
			Open = new BarSeries<double>(this, b => b.Open);
			High = new BarSeries<double>(this, b => b.High);
			Low = new BarSeries<double>(this, b => b.Low);
			Close = new BarSeries<double>(this, b => b.Close);
			Volume = new BarSeries<double>(this, b => b.Volume);
			Typical = new BarSeries<double>(this, b => (b.High + b.Low + b.Close) / 3);
			Time = new BarSeries<DateTime>(this, b => b.Time);
		}

		public int Count { get { return bars.Count; } }
		public Bar this[int index] { get { return bars[index]; } }
		/// <summary>Index of the bar being processed.</summary>
		public int CurrentBar { get; set; } = -1;
		public BarsType BarsType { get; } = new BarsType();
		public Cbi.Instrument Instrument { get; } = new Cbi.Instrument();
		public ISeries<double> Open { get; }
		public ISeries<double> High { get; }
		public ISeries<double> Low { get; }
		public ISeries<double> Close { get; }
		public ISeries<double> Volume { get; }
		public ISeries<double> Typical { get; }
		public ISeries<DateTime> Time { get; }

		/// <summary>The first bar at or after the time, else the last bar.</summary>
		public int GetBar(DateTime time)
		{
			int index = bars.FindIndex(b => b.Time >= time);
			return index < 0 ? Count - 1 : index;
		}

		public bool IsFirstBarOfSession
		{
			get { return CurrentBar == 0 || bars[CurrentBar - 1].Time.Date != bars[CurrentBar].Time.Date; }
		}

		public bool IsLastBarOfSession
		{
			get { return CurrentBar == Count - 1 || bars[CurrentBar + 1].Time.Date != bars[CurrentBar].Time.Date; }
		}

		private class BarSeries<T> : ISeries<T>
		{
			private readonly Bars owner;
			private readonly Func<Bar, T> field;
			public BarSeries(Bars owner, Func<Bar, T> field) { this.owner = owner; this.field = field; }
			public T this[int barsAgo] { get { return GetValueAt(owner.CurrentBar - barsAgo); } }
			public T GetValueAt(int index)
			{
				if (index < 0)
					throw new ArgumentOutOfRangeException(nameof(index), "read before the first bar");
				return field(owner.bars[index]);
			}
		}
	}
}
