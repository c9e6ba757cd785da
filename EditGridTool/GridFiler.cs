namespace EditGridTool
{
  /// <summary>
  /// 格子ファイル（MDT）を操作するクラスです。
  /// </summary>
  public class GridFiler
  {
    /// <summary>
    /// 日本語（文字列データ処理）向け文字コードです。
    /// </summary>
    // Shift-JIS
    private static readonly System.Text.Encoding myEncoding = System.Text.Encoding.GetEncoding("Shift_JIS");

    /// <summary>
    /// MDT 領域サイズを読み込みます。
    /// </summary>
    /// <param name="aMdtPath">MDT ファイルへのパス</param>
    /// <param name="nx">X 座標値数</param>
    /// <param name="ny">Y 座標値数</param>
    /// <param name="xorg">X 座標原点値</param>
    /// <param name="yorg">Y 座標原点値</param>
    /// <returns>true: 正常終了, false: 異常終了</returns>
    public static bool LoadMdtSize(string aMdtPath, out int nx, out int ny, out float xorg, out float yorg)
    {
      // Fixed-width header layout: columns 0-4 nx, 5-9 ny, 10-19 xorg, 20-29 yorg. Only the first
      // line is read; the depth rows are not touched.
      string line = "";

      // The outs are zeroed before the try so callers see 0 values when the method returns false.
      nx = 0;
      ny = 0;
      xorg = 0.0f;
      yorg = 0.0f;

      try
      {
        // 読み込みファイルの準備
        using (System.IO.FileStream fs = new System.IO.FileStream(aMdtPath, System.IO.FileMode.Open,
          System.IO.FileAccess.Read, System.IO.FileShare.Read))
        using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, myEncoding))
        {
          line = sr.ReadLine();
          nx = int.Parse(line.Substring(0, 5)); // 格子 X 数
          ny = int.Parse(line.Substring(5, 5)); // 格子 Y 数
          xorg = float.Parse(line.Substring(10, 10)); // 左下肩の X 座標
          yorg = float.Parse(line.Substring(20, 10)); // 左下肩の Y 座標
        }
      }
      catch (System.Exception ex)
      {
        // Any failure (missing file, short header, non-numeric field) is reported here and turned
        // into a false return instead of an exception.
        System.Windows.Forms.MessageBox.Show(
          string.Format("{0}\n{1}\n{2}", aMdtPath, ex.Message, ex.StackTrace),
          "GridFiler.LoadMdtSize（格子データ領域サイズの取得）",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// MDT ファイルを読み込みます。
    /// </summary>
    /// <param name="aMdtPath">MDT ファイルへのパス。</param>
    /// <param name="nx">X 座標値数。</param>
    /// <param name="ny">Y 座標値数。</param>
    /// <param name="aContPath">等深線 ファイル名（パスなし）。</param>
    /// <param name="xorg">格子の左下肩の X 座標値。</param>
    /// <param name="yorg">格子の左下肩の Y 座標値。</param>
    /// <param name="dx">格子の間隔値。</param>
    /// <param name="dep">格子のデータが格納された３次元行列。</param>
    /// <param name="keta">小数点以下桁数。</param>
    /// <returns>true: 正常終了, false: 異常終了</returns>
    public static bool LoadMdt(string aMdtPath,
      out int nx, out int ny, out string aContPath,
      out float xorg, out float yorg, out float dx,
      float[,,] dep, out int keta)
    {
      string line = "";

      nx = 0;
      ny = 0;
      aContPath = "";
      xorg = 0.0f;
      yorg = 0.0f;
      dx = 0.0f;
      // -1 marks "not yet measured"; it stays -1 only when no depth value was read, for example
      // when nx is 0.
      keta = -1;

      try
      {
        // 読み込みファイルの準備
        using (System.IO.FileStream fs = new System.IO.FileStream(aMdtPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
        using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, myEncoding))
        {
          line = sr.ReadLine();
          nx = int.Parse(line.Substring(0, 5)); // 格子 X 数
          ny = int.Parse(line.Substring(5, 5)); // 格子 Y 数
          xorg = float.Parse(line.Substring(10, 10)); // 左下肩の X 座標
          yorg = float.Parse(line.Substring(20, 10)); // 左下肩の Y 座標
          dx = float.Parse(line.Substring(30, 10)); // 格子の間隔
          // Everything from column 40 to the end of the header is the contour file name, trimmed
          // of padding.
          aContPath = line.Substring(40).Trim(); // 等深線 ファイル名（パスなし）

          // Depth rows hold up to ten 8-character values each. For every i, ceil(ny/10) lines
          // follow, for example ny=25 gives 3 lines of 10, 10 and 5 values.
          for (int i = 0; i < nx; i++)
          {
            for (int j = 0; j < ny; j += 10)
            {
              line = sr.ReadLine();
              int p = 0;
              for (int jj = 0; jj < 10; jj++)
              {
                // dep must already be sized at least [nx, ny rounded up to a multiple of 10, 1]. A
                // full line with a short ny writes past ny.
                float f = float.Parse(line.Substring(p, 8));

                // 小数点以下の桁数をしらべる
                if (keta < 0)
                {
                  int s = line.Substring(p, 8).IndexOf(".");
                  // Decimals are taken from the first field only, for example "  12.345" has its
                  // dot at index 4, giving 8-4-1=3. A field with no dot gives 0.
                  keta = (s < 0) ? 0 : 8 - s - 1;
                }

                dep[i, j + jj, 0] = f;
                p += 8;

                // A shorter last line ends the row early, so Substring never reads past the line.
                if (p >= line.Length)
                {
                  // 要素番号が超えそう。
                  break;
                }
              }
            }
          }
        }
      }
      catch (System.Exception ex)
      {

        System.Windows.Forms.MessageBox.Show(
          string.Format("{0}\n{1}\n{2}", aMdtPath, ex.Message, ex.StackTrace),
          "GridFiler.LoadMdt（格子データ）",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// 格子ファイル formatted Fortran (.mdt) に保存。
    /// </summary>
    /// <param name="aPath">出力ファイルへのパス。</param>
    /// <param name="nx">X 座標値数</param>
    /// <param name="ny">Y 座標値数</param>
    /// <param name="contFName">ファイル名（パスなし）。</param>
    /// <param name="Xorg">格子の左下肩の X 座標値。</param>
    /// <param name="Yorg">格子の左下肩の Y 座標値。</param>
    /// <param name="Dxy">格子の間隔値。</param>
    /// <param name="Dep">格子のデータが格納された３次元行列。</param>
    /// <param name="SKeta">小数点以下桁数。</param>
    /// <param name="CFmt">書式指定子。</param>
    /// <returns>0: 成功, 1: DAT ファイル名が指定されていない, 2: IO エラー</returns>
    public static int SaveMdt(string aPath, int nx, int ny, string contFName,
      float Xorg, float Yorg, float Dxy, float[,,] Dep, int SKeta, string CFmt)
    {
      // A blank path returns 1 without opening a file. A null path throws before the try.
      if (aPath.Trim() == "") return 1;
      string Header = "";

      try
      {
        using (System.IO.TextWriter sw = new System.IO.StreamWriter(aPath, false, myEncoding))
        {
          // Origin and spacing are always written with two decimals, whatever their precision was
          // on reading. The contour name follows with no separator from column 40.
          Header = nx.ToString("0").PadLeft(5, ' ') + ny.ToString("0").PadLeft(5, ' ') +
            Xorg.ToString("0.00").PadLeft(10, ' ') + Yorg.ToString("0.00").PadLeft(10, ' ') +
            Dxy.ToString("0.00").PadLeft(10, ' ') + contFName;
          sw.WriteLine(Header);
          for (int i = 0; i < nx; i++)
          {
            for (int j = 0; j < ny; j += 10)
            {
              string Body = "";
              // Min caps the last line of each i at ny, so it may hold fewer than ten values. CFmt
              // must produce 8-character fields for LoadMdt to read the file back.
              for (int ii = j; ii < System.Math.Min(j + 10, ny); ii++)
              {
                Body += string.Format(CFmt, Dep[i, ii, 0]);
              }

              sw.WriteLine(Body);
            }
          }
        }
      }
      catch (System.Exception e)
      {
        System.Windows.Forms.MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, e.Message, e.StackTrace),
          "GridFiler.SaveMdt", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return 2;
      }

      return 0;
    }
  }
}
