/*
 * Checks the ComTool helpers one at a time through their public calls: input checks on a TextBox
 * and the message each failure leaves, lenient number and time parsing, the saved work folder, CSV
 * writing and reading, fixed-width Shift_JIS fields, and log appending. Tests that save the work
 * folder first read the current value and write it back in a finally block, so the machine's own
 * setting survives a failing assertion.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ComTool;
using Xunit;

public class ComToolTests
{
	/// <summary>
	/// Wraps one TextBox, labelled 角度, in a single-item list and returns IsValidated's verdict; the
	/// failure text is read afterwards from the static ControlInfo.Message, so each Message
	/// assertion refers to the Validate call just before it.
	/// </summary>
	static bool Validate(string text, object init, CheckMethods check, object min = null, object max = null)
	{
		var infos = new List<ControlInfo> { new ControlInfo(new TextBox { Text = text }, "角度", init, check, min, max) };
		return ControlInfo.IsValidated(infos);
	}

	[Fact]
	public void ControlInfoRejectsTextThatIsNotANumberWithItsMessage()
	{
		Assert.False(Validate("abc", 0m, CheckMethods.IsFloat));
		Assert.Equal("「角度」には数字を入力してください。", ControlInfo.Message);
	}

	[Fact]
	public void ControlInfoDialogNamesCheckWhatTheySay()
	{
		// required, blank allowed, positive, and a range with its bounds
		Assert.False(Validate("", 0m, CheckMethods.FromToNotEmpty));
		Assert.Equal("「角度」を入力してください。", ControlInfo.Message);
		// With AllowBlank a blank entry passes even though range flags are also set.
		Assert.True(Validate("", 0m, CheckMethods.DecimalMethod | CheckMethods.AllowBlank | CheckMethods.NumberLessThan, 0m, 100m));
		Assert.False(Validate("0", 0m, CheckMethods.IsFloat | CheckMethods.IsRangeOver_IsStrictEqual));
		Assert.Equal("「角度」には正の数を入力してください。", ControlInfo.Message);
		// The range 0 to 100 keeps 0 and rejects 100, matching the ≦ and ＜ in the message below.
		Assert.True(Validate("0", 0m, CheckMethods.DecimalMethod | CheckMethods.NumberLessThan, 0m, 100m));
		Assert.False(Validate("100", 0m, CheckMethods.DecimalMethod | CheckMethods.NumberLessThan, 0m, 100m));
		Assert.Equal("0 ≦ 「 角度 」 ＜ 100 となる値を入力してください。", ControlInfo.Message);
		// Here init is the int 0 rather than 0m, and 10.5 fails with the integer message.
		Assert.False(Validate("10.5", 0, CheckMethods.DecimalMethod));
		Assert.Equal("「角度」には整数を入力してください。", ControlInfo.Message);
		// a day in February with no year entered may be the 29th
		Assert.True(ControlInfo.IsValidated(new List<ControlInfo> {
			new ControlInfo(new TextBox { Text = "2" }, "月", 0, CheckMethods.Valid | CheckMethods.Month),
			new ControlInfo(new TextBox { Text = "29" }, "日", 0, CheckMethods.Valid | CheckMethods.Day) }));
	}

	[Fact]
	public void MyConvertReadsPaddedAndBlankFieldsLeniently()
	{
		Assert.Equal(12.345, MyConvert.ToDouble("  12.345"));
		Assert.Equal(0, MyConvert.ToDouble(""));
		// Trailing text after the number is dropped, so -3.5abc reads as -3.5.
		Assert.Equal(-3.5, MyConvert.ToDouble("-3.5abc"));
		Assert.Equal(0, MyConvert.ToInt("0.5"));
		Assert.Equal(123, MyConvert.ToInt("  123"));
		int h, m;
		Assert.True(MyConvert.TToNumeric("9:05", out h, out m));
		Assert.Equal(9, h);
		Assert.Equal(5, m);
		// An hour of 24 is refused.
		Assert.False(MyConvert.TToNumeric("24:00", out h, out m));
	}

	[Fact]
	public void WorkFolderSetAndSavedIsTheIniFolderOfTheNextRun()
	{
		var saved = new MyWorkPath().WorkFolderPath;
		try {
			var work = new MyWorkPath { WorkFolderPath = Path.GetTempPath() };
			work.Save();
			Assert.Equal(Path.GetTempPath(), new MyWorkPath().IniFolderPath);
			// A blank work folder still yields an IniFolderPath that exists on disk.
			work.WorkFolderPath = "";
			work.Save();
			Assert.True(Directory.Exists(new MyWorkPath().IniFolderPath));
		} finally {
			new MyWorkPath { WorkFolderPath = saved }.Save();
		}
	}

	[Fact]
	public void CsvSaveAndLoadKeepFieldsAndSkipHeaderAndFooter()
	{
		var table = new DataTable();
		table.Columns.Add("a", typeof(string));
		table.Columns.Add("b", typeof(int));
		table.Rows.Add("東京", 1);
		table.Rows.Add("大阪 \"北\"", 2);
		table.Rows.Add("札幌", 3);
		string path = Path.GetTempFileName();
		CSVTool.Save(table, path);
		// The first line of the file is the first row, so no header is written, and both fields
		// are quoted, the int included.
		Assert.Equal("\"東京\",\"1\"", File.ReadAllLines(path, CSVTool.Encoding)[0]);

		var loaded = table.Clone();
		// Skipping one leading and one trailing line leaves only the middle row; its embedded
		// quotes come back intact and column b comes back as the int 2.
		CSVTool.Load(loaded, path, 1, 1);
		Assert.Single(loaded.Rows);
		Assert.Equal("大阪 \"北\"", loaded.Rows[0][0]);
		Assert.Equal(2, loaded.Rows[0][1]);
		Assert.Equal(new List<string> { "x", "", "y z" }, CSVTool.Split("x,,\"y z\""));
		// a space before a quoted field, and a quote inside a field that is not quoted
		Assert.Equal(new List<string> { "a", "b", "5\"" }, CSVTool.Split("a, \"b\",5\""));
	}

	[Fact]
	public void MBStringSplitsAndConcatsFixedWidthShiftJisBytes()
	{
		// 表 is two Shift_JIS bytes, so left-aligned in 4 it gets 2 spaces, and 12 right-aligned in
		// 5 gets 3: 9 bytes from 8 characters.
		string record = MBString.Concat(new[] { "表", "12" }, new[] { 4, 5 }, new[] { 'l', 'r' }, ' ');
		Assert.Equal("表     12", record);
		Assert.Equal(9, MBString.GetLength(record));
		Assert.Equal(new[] { "表  ", "   12" }, MBString.Split(record, new[] { 4, 5 }));
	}

	[Fact]
	public void MyLogAppendsOrStartsAfresh()
	{
		string path = Path.GetTempFileName();
		new MyLog(path, true).WriteLine("一行目");
		new MyLog(path, true).AppendLog("二行目");
		var lines = File.ReadAllLines(path, System.Text.Encoding.GetEncoding("Shift_JIS"));
		Assert.Equal("一行目", lines[0]);
		// AppendLog puts a bracketed prefix before the text.
		Assert.EndsWith("] 二行目", lines[1]);
		// With false the file is started afresh and only the new line remains.
		new MyLog(path, false).WriteLine("new");
		Assert.Equal(new[] { "new" }, File.ReadAllLines(path));
	}
}
