/*
 * Appends lines to a Shift_JIS text log; each write opens and closes the file, and the constructor
 * deletes any existing file unless append is true.
 */
using System;
using System.IO;
using System.Text;

namespace ComTool
{
	/// <summary>
	/// テキストのログファイル。append が偽なら作成時に以前のログを消す。
	/// </summary>
	public class MyLog
	{
		static readonly Encoding myEncoding = Encoding.GetEncoding("Shift_JIS");
		readonly string myPath;

		public MyLog(string path, bool append)
		{
			myPath = path;
			if (!append && File.Exists(myPath)) File.Delete(myPath);
		}

		/// <summary>
		/// 日時を付けて追記する
		/// </summary>
		public void AppendLog(string text)
		{
			WriteLine(string.Format("[{0:yyyy/MM/dd HH:mm:ss}] {1}", DateTime.Now, text));
		}

		public void WriteLine(string text)
		{
			File.AppendAllText(myPath, text + Environment.NewLine, myEncoding);
		}
	}
}
