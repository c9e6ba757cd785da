/*
 * Walks the contour Editor's undo and redo through 26 commands, and checks that a Deque built with
 * capacity 0 grows and serves both ends.
 */
using ContourTool.Data;
using ContourTool.Editor;
using Xunit;

public class EditorTests
{
	[Fact]
	public void UndoAndRedoWalkBackAndForthPastTheTenCommandsKeptInMemory()
	{
		var block = new ContourBlock();
		var editor = new Editor(block);
		editor.AddPointContour(1, 5.0, new PointD(0, 0));
		for (int i = 1; i <= 24; i++) editor.AddPoint(0, new PointD(i, i * 2));
		editor.MovePoints(new System.Collections.Generic.List<int[]> { new[] { 0, 3 } }, new PointD(100, 0));
		// One contour add, 24 point adds and one move.
		Assert.Equal(26, editor.UndoCount);
		Assert.Equal(new PointD(103, 6), block.Contours[0].Points[3]);

		editor.Undo();
		Assert.Equal(new PointD(3, 6), block.Contours[0].Points[3]);
		// After the move is undone, 20 more undos leave the contour add and 4 point adds, so 5
		// points.
		for (int i = 0; i < 20; i++) editor.Undo();
		Assert.Equal(5, block.Contours[0].Points.Count);
		Assert.Equal(new PointD(4, 8), block.Contours[0].Points[4]);
		while (editor.CanUndo) editor.Undo();
		Assert.Empty(block.Contours);

		// 25 redos bring back the contour and its 24 added points; the move is still left to redo.
		for (int i = 0; i < 25; i++) editor.Redo();
		Assert.Equal(25, block.Contours[0].Points.Count);
		Assert.Equal(new PointD(24, 48), block.Contours[0].Points[24]);
		Assert.True(editor.CanRedo);
		// a new edit drops what could still be redone
		editor.AddPoint(0, new PointD(-1, -1));
		Assert.False(editor.CanRedo);
	}

	[Fact]
	public void DequeGrowsFromNothingAndServesBothEnds()
	{
		var deque = new Deque<int>(0);
		for (int i = 0; i < 5; i++) deque.AddBack(i);
		deque.AddFront(-1);
		Assert.Equal(6, deque.Count);
		Assert.Equal(-1, deque[0]);
		Assert.Equal(4, deque.RemoveBack());
		Assert.Equal(-1, deque.RemoveFront());
		Assert.Equal(0, deque[0]);
		deque.Clear();
		Assert.Throws<System.InvalidOperationException>(() => deque.RemoveBack());
	}
}
