/*
 * Reports whether a name refers to an existing file, rejecting names that end in a backslash or
 * colon, existing directories and any path that throws.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ComTool
{
	public class FileTool
	{
		public static bool IsValidFilePath(string aFileName)
		{
			try {
				string aFullPath = aFileName;
				if (aFullPath.EndsWith("\\") || aFullPath.EndsWith(":")) return false;
				if (Directory.Exists(aFullPath)) return false;
				aFullPath = Path.GetFullPath(aFileName);
				if (File.Exists(aFullPath)) return true;
				return false;
			} catch {
				return false;
			}
		}
	}
}
