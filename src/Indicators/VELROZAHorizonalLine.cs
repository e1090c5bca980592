/*
 * Draws a price label beside every horizontal line drawn on the chart. It computes no bar data,
 * and all work happens in OnRender. For each HorizontalLine among the chart's objects, it formats
 * the first anchor's price with the instrument's tick format and measures the text. It then fills
 * a rectangle in the chart background color at the chosen Opacity and writes the price over it in
 * the line's own color. Side picks the left or right panel edge, and Position puts the label above
 * or below the line; defaults come from SetDefaults.
 */
#region Using declarations
using System.ComponentModel.DataAnnotations;    
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Gui.NinjaScript;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript.DrawingTools;
using Core = NinjaTrader.Core;
using DX = SharpDX;
using DXMedia = SharpDX.Multimedia;
using Gui = NinjaTrader.Gui;
using SharpDX;
using SharpDX.DirectWrite;
using SharpDX.Direct2D1;
using Stroke = NinjaTrader.Gui.Stroke;
#endregion

namespace NinjaTrader.NinjaScript.Indicators
{
    public class VELROZAHorizonalLine : Indicator
    {
        #region Enums
        public enum PositionEnum
        {
            Below,
            Above
        }
        public enum SideEnum
        {
            Left,
            Right
        }
        #endregion

        [Display(Name="Font Size", GroupName="Settings", Order=0)] public int Size { get; set; }
        [Display(Name = "Bold", GroupName = "Settings", Order = 1)] public bool Bold { get; set; }
        [Display(Name = "Side", GroupName = "Settings", Order = 2)] public SideEnum Side { get; set; }
        [Display(Name = "Position", GroupName = "Settings", Order = 3)] public PositionEnum Position { get; set; }
        /// <summary>
        /// Alpha of the label background: 0 is fully transparent and 255 fully opaque.
        /// </summary>
        [Display(Name = "BackGround Opacity(0-255)", GroupName = "Settings", Order = 4)] public byte Opacity { get; set; }

        protected override void OnRender(Gui.Chart.ChartControl chartControl, Gui.Chart.ChartScale chartScale)
        {
            // Scans all chart objects on each render, so labels follow lines as they are added,
            // moved or removed.
            foreach (NinjaTrader.Gui.NinjaScript.IChartObject chartObject in ChartControl.ChartObjects)
            {
                if (chartObject is NinjaTrader.NinjaScript.DrawingTools.HorizontalLine)
                {
                    var line = chartObject as NinjaTrader.NinjaScript.DrawingTools.HorizontalLine;

                    // Gives the price the decimal places implied by TickSize, e.g. a 0.25 tick
                    // shows two decimals.
                    string FormatString = Core.Globals.GetTickFormatString(TickSize);

                    // The cast requires the chart background to be a solid color brush; only its
                    // RGB is kept and the alpha is replaced by Opacity.
                    System.Windows.Media.Color color = ((System.Windows.Media.SolidColorBrush)ChartControl.Properties.ChartBackground).Color;

                    SharpDX.Color4 Direct2DColor = new SharpDX.Color()
                        { R = color.R, G = color.G, B = color.B, A = Opacity };
                    // The Direct2D and DirectWrite resources are created per line and released by
                    // the using blocks at the end of each iteration.
                    using (var background = new SharpDX.Direct2D1.SolidColorBrush(RenderTarget, Direct2DColor))

                    using (SharpDX.Direct2D1.Brush textBrush = line.Stroke.Brush.ToDxBrush(RenderTarget))
                    using (SharpDX.DirectWrite.Factory dwFactory = new SharpDX.DirectWrite.Factory(SharpDX.DirectWrite.FactoryType.Shared))

                    using (SharpDX.DirectWrite.TextFormat dwTextFormat = new SharpDX.DirectWrite.TextFormat(
                        dwFactory, "Arial",
                        Bold ? SharpDX.DirectWrite.FontWeight.Bold : SharpDX.DirectWrite.FontWeight.Normal,
                        SharpDX.DirectWrite.FontStyle.Normal, (float)(Size * 96.0 / 72)))
                    {
                        string val = line.Anchors.First().Price.ToString(FormatString);


                        // Unbounded layout size keeps the text on one line, so the metrics give
                        // its natural width and height for the box.
                        using (SharpDX.DirectWrite.TextLayout textLayout = new SharpDX.DirectWrite.TextLayout(
                            dwFactory, val, dwTextFormat, float.MaxValue, float.MaxValue))
                        {


                            float x = 0f;
                            if (Side == SideEnum.Right)
                            {
                                // Right-aligns the label so its end meets the panel's right edge.
                                x = ChartPanel.W - textLayout.Metrics.Width;
                            }
                            else
                            {
                                x = 0f;
                            }
                            float y = chartScale.GetYByValue(line.Anchors.First().Price);
                            if (Position == PositionEnum.Above)
                            {
                                // Above: shifts up by the text height plus half the stroke, so the
                                // box clears the line; a height of 14 and a stroke of 2 move it up
                                // 15.
                                y -= textLayout.Metrics.Height + line.Stroke.Width / 2f;
                            }
                            else
                            {
                                // Below: only half the stroke is skipped, since the box already
                                // grows downward from y.
                                y += line.Stroke.Width / 2f;
                            }


                            // Filled first so the text is drawn on top of the background box.
                            RenderTarget.FillRectangle(new SharpDX.RectangleF(x, y, textLayout.Metrics.Width, textLayout.Metrics.Height), background);
                            RenderTarget.DrawText(val, dwTextFormat, new SharpDX.RectangleF(x, y, textLayout.Metrics.Width, textLayout.Metrics.Height), textBrush);
                        }
                    }
                }
            }
        }
        protected override	void OnStateChange()
        {
            if (State == State.SetDefaults)
            {
                Description							= @"Label Horizontal Lines.";
                Name								= "ABC123_HorizonalLine";
                Calculate							= Calculate.OnBarClose;
                IsOverlay							= true;
                DisplayInDataBox					= true;
                DrawOnPricePanel					= true;
                DrawHorizontalGridLines				= true;
                DrawVerticalGridLines				= true;
                PaintPriceMarkers					= true;
                ScaleJustification					= NinjaTrader.Gui.Chart.ScaleJustification.Right;
                //Disable this property if your indicator requires custom values that cumulate with each new market data event. 
                //See Help Guide for additional information.
                IsSuspendedWhileInactive			= true;

                // Defaults give bold 10-point labels above each line at the right edge.
                Side = SideEnum.Right;
                Size = 10;
                Position = PositionEnum.Above;
                Bold = true;
                Opacity = 180;
            }
      
        }
    }
}

#region Generated factory methods
namespace NinjaTrader.NinjaScript.Indicators
{
	public partial class Indicator
	{
		public VELROZAHorizonalLine VELROZAHorizonalLine()
		{
			return VELROZAHorizonalLine(Input);
		}

		public VELROZAHorizonalLine VELROZAHorizonalLine(ISeries<double> input)
		{
			// Wraps a new instance with no settings, so the defaults from SetDefaults apply.
			return CacheIndicator(new VELROZAHorizonalLine(), input);
		}
	}
}
#endregion
