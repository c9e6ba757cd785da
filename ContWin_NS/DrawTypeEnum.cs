using System.Drawing;
using System.Windows.Forms;

namespace ContWin_NS
{
	/// <summary>
	/// DrawType の概要の説明です。
	/// </summary>
	public enum DrawTypeEnum
    {
		/// <summary>
		/// Numbering starts at 1, so default(DrawTypeEnum), which is 0, names no member.
		/// </summary>
		Contour=1,
		Grid=2,
		Color=3
    }
}
