/*
 * Describes one input control: its display name, its expected type (taken from the type of Init),
 * its check flags and its limits. An instance's IsValidated checks the control's trimmed text: it
 * handles empty text, converts the text to Init's type, then applies the length check and at most
 * one format or range check chosen by Check. A failure leaves a message built from ComTool.Message
 * resource strings in the static Message. The static list overloads check controls in order and
 * stop at the first failure, focusing that control. Year and Month are also static, so a day check
 * depends on the year and month fields validated before it.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Resources;
using System.Reflection;

namespace ComTool
{
	public class ControlInfo
	{
		/// <summary>
		/// For range checks, min and max must be boxed as the same type as init, because the
		/// comparisons unbox them to the type of Value.
		/// </summary>
		public ControlInfo(Control control, string name, Object init, CheckMethods check, object min = null, object max = null, int length = 0)
		{
			Control = control;
			Name = name;
			Init = init;
			Check = check;
			Min = min;
			Max = max;
			Length = length;
		}
		public Control	Control		{ get;private set; }
		/// <summary>
		/// Non-TextBox controls always have empty Text, so they always take the empty-input path in
		/// IsValidated.
		/// </summary>
		public string	Text		{ get { return (Control is TextBox) ? ((TextBox)Control).Text.Trim() : ""; } }
		public string	Name		{ get; private set; }
		public Object	Init		{ get; private set; }
		/// <summary>
		/// Holds Init when the text is empty or not converted, and otherwise holds the converted
		/// text.
		/// </summary>
		public Object	Value		{ get; private set; }
		public CheckMethods Check	{ get; private set; }
        public Object	Min			{ get; set; }
        public Object	Max			{ get; set; }
        public int		Length		{ get; set; }

		/// <summary>
		/// Shared by all instances, it holds the message from the most recent failure.
		/// </summary>
		public static string Message { get; set; }
		/// <summary>
		/// Counts the fields with non-empty text reached since the last list call. Calling the
		/// instance IsValidated alone does not reset it.
		/// </summary>
		public static int InputCount { get; private set; }
		public static int Year		{ get; private set; }
		public static int Month		{ get; private set; }
        /// <summary>
        /// Resets Message and InputCount once, then stops at the first failing control. Later
        /// controls are not checked, and InputCount covers only the controls checked before the
        /// stop.
        /// </summary>
        public static bool IsValidated( List<ControlInfo> aInfos )
        {
			ControlInfo.Message = "";
			ControlInfo.InputCount = 0;
			for (int i = 0; i < aInfos.Count; i++ ) {
				ControlInfo info = aInfos[i];
				if ( ! aInfos[i].IsValidated() ) {
					info.Control.Focus();
					if ( info.Control is TextBox ) ((TextBox)info.Control).SelectAll();
					return false;
				}
			}
			return true;
        }
        /// <summary>
        /// Same as the other overload, except the TextBox text is selected only when select is
        /// true.
        /// </summary>
        public static bool IsValidated( List<ControlInfo> aInfos, bool select )
        {
			ControlInfo.Message = "";
			ControlInfo.InputCount = 0;
			for (int i = 0; i < aInfos.Count; i++ ) {
				ControlInfo info = aInfos[i];
				if ( ! aInfos[i].IsValidated() ) {
					info.Control.Focus();
					if ( ( info.Control is TextBox ) & select ) ((TextBox)info.Control).SelectAll();
					return false;
				}
			}
			return true;
        }

		static readonly ResourceManager Resource = new ResourceManager("ComTool.Message", Assembly.GetExecutingAssembly());
		public bool IsValidated()
		{
			// Value is reset first, so an empty optional field reports Init.
			Value = Init;
			if (Text == "" ) {
				// Required empty input fails, but a message is set only for a TextBox.
				if ((Check & CheckMethods.Input) != 0) {
					if (Control is TextBox ) {
						var aStart = Resource.GetString("「");
						var aEnd   = Resource.GetString("」");
						var aMessage = Resource.GetString("を入力してください。");
						ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					}
					return false;
				} else {
					return true;
				}
			}
			// The count is raised before conversion, so a field that fails a later check is still
			// counted.
			ControlInfo.InputCount++;
			// Without the Valid flag no conversion or other check runs: Value stays Init and the
			// remaining flags are ignored.
			if ((Check & CheckMethods.Valid) != 0) {
				if (! CanConvert() )	return false;
			} else {
				return true;
			}
			// The length check runs in addition to whichever check the chain below selects.
			if ((Check & CheckMethods.Length) != 0) if (! IsLength())		return false;
			// Only the first matching flag in this chain is applied. For example, Year|GE runs
			// only IsYear. Paired range flags are tested before single ones, so GE|LE checks both
			// Min and Max.
			if ((Check & CheckMethods.Year) != 0) {
				if (! IsYear())			return false;
			} else if ((Check & CheckMethods.Month) != 0) {
				if (! IsMonth())		return false;
			} else if ((Check & CheckMethods.Day) != 0) {
				if (! IsDay())			return false;
			} else if ((Check & CheckMethods.HourMinute) != 0) {
				// This check and the zip code, phone number, mesh code and group code checks cast
				// Value to string, so they need a string Init.
				if (! IsHourMinute()) {
					var aStart = Resource.GetString("「");
					var aEnd   = Resource.GetString("」");
					var aMessage = Resource.GetString("は不正な値です。");
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					return false;
				}
			} else if ((Check & CheckMethods.ZipCode) != 0) {
				if (! IsZipCode()) {
					var aStart = Resource.GetString("「");
					var aEnd   = Resource.GetString("」");
					var aMessage = Resource.GetString("は不正な値です。");
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					return false;
				}
			} else if ((Check & CheckMethods.TelNo) != 0) {
				if (! IsTelNo()) {
					var aStart = Resource.GetString("「");
					var aEnd   = Resource.GetString("」");
					var aMessage = Resource.GetString("は不正な値です。");
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					return false;
				}
			} else if ((Check & CheckMethods.MeshCode) != 0) {
				if (! IsMeshCode()) {
					var aStart = Resource.GetString("「");
					var aEnd   = Resource.GetString("」");
					var aMessage = Resource.GetString("は不正な値です。");
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					return false;
				}
			} else if ((Check & CheckMethods.GroupCode) != 0) {
				if (! IsGroupCode()) {
					var aStart = Resource.GetString("「");
					var aEnd   = Resource.GetString("」");
					var aMessage = Resource.GetString("は不正な値です。");
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aMessage);
					return false;
				}
			} else	if ((Check & CheckMethods.Plus) != 0) {
				if (! IsPlus())	return false;
			} else if ((Check & CheckMethods.GE) != 0 && (Check & CheckMethods.LE) != 0) {
				if (! IsGELE())	return false;
			} else if ((Check & CheckMethods.GT) != 0 && (Check & CheckMethods.LT) != 0) {
				if (! IsGTLT())	return false;
			} else if ((Check & CheckMethods.GT) != 0 && (Check & CheckMethods.LE) != 0) {
				if (! IsGTLE())	return false;
			} else if ((Check & CheckMethods.GE) != 0 && (Check & CheckMethods.LT) != 0) {
				if (! IsGELT())	return false;
			} else if ((Check & CheckMethods.GE) != 0) {
				if (! IsGE())	return false;
			} else if ((Check & CheckMethods.GT) != 0) {
				if (! IsGT())	return false;
			} else if ((Check & CheckMethods.LE) != 0) {
				if (! IsLE())	return false;
			} else if ((Check & CheckMethods.LT) != 0) {
				if (! IsLT())	return false;
			}
			return true;
		}

		//----------------------------------------------
		// チェック内部Method
		private bool CanConvert()
		{
			try {
				// Conversion follows the current culture. With an int Init of 0, "12" gives 12,
				// while "1.5" throws and leads to the integer message.
				Value = Convert.ChangeType(Text, Init.GetType());
				return true;
			} catch {
				var aStart = Resource.GetString("「");
				var aEnd   = Resource.GetString("」");
				var aM1 = Resource.GetString("には整数を入力してください。");
				var aM2 = Resource.GetString("には数字を入力してください。");
				var aM3 = Resource.GetString("には実数を入力してください。");
				var aM4 = Resource.GetString("は不正な値です。");
				if (Init.GetType() == typeof(int)) {
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aM1);
				} else if (Init.GetType() == typeof(decimal)) {
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aM2);
				} else if (Init.GetType() == typeof(double)) {
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aM3);
				} else {
					ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aM4);
				}
				return false;
			}
		}
		private bool IsYear()
		{
			// Min is overwritten with 1925 on every call, replacing any configured minimum. The
			// (int) cast needs an int Init. The stored Year is later used by IsDay.
			Min = 1925;
			if (! IsGE()) return false;
			Year = (int)Value;
			return true;
		}
		private bool IsMonth()
		{
			// Fixed limits of 1 to 12 replace any configured Min and Max; the stored Month is
			// later used by IsDay.
			Min = 1;
			Max = 12;
			if (! IsGELE()) return false;
			Month = (int)Value;
			return true;
		}
		private bool IsDay()
		{
			Min = 1;
			// Month and Year come from the last year and month fields validated; if none ran yet,
			// Month is 0 and the limit is 31, and February without a year allows 29.
			int aMax = 31;
			// For example, Month 2 with Year 2024 gives 29, Month 2 with Year 2023 gives 28, and
			// Month 4 gives 30.
			if (Month == 2) {
				aMax = (Year == 0 || DateTime.IsLeapYear(Year) ? 29 : 28);
			} else if (Month == 4 || Month == 6 || Month == 9 || Month == 11) {
				aMax--;
			}
			Max = aMax;
			return IsGELE();
		}
		private bool IsHourMinute()
		{
			int aHour, aMinute;
			// Only the success of the helper matters here; the parsed hour and minute are
			// discarded.
			if (MyConvert.TToNumeric((string)Value, out aHour, out aMinute)) {
				return true;
			} else {
				return false;
			}
		}
		private bool IsZipCode()
		{
			// Accepts only three digits, a hyphen and four digits (such as 123-4567), or exactly
			// three digits.
			var aRegex = new Regex("^[0-9]{3}\\-[0-9]{4}$");
			if (aRegex.IsMatch((string)Value)) {
				return true;
			}
			var aRegex2 = new Regex("^[0-9]{3}$");
			if (aRegex2.IsMatch((string)Value)) {
				return true;
			}
			return false;
		}
		private bool IsTelNo()
		{
			// Together the three patterns accept text of two or more characters that starts with a
			// digit or "(" and contains only digits, spaces, parentheses and hyphens, such as (03)
			// 1234-5678.
			var aRegex1 = new Regex("^[0-9][0-9- ]+$");
			if (aRegex1.IsMatch((string)Value)) {
				return true;
			}
			var aRegex2 = new Regex("^[0-9(][0-9 ()]+$");
			if (aRegex2.IsMatch((string)Value)) {
				return true;
			}
			var aRegex3 = new Regex("^[0-9(][0-9 ()-]+$");
			if (aRegex3.IsMatch((string)Value)) {
				return true;
			}
			return false;
		}
		private bool IsMeshCode()
		{
			// Exactly eight ASCII digits.
			var aRegex = new Regex("^[0-9]{8}$");
			return aRegex.IsMatch((string)Value);
		}
		private bool IsGroupCode()
		{
			// Exactly one ASCII letter, in either case.
			var aRegex = new Regex("^[A-Za-z]$");
			return aRegex.IsMatch((string)Value);
		}
		private bool IsLength()
		{
			// Counts UTF-16 characters of Value's string form. With Length 10, an 11-character
			// entry fails.
			if (Value.ToString().Length > Length) {
				var aStart = Resource.GetString("「");
				var aEnd   = Resource.GetString("」");
				var aM1 = Resource.GetString("は文字以内");
				var aM2 = Resource.GetString("文字以内で入力してください。(改行は2文字)");
				ControlInfo.Message = string.Format("{0}{1}{2}{3}{4}{5}",
					aStart, Name, aEnd, aM1, Length, aM2);
				return false;
			}
			return true;
		}
		private bool IsPlus()
		{
			// The zero is chosen to match Value's type, because the helpers unbox it to that type.
			// Types other than int, decimal and double always fail.
			if (Value.GetType() == typeof(int)) {
				if (IsGT(Value, 0)) return true;
			} else if (Value.GetType() == typeof(decimal)) {
				if (IsGT(Value, 0.0m)) return true;
			} else {
				if (IsGT(Value, 0.0)) return true;
			}
			var aStart = Resource.GetString("「");
			var aEnd   = Resource.GetString("」");
			var aM1 = Resource.GetString("には正の数を入力してください。");
			ControlInfo.Message = string.Format("{0}{1}{2}{3}", aStart, Name, aEnd, aM1);
			return false;
		}
		private bool IsGELE()
		{
			// The message shows Min, the symbol, the bracketed Name, the symbol again and Max, in
			// that order.
			if (IsGE(Value, Min) && IsLE(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("≦");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {1} {5} {6}",
					Min, aT1, aT2, Name, aT3, Max, aM1);
				return false;
			}
		}
		private bool IsGTLT()
		{
			// Same layout as IsGELE, using the strict symbol on both sides.
			if (IsGT(Value, Min) && IsLT(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("＜");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {1} {5} {6}",
					Min, aT1, aT2, Name, aT3, Max, aM1);
				return false;
			}
		}
		private bool IsGTLE()
		{
			// The message shows the strict symbol between Min and Name and the inclusive symbol
			// between Name and Max.
			if (IsGT(Value, Min) && IsLE(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("＜");
				var aT2 = Resource.GetString("≦");
				var aT3 = Resource.GetString("「");
				var aT4 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
					Min, aT1, aT3, Name, aT4, aT2, Max, aM1);
				return false;
			}
		}
		private bool IsGELT()
		{
			// The message shows the inclusive symbol between Min and Name and the strict symbol
			// between Name and Max.
			if (IsGE(Value, Min) && IsLT(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("≦");
				var aT2 = Resource.GetString("＜");
				var aT3 = Resource.GetString("「");
				var aT4 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5} {6} {7}",
					Min, aT1, aT3, Name, aT4, aT2, Max, aM1);
				return false;
			}
		}
		private bool IsGE()
		{
			// The message shows the bracketed Name, the symbol, then Min.
			if (IsGE(Value, Min)) {
				return true;
			} else {
				var aT1 = Resource.GetString("≧");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5}",
					aT2, Name, aT3, aT1, Min, aM1);
				return false;
			}
		}
		private bool IsGT()
		{
			if (IsGT(Value, Min)) {
				return true;
			} else {
				var aT1 = Resource.GetString("＞");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5}",
					aT2, Name, aT3, aT1, Min, aM1);
				return false;
			}
		}
		private bool IsLE()
		{
			if (IsLE(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("≦");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5}",
					aT2, Name, aT3, aT1, Max, aM1);
				return false;
			}
		}
		private bool IsLT()
		{
			if (IsLT(Value, Max)) {
				return true;
			} else {
				var aT1 = Resource.GetString("＜");
				var aT2 = Resource.GetString("「");
				var aT3 = Resource.GetString("」");
				var aM1 = Resource.GetString("となる値を入力してください。");
				ControlInfo.Message = string.Format("{0} {1} {2} {3} {4} {5}",
					aT2, Name, aT3, aT1, Max, aM1);
				return false;
			}
		}
		// 型が違う場合は常に偽
		private bool IsGE( Object lval, Object rval)
		{
			// Only the left value's type is checked, and the right value is unboxed to that same
			// type. For the comparisons to work, Min and Max must be boxed as exactly that type.
			// Any left type other than int, decimal or double gives false.
			if (lval.GetType() == typeof(int))	return ((int)lval		>= (int)rval);
			if (lval.GetType() == typeof(decimal)) return ((decimal)lval	>= (decimal)rval);
			return lval.GetType() == typeof(double) && ((double)lval	>= (double)rval);
		}
		private bool IsGT( Object lval, Object rval)
		{
			if (lval.GetType() == typeof(int))	return ((int)lval		> (int)rval);
			if (lval.GetType() == typeof(decimal)) return ((decimal)lval	> (decimal)rval);
			return lval.GetType() == typeof(double) && ((double)lval	> (double)rval);
		}
		private bool IsLE( Object lval, Object rval)
		{
			if (lval.GetType() == typeof(int))	return ((int)lval		<= (int)rval);
			if (lval.GetType() == typeof(decimal)) return ((decimal)lval	<= (decimal)rval);
			return lval.GetType() == typeof(double) && ((double)lval	<= (double)rval);
		}
		private bool IsLT( Object lval, Object rval)
		{
			if (lval.GetType() == typeof(int))	return ((int)lval		< (int)rval);
			if (lval.GetType() == typeof(decimal)) return ((decimal)lval	< (decimal)rval);
			return lval.GetType() == typeof(double) && ((double)lval	< (double)rval);
		}
	}
}
