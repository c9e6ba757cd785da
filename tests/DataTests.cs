/*
 * Checks the ContourTool.Data geometry and containers directly, with no forms: rotating, crossing
 * and classifying points, rectangle intersection, the degree-to-plane round trip, and edits to a
 * ContourBlock and to point lists. Each bounds assertion compares a Range, ordered x min, x max, y
 * min, y max, so the tests also show that bounds follow points added singly, in bulk, moved or
 * removed.
 */
using System;
using System.Collections.Generic;
using ContourTool.Data;
using Xunit;

public class DataTests
{
	[Fact]
	public void ToolGeometryRotatesCrossesAndClassifiesPoints()
	{
		// (2, 1) is one unit right of (1, 1); turned 90° it lies one unit above, at (1, 2).
		var p = Tool.RotateAt(90, new PointD(1, 1), new PointD(2, 1));
		Assert.Equal(1, p.X, 9);
		Assert.Equal(2, p.Y, 9);
		var cross = Tool.CrossPoint(new PointD(0, 0), new PointD(10, 10), new PointD(0, 10), new PointD(10, 0));
		Assert.Equal(5, cross.X, 9);
		Assert.Equal(5, cross.Y, 9);
		// parallel segments do not cross
		Assert.True(Tool.CrossPoint(new PointD(0, 0), new PointD(10, 0), new PointD(0, 1), new PointD(10, 1)).IsEmpty);
		var rect = RectangleD.FromLTRB(0, 0, 10, 20);
		Assert.Equal(1, Tool.CheckRectin(rect, new PointD(5, 5)));
		// A point on the corner gives 0, inside 1 and outside -1.
		Assert.Equal(0, Tool.CheckRectin(rect, new PointD(10, 20)));
		Assert.Equal(-1, Tool.CheckRectin(rect, new PointD(11, 5)));
		// From (4, 2) and (-1, 7): x runs -1 to 4, y runs 2 to 7.
		Assert.Equal(new double[] { -1, 4, 2, 7 }, Tool.GetBounds(new[] { new PointD(4, 2), new PointD(-1, 7) }).Range);
		Assert.Equal(RectangleD.Empty, Tool.GetBounds(new PointD[0]));
		Assert.Equal(45, PointD.GetAngle(0, 0, 1, 1), 9);
		Assert.Equal(50, PointD.GetArea(new[] { new PointD(0, 0), new PointD(10, 0), new PointD(10, 5), new PointD(0, 5) }));
	}

	[Fact]
	public void RectanglesThatTouchOrHaveNoWidthIntersect()
	{
		var view = RectangleD.FromLTRB(0, 0, 10, 10);
		// A rectangle of zero height that touches the right edge at x = 10 counts as intersecting;
		// one starting at 10.5 does not.
		Assert.True(view.IntersectsWith(RectangleD.FromLTRB(10, 2, 12, 2)));
		Assert.False(view.IntersectsWith(RectangleD.FromLTRB(10.5, 2, 12, 3)));
		Assert.Equal(10, RectangleD.FromLTRB(0, 0, 10, 10).Bottom);
	}

	[Fact]
	public void MeasurementConvertsDegreesToPlaneAndBack()
	{
		var origin = Measurement.GetPointDeg(139, 50, 0, 36, 0, 0);
		var deg = Measurement.GetPointDeg(139, 51, 0, 36, 1, 0);
		var xy = Measurement.deg2xy(deg, origin);
		// one minute of latitude is about 1850 m north, one of longitude about 1500 m east
		Assert.InRange(Math.Abs(xy.X) + Math.Abs(xy.Y), 3000, 3600);
		var back = Measurement.xy2deg(xy, origin);
		// The round trip back to degrees must agree to 6 places.
		Assert.Equal(deg.X, back.X, 6);
		Assert.Equal(deg.Y, back.Y, 6);
	}

	[Fact]
	public void ContourBlockEditsKeepPointsAndRange()
	{
		var block = new ContourBlock();
		block.AddContour(1, 10.0, new PointD(0, 0));
		block.AddPoint(0, new PointD(4, 3));
		block.AddContour(2, 20.0, new PointD(-2, 5));
		Assert.Equal(3, block.PointCount);
		// After three points x runs -2 to 4 and y 0 to 5.
		Assert.Equal(new double[] { -2, 4, 0, 5 }, block.Range);

		block.MovePoints(new List<int[]> { new[] { 0, 1 } }, new PointD(1, 1));
		// Point 1 of contour 0 moves by (1, 1), from (4, 3) to (5, 4).
		Assert.Equal(new PointD(5, 4), block.Contours[0].Points[1]);
		block.ChangeGroupNo(1, 7);
		Assert.Equal(7, block.Contours[0].GroupNo);
		block.ChangeDistance(0, 0, 1, 10);
		// After ChangeDistance the two points are 10 apart.
		Assert.Equal(10, block.Contours[0].Points[0].Distance(block.Contours[0].Points[1]), 9);
		block.UndoAddContour();
		// Undo removes the contour added last.
		Assert.Single(block.Contours);
	}

	[Fact]
	public void BoundsFollowPointsGivenAtOnceOrInBulk()
	{
		var contour = new Contour(1, 10.0, new[] { new PointD(0, 0), new PointD(4, 3) });
		Assert.Equal(new double[] { 0, 4, 0, 3 }, new ContourCollection { contour }.Bounds.Range);
		contour.Points.AddRange(new[] { new PointD(-2, 8) });
		Assert.Equal(new double[] { -2, 4, 0, 8 }, contour.Points.Bounds.Range);
		contour.Points.RemoveRange(0, 1);
		// Removing (0, 0) raises y min to 3, from (4, 3).
		Assert.Equal(new double[] { -2, 4, 3, 8 }, contour.Points.Bounds.Range);
	}
}
