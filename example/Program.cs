using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Dravidor.Business;
using Dravidor.Windows.Csla;

namespace Example
{
    /// <summary>
    /// Does the host program's part: initialises the library, then opens the connection string
    /// list for this program's company and product, or for a folder given as the argument. With
    /// the argument "select" it opens the select dialog and prints the chosen connection string.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Assembly assembly = Assembly.GetExecutingAssembly();
            InitialiseHelper.Initialise(assembly, SystemIcons.Application);

            if (args.Length > 0 && args[0] == "select")
            {
                var select = new FormConnectionStringSelect(assembly.GetCompany(), assembly.GetProduct());
                if (select.ShowDialog() == DialogResult.OK && select.Selected != null)
                    Console.WriteLine(select.Selected.FormatConnectionString());
            }
            else if (args.Length > 0)
                Application.Run(new FormConnectionStringList(args[0]));
            else Application.Run(new FormConnectionStringList(assembly.GetCompany(), assembly.GetProduct()));
        }
    }
}
