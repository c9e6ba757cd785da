using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace ComTool
{
	/// <summary>
	/// 文化圏
	/// Culture tools
	/// </summary>
	public class CultureTool
	{
		/// <summary>
		/// 文化圏表記が正しいかどうか
		/// Check for culture
		/// </summary>
		/// <param name="arg">調査する文字列 string that you like to check</param>
		/// <returns>正しければTrue correct:True, incorrect:False</returns>
		public static bool IsCulture(string arg)
		{
			// The comparison is exact and case-sensitive against CultureInfo.Name; an empty string
			// matches the invariant culture.
			foreach (System.Globalization.CultureInfo c in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.AllCultures)) {
				if (arg == c.Name)	return true;
			}
			return false;
		}
	}
}
