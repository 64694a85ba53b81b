using System.Collections.Generic;
using System.Reflection;
using Autodesk.Connectivity.Explorer.Extensibility;
using Ixsato.EVVETIA.Common4VLT.Forms;

namespace ErpCnn2g
{
    /// <summary>
    /// Start of the connector in the vault explorer. The explorer calls it on start-up, log-on,
    /// log-off and shut-down and takes its commands: the DI-Browser over the connector's core, the
    /// About box and the Internals of the selection. On log-on it creates the core over the
    /// explorer's connection; the commands that need it are enabled from then until log-off.
    /// </summary>
    public class VePlugin : IExplorerExtension
    {
        private EcCore mEc;
        private CommandItem cmdDiBrowser = new CommandItem("DI-Browser") { Enabled = false };
        private CommandItem cmdAbout = new CommandItem("About");
        private CommandItem cmdInternals = new CommandItem("Internals") { Enabled = false };

        public VePlugin()
        {
            cmdDiBrowser.Execute += cmdDiBrowser_Execute;
            cmdAbout.Execute += cmdAbout_Execute;
            cmdInternals.Execute += cmdInternals_Execute;
        }

        public void OnStartup(IApplication application)
        {
        }

        public void OnLogOn(IApplication application)
        {
            mEc = new EcCore(application.Connection);
            // The core's DI-Browser entry enables and disables the command from now on.
            mEc.DiBrowser.Command = cmdDiBrowser;
            cmdDiBrowser.Enabled = true;
            cmdInternals.Enabled = true;
        }

        public void OnLogOff(IApplication application)
        {
            cmdDiBrowser.Enabled = false;
            cmdInternals.Enabled = false;
            mEc = null;
        }

        public void OnShutdown(IApplication application)
        {
        }

        public IEnumerable<CommandSite> CommandSites()
        {
            var site = new CommandSite(EcCore.EcAppName);
            site.Commands.AddRange(new[] { cmdDiBrowser, cmdAbout, cmdInternals });
            return new[] { site };
        }

        /// <summary>
        /// The window is licensed: when its licence is refused, the command stays enabled and the
        /// refusal goes to the host. While the window is open the command is disabled; closing the
        /// window enables it again.
        /// </summary>
        private void cmdDiBrowser_Execute(object sender, CommandItemEventArgs e)
        {
            var frm = new DataInterfaceBrowser.DiBrowser(mEc);
            mEc.DiBrowser.Enabled = false;
            frm.Show();
        }

        private void cmdAbout_Execute(object sender, CommandItemEventArgs e)
        {
            using (var frm = new AboutBox(Assembly.GetExecutingAssembly()))
                frm.ShowDialog();
        }

        private void cmdInternals_Execute(object sender, CommandItemEventArgs e)
        {
            using (var frm = new Internals(e))
                frm.ShowDialog();
        }
    }
}
