using System;

namespace ComTool
{
	/// <summary>
	/// ControlInfo の入力チェック方法。後半の名前は各画面で使うチェックを前半のビットの組合せで表したもの。
	/// </summary>
	[Flags]
	public enum CheckMethods
	{
		Input		= 0x0001,	// 必須
		Valid		= 0x0002,	// Init の型に変換できること
		Length		= 0x0004,
		Year		= 0x0008,
		Month		= 0x0010,
		Day			= 0x0020,
		HourMinute	= 0x0040,
		ZipCode		= 0x0080,
		TelNo		= 0x0100,
		MeshCode	= 0x0200,
		GroupCode	= 0x0400,
		Plus		= 0x0800,
		GE			= 0x1000,
		LE			= 0x2000,
		GT			= 0x4000,
		LT			= 0x8000,

		// 実数 (必須)
		IsFloat = Input | Valid,
		// 0 より大きいこと
		IsRangeOver_IsStrictEqual = Plus,
		// 数値 (必須)
		FromToNotEmpty = Input | Valid,
		// 数値 (空欄可)
		FromToEmpty = Valid,
		// 0 より大きい数値 (必須)
		FromToGTZeroLTWidth = Input | Valid | Plus,
		// 数値 (空欄可)
		DecimalMethod = Valid,
		// 空欄可 (Input を付けないことで空欄を許す)
		AllowBlank = 0,
		// Min ≦ 値 ＜ Max
		NumberLessThan = GE | LT,
		// 正の数
		NumberPlus = Plus,
	}
}
