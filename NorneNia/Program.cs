using System;
using System.Windows.Forms;
using SydaVan.NorneNia;

namespace NorneNia
{
    /// <summary>
    /// Start of the main window. Its constructor checks the licence first and ends the process when none is held.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.Run(new fmMain());
        }
    }
}
