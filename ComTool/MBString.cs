/*
 * Works on text by byte positions in the static Encoding (Shift-JIS by default) instead of by
 * character index, for fixed-width byte layouts. Each method encodes the text to bytes, then cuts,
 * removes, inserts, pads or places bytes, and decodes the result. Changing Encoding affects every
 * caller.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace ComTool
{
	/// <summary>
	/// Multi Byte System String class
	/// SHIFT-JIS文字列の扱い相性を考慮したStringクラス
	/// </summary>
	public static class MBString
	{
		public static Encoding Encoding { get; set; } = Encoding.GetEncoding("Shift-JIS");
		/// <summary>
		/// 文字列のbyte長を求める
		/// </summary>
		public static int GetLength(string text)
		{
			// In Shift-JIS, ASCII characters take one byte and kana or kanji take two, so "aあ" has
			// length 3.
			return Encoding.GetBytes(text).Length;
		}
		/// <summary>
		/// 文字列の切り出し。一般のString.Substringの説明参照。
		/// </summary>
		/// <param name="startIndex">0ベースで指定。</param>
		/// <param name="length">length>0で指定</param>
		public static string Substring(string text, int startIndex, int length)
		{
			Byte[] aByte = Encoding.GetBytes(text);
			// startIndex and length count bytes. For example, on "aあb", a start of 1 and a length
			// of 2 give "あ".
			return Encoding.GetString(aByte, startIndex, length);
		}
		/// <summary>
		/// 文字列をbyte位置で分割
		/// </summary>
		/// <param name="startIndex">切り出し開始位置の配列</param>
		/// <param name="length">切り出し文字列の長さの配列</param>
		public static string[] Split(string text, int[] startIndex, int[] length)
		{
			Byte[] aByte = Encoding.GetBytes(text);
			string[] aText = new string[startIndex.Length];
			for (int i = 0; i < startIndex.Length; i++) {
				// Each range is read independently, so ranges may overlap or leave gaps.
				aText[i] = Encoding.GetString(aByte, startIndex[i], length[i]);
			}
			return aText;
		}
		/// <summary>
		/// 文字列をbyte位置で分割（開始位置の指定無し）
		/// </summary>
		/// <param name="length">切り出し文字列の長さの配列</param>
		public static string[] Split(string text, int[] length)
		{
			Byte[] aByte = Encoding.GetBytes(text);
			string[] aText = new string[length.Length];
			int position = 0;
			// Ranges run back to back from byte 0. For example, lengths {1,2} on "aあb" give "a"
			// and "あ", and bytes past the sum are dropped.
			for (int i = 0; i < length.Length; i++) {
				aText[i] = Encoding.GetString(aByte, position, length[i]);
				position += length[i];
			}
			return aText;
		}
//////////////////////////////////////////////////////////////////////
		/// <summary>
		/// 指定文字列を削除
		/// </summary>
		/// <param name="text">対象文字列</param>
		/// <param name="startIndex">削除開始位置</param>
		/// <param name="length">削除長さ</param>
		public static string Remove(string text, int startIndex, int length)
		{
			List<Byte> aByte = new List<byte>(Encoding.GetBytes(text));
			// startIndex and length are byte counts, as in Substring.
			aByte.RemoveRange(startIndex, length);
			return Encoding.GetString(aByte.ToArray());
		}
		/// <summary>
		/// 指定位置に文字列挿入
		/// </summary>
		public static string Insert(string text, int startIndex, string insertText)
		{
			List<Byte> aByteList = new List<byte>(Encoding.GetBytes(text));
			var aByte = Encoding.GetBytes(insertText);
			aByteList.InsertRange(startIndex, aByte);
			return Encoding.GetString(aByteList.ToArray());
		}
//////////////////////////////////////////////////////////////////////
		public static string PadRight(string text, int totalWidth, char paddingChar)
		{
			// A buffer of totalWidth padding characters is overwritten from the start with the
			// text's bytes. The padding character must be single-byte for the buffer to be
			// totalWidth bytes, and the text must not be longer than the buffer. For example, "aあ"
			// padded to 5 with spaces becomes "aあ" plus two spaces.
			Byte[] result = Encoding.GetBytes(new String(paddingChar,totalWidth));
			Byte[] aByte = Encoding.GetBytes(text);
			Array.Copy(aByte, result, aByte.Length);
			return Encoding.GetString(result);
		}
		public static string PadLeft(string text, int totalWidth, char paddingChar)
		{
			Byte[] result = Encoding.GetBytes(new String(paddingChar, totalWidth));
			Byte[] aByte = Encoding.GetBytes(text);
			// Copies the text backwards from the buffer's last byte, so it is right-aligned. For
			// example, "12" padded to 5 with '0' becomes "00012".
			ReverseCopy(aByte, aByte.Length-1, result, totalWidth-1, aByte.Length);
			return Encoding.GetString(result);
		}
		/// <summary>
		/// 文字列の結合。開始位置を指定して配置する
		/// </summary>
		public static string Concat(string[] texts, int[] startIndex, int[] length, char[] adjust, char paddingChar)
		{
			// The total width comes from the last field's start plus its length, so the last entry
			// must be the field that ends furthest right.
			int total = startIndex[startIndex.Length-1] + length[length.Length-1];
			Byte[] result = Encoding.GetBytes(new String(paddingChar,total));
			for (int i = 0; i < length.Length; i++) {
				Byte[] aByte = Encoding.GetBytes(texts[i]);
				// An 'r' or 'R' right-aligns the text within its field, and any other character
				// left-aligns it. Each text should encode to no more bytes than its field width.
				if (Char.ToLower(adjust[i]) == 'r') {
					ReverseCopy(aByte, aByte.Length-1, result, startIndex[i]+length[i]-1, aByte.Length);
				} else {
					Array.Copy(aByte, 0, result, startIndex[i], aByte.Length);
				}
			}
			return Encoding.GetString(result);
		}
		/// <summary>
		/// strings
		/// </summary>
		public static string Concat(string[] texts, int[] length, char[] adjust, char paddingChar)
		{
			int total = 0;
			for (int i = 0; i <length.Length; i++ ) {
				total = total + length[i];
			}
			Byte[] result = Encoding.GetBytes(new String(paddingChar,total));
			int startIndex = 0;
			for (int i = 0; i < length.Length; i++) {
				Byte[] aByte = Encoding.GetBytes(texts[i]);
				if (Char.ToLower(adjust[i]) == 'r') {
					ReverseCopy(aByte, aByte.Length-1, result, startIndex+length[i]-1, aByte.Length);
				} else {
					Array.Copy(aByte, 0, result, startIndex, aByte.Length);
				}
				// Fields sit back to back. For example, texts {"ab","7"} with widths {4,3},
				// alignment {'l','r'} and space padding give "ab    7".
				startIndex = startIndex + length[i];
			}
			return Encoding.GetString(result);
		}
		/// <summary>
		/// Copies backwards, so both indexes are the last positions to copy from and to.
		/// </summary>
		private static void ReverseCopy(Array sourceArray, int sourceIndex, Array destinationArray, int destinationIndex, int length)
		{
			for (int i = 0; i < length; i++) {
				destinationArray.SetValue(sourceArray.GetValue(sourceIndex-i), destinationIndex-i);
			}
		}
	}
}
