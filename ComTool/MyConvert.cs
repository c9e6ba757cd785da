/*
 * Parses the leading number out of loosely formatted text with the invariant culture, ignoring any
 * trailing characters and returning 0 when nothing matches; it also splits time text into hour and
 * minute with range checks.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace ComTool
{
	/// <summary>
	/// 文字列から数値への変換。前後の空白を除き、先頭の数値部分だけを読む (読めなければ 0)。
	/// 固定長フィールドや空欄の入力欄をそのまま渡せる。
	/// </summary>
	public static class MyConvert
	{
		static readonly Regex NumberRegex = new Regex(@"^[+-]?(\d+\.?\d*|\.\d+)([eE][+-]?\d+)?");
		static readonly Regex TimeRegex = new Regex(@"^(\d{1,2}):?(\d{2})$");

		public static double ToDouble(string text)
		{
			Match m = NumberRegex.Match((text ?? "").Trim());
			if (!m.Success) return 0;
			// Only the matched prefix is parsed, so " 12.5kg" gives 12.5.
			return double.Parse(m.Value, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 小数部は切り捨て ("0.5" は 0)
		/// </summary>
		public static int ToInt(string text)
		{
			// The cast truncates toward zero, so "-2.7" gives -2.
			return (int)ToDouble(text);
		}

		/// <summary>
		/// 時刻 "H:MM" または "HMM" を時と分に分ける。0:00 ～ 23:59 のときだけ真
		/// </summary>
		public static bool TToNumeric(string text, out int hour, out int minute)
		{
			hour = 0;
			minute = 0;
			Match m = TimeRegex.Match((text ?? "").Trim());
			if (!m.Success) return false;
			hour = int.Parse(m.Groups[1].Value);
			minute = int.Parse(m.Groups[2].Value);
			// "930" gives 9 and 30; "24:00" still fills the outputs but returns false.
			return hour < 24 && minute < 60;
		}
	}
}
