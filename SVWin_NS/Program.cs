using System;
using System.Windows.Forms;

namespace SVWin_NS
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new SVWin());
        }
    }
}
