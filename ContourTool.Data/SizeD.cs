/*
 * An immutable pair of a width and a height as doubles.
 */
namespace ContourTool.Data
{
	public struct SizeD
	{
		public SizeD(double width, double height) { Width = width; Height = height; }
		public double Width { get; }
		public double Height { get; }
	}
}
