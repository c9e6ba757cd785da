/*
 * Writes timing lines to debug output: Start restarts the timer and Stop halts it, each formatting
 * the current clock time and elapsed milliseconds into the given format.
 */
using System.Diagnostics;

namespace ComTool
{
	/// <summary>
	/// 処理時間の計測。書式の {0} に時刻、{1} に Start からの経過ミリ秒を入れてデバッグ出力に書く。
	/// </summary>
	public class StopWatch
	{
		readonly Stopwatch myWatch = new Stopwatch();

		public void Start(string format)
		{
			myWatch.Restart();
			Write(format);
		}

		public void Stop(string format)
		{
			myWatch.Stop();
			Write(format);
		}

		void Write(string format)
		{
			Debug.WriteLine(string.Format(format, System.DateTime.Now.ToString("HH:mm:ss.fff"), myWatch.ElapsedMilliseconds));
		}
	}
}
