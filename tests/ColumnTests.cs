/*
 * Checks the study shortcuts on MarketAnalyzerColumn after Host.Run has given it bars. A shortcut
 * must build its study on the column's input or on a series passed in, and return the same study
 * for the same arguments. Reflection checks that each argument lands in the setting of the same
 * name. IsDataSeriesRequired on the column must show on the one script it owns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.MarketAnalyzerColumns;
using Xunit;
using static System.Windows.Media.Brushes;

namespace VelrozaStudies.Tests
{
	public class ColumnTests
	{
		[Fact]
		public void ShortcutsBuildCachedStudiesOnTheColumnsInputOrOnTheSeriesGiven()
		{
			var column = new MarketAnalyzerColumn();
			Bars bars = TestBars.Closes(1, 2, 3, 6);
			Host.Run(column, bars);

			VELROZASMA sma = column.VELROZASMA(3);
			// Over closes 1, 2, 3, 6, a three-bar average gives 1, 1.5, 2 and (2 + 3 + 6) / 3.
			TestBars.Values(sma.Value, 1, 1.5, 2, 11 / 3.0);
			Assert.Same(sma, column.VELROZASMA(3));
			Assert.Same(column, column.NinjaScripts.Single().Parent);
			// The expected averages fit highs one above each close, 2, 3, 4, 7: the last is (3 + 4
			// + 7) / 3.
			TestBars.Values(column.VELROZASMA(bars.High, 3).Value, 2, 2.5, 3, 14 / 3.0);
		}

		[Fact]
		public void EveryShortcutArgumentReachesTheSettingOfTheSameName()
		{
			var column = new MarketAnalyzerColumn();
			Bars bars = TestBars.Closes(1, 2, 3);
			Host.Run(column, bars);

			foreach (MethodInfo shortcut in typeof(MarketAnalyzerColumn).GetMethods().Where(m => typeof(Indicator).IsAssignableFrom(m.ReturnType)))
			{
				ParameterInfo[] parameters = shortcut.GetParameters();
				var seen = new Dictionary<Type, int>();
				object[] args = parameters.Select((p, i) => p.ParameterType == typeof(ISeries<double>) ? bars.High : Distinct(p.ParameterType, i, seen)).ToArray();
				var study = (Indicator)shortcut.Invoke(column, args);

				// A shortcut whose first parameter is a series got bars.High; one without falls
				// back to the column's input, the closes Host.Run passed.
				Assert.Same(parameters.Length > 0 && args[0] == bars.High ? bars.High : bars.Close, study.Input);
				foreach (ParameterInfo p in parameters.Where(p => p.ParameterType != typeof(ISeries<double>)))
				{
					// Case is ignored because a parameter such as sD1Multiplier names the setting
					// SD1Multiplier.
					PropertyInfo setting = study.GetType().GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
					Assert.True(setting != null, $"{shortcut.Name}: no setting {p.Name}");
					Assert.Equal(args[p.Position], setting.GetValue(study));
				}
			}
		}

		/// <summary>A value of the type unlike the others of its type in the same call.</summary>
		private static object Distinct(Type type, int position, Dictionary<Type, int> seen)
		{
			// n counts this type's uses so far in the call, so bools and brushes alternate and an
			// enum takes value n mod its count. Ints and doubles follow the position and are never
			// 0, so a setting left at its default fails the check.
			int n = seen[type] = seen.GetValueOrDefault(type) + 1;
			if (type == typeof(int)) return 10 + position;
			if (type == typeof(double)) return 0.5 + position;
			if (type == typeof(bool)) return n % 2 == 0;
			if (type == typeof(TimeSpan)) return TimeSpan.FromMinutes(position);
			if (type == typeof(System.Windows.Media.Brush)) return n % 2 == 0 ? Red : Blue;
			if (type == typeof(Stroke)) return new Stroke(Green, DashStyleHelper.Dot, 3);
			if (type == typeof(TradingHours)) return new TradingHours();
			Array values = Enum.GetValues(type);
			return values.GetValue(n % values.Length);
		}

		[Fact]
		public void IsDataSeriesRequiredSetThroughTheColumnReachesItsHelper()
		{
			var column = new MarketAnalyzerColumn();
			column.IsDataSeriesRequired = true;
			Assert.True(column.NinjaScripts.Single().IsDataSeriesRequired);
			column.IsDataSeriesRequired = false;
			Assert.False(column.NinjaScripts.Single().IsDataSeriesRequired);
		}
	}
}
