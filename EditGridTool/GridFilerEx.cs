/*
 * Reads and writes a Shift-JIS multi-region grid file: a region-count line, then each region from
 * the highest index down to 0 as a fixed-column header followed by its values, top row first,
 * eight 10-character values per line. LoadMdtSize scans the whole file for the largest X and Y
 * counts over all regions. LoadMdt fills dep[x, y, region], and SaveMdt writes the same layout
 * back. Errors are shown in a message box and reported through the return value.
 */
namespace EditGridTool
{
  /// <summary>
  /// 格子ファイル（MDT の拡張版）を操作するクラスです。
  /// </summary>
  public class GridFilerEx
  {
    /// <summary>
    /// 日本語（文字列データ処理）向け文字コードです。
    /// </summary>
    // Shift-JIS
    private static readonly System.Text.Encoding myEncoding = System.Text.Encoding.GetEncoding("Shift_JIS");

    public static bool LoadMdtSize(string aMdtPath,
      out int nrgn,out int nxmax,out int nymax, out float xorg, out float yorg)
    {
      string line = "";

      nxmax = 0; nymax = 0; nrgn = 0;
      xorg = 0.0f; yorg = 0.0f;

      try
      {
        // 読み込みファイルの準備
        using (System.IO.FileStream fs
          = new System.IO.FileStream(aMdtPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
        using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, myEncoding))
        {
          line = sr.ReadLine();
          nrgn = int.Parse(line); // 格子領域数

          // Regions come highest index first, so xorg and yorg, overwritten per header, end
          // holding region 0's origin.
          for (int irgn = nrgn - 1; irgn >= 0; irgn--)
          {
            line = sr.ReadLine();
            // Header columns: a five-character prefix, ny at 5–9, nx at 10–14, dx at 15–24 (not
            // used here), xorg at 25–34 and yorg at 35–44.
            int ny1 = int.Parse(line.Substring(5, 5)); // 格子 y 数
            int nx1 = int.Parse(line.Substring(10, 5)); // 格子 X 数
            xorg = float.Parse(line.Substring(25, 10)); // 格子の左下肩の X 座標
            yorg = float.Parse(line.Substring(35, 10)); // 格子の左下肩の Y 座標

            // For regions of 30×20 and 50×10 this gives nxmax 50 and nymax 20.
            nxmax = System.Math.Max(nxmax, nx1);
            nymax = System.Math.Max(nymax, ny1);

            // Value lines are only read to move past them; each row takes ceil(nx1/8) lines, so
            // nx1 = 20 consumes three.
            for (int j = 0; j < ny1; j++)
            {
              for (int i = 0; i < nx1; i += 8)
              {
                line = sr.ReadLine();
                int p = 0;
                for (int ii = 0; ii < 8; ii++)
                {
                  p += 10;

                  if (p >= line.Length)
                  {
                    break;
                  }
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
          "GridFilerEx.LoadMdtSize（格子データ領域サイズの取得）",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }

      return true;
    }

    public static bool LoadMdt(string aMdtPath,int nrgn,int[] nx,int[] ny,float[] xorg,float[] yorg,float[] dx,float[,,] dep,out int keta)
    {
      string line = "";
      // The decimal digit count is fixed, not detected from the data.
      keta = 2;

      try
      {
        // 読み込みファイルの準備
        using (System.IO.FileStream fs
          = new System.IO.FileStream(aMdtPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read))
        using (System.IO.StreamReader sr = new System.IO.StreamReader(fs, myEncoding))
        {
          line = sr.ReadLine();
          // The region count is taken from the file, not from the argument.
          nrgn = int.Parse(line); // 格子領域数

          for (int irgn = nrgn - 1; irgn >= 0; irgn--)
          {
            line = sr.ReadLine();
            ny[irgn] = int.Parse(line.Substring(5, 5)); // 格子 Y 数
            nx[irgn] = int.Parse(line.Substring(10, 5)); // 格子 X 数
            dx[irgn] = float.Parse(line.Substring(15, 10)); // 格子の間隔
            xorg[irgn] = float.Parse(line.Substring(25, 10)); // 格子の左下肩の X 座標
            yorg[irgn] = float.Parse(line.Substring(35, 10)); // 格子の左下肩の Y 座標

            // The first value line after a header fills the largest Y index.
            for (int j = ny[irgn] - 1; j >= 0; j--)
            {
              for (int i = 0; i < nx[irgn]; i += 8)
              {
                line = sr.ReadLine();
                int p = 0;
                // The length check stops on a short last line: with nx = 20 the third line holds
                // four values and the loop ends after ii = 3.
                for (int ii = 0; ii < 8; ii++)
                {
                  float f = float.Parse(line.Substring(p, 10));
                  dep[i + ii, j, irgn] = f;
                  p += 10;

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
      }
      catch (System.Exception ex)
      {

        // Parse or read failures return false, possibly after part of the arrays has been filled.
        System.Windows.Forms.MessageBox.Show(
          string.Format("{0}\n{1}\n{2}", aMdtPath, ex.Message, ex.StackTrace),
          "GridFilerEx.LoadMdt（格子データ）",
          System.Windows.Forms.MessageBoxButtons.OK,
          System.Windows.Forms.MessageBoxIcon.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// 格子ファイル formatted Fortran (.mdt) に保存。
    /// </summary>
    /// <returns>0: 成功, 1: DAT ファイル名が指定されていない, 2: IO エラー</returns>
    public static int SaveMdt(string aPath, int nrgn,int[] nx, int[] ny,
      float[] xorg, float[] yorg, float[] dx, float[,,] Dep, int SKeta, string CFmt)
    {
      // A blank path returns 1 before any file is created.
      if (aPath.Trim() == "")
      {
        return 1;
      }
      string Header = "";

      try
      {
        // An existing file is overwritten.
        using (System.IO.TextWriter sw = new System.IO.StreamWriter(aPath, false, myEncoding))
        {
          Header = nrgn.ToString().PadLeft(5, ' ');
          sw.WriteLine(Header);

          for (int irgn = nrgn - 1; irgn >= 0; irgn--)
          {
            // The five-character "mesh " prefix puts the counts at the columns LoadMdt reads.
            Header = string.Format("mesh {0,5:d}{1,5:d}{2,10:f3}{3,10:f2}{4,10:f2}",
              ny[irgn], nx[irgn], dx[irgn], xorg[irgn], yorg[irgn]);

            sw.WriteLine(Header);

            // Each value becomes a 10-wide field with three decimals, the width LoadMdt splits on.
            CFmt = "{0,10:f3}";

            for (int j = ny[irgn] - 1; j >= 0; j--)
            {
              for (int i = 0; i < nx[irgn]; i += 8)
              {
                Header = "";
                // Min trims a row's last line: nx = 20 writes 8, 8, then 4 values.
                for (int ii = i; ii < System.Math.Min(i + 8, nx[irgn]); ii++)
                {
                  Header += string.Format(CFmt, Dep[ii, j, irgn]);
                }

                sw.WriteLine(Header);
              }
            }
          }
        }
      }
      catch (System.Exception e)
      {
        // The file may be left partly written when 2 is returned.
        System.Windows.Forms.MessageBox.Show(string.Format("{0}\n{1}\n{2}", aPath, e.Message, e.StackTrace),
          "GridFilerEx.SaveMdt", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
        return 2;
      }

      return 0;
    }

  }
}
