/*
 * Starts the Windows Forms message loop on the main PelvoLio window.
 */
using System;
using System.Windows.Forms;

namespace PelvoLio
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new PelvoLio());
        }
    }
}
