using System;
using System.Reflection;

using System.Windows.Forms;

using System.IO;

namespace ComTool
{
	/// <summary>
	/// My.Applicationクラス相当 (アクセスするアプリケーション毎に初めからプロパティを用意しておく)
	/// </summary>
	public static class MyApplication
	{
		// コピーライト文字列取得
		public static string Copyright   { get; private set; } = string.Empty;
		// 説明文字列取得
		public static string Description { get; private set; } = string.Empty;
		// バージョン文字列取得
		public static string ProductVersionString
		{
			get {
				string[] ver = Application.ProductVersion.Split('.');
				return string.Format("Version {0}.{1}", ver[0], ver[1]);
			}
		}
		//	アプリケーションの存在しているフォルダ
		public static string StartupPath
		{
			get { return Application.StartupPath; }
		}
		public static string UserAppDataPath
		{
			get {
				string path = Application.UserAppDataPath;
				// The folder is created on read so callers can write to it at once.
				if (!Directory.Exists(path))  Directory.CreateDirectory(path);
				return path;
			}
		}
		public static string LocalUserAppDataPath
		{
			get {
				string path = Application.LocalUserAppDataPath;
				if (!Directory.Exists(path))  Directory.CreateDirectory(path);
				return path;
			}
		}
		//	テンポラリフォルダ
		static string TempFolder_p = string.Empty;
		public static string TempFolder
		{
			get {
				// An empty value means no folder has been chosen yet, so setting "" makes the next
				// read choose again. The order tried is TEMP with the product name appended, then
				// TMP the same way, then a Temp subfolder of the local user data folder.
				if (TempFolder_p == string.Empty) {
					string aPath;
					aPath = Environment.GetEnvironmentVariable("TEMP");
					// GetEnvironmentVariable returns null, not "", for an unset variable.
					if (!string.IsNullOrEmpty(aPath)) {
						aPath = aPath + "\\" + Application.ProductName;
					} else {
						aPath = Environment.GetEnvironmentVariable("TMP");
						if (!string.IsNullOrEmpty(aPath)) {
							aPath = aPath + "\\" + Application.ProductName;
						} else {
							aPath = LocalUserAppDataPath;
							if (aPath != "") {
								aPath = aPath + "\\Temp";
							} else {
								aPath = ".\\Temp";
							}
						}
					}
					if (!Directory.Exists(aPath)) Directory.CreateDirectory(aPath);
					TempFolder_p = aPath;
				}
				return TempFolder_p;
			}
			set {
				// A folder given here is stored as is and is not created.
				TempFolder_p = value;
			}
		}
		static MyApplication()
		{
			// If an attribute is absent, the matching property stays an empty string.
			Assembly aAssembly = Assembly.GetEntryAssembly();
			object[] customAttributes;
			customAttributes = aAssembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
			if (customAttributes.Length > 0)	Copyright = ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
			customAttributes = aAssembly.GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
			if (customAttributes.Length > 0)	Description = ((AssemblyDescriptionAttribute)customAttributes[0]).Description;
		}
	}
}
