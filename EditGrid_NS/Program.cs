/*
 * Starts the Windows Forms application: it enables visual styles, turns off compatible text
 * rendering and runs the DepRank form until it closes.
 */
using System;
using System.Windows.Forms;

namespace EditGrid_NS
{
    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new DepRank());
        }
    }
}
