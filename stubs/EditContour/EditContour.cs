// Stand-in for EditContour.exe, the product's contour editor, which is not in this tree
// (stubs/, not the product's code). It takes the argument lists its callers pass: an ini path, a
// culture name, /BROWSE:, a contour file and the start switch, in any order. When a contour file
// is given it opens it through the project's Filer and shows its lines in a window; without one
// the window is empty. It edits nothing and ends when the window is closed.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ComTool;
using ContourTool.Data;
using ContourTool.Filer;

class EditContour : Form
{
	readonly ContourBlock myBlock = new ContourBlock();

	EditContour(string contourFile)
	{
		Text = "EditContour";
		ClientSize = new Size(640, 480);
		DoubleBuffered = true;
		if (contourFile != null) {
			Text += " - " + contourFile;
			new Filer(myBlock).Open(contourFile);
		}
	}

	/// <summary>
	/// The contour file is the argument that is neither a culture, a switch (/BROWSE:, /clib...),
	/// nor the ini file.
	/// </summary>
	static string ContourFile(string[] args)
	{
		return args.FirstOrDefault(a => a != "" && !(a.StartsWith("/") && a.IndexOfAny(new[] { '/', '\\' }, 1) < 0)
			&& !CultureTool.IsCulture(a) && !a.EndsWith(".ini", StringComparison.OrdinalIgnoreCase));
	}

	/// <summary>
	/// Fits the block's range into the window, Y up, and draws every line in its place.
	/// </summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		double[] range = myBlock.Range;
		double width = Math.Max(range[1] - range[0], 1e-9), height = Math.Max(range[3] - range[2], 1e-9);
		double scale = Math.Min((ClientSize.Width - 20) / width, (ClientSize.Height - 20) / height);
		foreach (Contour contour in myBlock.Contours) {
			PointF[] points = contour.Points.Select(p => new PointF(
				(float)(10 + (p.X - range[0]) * scale), (float)(ClientSize.Height - 10 - (p.Y - range[2]) * scale))).ToArray();
			if (points.Length > 1) e.Graphics.DrawLines(Pens.Blue, points);
			else if (points.Length == 1) e.Graphics.FillRectangle(Brushes.Blue, points[0].X - 1, points[0].Y - 1, 3, 3);
		}
	}

	[STAThread]
	static void Main(string[] args)
	{
		Application.Run(new EditContour(ContourFile(args)));
	}
}
