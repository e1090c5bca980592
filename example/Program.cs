// Does the charting host's part: loads bars from a CSV file, creates a study (or a column and
// one of its shortcuts) with the settings given, runs it through Host.Run and prints what it
// produced.
//   dotnet run --project example -- <Study> <bars.csv> [Setting=Value ...] [line=PRICE ...] [roll=yyyy-MM-dd ...] [IsRemoveLastBarSupported=true]
//   dotnet run --project example -- column <Shortcut> <bars.csv> [argument ...]
using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Media;
using NinjaTrader.Data;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.NinjaScript;
using NinjaTrader.NinjaScript.DrawingTools;
using NinjaTrader.NinjaScript.Indicators;
using NinjaTrader.NinjaScript.MarketAnalyzerColumns;

// Runs one study over bars read from a CSV file and prints what it produced, with the current
// culture set to invariant so that every number and date in the CSV, in the settings and in the
// output uses '.' and one format on any machine. In column mode the study comes from a shortcut
// method found by reflection on MarketAnalyzerColumn; otherwise it comes from an Indicator
// subclass found by name, with settings applied one at a time through Apply. Host.Run then
// processes the bars. A listing follows: a header with the study's settings, one line per bar with
// its plots and brushes, and then the drawings, sounds, render calls, prompts and toolbar text
// collected on the shared ChartControl.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
// Column mode needs the word column, a shortcut name and a file, so it needs at least three
// arguments where the other mode needs two.
if (args.Length < 2 || (args[0] == "column" && args.Length < 3))
{
	Console.Error.WriteLine("usage: <Study> <bars.csv> [Setting=Value ...] [line=PRICE ...] | column <Shortcut> <bars.csv> [argument ...]");
	return 1;
}
var chart = new ChartControl();
Indicator study;
Bars bars;
if (args[0] == "column")
{
	bars = ReadBars(args[2]);
	string[] values = args.Skip(3).ToArray();
	// A shortcut matches by name and by argument count, and overloads that take an ISeries<double>
	// are excluded because the command line cannot supply a series; for example four values after
	// VELROZARollover select its four-parameter overload.
	MethodInfo shortcut = typeof(MarketAnalyzerColumn).GetMethods().FirstOrDefault(m => m.Name == args[1]
		&& m.GetParameters().Length == values.Length && !m.GetParameters().Any(p => p.ParameterType == typeof(ISeries<double>)));
	if (shortcut == null)
	{
		Console.Error.WriteLine($"the column has no shortcut {args[1]} with {values.Length} arguments");
		return 1;
	}
	ParameterInfo[] parameters = shortcut.GetParameters();
	var arguments = new object[values.Length];
	// Each value is parsed to its parameter's type, so a Stroke is given as Red:Dash:2. The first
	// value that fails to parse ends the run with exit code 1.
	for (int i = 0; i < values.Length; i++)
		try { arguments[i] = Parse(values[i], parameters[i].ParameterType); }
		catch (Exception e) when (Unparsable(e))
		{
			Console.Error.WriteLine($"argument {values[i]}: refused, {parameters[i].Name} is a {parameters[i].ParameterType.Name}");
			return 1;
		}
	var column = new MarketAnalyzerColumn();
	// The column is run over the bars before its shortcut is invoked, and the study the shortcut
	// returns is then run by the common Host.Run call below.
	Host.Run(column, bars, chart);
	study = (Indicator)shortcut.Invoke(column, arguments);
}
else
{
	bars = ReadBars(args[1]);
	// The search is case-insensitive and accepts the bare name or the name with the VELROZA
	// prefix, so rollover finds VELROZARollover; only the assembly that defines Indicator is
	// searched.
	Type type = typeof(Indicator).Assembly.GetTypes().FirstOrDefault(t => t.IsSubclassOf(typeof(Indicator)) && !t.IsAbstract
		&& (t.Name.Equals(args[0], StringComparison.OrdinalIgnoreCase) || t.Name.Equals("VELROZA" + args[0], StringComparison.OrdinalIgnoreCase)));
	if (type == null)
	{
		Console.Error.WriteLine("no study named " + args[0]);
		return 1;
	}
	study = (Indicator)Activator.CreateInstance(type);
	// Split with a count of 2 keeps any later '=' in the value. The names line, roll and
	// IsRemoveLastBarSupported set up the chart, the instrument and the bars instead of the study.
	// A refused setting prints a message and the loop goes on.
	foreach (string setting in args.Skip(2))
	{
		string[] pair = setting.Split('=', 2);
		if (pair.Length < 2)
			Console.WriteLine($"setting {setting}: refused, not Name=Value");
		else if (pair[0] == "line")
			chart.ChartObjects.Add(new HorizontalLine(double.Parse(pair[1]), new Stroke(Brushes.Blue, 2)));
		else if (pair[0] == "roll")
			bars.Instrument.RollDates.Add(DateTime.Parse(pair[1]));
		else if (pair[0] == "IsRemoveLastBarSupported")
			bars.BarsType.IsRemoveLastBarSupported = bool.Parse(pair[1]);
		else
			Apply(study, pair[0], pair[1]);
	}
}

Host.Run(study, bars, chart);
// The header shows the final value of every NinjaScriptProperty, so it reflects defaults and any
// settings that were refused.
Console.WriteLine(study.GetType().Name + string.Concat(study.GetType().GetProperties().Where(p => p.IsDefined(typeof(NinjaScriptPropertyAttribute)))
	.Select(p => $" {p.Name}={p.GetValue(study)}")));
for (int i = 0; i < bars.Count; i++)
{
	Console.Write($"{bars[i].Time:yyyy-MM-dd HH:mm} close={bars[i].Close}");
	// A plot prints '-' at a bar where its value was never set, and otherwise prints the value
	// with at most four decimals; the plot's brush for that bar is appended when one is set.
	for (int p = 0; p < study.Plots.Count; p++)
		Console.Write($" {study.Plots[p].Name}={(study.Values[p].IsValidDataPointAt(i) ? study.Values[p].GetValueAt(i).ToString("0.####") : "-")}{Named(study.PlotBrushes[p].GetValueAt(i))}");
	Brush bar = study.BarBrushes.GetValueAt(i), outline = study.CandleOutlineBrushes.GetValueAt(i);
	Console.WriteLine((bar != null ? " bar=" + bar : "") + (outline != null ? " outline=" + outline : ""));
}
// Drawings with no tag are skipped; HorizontalLine never sets Tag, so the user's line= levels are
// not listed.
foreach (DrawingTool drawing in chart.ChartObjects.OfType<DrawingTool>().Where(d => d.Tag != null))
	Console.WriteLine($"drawing {drawing.Tag}: {drawing}");
foreach (string sound in chart.Sounds)
	Console.WriteLine("sound " + sound);
foreach (var rendered in chart.RenderTarget.Rendered)
	Console.WriteLine("render " + rendered);
foreach (string prompt in chart.Prompts)
	Console.WriteLine("prompt " + prompt);
if (chart.ToolbarText != null)
	Console.WriteLine("toolbar " + chart.ToolbarText);
return 0;

// The leading space lets the result be appended directly after a value, and a null brush adds
// nothing.
static string Named(Brush brush) { return brush == null ? "" : " " + brush; }

static Bars ReadBars(string path)
{
	// Blank lines and lines starting with # are dropped before the first remaining line is skipped
	// as a header. Each remaining line is read as time,open,high,low,close,volume.
	return new Bars(File.ReadLines(path).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Skip(1).Select(l => l.Split(',')).Select(f =>
		new Bar(DateTime.Parse(f[0]), double.Parse(f[1]), double.Parse(f[2]), double.Parse(f[3]), double.Parse(f[4]), double.Parse(f[5]))));
}

// A setting applied as the host's settings grid does: a value outside its [Range] is refused.
static void Apply(Indicator study, string name, string text)
{
	PropertyInfo property = study.GetType().GetProperty(name);
	// A property that is missing or read-only is refused with a message and not thrown.
	if (property == null || !property.CanWrite)
	{
		Console.WriteLine($"setting {name}: refused, {study.GetType().Name} has no such setting");
		return;
	}
	object value;
	try { value = Parse(text, property.PropertyType); }
	catch (Exception e) when (Unparsable(e))
	{
		Console.WriteLine($"setting {name}={text}: refused, not a {property.PropertyType.Name}");
		return;
	}
	// The [Range] check runs on the parsed value before it is set; for example, a property marked
	// [Range(1, 100)] that is given 0 is refused and keeps its current value.
	RangeAttribute range = property.GetCustomAttribute<RangeAttribute>();
	if (range != null && !range.IsValid(value))
		Console.WriteLine($"setting {name}={text}: refused, outside {range.Minimum} to {range.Maximum}");
	else
		try { property.SetValue(study, value); }
		catch (TargetInvocationException e) when (Unparsable(e.InnerException))
		{
			Console.WriteLine($"setting {name}={text}: refused, {e.InnerException.Message}");
		}
}

static bool Unparsable(Exception e)
{
	// These exceptions are the ones Parse raises on bad text: FormatException for an unknown brush
	// name or bad number, ArgumentException for an unknown enum name, IndexOutOfRangeException for
	// a stroke with fewer than three parts, and OverflowException for a number too large for its
	// type.
	return e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException;
}

// Brushes by name or #AARRGGBB, strokes as Brush:DashStyle:Width.
static object Parse(string text, Type type)
{
	if (type == typeof(Brush))
		return Serialize.StringToBrush(text);
	// Red:Dash:2 becomes a Stroke with the Red brush, DashStyleHelper.Dash and width 2; the dash
	// style is matched case-insensitively.
	if (type == typeof(Stroke))
	{
		string[] parts = text.Split(':');
		return new Stroke(Serialize.StringToBrush(parts[0]), Enum.Parse<DashStyleHelper>(parts[1], true), int.Parse(parts[2]));
	}
	// The text is ignored, and every TradingHours setting gets a new empty instance.
	if (type == typeof(TradingHours))
		return new TradingHours();
	if (type.IsEnum)
		return Enum.Parse(type, text, true);
	if (type == typeof(TimeSpan))
		return TimeSpan.Parse(text);
	// Convert.ChangeType uses the current culture, which is invariant here, so 0.7 is read the
	// same on every machine.
	return Convert.ChangeType(text, type);
}
