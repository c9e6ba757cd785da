namespace SVWin_NS.Properties
{
    /// <summary>
    /// ツールバーの画像 (Resources.resx)
    /// </summary>
    internal class Resources
    {
        private static readonly System.Resources.ResourceManager resourceMan =
            new System.Resources.ResourceManager("SVWin_NS.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap 拡大 { get { return (System.Drawing.Bitmap)resourceMan.GetObject("拡大"); } }
        internal static System.Drawing.Bitmap 縮小 { get { return (System.Drawing.Bitmap)resourceMan.GetObject("縮小"); } }
        internal static System.Drawing.Bitmap 初期 { get { return (System.Drawing.Bitmap)resourceMan.GetObject("初期"); } }
    }
}
