/*
 * Rotates a discrete grid file through a native routine, reads a grid file's header and value
 * range, and works out a map scale from paper size and extent. The text-file reader returns a
 * GridInfo whose min and max are NaN after any read or parse failure, and GridInfo.IsValid tests
 * for exactly that. The two GetScale overloads share the same paper table and the same 40 mm
 * deduction.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using ComTool;

namespace ContWinTool
{
	/// <summary>
	/// 等値線作成支援クラス
	/// </summary>
	public static class ContourTool
	{
		/// <summary>Encoding</summary>
		static readonly Encoding Encoding = Encoding.GetEncoding("Shift_JIS");

		/// <summary>離散グリッドファイルを回転させる</summary>
		/// <param name="source">入力元ファイルパス</param>
		/// <param name="destination">出力先ファイルパス</param>
		/// <param name="centerx">X中心</param>
		/// <param name="centery">Y中心</param>
		/// <param name="angle">回転角度</param>
		/// <param name="newcenterx">新X中心</param>
		/// <param name="newcentery">新Y中心</param>
		/// <param name="scalex">X縮尺</param>
		/// <param name="scaley">Y縮尺</param>
		/// <param name="language">表示言語</param>
		public static int RotateContours(string source, string destination, string centerx, string centery, string angle, string newcenterx, string newcentery, string scalex, string scaley, string language,out string message)
		{
			// The capacity of 80 characters is the buffer handed to the native routine to receive
			// its message.
			StringBuilder sb = new StringBuilder(80);
			// Each text value is parsed as double and then narrowed to float, because the native
			// entry point takes floats by reference.
			float xo = (float)MyConvert.ToDouble(centerx);
			float yo = (float)MyConvert.ToDouble(centery);
			float a = (float)MyConvert.ToDouble(angle);
			float xn = (float)MyConvert.ToDouble(newcenterx);
			float yn = (float)MyConvert.ToDouble(newcentery);
			float sx = (float)MyConvert.ToDouble(scalex);
			float sy = (float)MyConvert.ToDouble(scaley);
			
			// DLL呼び出し
			int result = kaiten(source ?? "", destination??"", sb, ref xo, ref yo, ref a, ref xn, ref yn, ref sx, ref sy,language);

			// Drops the buffer's final character and trims the rest to form the returned message.
			message = sb.ToString().Substring(0, sb.Length - 1).Trim();

			return result;
		}

		/// <summary>格子情報を読み込む</summary>
		public static GridInfo GetGridInfo(string aFilePath)
		{
			// A missing file skips the read and returns these defaults, which still count as
			// valid.
			GridInfo returnGridInfo = new GridInfo();
			try
			{
				if (File.Exists(aFilePath))
				{
					using (FileStream fs = new FileStream(aFilePath, FileMode.Open, FileAccess.Read, FileShare.Read))
					using (StreamReader sr = new StreamReader(fs, Encoding))
					{
						// Seeding with the opposite extremes lets the first accepted value replace
						// both; if no value passes the filter they stay at these extremes.
						returnGridInfo.MinGridValue = Double.MaxValue;
						returnGridInfo.MaxGridValue = Double.MinValue;

						string line = sr.ReadLine();
						// The header is fixed width: width and height in 5-character fields, then
						// origin X, origin Y and pitch in 10-character fields.
						returnGridInfo.GridWidth = MyConvert.ToInt(line.Substring(0, 5));
						returnGridInfo.GridHeight = MyConvert.ToInt(line.Substring(5, 5));
						returnGridInfo.GridOriginalX = MyConvert.ToDouble(line.Substring(10, 10));
						returnGridInfo.GridOriginalY = MyConvert.ToDouble(line.Substring(20, 10));
						returnGridInfo.GridPitch = MyConvert.ToDouble(line.Substring(30, 10));
						while ((line = sr.ReadLine()) != null)
						{
							// Values sit in 8-character fields, so a 24-character line is read at
							// offsets 0, 8 and 16.
							for (int i = 0; i < line.Length - 1; i += 8)
							{
								double value = MyConvert.ToDouble(line.Substring(i, 8));
								// Values at or below -999 are left out of the range.
								if (value > -999)
								{
									returnGridInfo.MinGridValue = Math.Min(returnGridInfo.MinGridValue, value);
									returnGridInfo.MaxGridValue = Math.Max(returnGridInfo.MaxGridValue, value);
								}
							}
						}
					}
				}
			}
			catch
			{
				// Any exception, including the null first line of an empty file, lands here, and
				// NaN makes IsValid return false.
				returnGridInfo.MinGridValue = Double.NaN;
				returnGridInfo.MaxGridValue = Double.NaN;
			}

			return returnGridInfo;
		}

		/// <summary>縮尺を求める</summary>
		public static int GetScale(int form, int ixs, int ixe, int iys, int iye, double pitch)
		{
			double paperwidth, paperheight;

			// Form 0 is 297 by 210, form 1 is 210 by 297, form 2 is 420 by 297, and any other
			// value is 297 by 420.
			if (form == 0)
			{
				paperwidth = 297;
				paperheight = 210;
			}
			else if (form == 1)
			{
				paperwidth = 210;
				paperheight = 297;
			}
			else if (form == 2)
			{
				paperwidth = 420;
				paperheight = 297;
			}
			else
			{
				paperwidth = 297;
				paperheight = 420;
			}

			// 用紙（縦横）から図郭領域を引く
			int dx = ixe - ixs + 1;
			// With form 0, cells 1–100 by 1–50 and pitch 10, scaleX is 10·100/257·1000 ≈ 3891.05
			// and scaleY is 10·50/170·1000 ≈ 2941.18, so the result is 3892.
			int dy = iye - iys + 1;
			double dxa = paperwidth - 40.0; //出力幅（mm）
			double dya = paperheight - 40.0; //出力高（mm）
			double scaleX = pitch * dx / dxa * 1000;
			double scaleY = pitch * dy / dya * 1000;
			return (int)Math.Ceiling(scaleX > scaleY ? scaleX : scaleY);
		}


		/// <summary>縮尺を求める</summary>
		public static int GetScale(int form, double xs, double xe, double ys, double ye)
		{
			double paperwidth, paperheight;

			if (form == 0)
			{
				paperwidth = 297;
				paperheight = 210;
			}
			else if (form == 1)
			{
				paperwidth = 210;
				paperheight = 297;
			}
			else if (form == 2)
			{
				paperwidth = 420;
				paperheight = 297;
			}
			else
			{
				paperwidth = 297;
				paperheight = 420;
			}

			// 用紙（縦横）から図郭領域を引く
			double dx = xe - xs;
			// Unlike the cell overload, the extent is a plain difference with no +1 and no pitch;
			// for example, form 2 with 0–1000 by 0–500 gives ceil(2631.58) = 2632.
			double dy = ye - ys;
			double dxa = paperwidth - 40.0; //出力幅（mm）
			double dya = paperheight - 40.0; //出力高（mm）
			double scaleX = dx / dxa * 1000;
			double scaleY = dy / dya * 1000;
			return (int)Math.Ceiling(scaleX > scaleY ? scaleX : scaleY);
		}

		/// <summary>
		/// C# marshals these strings as ANSI by default, and the StringBuilder acts as a writable
		/// buffer for the returned message.
		/// </summary>
		[DllImport("ContLib.dll", EntryPoint = "kaiten")]
		static extern int kaiten(string srcfile, string destfile, StringBuilder message, ref float xo, ref float yo, ref float angle, ref float xn, ref float yn, ref float scalex, ref float scaley, string language);

	}

	/// <summary>格子情報クラス</summary>
	public class GridInfo
	{
		/// <summary>
		/// 格子情報クラス
		/// </summary>
		public GridInfo()
		{
			this.GridWidth = 1;
			this.GridHeight = 1;
			this.GridOriginalX = 0;
			this.GridOriginalY = 0;
			this.GridPitch = 0;
			// IsValid checks only MinGridValue, so a freshly built instance with 0 counts as
			// valid.
			this.MinGridValue = 0;
			this.MaxGridValue = 0;
		}

		/// <summary>
		/// クラスが有効か調べる
		/// </summary>
		public bool IsValid() { return !Double.IsNaN(this.MinGridValue); }

		/// <summary>格子横長（単位：格子）</summary>
		public int GridWidth { get; set; }
		/// <summary>格子縦長（単位：格子）</summary>
		public int GridHeight { get; set; }
		/// <summary>格子発生基準点Ｘ（単位：メートル）</summary>
		public double GridOriginalX { get; set; }
		/// <summary>格子発生基準点Ｙ（単位：メートル）</summary>
		public double GridOriginalY { get; set; }
		/// <summary>格子間距離（単位：メートル）</summary>
		public double GridPitch { get; set; }
		/// <summary>観測値最小値（単位：観測値）</summary>
		public double MinGridValue { get; set; }
		/// <summary>観測値最大値（単位：観測値）</summary>
		public double MaxGridValue { get; set; }
	}
}
