namespace EditGrid_NS
{
    /// <summary>
    /// 格子データファイルの形式: XY (GridFiler) か IJ (複数領域、GridFilerEx)
    /// </summary>
    public enum MeshFormatEnum
    {
        XY, IJ
    }

    /// <summary>
    /// 値の編集: 点、線、面
    /// </summary>
    public enum FunctionEnum
    {
        Point, Line, Plane
    }
}
