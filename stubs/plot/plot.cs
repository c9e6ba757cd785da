// Stand-in for the product's plot program, which is not in this tree (stubs/, not the product's
// code). The draw dialogs write plot.ctl beside it and run it with no arguments; it draws the page
// and writes it as plot.png beside itself, which pview then shows.
//
// plot.ctl is the layout DrawContour.SaveControlFile writes (Shift_JIS, numbers in 10-column
// fields): language; draw type (1 contour, 2 grid, 3 colour); the contour or grid file; paper
// (1 A4 landscape, 2 A4 portrait, 3 A3 landscape, 4 A3 portrait); title; title x, y and size;
// output range x min, x max, y min, y max (grid indices from 1 for grids); scale denominator;
// move x, y; north arrow x, y and angle; scale bar x, y and length; text height and label
// position (1 above the line, 2 on it, 3 below it); the count of levels, then a flag (1 drawn)
// and a level a line; for colour, the colour-rank file last.
// Places and sizes on the page are millimetres from its lower left corner; the output range
// starts 20 mm in from that corner, moved by the given offset, and 1 m is 1000 / scale mm.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using ContourTool.Data;
using ContourTool.Filer;
using EditGridTool;

static class Plot
{
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
	const float PixelsPerMm = 4;
	const double Margin = 20;
	static readonly double[,] Paper = { { 297, 210 }, { 210, 297 }, { 420, 297 }, { 297, 420 } };

	static string[] myLines;
	static Graphics myGraphics;
	static double myPageHeight, myScale, myXMin, myYMin, myMoveX, myMoveY;

	/// <summary>The line's 10-column fields as numbers; a blank field is NaN.</summary>
	static double[] Numbers(int line)
	{
		string text = myLines[line];
		var numbers = new double[(text.Length + 9) / 10];
		for (int k = 0; k < numbers.Length; k++) {
			string field = text.Substring(k * 10, Math.Min(10, text.Length - k * 10)).Trim();
			numbers[k] = field == "" ? double.NaN : double.Parse(field, CultureInfo.InvariantCulture);
		}
		return numbers;
	}

	static PointF Page(double xMm, double yMm)
	{
		return new PointF((float)(xMm * PixelsPerMm), (float)((myPageHeight - yMm) * PixelsPerMm));
	}

	static PointF World(double x, double y)
	{
		return Page(Margin + myMoveX + (x - myXMin) * 1000 / myScale, Margin + myMoveY + (y - myYMin) * 1000 / myScale);
	}

	static Font FontMm(double heightMm)
	{
		return new Font(FontFamily.GenericSansSerif, (float)(heightMm * PixelsPerMm), GraphicsUnit.Pixel);
	}

	static int Main()
	{
		// the dialogs start it as "<folder>\plot.exe"; on Linux that backslash is a separator too
		string folder = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location.Replace('\\', Path.DirectorySeparatorChar));
		myLines = File.ReadAllLines(Path.Combine(folder, "plot.ctl"), ShiftJis);
		int type = int.Parse(myLines[1].Trim());
		int paper = (int)Numbers(3)[0] - 1;
		myPageHeight = Paper[paper, 1];
		double[] range = Numbers(6);
		myScale = Numbers(7)[0];
		double[] move = Numbers(8);
		// a blank move is no move
		myMoveX = double.IsNaN(move[0]) ? 0 : move[0];
		myMoveY = move.Length < 2 || double.IsNaN(move[1]) ? 0 : move[1];
		double[] text = Numbers(11);
		int levelCount = (int)Numbers(12)[0];

		using (var bitmap = new Bitmap((int)(Paper[paper, 0] * PixelsPerMm), (int)(myPageHeight * PixelsPerMm), PixelFormat.Format32bppArgb))
		using (myGraphics = Graphics.FromImage(bitmap)) {
			myGraphics.Clear(Color.White);
			string file = myLines[2].Trim();
			if (type == 1) {
				myXMin = range[0];
				myYMin = range[2];
				Clip(range[1], range[3]);
				var levels = Enumerable.Range(13, levelCount).Select(Numbers).Where(f => f[0] == 1).Select(f => f[1]).ToList();
				DrawContours(file, levels, text[0], (int)text[1]);
			} else {
				DrawGrid(file, range, type == 3 ? myLines[13 + levelCount].Trim() : null, text[0]);
			}
			myGraphics.ResetClip();
			DrawFrame(Numbers(5), myLines[4].Trim(), Numbers(9), Numbers(10));
			bitmap.Save(Path.Combine(folder, "plot.png"), ImageFormat.Png);
		}
		return 0;
	}

	static void Clip(double xMax, double yMax)
	{
		PointF lowerLeft = World(myXMin, myYMin), upperRight = World(xMax, yMax);
		myGraphics.SetClip(RectangleF.FromLTRB(lowerLeft.X, upperRight.Y, upperRight.X + 1, lowerLeft.Y + 1));
	}

	/// <summary>The lines at the drawn levels, each labelled with its value at its middle point.</summary>
	static void DrawContours(string file, List<double> levels, double textHeight, int position)
	{
		var block = new ContourBlock();
		new Filer(block).Open(file);
		using (Font font = FontMm(textHeight)) {
			foreach (Contour contour in block.Contours.Where(c => levels.Contains(c.Value))) {
				PointF[] points = contour.Points.Select(p => World(p.X, p.Y)).ToArray();
				if (points.Length > 1) myGraphics.DrawLines(Pens.Black, points);
				int m = (points.Length - 1) / 2;
				PointF middle = points.Length > 1 ? new PointF((points[m].X + points[m + 1].X) / 2, (points[m].Y + points[m + 1].Y) / 2) : points[0];
				string label = contour.Value.ToString(CultureInfo.InvariantCulture);
				SizeF size = myGraphics.MeasureString(label, font);
				float y = position == 1 ? middle.Y - size.Height : position == 2 ? middle.Y - size.Height / 2 : middle.Y;
				myGraphics.DrawString(label, font, Brushes.Black, middle.X - size.Width / 2, y);
			}
		}
	}

	/// <summary>
	/// The grid's nodes in the index range: each with its value (grid), or each node's square of
	/// one pitch filled with the colour of its rank (colour). A rank's value is the lowest of its
	/// band; rank 0 takes everything below rank 1. Missing nodes (-999 and below) are left out.
	/// </summary>
	static void DrawGrid(string file, double[] range, string colorFile, double textHeight)
	{
		int nx, ny, keta;
		float x0, y0, pitch;
		string name;
		GridFiler.LoadMdtSize(file, out nx, out ny, out x0, out y0);
		var dep = new float[nx, (ny + 9) / 10 * 10, 1];
		GridFiler.LoadMdt(file, out nx, out ny, out name, out x0, out y0, out pitch, dep, out keta);
		int ixs = (int)range[0], ixe = (int)range[1], iys = (int)range[2], iye = (int)range[3];
		myXMin = x0 + (ixs - 1) * pitch;
		myYMin = y0 + (iys - 1) * pitch;
		// the loop below keeps to the range; only the colour cells reach past its edge nodes
		if (colorFile != null) Clip(x0 + (ixe - 1) * pitch, y0 + (iye - 1) * pitch);

		var ranks = new List<double>();
		var colors = new List<Color>();
		if (colorFile != null) {
			string[] lines = File.ReadAllLines(colorFile, ShiftJis);
			for (int k = 0; k <= int.Parse(lines[0].Trim()); k++) {
				ranks.Add(k == 0 ? double.MinValue : double.Parse(lines[k + 1].Substring(0, 10), CultureInfo.InvariantCulture));
				int[] rgb = lines[k + 1].Substring(10).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
				colors.Add(Color.FromArgb(rgb[0], rgb[1], rgb[2]));
			}
		}
		using (Font font = FontMm(textHeight)) {
			for (int i = ixs - 1; i < ixe; i++) {
				for (int j = iys - 1; j < iye; j++) {
					float value = dep[i, j, 0];
					if (value <= -999) continue;
					PointF node = World(x0 + i * pitch, y0 + j * pitch);
					if (colorFile != null) {
						PointF upperLeft = World(x0 + (i - 0.5) * pitch, y0 + (j + 0.5) * pitch);
						PointF lowerRight = World(x0 + (i + 0.5) * pitch, y0 + (j - 0.5) * pitch);
						using (var brush = new SolidBrush(colors[ranks.FindLastIndex(r => r <= value)]))
							myGraphics.FillRectangle(brush, upperLeft.X, upperLeft.Y, lowerRight.X - upperLeft.X, lowerRight.Y - upperLeft.Y);
					} else {
						myGraphics.DrawLine(Pens.Black, node.X - 2, node.Y, node.X + 2, node.Y);
						myGraphics.DrawLine(Pens.Black, node.X, node.Y - 2, node.X, node.Y + 2);
						myGraphics.DrawString(value.ToString("F" + Math.Max(keta, 0), CultureInfo.InvariantCulture), font, Brushes.Black, node.X + 2, node.Y - font.Height);
					}
				}
			}
		}
	}

	/// <summary>
	/// The title centred on its place, the north arrow (15 mm, turned by its angle) and the scale
	/// bar. A blank title, an arrow with a blank place and a bar with a blank or zero length are
	/// left out.
	/// </summary>
	static void DrawFrame(double[] title, string text, double[] arrow, double[] bar)
	{
		if (text != "") {
			using (Font font = FontMm(title[2])) {
				SizeF size = myGraphics.MeasureString(text, font);
				PointF at = Page(title[0], title[1]);
				myGraphics.DrawString(text, font, Brushes.Black, at.X - size.Width / 2, at.Y - size.Height / 2);
			}
		}
		using (Font font = FontMm(3)) {
			if (arrow.Length > 1 && !double.IsNaN(arrow[0]) && !double.IsNaN(arrow[1])) {
				double rad = (arrow.Length > 2 && !double.IsNaN(arrow[2]) ? arrow[2] : 0) * Math.PI / 180;
				PointF tail = Page(arrow[0], arrow[1]);
				PointF head = Page(arrow[0] - 15 * Math.Sin(rad), arrow[1] + 15 * Math.Cos(rad));
				using (var pen = new Pen(Color.Black, 2) { EndCap = System.Drawing.Drawing2D.LineCap.ArrowAnchor }) {
					myGraphics.DrawLine(pen, tail, head);
				}
				myGraphics.DrawString("N", font, Brushes.Black, head.X - 4, head.Y - 16);
			}
			if (bar.Length < 3 || double.IsNaN(bar[0]) || double.IsNaN(bar[1]) || !(bar[2] > 0)) return;
			PointF start = Page(bar[0], bar[1]);
			PointF end = Page(bar[0] + bar[2] * 1000 / myScale, bar[1]);
			myGraphics.DrawLine(Pens.Black, start, end);
			myGraphics.DrawLine(Pens.Black, start.X, start.Y - 4, start.X, start.Y + 4);
			myGraphics.DrawLine(Pens.Black, end.X, end.Y - 4, end.X, end.Y + 4);
			myGraphics.DrawString(bar[2].ToString(CultureInfo.InvariantCulture) + " m", font, Brushes.Black, end.X + 4, end.Y - 8);
		}
	}
}
