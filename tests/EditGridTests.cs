/*
 * Drives the EditGrid window DepRank by reflection: each case writes a Shift_JIS ini and grid into
 * a new temp folder, starts the window on that ini, edits through its private methods and the
 * dialogs FormHelper answers, and checks either the static MyApplication fields or the file read
 * back with GridFiler. MdtDat holds hundredths of the file's values, so 7.00 is 700 and -999 is
 * -99900.
 */
using System;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using EditGrid_NS;
using EditGridTool;
using Xunit;
using static FormHelper;

public class EditGridTests
{
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");
	/// <summary>
	/// Shared grid state is kept in static fields of this class, found by name in DepRank's
	/// assembly.
	/// </summary>
	static readonly Type App = typeof(DepRank).Assembly.GetType("EditGrid_NS.MyApplication");

	/// <summary>
	/// Reads a public static field by name; T must be the field's own type or the cast fails.
	/// </summary>
	static T Shared<T>(string name) { return (T)App.GetField(name).GetValue(null); }

	// EditGrid.ini: grid, colour file, contour, view flag, origin x, y, contour and grid colours,
	// format, title, region count, label, unused, three flags
	static string WriteIni(string folder, string grid, string format, int regions)
	{
		string colors = Path.Combine(folder, "g.col");
		File.WriteAllText(colors, "2\n             0   0 255\n      3.00   0 255   0\n      6.00 255   0   0\n", ShiftJis);
		string ini = Path.Combine(folder, "EditGrid.ini");
		File.WriteAllLines(ini, new[] { grid, colors, "", "False", "0", "0", " 255   0   0", " 128 128 128", format,
			"格子編集の例", regions.ToString(), "水深 (m)", "", "False", "False", "True" }, ShiftJis);
		return ini;
	}

	// DepRank as ContWin starts it with the ini; the host's own arguments are not EditGrid's
	static DepRank Start(string ini)
	{
		// irgn is static and outlives a window, so each start goes back to region 0.
		App.GetField("irgn").SetValue(null, 0);
		var window = new DepRank();
		// Set before Show, because by the time Start returns the title and grid are already
		// loaded.
		typeof(DepRank).GetField("myIniFilePath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window, ini);
		window.Show();
		Application.DoEvents();
		return window;
	}

	[Fact]
	public void AGridNamedInTheIniOpensWithItsTitleAndLabelAndSavesAnEditedValue()
	{
		string folder = TempFolder();
		string grid = Path.Combine(folder, "g.mdt");
		// 3 by 4 cells and the contour name sample.con in the header, then three rows of four
		// values; -999.00 marks a missing cell.
		File.WriteAllText(grid, "    3    4      0.00      0.00     10.00sample.con\n    1.00    2.00    3.00    4.00\n    4.00 -999.00    6.00    7.00\n    2.00    5.00    8.00    9.00\n");
		var window = Start(WriteIni(folder, grid, "xy", 0));
		Assert.Equal("格子編集の例", window.Text);
		Assert.Equal("水深 (m)", Get<Label>(window, "Label3").Text);
		var values = Shared<float[,]>("MdtDat");
		Assert.Equal(new[] { 3, 4 }, new[] { values.GetLength(0), values.GetLength(1) });
		// File row 1, column 3 is 7.00.
		Assert.Equal(700f, values[1, 3]);
		Assert.Equal(-99900f, values[1, 1]);
		// the colour ranks scale with the grid's two decimals
		Assert.Equal(600f, Shared<float[]>("ColRank")[2]);
		Assert.NotNull(Get<PictureBoxEx>(window, "aGridPictureBox").Image2);

		// A changed cell makes closing ask to save; 1234 is written as 12.34.
		values[2, 3] = 1234;
		string asked = null;
		// The prompt's text is kept and answered Yes, so the grid is written before the window
		// closes.
		Answer(() => window.Close(), box => { asked = Get<string>(box, "msgbox_text"); box.DialogResult = DialogResult.Yes; });
		Assert.Equal("格子データが変更されています。保存しますか？", asked);
		// Room for one region of 3 by 4 cells.
		var dep = new float[3, 10, 1];
		int nx, ny, keta;
		string name;
		float x0, y0, dx;
		// Read back in file units, so the edit shows as 12.34 and the missing cell as -999.
		GridFiler.LoadMdt(grid, out nx, out ny, out name, out x0, out y0, out dx, dep, out keta);
		Assert.Equal(12.34f, dep[2, 3, 0]);
		Assert.Equal(-999f, dep[1, 1, 0]);
		Assert.Equal("sample.con", name);
		// the settings go back to the ini on exit
		Assert.Equal(grid, File.ReadAllLines(Path.Combine(folder, "EditGrid.ini"), ShiftJis)[0]);
	}

	[Fact]
	public void SavingAMultiRegionGridKeepsTheRegionsNotEdited()
	{
		string folder = TempFolder();
		string grid = Path.Combine(folder, "r.mdt");
		var dep = new float[3, 2, 2];
		for (int i = 0; i < 3; i++) for (int j = 0; j < 2; j++) { dep[i, j, 0] = i + j; dep[i, j, 1] = 10 + i * j; }
		// Two regions: 3 by 2 cells holding i + j, and 2 by 2 cells holding 10 + i * j with a step
		// of 5.
		GridFilerEx.SaveMdt(grid, 2, new[] { 3, 2 }, new[] { 2, 2 }, new[] { 1f, 5 }, new[] { 0f, 5 }, new[] { 10f, 5 }, dep, 3, "");
		// the ini's region count is not the file's: the file's own count sizes the regions
		DepRank window = null;
		// An empty list means opening the two-region file showed no message box.
		Assert.Empty(Messages(() => window = Start(WriteIni(folder, grid, "ij", 0))));
		using (window) {
			// MdtDat holds region 0 only; 4321 is written as 43.21.
			Shared<float[,]>("MdtDat")[2, 1] = 4321;
			// SaveGrid reports success with true.
			Assert.True((bool)Call(window, "SaveGrid", grid));
			window.Close();
		}
		// the contour origin, here the first region's, goes back to the ini
		Assert.Equal("1", File.ReadAllLines(Path.Combine(folder, "EditGrid.ini"), ShiftJis)[4]);
		var back = new float[8, 2, 2];
		var nx = new int[2]; var ny = new int[2];
		var x0 = new float[2]; var y0 = new float[2]; var dx = new float[2];
		int keta;
		GridFilerEx.LoadMdt(grid, 2, nx, ny, x0, y0, dx, back, out keta);
		Assert.Equal(43.21f, back[2, 1, 0]);
		// back[1,0,0] is region 0's untouched 1 + 0, and back[1,1,1] below is region 1's untouched
		// 10 + 1 * 1.
		Assert.Equal(1f, back[1, 0, 0]);
		Assert.Equal(new[] { 3, 2 }, nx);
		Assert.Equal(11f, back[1, 1, 1]);
		Assert.Equal(5f, dx[1]);
	}

	static DepRank StartOnSmallGrid(string folder)
	{
		string grid = Path.Combine(folder, "g.mdt");
		File.WriteAllText(grid, "    3    4      0.00      0.00     10.00sample.con\n    1.00    2.00    3.00    4.00\n    4.00 -999.00    6.00    7.00\n    2.00    5.00    8.00    9.00\n");
		return Start(WriteIni(folder, grid, "xy", 0));
	}

	// picks the cells as the mouse does and answers SetOnLineVal with the values
	static void Edit(DepRank window, FunctionEnum function, System.Drawing.Point from, System.Drawing.Point to, string start, string end = "")
	{
		// The chosen function decides what EditCells does with the two picked cells; for these
		// functions it opens SetOnLineVal, whose two fields take the start and end values.
		Call(window, "SetFunction", function);
		var opened = Answer(() => Call(window, "EditCells", from, to), dialog => {
			SetText(dialog, "Text1", start);
			SetText(dialog, "Text2", end);
			Click(dialog, "aOKButton_Click");
		});
		Assert.Equal(new[] { "SetOnLineVal" }, opened);
	}

	[Fact]
	public void ALineEditInterpolatesAlongItsCellsAndUndoAndRedoWalkIt()
	{
		using (var window = StartOnSmallGrid(TempFolder())) {
			var values = Shared<float[,]>("MdtDat");
			// Cells [0,0] to [2,0] get 1.0, 2.0 and 3.0, held as 100, 200, 300; undo brings back
			// the file's 1, 4 and 2.
			Edit(window, FunctionEnum.Line, new System.Drawing.Point(0, 0), new System.Drawing.Point(2, 0), "1.0", "3.0");
			Assert.Equal(new[] { 100f, 200f, 300f }, new[] { values[0, 0], values[1, 0], values[2, 0] });
			Call(window, "Undo");
			Assert.Equal(new[] { 100f, 400f, 200f }, new[] { values[0, 0], values[1, 0], values[2, 0] });
			Call(window, "Redo");
			Assert.Equal(new[] { 100f, 200f, 300f }, new[] { values[0, 0], values[1, 0], values[2, 0] });
		}
	}

	[Fact]
	public void AnAreaEditFillsOnlyTheCellsInside()
	{
		using (var window = StartOnSmallGrid(TempFolder())) {
			var values = Shared<float[,]>("MdtDat");
			var before = (float[,])values.Clone();
			// The corners come in reverse order; X is the first index and Y the second, so rows 0
			// to 1 and columns 1 to 2 become 500.
			Edit(window, FunctionEnum.Plane, new System.Drawing.Point(1, 2), new System.Drawing.Point(0, 1), "5");
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 4; j++)
					Assert.Equal(i <= 1 && j >= 1 && j <= 2 ? 500f : before[i, j], values[i, j]);
		}
	}

	[Fact]
	public void ANewGridWrittenByNewMeshOpensEmpty()
	{
		string folder = TempFolder();
		string contour = Path.Combine(folder, "c.con");
		// One contour of two points, group 1, value 10, in the count, group and value header the
		// .con files use.
		File.WriteAllText(contour, "    2 1 10\n0 0\n30 20\n", ShiftJis);
		using (var window = StartOnSmallGrid(folder)) {
			// The path put in this private field is the one MdtFile holds after CreateGrid.
			typeof(DepRank).GetField("MdtFile_", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, Path.Combine(folder, "new.mdt"));
			// Text1 and Text2 size the grid 5 by 2, and Text4 becomes MdtXorg.
			Answer(() => Call(window, "CreateGrid"), dialog => {
				SetText(dialog, "Text1", "5");
				SetText(dialog, "Text2", "2");
				SetText(dialog, "Text3", "10");
				SetText(dialog, "Text4", "100");
				SetText(dialog, "Text5", "200");
				SetText(dialog, "aContTextBox", contour);
				Click(dialog, "aOKButton_Click");
			});
			Assert.Equal(Path.Combine(folder, "new.mdt"), Shared<string>("MdtFile"));
			var values = Shared<float[,]>("MdtDat");
			Assert.Equal(new[] { 5, 2 }, new[] { values.GetLength(0), values.GetLength(1) });
			// Every cell of the new grid is the missing marker.
			Assert.All(values.Cast<float>(), v => Assert.Equal(-99900f, v));
			Assert.Equal(100f, Shared<float>("MdtXorg"));
		}
	}

	[Fact]
	public void TheColourFileTheColourEditorNamesIsLoadedAndRanksTheCells()
	{
		string folder = TempFolder();
		using (var window = StartOnSmallGrid(folder)) {
			string bin = Path.GetDirectoryName(typeof(EditGridTests).Assembly.Location);
			App.GetField("ColorEditExePath").SetValue(null, Path.Combine(bin, "ColorEdit.exe"));
			App.GetField("ColorEditIniFilePath").SetValue(null, Path.Combine(folder, "ColorEdit.ini"));
			// Cleared so the check below passes only if EditColors sets it.
			typeof(DepRank).GetField("ColFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
			Call(window, "EditColors");
			Assert.Equal(Path.Combine(folder, "g.col"), typeof(DepRank).GetField("ColFile", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null));
			// ten equal steps from 1 to 9, missing cells left out
			Assert.Equal(9, Shared<int>("MaxColRank"));
			// The cell values run from 100 to 900, so each step is (900 - 100) / 10 = 80: rank 1
			// is 180 and rank 9 is 820.
			Assert.Equal(180f, Shared<float[]>("ColRank")[1]);
			Assert.Equal(820f, Shared<float[]>("ColRank")[9]);
		}
	}
}
