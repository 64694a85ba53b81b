// Stand-in for the explorer host's extension API (Autodesk.Connectivity.Explorer.Extensibility): the
// interface that an explorer extension implements, and the command sites and command items that it
// offers. Plain types written from what ErpCnn2g's start class needs; the host (or an example or a
// test in the host's place) calls the extension and runs its commands.
using System;
using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    /// <summary>An extension that the explorer loads and calls on start-up, log-on, log-off and shut-down.</summary>
    public interface IExplorerExtension
    {
        void OnStartup(IApplication application);
        void OnLogOn(IApplication application);
        void OnLogOff(IApplication application);
        void OnShutdown(IApplication application);

        /// <summary>The places (menus) with the commands that the extension offers.</summary>
        IEnumerable<CommandSite> CommandSites();
    }

    public class CommandSite
    {
        public CommandSite(string label) { Label = label; Commands = new List<CommandItem>(); }

        public string Label { get; private set; }
        public List<CommandItem> Commands { get; private set; }
    }

    public class CommandItem
    {
        public CommandItem(string label) { Label = label; Enabled = true; }

        public string Label { get; set; }
        public bool Enabled { get; set; }
        public event EventHandler<CommandItemEventArgs> Execute;

        /// <summary>The host's part: runs an enabled command on the given context; a disabled one does nothing.</summary>
        public void Run(IApplicationContext context)
        {
            if (Enabled && Execute != null)
                Execute(this, new CommandItemEventArgs(context));
        }
    }
}
