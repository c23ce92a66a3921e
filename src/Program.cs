/*
 * Starts the Windows Forms app on an STA thread and runs Form1 until it closes.
 */
using System;
using System.Windows.Forms;
namespace 简体中文美式键盘
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }
    }
}
