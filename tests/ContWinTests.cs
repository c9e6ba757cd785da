/*
 * Drives the ContWin window and its dialogs by member name through FormHelper's Get, SetText,
 * Click and Call, then checks the files the dialogs write. For the draw dialogs the plot program
 * is run on the control file and pixels of the saved page are sampled at positions worked out from
 * the paper, margin and scale. Most tests work in a fresh folder from TempFolder; the work-folder
 * test restores the saved setting in a finally block. The mkcont test writes its control file into
 * the build folder beside mkcont.exe.
 */
using System;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ComTool;
using ContWin_NS;
using EditGridTool;
using Xunit;
using static FormHelper;

public class ContWinTests
{
	/// <summary>
	/// Control, contour, ini and error files are all read and written in Shift_JIS here.
	/// </summary>
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");

	// the culture that ContWin hands its dialogs
	public ContWinTests()
	{
		// xUnit builds a new instance for each test, so every test starts with both cultures set
		// to ja-JP and the dialogs' messages come out in Japanese.
		Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
	}

	// two horizontal lines: 10 along y = 0 and 20 along y = 100, from x = 0 to 100
	static string TwoLineContourFile(string folder)
	{
		string path = Path.Combine(folder, "two.con");
		// Each line's header is followed by its two points.
		File.WriteAllText(path, "    2 1 10\n0 0\n100 0\n    2 1 20\n0 100\n100 100\n", ShiftJis);
		return path;
	}

	static string[] PlotControlLines(Form form)
	{
		return File.ReadAllLines(Get<string>(form, "myPlotCtlPath"), ShiftJis);
	}

	// runs the plot program on the control file the dialog wrote, and reads the page it drew from
	// the path the dialog hands pview
	static System.Drawing.Bitmap Plot(Form form)
	{
		// The plot program reads plot.ctl beside itself and writes plot.png beside itself; the
		// test waits for it to end before opening the page.
		using (var process = System.Diagnostics.Process.Start(Get<string>(form, "myPlotExePath"))) process.WaitForExit();
		// Copying into a new Bitmap lets the image from FromFile be disposed, so the file is not
		// left open.
		using (var image = System.Drawing.Image.FromFile(Get<string>(form, "myPlotFilePath")))
			return new System.Drawing.Bitmap(image);
	}

	/// <summary>
	/// A threshold rather than pure white tolerates the grey of antialiased edges.
	/// </summary>
	static bool IsWhite(System.Drawing.Color color) { return color.R > 200 && color.G > 200 && color.B > 200; }

	[Fact]
	public void TheWindowBehindTheLicenceListsItsNineJobsAndMenus()
	{
		using (var window = new ContWin("ja-JP")) {
			var list = Get<ListView>(window, "aListView");
			Assert.Equal(9, list.Items.Count);
			Assert.Equal("コンター編集", list.Items[0].Text);
			Assert.Equal("作業フォルダ設定", list.Items[8].Text);
			Assert.Equal(2, list.Items[5].SubItems.Count);
			Assert.Equal(new[] { "ファイル(&F)", "処理(&E)", "ヘルプ(&H)" }, window.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
			// The processing menu has 11 entries, with a separator at index 5.
			Assert.Equal(11, window.Menu.MenuItems[1].MenuItems.Count);
			Assert.Equal("-", window.Menu.MenuItems[1].MenuItems[5].Text);
		}
	}

	[Fact]
	public void EachDialogRowOpensItsDialog()
	{
		using (var window = new ContWin("ja-JP")) {
			window.Show();
			// Rows 0 and 4 are left out; the dialogs opened for the other rows are listed in row
			// order.
			var opened = Dialogs(() => { foreach (int row in new[] { 1, 2, 3, 5, 6, 7, 8 }) Call(window, "ProcessControl", row); });
			Assert.Equal(new[] { "RotateContour", "ContourToGrid", "GridToContour", "DrawContour", "DrawGrid", "DrawColor", "SettingFolder" }, opened);
		}
	}

	[Fact]
	public void TheSavedWorkFolderIsTheIniFolderContWinHandsOn()
	{
		var saved = new MyWorkPath().WorkFolderPath;
		string folder = TempFolder();
		try {
			using (var dialog = new SettingFolder()) {
				dialog.Show();
				SetText(dialog, "aFolderTextBox", folder);
				Click(dialog, "aOKButton_Click");
			}
			using (var window = new ContWin("ja-JP")) {
				// The folder saved by the dialog becomes both the ini and work folder of a new
				// window.
				Assert.Equal(folder, window.myIniFolderPath);
				Assert.Equal(folder, window.myWorkFolderPath);
			}
			using (var dialog = new SettingFolder()) {
				dialog.Show();
				SetText(dialog, "aFolderTextBox", Path.Combine(folder, "none"));
				// A folder that does not exist is refused with one message, and the saved work
				// folder is left as it was.
				Assert.Equal(new[] { "フォルダ名が間違っています。" }, Messages(() => Click(dialog, "aOKButton_Click")));
			}
			Assert.Equal(folder, new MyWorkPath().WorkFolderPath);
		} finally {
			new MyWorkPath { WorkFolderPath = saved }.Save();
		}
	}

	[Fact]
	public void VersionInfoShowsTheProductName()
	{
		using (var dialog = new VersionInfo()) {
			dialog.Show();
			Assert.StartsWith("コンター処理ライブラリ Ver.", Get<Label>(dialog, "aLabel1").Text);
			Assert.Equal("ユーザー名", Get<Label>(dialog, "aTitleLabel1").Text);
		}
	}

	[Fact]
	public void DrawContourWritesThePlotControlFileFromItsInputs()
	{
		string folder = TempFolder();
		string contour = TwoLineContourFile(folder);
		using (var dialog = InBin(new DrawContour { IniFolderPath = folder, WorkFolderPath = folder })) {
			dialog.Show();
			SetText(dialog, "aContourTextBox", contour);
			// Loading the contour file fills y max from its range, 0 to 100.
			Assert.Equal("100", Get<TextBox>(dialog, "aYMaxTextBox").Text);
			SetText(dialog, "aTitieTextBox", "試験図");
			Get<RadioButton>(dialog, "aA3PRadioButton").Checked = true;
			Click(dialog, "aAutoScaleButton_Click");
			Assert.Equal("390", Get<TextBox>(dialog, "aScaleTextBox").Text);
			// Unchecking the second row drops level 20 from the drawing.
			Get<ListView>(dialog, "aContourValueListView").Items[1].Checked = false;
			Call(dialog, "SaveControlFile");
			var lines = PlotControlLines(dialog);
			// Language, draw type 1, the contour file, paper 4 (A3 portrait) and the title.
			Assert.Equal(new[] { "ja", "1", contour, "         4", "試験図" }, lines.Take(5));
			Assert.Equal("         0       100         0       100", lines[6]);
			Assert.Equal("       390", lines[7]);
			Assert.Equal(new[] { "         2", "         1        10", "         0        20" }, lines.Skip(12));

			// A3 portrait is 420 mm high; at 1:390 the drawn line y = 0 lies 20 mm up, x = 0..100
			// from 20 mm to 20 + 256.4 mm, at 4 pixels a millimetre; the unchecked line is left out
			SetText(dialog, "aScaleTextBox", "390");
			SetText(dialog, "aHeightTextBox", "2.2");
			Call(dialog, "SaveControlFile");
			var page = Plot(dialog);
			Assert.Equal(new System.Drawing.Size(297 * 4, 420 * 4), page.Size);
			// lineY is (420 - 20) * 4 = 1600; 100 m at 1:390 is 256.41 mm, so otherY is (400 -
			// 256.41) * 4 = 574.
			int lineY = (420 - 20) * 4, otherY = (int)((420 - 20 - 100 * 1000 / 390.0) * 4);
			// The drawn line runs from 20 * 4 = 80 to (20 + 256.41) * 4 = 1105 pixels, so these
			// samples lie on it and 1120 lies past its end.
			Assert.All(new[] { 81, 300, 500, 1104 }, x => Assert.False(IsWhite(page.GetPixel(x, lineY))));
			Assert.True(IsWhite(page.GetPixel(1120, lineY)));
			// Nothing is drawn along y = 100, since level 20 is unchecked.
			Assert.All(Enumerable.Range(70, 1060), x => Assert.True(IsWhite(page.GetPixel(x, otherY))));
			// 60 pixels is 15 mm above the line; a 2.2 mm label is only 8.8 pixels high and stays
			// below that row.
			Assert.All(Enumerable.Range(70, 1060), x => Assert.True(IsWhite(page.GetPixel(x, lineY - 60))));
		}
	}

	[Fact]
	public void DrawGridAndDrawColorWriteTheSameControlFileForTheirGrid()
	{
		string folder = TempFolder();
		string grid = Path.Combine(folder, "g.mdt");
		var dep = new float[4, 3, 1];
		dep[2, 1, 0] = 7;
		// A 4 by 3 grid of zeros with pitch 10 from the origin, except node (2, 1) at 7.
		GridFiler.SaveMdt(grid, 4, 3, "", 0, 0, 10, dep, 2, "{0,8:f2}");
		string colors = Path.Combine(folder, "c.col");
		// rank 0 red below 5, rank 1 blue from 5
		File.WriteAllText(colors, "1\n     0.000 255   0   0\n     5.000   0   0 255\n");
		// DrawColor is used as a DrawGrid, so both dialogs are driven through the same control
		// names.
		foreach (var dialog in new DrawGrid[] { InBin(new DrawGrid()), InBin(new DrawColor()) }) {
			using (dialog) {
				dialog.IniFolderPath = folder;
				dialog.Show();
				SetText(dialog, "aGridTextBox", grid);
				SetText(dialog, "aColorTextBox", colors);
				SetText(dialog, "aHeightTextBox", "2.2");
				// X max shows the grid's 4 columns.
				Assert.Equal("4", Get<TextBox>(dialog, "aXMaxTextBox").Text);
				Click(dialog, "aAutoScaleButton_Click");
				Call(dialog, "SaveControlFile");
				var lines = PlotControlLines(dialog);
				bool color = dialog is DrawColor;
				Assert.Equal(color ? "3" : "2", lines[1]);
				Assert.Equal(grid, lines[2]);
				// The range is in grid indices from 1: columns 1 to 4, rows 1 to 3.
				Assert.Equal("         1         4         1         3", lines[6]);
				Assert.Equal("       177", lines[7]);
				Assert.Equal("         0", lines[12]);
				Assert.Equal(color ? 14 : 13, lines.Length);
				// 1:177 on A4 landscape: node (i, j) lies at 20 + (i * 10) * 1000 / 177 mm, and a
				// pixel (a quarter millimetre) is 177 / 40000 of the pitch
				var page = Plot(dialog);
				// Maps node indices to pixels: node (2, 1) lies at (20 + 112.99) * 4 = 531 across
				// and (190 - 56.50) * 4 = 534 down.
				Func<double, double, System.Drawing.Color> at = (i, j) => page.GetPixel((int)((20 + i * 10000 / 177.0) * 4), (int)((210 - 20 - j * 10000 / 177.0) * 4));
				if (color) {
					Assert.Equal(colors, lines[13]);
					// Node (2, 1) holds 7, at least 5, so blue; node (1, 1) holds 0, so red.
					Assert.Equal(System.Drawing.Color.Blue.ToArgb(), at(2, 1).ToArgb());
					Assert.Equal(System.Drawing.Color.Red.ToArgb(), at(1, 1).ToArgb());
					// 2.6 is 0.6 pitch right of node 2, past its half-pitch square, in the square
					// of node 3, which holds 0.
					Assert.Equal(System.Drawing.Color.Red.ToArgb(), at(2.6, 1).ToArgb());
				} else {
					// the range's last node has its value drawn to its right and above it
					Assert.Contains(Enumerable.Range(3, 16).SelectMany(dx => Enumerable.Range(1, 6).Select(dy => at(3 + dx * 177 / 40000.0, 2 + dy * 177 / 40000.0))), c => !IsWhite(c));
				}
			}
		}
	}

	[Fact]
	public void ContourToGridMakesAGridBetweenItsLinesAndRefusesABlankMesh()
	{
		string folder = TempFolder();
		string grid = Path.Combine(folder, "out.mdt");
		using (var dialog = InBin(new ContourToGrid { IniFolderPath = folder })) {
			dialog.Show();
			SetText(dialog, "aContourTextBox", TwoLineContourFile(folder));
			Assert.Equal("100", Get<TextBox>(dialog, "aEndYTextBox").Text);
			SetText(dialog, "aGridTextBox", grid);
			// A blank mesh size is refused with one message and no grid file is written.
			Assert.Equal(new[] { "「メッシュサイズ」を入力してください。" }, Messages(() => Click(dialog, "aOKButton_Click")));
			Assert.False(File.Exists(grid));

			SetText(dialog, "aMeshTextBox", "25");
			// With mesh 25, x from 0 to 125 gives 6 columns and y from 0 to 100 gives 5 rows.
			SetText(dialog, "aEndXTextBox", "125");
			Click(dialog, "aOKButton_Click");
			Assert.Equal(DialogResult.OK, dialog.DialogResult);
		}
		// The second dimension is 10, ny rounded up to a multiple of 10, the same shape the plot
		// program allocates before LoadMdt.
		var dep = new float[6, 10, 1];
		int nx, ny, keta;
		string name;
		float xorg, yorg, dx;
		Assert.True(GridFiler.LoadMdt(grid, out nx, out ny, out name, out xorg, out yorg, out dx, dep, out keta));
		// The grid's name is the contour file's name.
		Assert.Equal(new object[] { 6, 5, "two.con", 25f }, new object[] { nx, ny, name, dx });
		Assert.Equal(10f, dep[2, 0, 0]);
		Assert.Equal(20f, dep[2, 4, 0]);
		// Column 2 lies at x = 50: row 0 (y = 0) is 10, row 4 (y = 100) is 20, and row 2 (y = 50)
		// falls midway at 15.
		Assert.Equal(15f, dep[2, 2, 0]);
		// At x = 25 the value at y = 25 lies strictly between 10 and the value at y = 50.
		Assert.InRange(dep[1, 1, 0], 10.01f, dep[1, 2, 0] - 0.01f);
		// x = 125 lies outside the contours
		Assert.Equal(-999f, dep[5, 2, 0]);
	}

	[Fact]
	public void TheRotateDialogTurnsAContourFileAboutItsCentre()
	{
		string folder = TempFolder();
		string source = TwoLineContourFile(folder);
		string destination = Path.Combine(folder, "turned.con");
		using (var dialog = InBin(new RotateContour { IniFolderPath = folder, WorkFolderPath = folder })) {
			dialog.Show();
			SetText(dialog, "aSourceTextBox", source);
			SetText(dialog, "aDestinationTextBox", destination);
			SetText(dialog, "aCenterXTextBox", "100");
			SetText(dialog, "aCenterYTextBox", "0");
			SetText(dialog, "aAngleTextBox", "90");
			SetText(dialog, "aCenterNewXTextBox", "1000");
			SetText(dialog, "aCenterNewYTextBox", "2000");
			SetText(dialog, "aScaleXTextBox", "2");
			Assert.Equal(new[] { "コンターを回転しました。" }, Messages(() => Click(dialog, "aRotateButton_Click")));
		}
		using (var dialog = new RotateContour { IniFolderPath = folder }) {
			dialog.Show();
			// A new dialog on the same ini folder shows the centre x entered before.
			Assert.Equal("100", Get<TextBox>(dialog, "aCenterXTextBox").Text);
		}
		var block = new ContourTool.Data.ContourBlock();
		new ContourTool.Filer.Filer(block).Open(destination);
		Assert.Equal(new[] { 10.0, 20.0 }, block.Contours.Select(c => c.Value));
		// (0, 0) is 100 left of the centre: twice that, turned a quarter, is 200 below the new centre
		Assert.Equal(1000, block.Contours[0].Points[0].X, 4);
		Assert.Equal(1800, block.Contours[0].Points[0].Y, 4);
		Assert.Equal(1000, block.Contours[0].Points[1].X, 4);
		Assert.Equal(2000, block.Contours[0].Points[1].Y, 4);
		Assert.Equal(800, block.Contours[1].Points[1].X, 4);
	}

	[Fact]
	public void RotatingAMissingFileFailsWithAMessageInTheLanguageAsked()
	{
		string message;
		string missing = Path.Combine(TempFolder(), "none.con");
		// A non-zero return marks failure, and the message follows the language argument.
		Assert.NotEqual(0, ContWinTool.ContourTool.RotateContours(missing, missing + ".out", "0", "0", "90", "0", "0", "1", "1", "ja", out message));
		Assert.Equal("元のコンターファイルが読めません。", message);
		ContWinTool.ContourTool.RotateContours(missing, missing + ".out", "0", "0", "90", "0", "0", "1", "1", "en", out message);
		Assert.Equal("Cannot read the source contour file.", message);
	}

	[Fact]
	public void GridToContourTracesALineBetweenTheNodesAroundItsValue()
	{
		string folder = TempFolder();
		string grid = Path.Combine(folder, "peak.mdt");
		var dep = new float[3, 3, 1];
		dep[1, 1, 0] = 10;
		// Nodes lie at x 100 to 120 and y 200 to 220, with the peak of 10 at (110, 210).
		GridFiler.SaveMdt(grid, 3, 3, "", 100, 200, 10, dep, 2, "{0,8:f2}");
		string contour = Path.Combine(folder, "peak.con");
		using (var dialog = InBin(new GridToContour { IniFolderPath = folder, WorkFolderPath = folder })) {
			dialog.Show();
			SetText(dialog, "aGridTextBox", grid);
			Assert.Equal("10", Get<TextBox>(dialog, "aMaxTextBox").Text);
			SetText(dialog, "aContourTextBox", contour);
			SetText(dialog, "aRankMinTextBox", "2.5");
			SetText(dialog, "aPitchTextBox", "1");
			Click(dialog, "aAddButton_Click");
			Assert.Equal(new[] { "コンターを作成しました。" }, Messages(() => Click(dialog, "aOKButton_Click")));
		}
		var block = new ContourTool.Data.ContourBlock();
		new ContourTool.Filer.Filer(block).Open(contour);
		Assert.Single(block.Contours);
		Assert.Equal(2.5, block.Contours[0].Value);
		// a closed ring a quarter of the way from the outer nodes to the peak at (110, 210)
		Assert.Equal(new double[] { 102.5, 117.5, 202.5, 217.5 }, block.Range);
		Assert.True(block.Contours[0].Points.IsLoop);

		// a value the ini holds is not listed again when it is added again
		File.AppendAllText(Path.Combine(folder, "GridtoContour.ini"), "0.1\r\n", ShiftJis);
		using (var dialog = InBin(new GridToContour { IniFolderPath = folder, WorkFolderPath = folder })) {
			dialog.Show();
			SetText(dialog, "aRankMinTextBox", "0.1");
			Click(dialog, "aAddButton_Click");
			Assert.Equal(new[] { "0.1", "2.5" }, Get<ListBox>(dialog, "aContourValueListBox").Items.Cast<string>());
		}
	}

	[Fact]
	public void MkcontReportsAMissingGridInItsErrorFile()
	{
		// mkcont.exe reads mkcont.ctl and writes mkcont.err in this folder, the build output of
		// the dialogs' assembly.
		string bin = Path.GetDirectoryName(typeof(GridToContour).Assembly.Location);
		string contour = Path.Combine(TempFolder(), "none.con");
		// The grid path names a .mdt file that does not exist.
		File.WriteAllText(Path.Combine(bin, "mkcont.ctl"), "ja\n" + contour + ".mdt\n" + contour + "\n         0\n         0\n         1\n5\n", ShiftJis);
		using (var process = System.Diagnostics.Process.Start(Path.Combine(bin, "mkcont.exe"))) process.WaitForExit();
		Assert.Equal("格子データファイルが見つかりません。", File.ReadAllLines(Path.Combine(bin, "mkcont.err"), ShiftJis)[0]);
		// The first line of the error file carries the message, and no contour file is made.
		Assert.False(File.Exists(contour));
	}
}
