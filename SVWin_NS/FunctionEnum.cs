namespace SVWin_NS
{
    /// <summary>
    /// マウスで行う操作: なし、拡大、格子範囲の設定、領域の設定
    /// </summary>
    public enum FunctionEnum
    {
        Nothing, Zoomin, GridSettings, RegionSettings
    }

    /// <summary>
    /// コンター値の色の条件: 値と等しい、値より大きい、値の倍数、その他
    /// </summary>
    public enum FlagEnum
    {
        Equal, Above, Multiple, Other
    }
}
