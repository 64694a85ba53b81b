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

namespace VaultStub
{
    using Autodesk.Connectivity.Explorer.Extensibility;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

    /// <summary>The host's part: an explorer session with its connection and the current selection.</summary>
    public class ExplorerApplication : IApplication, IApplicationContext
    {
        public ExplorerApplication(Connection connection) { Connection = connection; CurrentSelectionSet = new List<ISelection>(); }

        public Connection Connection { get; private set; }
        public IEnumerable<ISelection> CurrentSelectionSet { get; set; }
        public IApplication Application { get { return this; } }
    }

    /// <summary>One selected object; for files the id is the master id.</summary>
    public class Selection : ISelection
    {
        public Selection(long id, string label, SelectionTypeId typeId) { Id = id; Label = label; TypeId = typeId; }

        public long Id { get; private set; }
        public string Label { get; private set; }
        public SelectionTypeId TypeId { get; private set; }
    }
}
