namespace ContWin_NS
{
    /// <summary>
    /// ドローカラー: 格子データをカラーファイルの段彩で描く。画面と処理は DrawGrid と同じ。
    /// </summary>
    public class DrawColor : DrawGrid
    {
        public DrawColor() : base(DrawTypeEnum.Color)
        {
        }
    }
}
