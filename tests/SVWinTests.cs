using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ContourTool.Data;
using GraphicTool;
using SVWin_NS;
using Xunit;
using static FormHelper;

public class SVWinTests
{
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
	static readonly Type Filer = typeof(SVWin).Assembly.GetType("SVWin_NS.MyFiler");

	/// <summary>
	/// Single-grid mode reads svset.txt and SVWin.ini beside the exe and writes svret.txt there.
	/// Under the test host that folder is the host's, so the test puts them there and takes them
	/// away again.
	/// </summary>
	static void WithStartupFiles(string svset, Action<string> test)
	{
		string startup = SVWin.StartupPath;
		string bin = Path.GetDirectoryName(typeof(SVWinTests).Assembly.Location);
		var made = new List<string> { Path.Combine(startup, "svset.txt"), Path.Combine(startup, "svret.txt") };
		if (!File.Exists(Path.Combine(startup, "SVWin.ini"))) {
			File.Copy(Path.Combine(bin, "SVWin.ini"), Path.Combine(startup, "SVWin.ini"));
			made.Add(Path.Combine(startup, "SVWin.ini"));
		}
		try {
			File.WriteAllText(made[0], svset, ShiftJis);
			test(made[1]);
		} finally {
			foreach (string path in made) File.Delete(path);
		}
	}

	static SVWin OpenSingleGrid()
	{
		// a run is in one mode; a multi-region test before this one leaves its mode behind
		SVWin.MaxArea = 1;
		SVWin.bSuishinTbl = false;
		SVWin.myRegionNo = 0;
		var window = new SVWin();
		// the host's own arguments are not SVWin's: single-grid mode has none
		typeof(SVWin).GetField("myControlFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, "");
		SVWin.strExt = ".kei";
		window.Show();
		Application.DoEvents();
		return window;
	}

	[Fact]
	public void SingleGridModeReturnsItsRangeAndSnapsATypedRangeToTheMesh()
	{
		string contour = Path.Combine(TempFolder(), "v.con");
		File.WriteAllText(contour, "    3 1 10\n0 0\n100 50\n200 0\n    2 2 20\n0 100\n200 150\n", ShiftJis);
		WithStartupFiles(contour + "\n10\n0\n200\n0\n150\n1\n", svret => {
			OpenSingleGrid().Close();
			Assert.Equal(new[] { "10", "0", "200", "0", "150", "1" }, File.ReadAllLines(svret));

			var window = OpenSingleGrid();
			Assert.Equal(2, window.Block.Contours.Count);
			var typed = Answer(() => Click(window, "m_edit_Click"), dialog => {
				SetText(dialog, "aMeshTextBox", "25");
				SetText(dialog, "aStartXTextBox", "10");
				SetText(dialog, "aEndXTextBox", "190");
				SetText(dialog, "aEndYTextBox", "140");
				SetText(dialog, "aSmoothTextBox", "2");
				Click(dialog, "aOKButton_Click");
			});
			Assert.Equal(new[] { "SVGrid" }, typed);
			// the File menu's header only opens its menu
			Get<ToolStripMenuItem>(window, "m_file").PerformClick();
			Assert.True(window.Visible);
			window.Close();
			// (190 - 10) / 25 rounds to 7 cells, so the end is 10 + 7 * 25; 140 / 25 rounds to 6
			Assert.Equal(new[] { "25", "10", "185", "0", "150", "2" }, File.ReadAllLines(svret));
		});
	}

	[Fact]
	public void TheViewMatrixTurnsPixelsIntoTheContoursWorldAndBack()
	{
		string contour = Path.Combine(TempFolder(), "v.con");
		File.WriteAllText(contour, "    2 1 10\n1000 2000\n1400 2300\n", ShiftJis);
		WithStartupFiles(contour + "\n10\n1000\n1400\n2000\n2300\n0\n", svret => {
			using (var window = OpenSingleGrid()) {
				var matrix = Get<MatrixD>(window, "myMainMatrix");
				var box = Get<Control>(window, "aMainImagePictureBox").ClientRectangle;
				Point lowerLeft = FastTool.LPtoDP(new PointD(1000, 2000), matrix);
				Point upperRight = FastTool.LPtoDP(new PointD(1400, 2300), matrix);
				// the contours fill the view with Y up, inside the picture
				Assert.True(box.Contains(lowerLeft) && box.Contains(upperRight));
				Assert.True(upperRight.X > lowerLeft.X && upperRight.Y < lowerLeft.Y);
				PointD back = FastTool.DPtoLP(upperRight, matrix);
				double unit = FastTool.DPtoLP(1, matrix);
				Assert.InRange(back.X, 1400 - unit, 1400 + unit);
				Assert.InRange(back.Y, 2300 - unit, 2300 + unit);
			}
		});
	}

	// suishin.tbl holding the record as record 1, and ctl.txt naming it; 38 bytes come before the
	// region count, and characters 4 to 7 name the contour file
	static string WriteTable(string folder, int count, string regions)
	{
		string record = "00010001 sample bay".PadRight(38) + string.Format("{0,2}", count) + regions;
		File.WriteAllText(Path.Combine(folder, "suishin.tbl"), "header\r\n" + record + "\r\n", ShiftJis);
		File.WriteAllText(Path.Combine(folder, "ctl.txt"), folder + "\n1\n\n1\n10\n", ShiftJis);
		return record;
	}

	[Theory]
	// the new layout: four 10-column coordinates, a 7-column mesh and a 3-column smoothing per region
	[InlineData(2, "         0      5000         0      4000    100  0      1000      2000      1000      2000     50  1", 51, 21)]
	// the old layout: five 6-column fields per region
	[InlineData(1, "     0  5000     0  4000   100", 51, 51)]
	public void ASuishinTableRecordReadsAndWritesBackTheSame(int count, string regions, int nx, int lastNx)
	{
		string folder = TempFolder();
		string record = WriteTable(folder, count, regions);
		string control = Path.Combine(folder, "ctl.txt");
		var args = new object[] { control, null };
		Assert.Empty(Messages(() => Assert.True((bool)Filer.GetMethod("LoadControl").Invoke(null, args))));
		var loaded = (List<MyRegionData>)args[1];
		Assert.Equal(count, loaded.Count);
		Assert.Equal(nx, loaded[0].nx);
		Assert.Equal(lastNx, loaded[count - 1].nx);
		Assert.Equal(Path.Combine(folder, "0001.kei"), SVWin.myContourFilePath);

		Filer.GetMethod("SaveRegionInfo").Invoke(null, new object[] { loaded });
		Assert.Equal(new[] { "header", record }, File.ReadAllLines(Path.Combine(folder, "suishin.tbl"), ShiftJis));

		// a fractional mesh, and an end too long for the old layout's six columns
		var region = loaded[0];
		region.msh = 2.5;
		region.gex = 4999.75;
		loaded[0] = region;
		Filer.GetMethod("SaveRegionInfo").Invoke(null, new object[] { loaded });
		Assert.Empty(Messages(() => Assert.True((bool)Filer.GetMethod("LoadControl").Invoke(null, args))));
		loaded = (List<MyRegionData>)args[1];
		Assert.Equal(2.5, loaded[0].msh);
		Assert.Equal(4999.75, loaded[0].gex, 1);
		Assert.Equal(4000, loaded[0].gey);
		SVWin.MaxArea = 1;
	}

	[Fact]
	public void MultiRegionModeDeletesItsRegionsDownToNone()
	{
		string folder = TempFolder();
		File.WriteAllText(Path.Combine(folder, "0001.kei"), "    2 1 10\n0 0\n5000 4000\n", ShiftJis);
		WriteTable(folder, 2, "     0  5000     0  4000   100  1000  2000  1000  2000    50");
		string control = Path.Combine(folder, "ctl.txt");
		WithStartupFiles("", svret => {
			var window = new SVWin();
			typeof(SVWin).GetField("myControlFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, control);
			SVWin.strExt = ".kei";
			using (window) {
				Assert.Empty(Messages(() => window.Show()));
				Click(window, "m_e_delete_Click");
				Click(window, "m_e_delete_Click");
				Assert.Equal("0", Get<Label>(window, "label24").Text);
				window.Close();
			}
		});
		Assert.EndsWith(" 0", File.ReadAllLines(Path.Combine(folder, "suishin.tbl"), ShiftJis)[1].TrimEnd());
		SVWin.MaxArea = 1;
	}

	[Fact]
	public void APictureBoxKeepsAnImageGivenTwiceAndDropsOneItCannotDraw()
	{
		foreach (var box in new PictureBox[] { new SVWin_NS.PictureBoxEx(), new EditGrid_NS.PictureBoxEx() }) {
			var image2 = box.GetType().GetProperty("Image2");
			var image = new Bitmap(4, 4);
			image2.SetValue(box, image);
			image2.SetValue(box, image);
			Assert.Equal(4, ((Image)image2.GetValue(box)).Width);
			using (var form = new Form()) {
				form.Controls.Add(box);
				form.Show();
				image.Dispose();
				// one warning, not one for each repaint while it is open
				Assert.Single(Messages(() => { box.Refresh(); box.Refresh(); }));
			}
		}
	}
}
