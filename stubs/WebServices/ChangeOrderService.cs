// Stand-in for the vault server's ChangeOrderService, answering from the in-memory vault of stubs/Server.
using System;
using System.Linq;
using VaultStub;

namespace Autodesk.Connectivity.WebServices
{
    using Autodesk.Connectivity.WebServicesTools;

    public class ChangeOrderService : ServiceBase
    {
        internal ChangeOrderService(WebServiceManager manager) : base(manager) { }

        public ChangeOrder GetChangeOrderByNumber(string number)
        {
            var co = Server.ChangeOrders.FirstOrDefault(c => c.Num == number);
            if (co == null)
                Server.Fail(1200, "Change order not found: " + number);
            return co;
        }

        public ChangeOrder[] GetChangeOrdersByIds(long[] ids) { return Server.ChangeOrders.Where(c => ids.Contains(c.Id)).ToArray(); }

        public string GetChangeOrderNumberBySchemeId(long schemeId)
        {
            var scheme = Server.NumberingSchemes.First(s => s.SchmID == schemeId);
            int next;
            Server.NumberingCounters.TryGetValue(schemeId, out next);
            Server.NumberingCounters[schemeId] = ++next;
            return scheme.Prefix + next.ToString().PadLeft(scheme.Width, '0');
        }

        public ChangeOrder AddChangeOrder(long routingId, string number, string title, string description, DateTime dueDate, long[] itemMasterIds,
            long[] attachmentMasterIds, long[] fileMasterIds, PropInstParam[] properties, object associations, object comments, long[] emailUserIds)
        {
            if (Server.ChangeOrders.Any(c => c.Num == number))
                Server.Fail(1201, "Change order number exists already: " + number);
            if (!Server.Routings.Any(r => r.Id == routingId))
                Server.Fail(1202, "Routing not found: " + routingId);
            // The item, attachment and file ids, properties, associations, comments and e-mail
            // recipients are ignored, so the new change order links to nothing. The server stores
            // all of these with the change order.
            var co = new ChangeOrder { Id = Server.NewId(), Num = number, Title = title, Descr = description, DueDate = dueDate, RoutingId = routingId, StateId = 1 };
            Server.ChangeOrders.Add(co);
            return co;
        }

        /// <summary>Reserves the change order for editing; a reserved (locked) one cannot be reserved again.</summary>
        public ChangeOrder EditChangeOrder(long id)
        {
            var co = Server.ChangeOrders.First(c => c.Id == id);
            if (co.Locked)
                Server.Fail(1203, "Change order is locked: " + co.Num);
            co.Locked = true;
            return co;
        }

        public Routing[] GetRoutingsByWorkflowId(long workflowId) { return Server.Routings.Where(r => r.WorkflowId == workflowId).ToArray(); }

        public Workflow GetDefaultWorkflow() { return Server.Workflows.First(w => w.IsDflt); }

        public Workflow[] GetAllActiveWorkflows() { return Server.Workflows.ToArray(); }

        public WorkflowInfo GetWorkflowInfo(long workflowId)
        {
            // Every workflow gets the same three fixed states, whereas the server returns the
            // states defined for that workflow.
            return new WorkflowInfo { Workflow = Server.Workflows.First(w => w.Id == workflowId), StateArray = new[] { new WorkflowState { Id = 1, Name = "Create" }, new WorkflowState { Id = 2, Name = "Open" }, new WorkflowState { Id = 3, Name = "Closed" } } };
        }
    }
}
