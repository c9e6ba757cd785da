/*
 * Keeps the work folder path in a one-line UTF-8 file under the user's application data folder;
 * the constructor reads only the first line, and Save writes it back after creating the folder.
 */
using System;
using System.IO;
using System.Text;

namespace ComTool
{
	/// <summary>
	/// 作業フォルダの設定。ユーザーごとの設定ファイルに1行で保存し、各プログラムで共有する。
	/// 設定ファイル (.ini) は作業フォルダに置く。作業フォルダが未設定なら設定ファイルのフォルダに置く。
	/// </summary>
	public class MyWorkPath
	{
		internal static readonly string SettingFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ComTool");
		static readonly string SettingFile = Path.Combine(SettingFolder, "WorkPath.txt");

		public MyWorkPath()
		{
			WorkFolderPath = File.Exists(SettingFile) ? (File.ReadAllText(SettingFile, Encoding.UTF8).Split('\n')[0].TrimEnd('\r')) : "";
		}

		public string WorkFolderPath { get; set; }

		public string IniFolderPath
		{
			get {
				// An empty work folder falls back to the setting folder, which is created here so
				// callers can write into it.
				if (WorkFolderPath != "") return WorkFolderPath;
				Directory.CreateDirectory(SettingFolder);
				return SettingFolder;
			}
		}

		public void Save()
		{
			Directory.CreateDirectory(SettingFolder);
			File.WriteAllText(SettingFile, WorkFolderPath + Environment.NewLine, Encoding.UTF8);
		}
	}
}
