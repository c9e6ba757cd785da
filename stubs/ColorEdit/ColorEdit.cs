// Stand-in for ColorEdit.exe, the product's colour-rank editor, which is not in this tree
// (stubs/, not the product's code). EditGrid hands it the grid through an ini (grid file,
// colour-rank file, minimum, maximum; Shift_JIS, a line each), named as its first argument or
// beside it as ColorEdit.ini. It writes a colour-rank file of ten equal steps from the minimum to
// the maximum, blue to red, in the layout MyFiler.LoadColorFile reads (the rank count, then for
// each rank its lowest value in 10 columns and its colour as R, G and B in 4 columns each), to
// the ini's colour-rank file, or beside the grid as <grid>.col when that is blank, and names the
// file on the ini's second line.
using System;
using System.IO;
using System.Linq;
using System.Text;

static class ColorEdit
{
	const int Ranks = 9;

	static void Main(string[] args)
	{
		Encoding shiftJis = Encoding.GetEncoding("Shift_JIS");
		string ini = args.FirstOrDefault(a => !(a.StartsWith("/") && a.IndexOfAny(new[] { '/', '\\' }, 1) < 0))
			?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ColorEdit.ini");
		string[] lines = File.ReadAllLines(ini, shiftJis);
		float min = float.Parse(lines[2]), max = float.Parse(lines[3]);
		string colorFile = lines[1].Trim() != "" ? lines[1].Trim() : Path.ChangeExtension(lines[0].Trim(), ".col");
		using (var writer = new StreamWriter(colorFile, false, shiftJis)) {
			writer.WriteLine(Ranks);
			for (int k = 0; k <= Ranks; k++) {
				double t = (double)k / Ranks;
				writer.WriteLine(string.Format("{0,10:F2}{1,4}{2,4}{3,4}", min + (max - min) * k / (Ranks + 1),
					(int)(255 * t), (int)(255 * (1 - Math.Abs(2 * t - 1))), (int)(255 * (1 - t))));
			}
		}
		lines[1] = colorFile;
		File.WriteAllLines(ini, lines, shiftJis);
	}
}
