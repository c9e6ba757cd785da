/*
 * Checks GraphicTool's drawing helpers on bitmaps: FastTool's conversions between pixels and data
 * through a MatrixD, a FastTool draw session that draws lines and contour values on a bitmap's
 * HDC, and Rubberband's inverting outline. Draw paints a white background through gdi32, hands the
 * HDC to the drawing code, then gives it back to GDI+ before the bitmap is inspected.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using ContourTool.Data;
using GraphicTool;
using Xunit;

public class GraphicToolTests
{
	// data coordinates with Y up, 2 pixels a unit, origin at pixel (10, 90), as SVWin's views build it
	static MatrixD ViewMatrix()
	{
		// Data point (10, 10) maps to pixel (10 + 2 * 10, 90 - 2 * 10) = (30, 70).
		var m = new MatrixD();
		m.Translate(10, 90);
		m.Scale(2, -2);
		return m;
	}

	// Draws with gdi32 and FastTool on the bitmap's HDC as SVWin does, on a white background.
	static Bitmap Draw(Action<IntPtr> draw, int width = 100, int height = 100)
	{
		var bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
		using (var gr = Graphics.FromImage(bitmap)) {
			IntPtr hDC = gr.GetHdc();
			try {
				// Fills white with a new brush; the rectangle's outline uses the DC's default
				// black pen, which leaves the dark frame the value check skips.
				IntPtr oldBrush = Gdi32.SelectObject(hDC, Gdi32.CreateSolidBrush(Gdi32.RGB(255, 255, 255)));
				Gdi32.Rectangle(hDC, 0, 0, width, height);
				// Puts the old brush back and deletes the white one.
				Gdi32.DeleteObject(Gdi32.SelectObject(hDC, oldBrush));
				draw(hDC);
			} finally {
				gr.ReleaseHdc(hDC);
			}
		}
		return bitmap;
	}

	static int CountPixels(Bitmap bitmap, Color color)
	{
		int count = 0;
		for (int x = 0; x < bitmap.Width; x++)
			for (int y = 0; y < bitmap.Height; y++)
				if (bitmap.GetPixel(x, y).ToArgb() == color.ToArgb()) count++;
		return count;
	}

	[Fact]
	public void PixelsAndDataPointsConvertBothWays()
	{
		var m = ViewMatrix();
		Assert.Equal(new Point(30, 70), FastTool.LPtoDP(new PointD(10, 10), m));
		Assert.Equal(new PointD(10, 10), FastTool.DPtoLP(new Point(30, 70), m));
		// (10.4, 10.6) gives (30.8, 68.8), rounded to (31, 69).
		Assert.Equal(new[] { new Point(10, 90), new Point(31, 69) }, FastTool.LPtoDP(new[] { new PointD(0, 0), new PointD(10.4, 10.6) }, m));
		// Pixel (0, 0) is ((0 - 10) / 2, (90 - 0) / 2) = (-5, 45).
		Assert.Equal(new[] { new PointD(-5, 45), new PointD(0, 0) }, FastTool.DPtoLP(new[] { new Point(0, 0), new Point(10, 90) }, m));
		// Sizes take the scale's size without the Y flip.
		Assert.Equal(new Size(8, 6), FastTool.LPtoDP(new SizeD(4, 3), m));
		Assert.Equal(2.5, FastTool.DPtoLP(5, m));
	}

	[Fact]
	public void ADrawSessionDrawsItsShownLinesOnlyInsideItsRectangle()
	{
		var red = Color.FromArgb(255, 0, 0);
		var blue = Color.FromArgb(0, 0, 255);
		var bitmap = Draw(hDC => {
			// Session 0 is clipped to the rectangle from (0, 0) to (60, 100).
			FastTool.FastInitializeDraw(0, ViewMatrix().Elements, 4, 2, 0, 0, 60, 100);
			// a horizontal line at y = 10 from x = 0 to 40: pixels (10..90, 70), cut at x = 60
			FastTool.FastSetLineInfo1(0, 0, true, Gdi32.RGB(255, 0, 0), 0, 10);
			FastTool.FastSetLineInfo2(0, 0, 2, new[] { new PointD(0, 10), new PointD(40, 10) });
			// a hidden line is left for the other pass
			FastTool.FastSetLineInfo1(0, 1, false, Gdi32.RGB(0, 0, 255), 0, 20);
			FastTool.FastSetLineInfo2(0, 1, 2, new[] { new PointD(0, 20), new PointD(40, 20) });
			// Draws the lines marked shown; the blue one marked false is skipped.
			FastTool.FastDrawAllLines(0, hDC, true, 1);
			FastTool.FastTerminateDraw(0);
		});
		Assert.Equal(red.ToArgb(), bitmap.GetPixel(10, 70).ToArgb());
		Assert.Equal(red.ToArgb(), bitmap.GetPixel(59, 70).ToArgb());
		// Pixels x = 10 to 59 on row 70 make 50 red, with x = 60 outside the clip.
		Assert.Equal(50, CountPixels(bitmap, red));
		Assert.Equal(0, CountPixels(bitmap, blue));
		Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(60, 70).ToArgb());
	}

	[Fact]
	public void ContourValuesAreWrittenBesideTheirLines()
	{
		var font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Regular, GraphicsUnit.Pixel);
		var bitmap = Draw(hDC => {
			FastTool.FastInitializeDraw(0, ViewMatrix().Elements, 2, 1, 0, 0, 100, 100);
			FastTool.FastSetLineInfo1(0, 0, true, Gdi32.RGB(255, 0, 0), 0, 125);
			FastTool.FastSetLineInfo2(0, 0, 2, new[] { new PointD(0, 10), new PointD(40, 10) });
			// Writes session 0's contour values in black with the given font handle.
			FastTool.FastDrawAllContourValues(0, hDC, true, Gdi32.RGB(0, 0, 0), font.ToHfont(), 10, 2);
			FastTool.FastTerminateDraw(0);
		});
		int ink = 0;
		// inside the background's black frame; the line's middle is pixel (50, 70)
		for (int x = 1; x < 99; x++)
			for (int y = 1; y < 99; y++)
				if (bitmap.GetPixel(x, y).R < 128) {
					// Every dark pixel lies within 15 rows above and 25 columns right of the
					// line's middle.
					Assert.InRange(y, 55, 70);
					Assert.InRange(x, 50, 75);
					ink++;
				}
		Assert.True(ink > 10);
	}

	[Fact]
	public void RubberbandInvertsTheEdgeAndASecondCallRestoresIt()
	{
		var bitmap = Draw(hDC => { });
		var band = new Rubberband { PenColor = Color.Black, PenWidth = 1, PenStyle = PenStyles.PS_SOLID };
		using (var gr = Graphics.FromImage(bitmap)) {
			// Inverts the outline: white becomes black on the edge, the inside stays white, and
			// row 50 lies outside it.
			band.DrawRectangle(gr, 20, 20, 60, 50);
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
			Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(40, 49).ToArgb());
			Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(40, 35).ToArgb());
			Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(40, 50).ToArgb());
			// Inverting the same outline again restores white.
			band.DrawRectangle(gr, 20, 20, 60, 50);
			// Row 5 is white, so the inverted line turns it black.
			band.DrawLine(gr, 0, 5, 99, 5);
			// GDI+ works again once the HDC is handed back
			gr.FillRectangle(Brushes.Blue, 0, 90, 5, 5);
		}
		Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(20, 20).ToArgb());
		Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(50, 5).ToArgb());
		Assert.Equal(Color.Blue.ToArgb(), bitmap.GetPixel(2, 92).ToArgb());
	}
}
