using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Autodesk.Connectivity.Explorer.Extensibility;
using VaultStub;

namespace ErpCnn2g.Example
{
    /// <summary>
    /// Does the explorer's part for the ERP connector add-in: logs in to a stand-in vault with one
    /// file, loads the extension, logs on, runs each of its commands on a selection of that file and
    /// prints what happens. Windows that a command opens are printed and closed.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var server = new VaultServer();
            server.AddUser("Administrator");
            var file = server.AddFile("$/Designs", "Bracket.ipt", Encoding.UTF8.GetBytes("bracket"));

            var app = new ExplorerApplication(Host.LogIn(server, "Administrator"));
            app.CurrentSelectionSet = new[] { new Selection(file.MasterId, file.Name, SelectionTypeId.File) };

            var extension = new VePlugin();
            extension.OnStartup(app);
            extension.OnLogOn(app);
            Console.WriteLine($"Logged on to {app.Connection.Vault} as {app.Connection.UserName}");

            var closer = new Timer { Interval = 1000 };
            closer.Tick += (s, e) => { foreach (Form frm in Application.OpenForms.Cast<Form>().ToList()) { Print(frm); frm.Close(); } };
            foreach (var site in extension.CommandSites())
                foreach (var cmd in site.Commands)
                {
                    Console.WriteLine($"{site.Label} > {cmd.Label}{(cmd.Enabled ? "" : " (disabled)")}");
                    closer.Start();
                    try
                    {
                        cmd.Run(app);
                        Console.WriteLine("  done");
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"  {ex.GetBaseException().GetType().Name}: {ex.GetBaseException().Message}");
                    }
                    closer.Stop();
                }

            extension.OnLogOff(app);
            extension.OnShutdown(app);
        }

        /// <summary>
        /// The window's title and the texts of its text boxes.
        /// </summary>
        static void Print(Control ctl)
        {
            if (ctl is Form)
                Console.WriteLine($"  window \"{ctl.Text}\"");
            else if (ctl is TextBoxBase && ctl.Text.Length > 0)
                Console.WriteLine("    " + ctl.Text.Replace("\r\n", "\n").Replace("\n", "\n    "));
            foreach (Control child in ctl.Controls)
                Print(child);
        }
    }
}
