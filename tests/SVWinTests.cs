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
		SVWin.MaxArea = 1;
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

	[Theory]
	// the new layout: four 10-column coordinates, a 7-column mesh and a 3-column smoothing per region
	[InlineData(2, "         0      5000         0      4000    100  0      1000      2000      1000      2000     50  1", 51, 21)]
	// the old layout: five 6-column fields per region
	[InlineData(1, "     0  5000     0  4000   100", 51, 51)]
	public void ASuishinTableRecordReadsAndWritesBackTheSame(int count, string regions, int nx, int lastNx)
	{
		string folder = TempFolder();
		// 38 bytes before the region count; characters 4 to 7 name the contour file
		string record = "00010001 sample bay".PadRight(38) + string.Format("{0,2}", count) + regions;
		File.WriteAllText(Path.Combine(folder, "suishin.tbl"), "header\r\n" + record + "\r\n", ShiftJis);
		string control = Path.Combine(folder, "ctl.txt");
		File.WriteAllText(control, folder + "\n1\n\n1\n10\n", ShiftJis);
		var args = new object[] { control, null };
		Assert.Empty(Messages(() => Assert.True((bool)Filer.GetMethod("LoadControl").Invoke(null, args))));
		var loaded = (List<MyRegionData>)args[1];
		Assert.Equal(count, loaded.Count);
		Assert.Equal(nx, loaded[0].nx);
		Assert.Equal(lastNx, loaded[count - 1].nx);
		Assert.Equal(Path.Combine(folder, "0001.kei"), SVWin.myContourFilePath);

		Filer.GetMethod("SaveRegionInfo").Invoke(null, new object[] { loaded });
		Assert.Equal(new[] { "header", record }, File.ReadAllLines(Path.Combine(folder, "suishin.tbl"), ShiftJis));
		SVWin.MaxArea = 1;
	}
}
