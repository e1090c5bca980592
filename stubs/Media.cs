// Stand-in for the desktop UI's colour types (System.Windows.Media), which do not exist on Linux:
// just the brushes and colours the studies name, with a name to print them by.
using System.Linq;

namespace System.Windows.Media
{
	public struct Color
	{
		public byte A, R, G, B;
		public static Color FromArgb(byte a, byte r, byte g, byte b) { return new Color { A = a, R = r, G = g, B = b }; }
		public override string ToString() { return $"#{A:X2}{R:X2}{G:X2}{B:X2}"; }
	}

	public abstract class Brush { }

	public class SolidColorBrush : Brush
	{
		internal string name;
		public SolidColorBrush(Color color) { Color = color; }
		public Color Color { get; }
		public override string ToString() { return name ?? Color.ToString(); }
	}

	public static class Brushes
	{
		public static SolidColorBrush Blue { get; } = Named(0xFF0000FF, nameof(Blue));
		public static SolidColorBrush DarkGray { get; } = Named(0xFFA9A9A9, nameof(DarkGray));
		public static SolidColorBrush Goldenrod { get; } = Named(0xFFDAA520, nameof(Goldenrod));
		public static SolidColorBrush Green { get; } = Named(0xFF008000, nameof(Green));
		public static SolidColorBrush Lavender { get; } = Named(0xFFE6E6FA, nameof(Lavender));
		public static SolidColorBrush Red { get; } = Named(0xFFFF0000, nameof(Red));
		public static SolidColorBrush SteelBlue { get; } = Named(0xFF4682B4, nameof(SteelBlue));
		public static SolidColorBrush Transparent { get; } = Named(0x00FFFFFF, nameof(Transparent));
		public static SolidColorBrush White { get; } = Named(0xFFFFFFFF, nameof(White));
		public static SolidColorBrush Yellow { get; } = Named(0xFFFFFF00, nameof(Yellow));

		/// <summary>The named brush, or null when no brush has that name.</summary>
		public static SolidColorBrush FromName(string name)
		{
			return typeof(Brushes).GetProperties().Where(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase))
				.Select(p => (SolidColorBrush)p.GetValue(null)).FirstOrDefault();
		}

		private static SolidColorBrush Named(uint argb, string name)
		{
			return new SolidColorBrush(Color.FromArgb((byte)(argb >> 24), (byte)(argb >> 16), (byte)(argb >> 8), (byte)argb)) { name = name };
		}
	}
}

namespace System.Windows.Media.Animation
{
	// Two studies import this namespace and use nothing from it.
	internal static class Unused { }
}
