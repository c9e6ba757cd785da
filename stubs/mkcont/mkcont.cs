// Stand-in for mkcont.exe, the product's contour maker, which is not in this tree (stubs/, not the
// product's code). GridToContour writes mkcont.ctl beside it and runs it with no arguments.
//
// mkcont.ctl (Shift_JIS, one item a line): language ("ja"/"en"), grid file, contour file,
// north-angle flag and angle, boundary flag and value, the count of contour values, the values.
// The grid file is the .mdt layout that GridFiler reads: nx (I5), ny (I5), x and y of the origin
// and the pitch (F10 each), then for each i, ny values in 8-column fields, ten a line; -999 and
// below is missing. For each value the lines are traced through the cells by marching squares
// (a cell with a missing corner is skipped), joined, and written in the grid's coordinates
// (origin plus index times pitch) to the contour file, in the layout ConSerializer.cs describes.
// What the north angle and the boundary value should do can't be read from the calling code, so
// they are read and left aside. On any failure one line goes to mkcont.err and no contour file
// is written.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

static class MkCont
{
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
	const double MissValue = -999;

	class Failure : Exception
	{
		public Failure(string ja, string en) : base(ja + "\n" + en) { }
	}

	static int Main()
	{
		// GridToContour starts it as "<folder>\\mkcont.exe"; on Linux that backslash is a separator too
		string self = System.Reflection.Assembly.GetEntryAssembly().Location;
		string folder = Path.GetDirectoryName(self.Replace('\\', Path.DirectorySeparatorChar));
		string errPath = Path.Combine(folder, "mkcont.err");
		if (File.Exists(errPath)) File.Delete(errPath);
		string language = "ja";
		try {
			string ctlPath = Path.Combine(folder, "mkcont.ctl");
			if (!File.Exists(ctlPath)) throw new Failure("mkcont.ctl が見つかりません。", "mkcont.ctl is not found.");
			string[] ctl = File.ReadAllLines(ctlPath, ShiftJis);
			language = ctl.Length > 0 ? ctl[0].Trim() : language;
			if (ctl.Length < 6) throw new Failure("mkcont.ctl の形式が正しくありません。", "mkcont.ctl is not complete.");
			string gridPath = ctl[1].Trim();
			string contourPath = ctl[2].Trim();
			int count;
			if (!int.TryParse(ctl[5].Trim(), out count) || count < 1 || ctl.Length < 6 + count)
				throw new Failure("コンター値がありません。", "There are no contour values.");
			double[] levels = ctl.Skip(6).Take(count).Select(v => double.Parse(v.Trim(), CultureInfo.InvariantCulture)).ToArray();

			double x0, y0, pitch;
			double[,] grid = LoadGrid(gridPath, out x0, out y0, out pitch);
			using (var writer = new StreamWriter(contourPath, false, ShiftJis)) {
				writer.NewLine = "\r\n";
				foreach (double level in levels) {
					foreach (var line in Trace(grid, level)) {
						writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0,5} 0 {1:R}", line.Count, level));
						foreach (var p in line) {
							writer.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:R} {1:R}", x0 + p[0] * pitch, y0 + p[1] * pitch));
						}
					}
				}
			}
			return 0;
		} catch (Exception e) {
			string[] texts = (e is Failure ? e.Message : "コンターを作成できません。" + e.Message + "\nCannot make the contours. " + e.Message).Split('\n');
			File.WriteAllText(errPath, (language.StartsWith("ja") ? texts[0] : texts[1]) + "\r\n", ShiftJis);
			return 1;
		}
	}

	/// <summary>Reads an .mdt grid into [i, j] with its origin and pitch.</summary>
	static double[,] LoadGrid(string path, out double x0, out double y0, out double pitch)
	{
		if (!File.Exists(path)) throw new Failure("格子データファイルが見つかりません。", "The grid file is not found.");
		string[] lines = File.ReadAllLines(path, ShiftJis);
		int nx, ny;
		try {
			nx = int.Parse(lines[0].Substring(0, 5));
			ny = int.Parse(lines[0].Substring(5, 5));
			x0 = double.Parse(lines[0].Substring(10, 10), CultureInfo.InvariantCulture);
			y0 = double.Parse(lines[0].Substring(20, 10), CultureInfo.InvariantCulture);
			pitch = double.Parse(lines[0].Substring(30, 10), CultureInfo.InvariantCulture);
		} catch (Exception) {
			throw new Failure("格子データファイルの形式が正しくありません。", "The grid file has no readable header.");
		}
		var grid = new double[nx, ny];
		int row = 1;
		for (int i = 0; i < nx; i++) {
			for (int j = 0; j < ny; j += 10, row++) {
				for (int k = 0; k < 10 && j + k < ny; k++) {
					grid[i, j + k] = double.Parse(lines[row].Substring(k * 8, 8), CultureInfo.InvariantCulture);
				}
			}
		}
		return grid;
	}

	// The corners of a cell counter-clockwise from (i, j), and the edges between them: edge e joins
	// corner e and corner e + 1.
	static readonly int[,] Corner = { { 0, 0 }, { 1, 0 }, { 1, 1 }, { 0, 1 } };

	/// <summary>
	/// The lines of one level, each a list of points in grid indices. Pieces are found cell by cell
	/// and joined where they meet on the same grid edge.
	/// </summary>
	static List<List<double[]>> Trace(double[,] grid, double level)
	{
		int nx = grid.GetLength(0), ny = grid.GetLength(1);
		var pieces = new List<string[]>();
		var points = new Dictionary<string, double[]>();
		for (int i = 0; i + 1 < nx; i++) {
			for (int j = 0; j + 1 < ny; j++) {
				var v = new double[4];
				bool missing = false;
				for (int c = 0; c < 4; c++) {
					v[c] = grid[i + Corner[c, 0], j + Corner[c, 1]];
					missing |= v[c] <= MissValue;
				}
				if (missing) continue;
				var crossed = new List<int>();
				for (int e = 0; e < 4; e++) {
					if ((v[e] >= level) != (v[(e + 1) % 4] >= level)) crossed.Add(e);
				}
				if (crossed.Count == 4) {
					// a saddle: on corner 0's side, the centre joins corners 0 and 2, and the pieces
					// cut off corners 1 and 3; else they cut off corners 0 and 2
					bool joinsCorner0 = (v.Average() >= level) == (v[0] >= level);
					crossed = joinsCorner0 ? new List<int> { 0, 1, 2, 3 } : new List<int> { 3, 0, 1, 2 };
				}
				for (int k = 0; k + 1 < crossed.Count; k += 2) {
					pieces.Add(new[] { EdgePoint(i, j, crossed[k], v, level, points), EdgePoint(i, j, crossed[k + 1], v, level, points) });
				}
			}
		}
		return Join(pieces, points);
	}

	/// <summary>The key of the grid edge that cell edge e lies on, with its crossing point.</summary>
	static string EdgePoint(int i, int j, int e, double[] v, double level, Dictionary<string, double[]> points)
	{
		int a = e, b = (e + 1) % 4;
		int ia = i + Corner[a, 0], ja = j + Corner[a, 1], ib = i + Corner[b, 0], jb = j + Corner[b, 1];
		string key = string.Format("{0},{1},{2},{3}", Math.Min(ia, ib), Math.Min(ja, jb), Math.Max(ia, ib), Math.Max(ja, jb));
		double t = (level - v[a]) / (v[b] - v[a]);
		points[key] = new[] { ia + t * (ib - ia), ja + t * (jb - ja) };
		return key;
	}

	static List<List<double[]>> Join(List<string[]> pieces, Dictionary<string, double[]> points)
	{
		var ends = new Dictionary<string, List<int>>();
		for (int p = 0; p < pieces.Count; p++) {
			foreach (string key in pieces[p]) {
				if (!ends.ContainsKey(key)) ends[key] = new List<int>();
				ends[key].Add(p);
			}
		}
		var used = new bool[pieces.Count];
		var lines = new List<List<double[]>>();
		// open lines start at an end that only one piece has; closed ones anywhere
		var starts = Enumerable.Range(0, pieces.Count).OrderBy(p => pieces[p].Any(k => ends[k].Count == 1) ? 0 : 1).ToList();
		foreach (int first in starts) {
			if (used[first]) continue;
			string key = ends[pieces[first][0]].Count == 1 || ends[pieces[first][1]].Count != 1 ? pieces[first][0] : pieces[first][1];
			var keys = new List<string> { key };
			int piece = first;
			while (piece >= 0) {
				used[piece] = true;
				key = pieces[piece][0] == key ? pieces[piece][1] : pieces[piece][0];
				keys.Add(key);
				piece = ends[key].FirstOrDefault(p => !used[p], -1);
			}
			lines.Add(keys.Select(k => points[k]).ToList());
		}
		return lines;
	}

	static int FirstOrDefault(this List<int> list, Func<int, bool> test, int none)
	{
		foreach (int x in list) if (test(x)) return x;
		return none;
	}
}
