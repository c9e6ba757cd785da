// Stand-in for pview.exe, the product's plot viewer, which is not in this tree (stubs/, not the
// product's code). Arguments: the plot file (an image of the page), -a4 or -a3, -l (landscape) or
// -P (portrait), /LANG:<culture>. It shows the page in a window of the paper's proportions and
// ends when the window is closed.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

static class PView
{
	[STAThread]
	static void Main(string[] args)
	{
		double longSide = args.Contains("-a3") ? 420 : 297, shortSide = args.Contains("-a3") ? 297 : 210;
		bool portrait = args.Contains("-P");
		double scale = 700 / longSide;
		var form = new Form {
			Text = "pview - " + args[0],
			ClientSize = new Size((int)((portrait ? shortSide : longSide) * scale), (int)((portrait ? longSide : shortSide) * scale)),
		};
		form.Controls.Add(new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom, Image = Image.FromFile(args[0].Replace('\\', '/')) });
		Application.Run(form);
	}
}
