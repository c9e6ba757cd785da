/*
 * Checks the tool libraries without opening a window: matrix composition and inversion,
 * save-and-load round trips of single- and multi-region grid files, grid range checks, and paper
 * scale choice. Each test builds its input in memory and compares the results with values traced
 * by hand.
 */
using System.IO;
using ContWinTool;
using EditGridTool;
using GraphicTool;
using Xunit;

public class ToolTests
{
	[Fact]
	public void MatrixDTransformsInGdiOrderAndInverts()
	{
		var m = new MatrixD();
		m.Translate(10, 20);
		m.Scale(2, -2);
		// Scale is applied before the translation, so x maps to 2x+10 and y maps to -2y+20.
		Assert.Equal(new double[] { 2, 0, 0, -2, 10, 20 }, m.Elements);
		var inverse = m.Clone();
		inverse.Invert();
		// Solving x'=2x+10 gives x=0.5x'-5, and solving y'=-2y+20 gives y=-0.5y'+10.
		Assert.Equal(new double[] { 0.5, 0, 0, -0.5, -5, 10 }, inverse.Elements);
		m.Reset();
		m.Rotate(90);
		// A 90 degree rotation puts sin 90 = 1 in the second element and its negative in the
		// third, compared to nine decimals.
		Assert.Equal(1, m.Elements[1], 9);
		Assert.Equal(-1, m.Elements[2], 9);
	}

	[Fact]
	public void GridFilerSavesAndLoadsASmallGrid()
	{
		string path = Path.GetTempFileName();
		var dep = new float[3, 12, 1];
		for (int i = 0; i < 3; i++) for (int j = 0; j < 12; j++) dep[i, j, 0] = i * 100 + j + 0.25f;
		dep[1, 11, 0] = -999;
		Assert.Equal(0, GridFiler.SaveMdt(path, 3, 12, "sample.con", 1000.5f, 2000, 10, dep, 2, "{0,8:f2}"));

		// The read buffer has more rows than the saved grid, so the load must fill only the 12
		// rows that were stored.
		var back = new float[3, 20, 1];
		int nx, ny, keta;
		string cont;
		float xorg, yorg, dx;
		Assert.True(GridFiler.LoadMdt(path, out nx, out ny, out cont, out xorg, out yorg, out dx, back, out keta));
		Assert.Equal(new object[] { 3, 12, "sample.con", 1000.5f, 2000f, 10f, 2 }, new object[] { nx, ny, cont, xorg, yorg, dx, keta });
		Assert.Equal(211.25f, back[2, 11, 0]);
		Assert.Equal(-999f, back[1, 11, 0]);

		var info = ContWinTool.ContourTool.GetGridInfo(path);
		Assert.True(info.IsValid());
		Assert.Equal(3, info.GridWidth);
		Assert.Equal(12, info.GridHeight);
		// The minimum is 0.25, not -999, so the -999 cell is left out of the range.
		Assert.Equal(0.25, info.MinGridValue);
		Assert.Equal(211.25, info.MaxGridValue);
		// A one-character file must be reported as an invalid grid.
		File.WriteAllText(path, "x");
		Assert.False(ContWinTool.ContourTool.GetGridInfo(path).IsValid());
	}

	[Fact]
	public void GridFilerExKeepsEachRegion()
	{
		string path = Path.GetTempFileName();
		var nx = new[] { 9, 2 };
		var ny = new[] { 2, 3 };
		var dep = new float[16, 3, 2];
		for (int r = 0; r < 2; r++) for (int i = 0; i < nx[r]; i++) for (int j = 0; j < ny[r]; j++) dep[i, j, r] = r * 1000 + i * 10 + j;
		Assert.Equal(0, GridFilerEx.SaveMdt(path, 2, nx, ny, new[] { 0f, 5 }, new[] { 0f, 6 }, new[] { 10f, 2.5f }, dep, 3, ""));

		var back = new float[16, 3, 2];
		var nx2 = new int[2]; var ny2 = new int[2];
		var xorg = new float[2]; var yorg = new float[2]; var dx = new float[2];
		int keta;
		Assert.True(GridFilerEx.LoadMdt(path, 2, nx2, ny2, xorg, yorg, dx, back, out keta));
		Assert.Equal(nx, nx2);
		Assert.Equal(ny, ny2);
		Assert.Equal(2.5f, dx[1]);
		Assert.Equal(80f, back[8, 0, 0]);
		// Region 1 cell (1,2) was written as 1000 + 1*10 + 2.
		Assert.Equal(1012f, back[1, 2, 1]);
	}

	[Fact]
	public void ScaleFitsTheLongerSideOfThePaper()
	{
		// 100 cells of 10 m on A4 landscape: 1000 m over 257 mm
		Assert.Equal(3892, ContWinTool.ContourTool.GetScale(0, 1, 100, 1, 10, 10));
		// portrait A3 is limited by its 257 mm width
		Assert.Equal(3892, ContWinTool.ContourTool.GetScale(3, 0, 1000, 0, 100));
		Assert.Equal(5883, ContWinTool.ContourTool.GetScale(1, 0, 1000, 0, 100));
	}
}
