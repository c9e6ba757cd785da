/*
 * Pairs an Offset with a Count, both zero when constructed without arguments.
 */
namespace GraphicTool
{
    public struct LineInfo
    {
        public int Offset;

        public int Count;

        public LineInfo(int offset = 0, int count = 0)
        {
            Offset = offset;
            Count = count;
        }
    }
}
