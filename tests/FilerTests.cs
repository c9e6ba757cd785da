/*
 * Round-trips a two-contour block through the .con and .dxf serializers in memory, and drives
 * Filer on a hand-written .con file: open, open-and-add with a new group, import with a factor,
 * DXF import and a broken header. The last case runs Editor's point delete with its undo and redo.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using ContourTool.Data;
using ContourTool.Editor;
using ContourTool.Filer;
using Xunit;

public class FilerTests
{
	static readonly Encoding ShiftJis = Encoding.GetEncoding("Shift_JIS");

	static ContourBlock SampleBlock()
	{
		var block = new ContourBlock();
		var a = new Contour(1, 10.5);
		a.Points.Add(new PointD(1000.25, 2000.5));
		a.Points.Add(new PointD(1010, 1990.125));
		// The first and last points coincide.
		a.Points.Add(new PointD(1000.25, 2000.5));
		var b = new Contour(3, -2);
		b.Points.Add(new PointD(990, 2100));
		block.Contours.Add(a);
		block.Contours.Add(b);
		return block;
	}

	static ContourBlock RoundTrip(ISerializer serializer, ContourBlock block)
	{
		var stream = new MemoryStream();
		serializer.Save(stream, ShiftJis, block);
		var loaded = new ContourBlock();
		serializer.Load(0, new MemoryStream(stream.ToArray()), ShiftJis, loaded);
		return loaded;
	}

	static void AssertSameLines(ContourBlock expected, ContourBlock actual)
	{
		Assert.Equal(expected.Contours.Count, actual.Contours.Count);
		for (int i = 0; i < expected.Contours.Count; i++) {
			Assert.Equal(expected.Contours[i].GroupNo, actual.Contours[i].GroupNo);
			Assert.Equal(expected.Contours[i].Value, actual.Contours[i].Value);
			Assert.Equal(expected.Contours[i].Points, actual.Contours[i].Points);
		}
		Assert.Equal(expected.Range, actual.Range);
	}

	[Fact]
	public void ConFileReadsBackTheLinesItWrote()
	{
		var block = SampleBlock();
		var loaded = RoundTrip(new ConSerializer(), block);
		AssertSameLines(block, loaded);
		// Range is min X, max X, min Y, max Y: x runs 990 to 1010, y runs 1990.125 to 2100.
		Assert.Equal(new double[] { 990, 1010, 1990.125, 2100 }, loaded.Range);
	}

	[Fact]
	public void DxfFileReadsBackTheLinesItWrote()
	{
		AssertSameLines(SampleBlock(), RoundTrip(new DxfSerializer(), SampleBlock()));
	}

	[Fact]
	public void FilerOpensAHandWrittenFileAndAddsImportsAndRejectsABrokenOne()
	{
		string path = Path.Combine(Path.GetTempPath(), "handmade.con");
		// Each contour starts with a point count, group and value; the blank line between the two
		// is accepted.
		File.WriteAllText(path, "    2 5 100\r\n0 0\r\n10 20\r\n\r\n1 7 50.5\r\n-5 3\r\n", ShiftJis);
		var filer = new Filer(new ContourBlock());
		filer.Open(path);
		Assert.Equal(path, filer.LoadedPath);
		Assert.Equal(2, filer.Block.Contours.Count);
		Assert.Equal(7, filer.Block.Contours[1].GroupNo);
		Assert.Equal(50.5, filer.Block.Contours[1].Value);
		Assert.Equal(new double[] { -5, 10, 0, 20 }, filer.Block.Range);

		// The two contours read again get group 9, while the ones already loaded keep group 5.
		filer.OpenAndAdd(path, 9);
		Assert.Equal(4, filer.Block.Contours.Count);
		Assert.Equal(9, filer.Block.Contours[3].GroupNo);
		Assert.Equal(5, filer.Block.Contours[0].GroupNo);

		// With factor 2 every bound doubles: -5 to -10, 10 to 20 and 20 to 40.
		filer.Import(path, 2);
		Assert.Equal(new double[] { -10, 20, 0, 40 }, filer.Block.Range);

		string dxf = Path.Combine(Path.GetTempPath(), "handmade.dxf");
		using (var fs = File.Create(dxf)) new DxfSerializer().Save(fs, ShiftJis, SampleBlock());
		// The path has no extension; factor 0.5 turns the first point (1000.25, 2000.5) into
		// (500.125, 1000.25).
		filer.ImportDXF(Path.Combine(Path.GetTempPath(), "handmade"), 0.5);
		Assert.Equal(new PointD(500.125, 1000.25), filer.Block.Contours[0].Points[0]);

		// The header promises 3 points but only one follows.
		File.WriteAllText(path, "    3 5 100\r\n0 0\r\n", ShiftJis);
		Assert.Throws<InvalidDataException>(() => filer.Open(path));
	}

	[Fact]
	public void EditorDeletesTwoPointsThenUndoesAndRedoes()
	{
		var block = SampleBlock();
		var editor = new Editor(block);
		// Each pair is a contour and a point index; removing points 2 and 0 leaves the middle one.
		editor.DeletePoints(new List<int[]> { new[] { 0, 2 }, new[] { 0, 0 } });
		Assert.Equal(new[] { new PointD(1010, 1990.125) }, block.Contours[0].Points);
		editor.Undo();
		Assert.Equal(SampleBlock().Contours[0].Points, block.Contours[0].Points);
		editor.Redo();
		Assert.Single(block.Contours[0].Points);
	}
}
