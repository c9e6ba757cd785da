/*
 * Reads and writes comma-separated text through DataTable objects, using the static Encoding
 * (Shift_JIS by default) in both directions. Split breaks one line into trimmed fields and
 * understands double-quoted fields with doubled inner quotes. Load reads every line after a header
 * count, drops a footer count, splits each line and fills rows of a table whose columns the caller
 * has already set up. Both Save overloads quote every field and double inner quotes, so Split can
 * read their output back. Encoding and NewLine are static, so a change affects every later call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using System.IO;

namespace ComTool
{
	/// <summary>
	/// CSVファイルを読み込み
	/// </summary>
	public static class CSVTool
	{
		public static Encoding	Encoding	{ get;set; } = Encoding.GetEncoding("Shift_JIS");
		public static string	NewLine		{ get;set; } = Environment.NewLine;
		/// <summary>
		/// CSVファイル１行の列分解
		/// </summary>
		public static List<string> Split( string line )
		{
			// Each pass of the loop removes one field from the front of aText. For example,
			// a,"b,""c""",d gives a, then b,"c", then d.
			var aList = new List<string>();
			string aValue;
			var aText = line;
			// The loop stops as soon as only blanks remain. A blank line therefore gives an empty
			// list, and "a," gives just one field with nothing for the final comma.
			while (aText.Trim() != "" ) {
				int quoteStart = aText.IndexOf("\"");
				// A quote opens a quoted field only at the field's start, after any spaces.
				if (quoteStart > 0 && aText.Substring(0, quoteStart).Trim() != "") quoteStart = -1;
				// The closing quote is the first one after the opening quote that is not doubled.
				int quoteEnd = aText.IndexOf("\"", quoteStart + 1);
				while (quoteEnd >= 0 && quoteEnd + 1 < aText.Length && aText[quoteEnd + 1] == '"') quoteEnd = aText.IndexOf("\"", quoteEnd + 2);
				int comma = aText.IndexOf(",");
				// A comma in the first position means an empty field, and this case is checked
				// before any quote handling.
				if (comma == 0) {
					aValue = "";
					aText = aText.Substring(1);
				} else if (quoteStart < 0) {
					if (comma < 0) {
						aValue = aText;
						aText = "";
					} else {
						aValue = aText.Substring(0,comma);
						aText = aText.Substring(comma+1);
					}
				} else if (comma < quoteStart && comma >= 0) {
					aValue = aText.Substring(0,comma);
					aText = aText.Substring(comma+1);
				} else {
					if (quoteEnd == quoteStart + 1 ) {
						aValue = "";
					} else {
						aValue = aText.Substring( quoteStart + 1, quoteEnd-quoteStart-1).Replace("\"\"", "\"");
					}
					// Skips the closing quote and the one character after it, which is normally
					// the separating comma.
					if (comma < 0 || aText.Length < quoteEnd+2) {
						aText = aText.Substring(quoteEnd+1);
					} else {
						aText = aText.Substring(quoteEnd+2);
					}
				}
				// Every value is trimmed, including text that was inside quotes.
				aList.Add(aValue.Trim());
			}
			return aList;
		}
		/// <summary>
		/// CSVファイルをDataTableに読み込む(ヘッダ，フッタスキップ付き)
		/// </summary>
		/// <param name="table"> 列の型設定済みのDataTable</param>
		public static DataTable Load(DataTable table, string aPath, int aHeaderSkip , int aFooterSkip)
		{
			// Existing rows are removed, so the file replaces the table's contents rather than
			// adding to them.
			table.Clear();
			using (FileStream fs = new FileStream(aPath, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (StreamReader sr = new StreamReader(fs,Encoding)) {
				var aList = new List<string>();
				string aLine = null;
				for (int i = 0; i < aHeaderSkip; i++) {
					aLine = sr.ReadLine();
				}
				// All remaining lines are buffered first because the footer count can only be
				// taken off once the total is known.
				while ((aLine = sr.ReadLine()) != null) {
					aList.Add(aLine);
				}
				// When aFooterSkip is at least the number of remaining lines, no rows are added.
				for (int i = 0; i < aList.Count - aFooterSkip; i++ ) {
					aLine = aList[i];
					var token = Split(aLine);
					// Extra fields are ignored, and columns with no matching field keep their
					// default value.
					int length = Math.Min(table.Columns.Count, token.Count);
					DataRow row = table.NewRow();
					for (int n = 0; n < length; n++) {
						// Empty fields are not assigned, so the column keeps its default value.
						// Conversion of non-empty text to the column's type is left to the
						// DataRow.
						if (token[n] != "") {
							row[n] = token[n];
						}
					}
					table.Rows.Add(row);
				}
			}
			return table;
		}

		/// <summary>
		/// CSVファイルをDataTableに読み込む(ヘッダ行数付き)
		/// </summary>
		public static DataTable Load(DataTable table, string aPath, int aSkip)
		{
			return Load(table, aPath, aSkip, 0);
		}

		/// <summary>
		/// CSVファイルをDataTableに読み込む
		/// </summary>
		public static DataTable Load(DataTable table, string aPath)
		{
			return Load(table, aPath, 0);
		}
		/// <summary>
		/// DataTableの内容をCSVへ保存
		/// </summary>
		public static void Save(DataTable table, string aPath)
		{
			// The file is overwritten (append is false). Only data rows are written, with no
			// header line.
			using (StreamWriter sw = new StreamWriter(aPath, false, Encoding)) {
				sw.NewLine = NewLine;
				int count = table.Columns.Count;
				foreach (DataRow row in table.Rows) {
					for (int i = 0; i < count; i++) {
						if (i>0) sw.Write(",");
						// Every field is quoted, and an inner quote is doubled for Split.
						sw.Write("\"{0}\"",row[i].ToString().Replace("\"", "\"\""));
					}
					sw.WriteLine();
				}
			}
		}
		/// <summary>
		/// DataViewの内容をCSVファイルへ保存
		/// </summary>
		public static void Save(DataView view, string aPath)
		{
			using (StreamWriter sw = new StreamWriter(aPath,false,Encoding)) {
				sw.NewLine = NewLine;
				int count = view.Table.Columns.Count;
				// Goes through the view's rows, so its sort order and row filter decide which rows
				// are written and in what order.
				for (int i = 0; i < view.Count; i++ ) {
					var row = view[i];
					for (int j = 0; j < count; j++ ) {
						if (j>0) sw.Write(",");
						sw.Write("\"{0}\"",row[j].ToString().Replace("\"", "\"\""));
					}
					sw.WriteLine();
				}
			}
		}
	}
}
