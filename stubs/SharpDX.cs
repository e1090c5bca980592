// Stand-in for the SharpDX renderer, whose real package needs Windows' native Direct2D. Its
// RenderTarget records what is filled and drawn; text is measured from its length and font size.
using System;
using System.Collections.Generic;

namespace SharpDX
{
	public struct Color
	{
		public byte R, G, B, A;
		public static implicit operator Color4(Color c) { return new Color4(c.R / 255f, c.G / 255f, c.B / 255f, c.A / 255f); }
	}

	public readonly record struct Color4(float Red, float Green, float Blue, float Alpha)
	{
		public override string ToString() { return $"rgba({Red * 255:0},{Green * 255:0},{Blue * 255:0},{Alpha * 255:0})"; }
	}

	public readonly record struct RectangleF(float X, float Y, float Width, float Height)
	{
		public override string ToString() { return $"x={X:0.#} y={Y:0.#} w={Width:0.#} h={Height:0.#}"; }
	}
}

namespace SharpDX.Multimedia
{
	// Imported by one study, which uses nothing from it.
	internal static class Unused { }
}

namespace SharpDX.Direct2D1
{
	public abstract class Brush : IDisposable
	{
		public Color4 Color { get; protected set; }
		public void Dispose() { }
	}

	public class SolidColorBrush : Brush
	{
		public SolidColorBrush(RenderTarget renderTarget, Color4 color) { Color = color; }
	}

	/// <summary>One thing the renderer drew: a filled rectangle (no text) or a text.</summary>
	public record Rendered(string What, RectangleF Rect, Color4 Color, DirectWrite.TextFormat Format = null, string Text = null)
	{
		public override string ToString()
		{
			return Text == null ? $"{What} {Rect} {Color}"
				: $"{What} \"{Text}\" {Rect} {Color} {Format.FontSize:0.##}px {Format.FontWeight}";
		}
	}

	public class RenderTarget
	{
		public List<Rendered> Rendered { get; } = new List<Rendered>();
		public void FillRectangle(RectangleF rect, Brush brush) { Rendered.Add(new Rendered("FillRectangle", rect, brush.Color)); }
		public void DrawText(string text, DirectWrite.TextFormat format, RectangleF rect, Brush brush) { Rendered.Add(new Rendered("DrawText", rect, brush.Color, format, text)); }
	}
}

namespace SharpDX.DirectWrite
{
	public enum FactoryType { Shared }
	public enum FontWeight { Normal, Bold }
	public enum FontStyle { Normal }

	public class Factory : IDisposable
	{
		public Factory(FactoryType type) { }
		public void Dispose() { }
	}

	public class TextFormat : IDisposable
	{
		public TextFormat(Factory factory, string fontFamilyName, FontWeight weight, FontStyle style, float fontSize)
		{
			FontWeight = weight; FontSize = fontSize;
		}
		public FontWeight FontWeight { get; }
		public float FontSize { get; }
		public void Dispose() { }
	}

	public struct TextMetrics
	{
		public float Width, Height;
	}

	/// <summary>Measures text as a line of characters half as wide as the font size and as tall.</summary>
	public class TextLayout : IDisposable
	{
		public TextLayout(Factory factory, string text, TextFormat format, float maxWidth, float maxHeight)
		{
			Metrics = new TextMetrics { Width = text.Length * format.FontSize / 2, Height = format.FontSize };
		}
		public TextMetrics Metrics { get; }
		public void Dispose() { }
	}
}
