/*
 * Reads a user name and serial number for display from the first two lines of License.txt in the
 * shared setting folder, leaving each blank when the file or that line is missing.
 */
using System.IO;
using System.Text;

namespace ComTool
{
	/// <summary>
	/// バージョン情報に出す使用者名とシリアル番号。作業フォルダの設定と同じフォルダの License.txt
	/// (1行目が使用者名、2行目がシリアル番号) から読み、無ければ空欄。表示だけで、何も許可しない。
	/// </summary>
	public class MyLicense
	{
		public MyLicense()
		{
			string path = Path.Combine(MyWorkPath.SettingFolder, "License.txt");
			string[] lines = File.Exists(path) ? File.ReadAllLines(path, Encoding.UTF8) : new string[0];
			UserName = lines.Length > 0 ? lines[0] : "";
			SerialNo = lines.Length > 1 ? lines[1] : "";
		}

		public string UserName { get; private set; }
		public string SerialNo { get; private set; }
	}
}
