namespace ContourTool.Data
{
    /// <summary>
    /// 度分秒形式の値を格納する構造体
    /// </summary>
    public struct Dms
    {
        /// <summary>
        /// 度(Degree)
        /// </summary>
        public int Deg;

        /// <summary>
        /// 分(Minute)
        /// </summary>
        public int Min;

        /// <summary>
        /// 秒(Second)
        /// </summary>
        public double Sec;

        /// <summary>
        /// 度分秒形式の値を指定してインスタンスを初期化します。
        /// </summary>
        /// <param name="deg">度(Degree)</param>
        /// <param name="min">分(Minute)</param>
        /// <param name="sec">秒(Second)</param>
        public Dms(int deg = 0, int min = 0, double sec = 0) { Deg = deg; Min = min; Sec = sec; }
    }

    /// <summary>
    /// 座標系の情報を格納するクラス
    /// </summary>
    public class ZahyoKei
    {
        /// <summary>
        /// 座標系の系に対応する
        /// </summary>
        public int Kei;

        /// <summary>
        /// 原点の緯度
        /// </summary>
        public Dms OriginLatitude; // 原点の緯度

        /// <summary>
        /// 原点の経度
        /// </summary>
        public Dms OriginLongitude; // 原点の経度

        /// <summary>
        /// Free text passed through unchanged; defaults to an empty string.
        /// </summary>
        public string AreaInfo;


        /// <summary>
        /// Every argument is optional, so new ZahyoKei() gives system 0 with a zero origin.
        /// </summary>
        public ZahyoKei(int kei = 0, Dms originLatitude = new Dms(), Dms originLongitude = new Dms(), string areaInfo = "") { Kei = kei; OriginLatitude = originLatitude; OriginLongitude = originLongitude; AreaInfo = areaInfo; }
    }

    /// <summary>
    /// The datum used for coordinates: the old Japanese datum or the world datum.
    /// </summary>
    public enum Sokuchikei
    {
        OldJapanese, World
    }

    /// <summary>
    /// The length unit of the data values.
    /// </summary>
    public enum DataUnitEnum
    {
        // DataUnit
        cm, dm, m
    }
}
