// Stand-in for the explorer host's extensibility types (Autodesk.Connectivity.Explorer.Extensibility)
// that the suite's code reads: the application with its connection, the command arguments and the
// current selection. Plain types that the host (or a test) fills.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public enum SelectionTypeId { File, FileVersion, Folder, Item, ChangeOrder, CustomEntity, Other }

    public interface ISelection
    {
        long Id { get; }
        string Label { get; }
        SelectionTypeId TypeId { get; }
    }

    public interface IApplication
    {
        Connection Connection { get; }
    }

    public interface IApplicationContext
    {
        IEnumerable<ISelection> CurrentSelectionSet { get; }
        IApplication Application { get; }
    }

    public class CommandItemEventArgs : System.EventArgs
    {
        public CommandItemEventArgs(IApplicationContext context) { Context = context; }

        public IApplicationContext Context { get; private set; }
    }
}
