/*
 * Tests CoMaster's lookup of change orders by number, its creation of an editable (locked) change
 * order from a numbering scheme or a given number, its refusal of one already locked, and its
 * default workflow and routing data. xUnit creates a new CoTests for each test, so each test gets
 * a fresh TestVault and CoMaster. The constructor then adds an ECO numbering scheme, a Fast Track
 * workflow and two routings. Change orders are made either straight through the ChangeOrderService
 * or through EditableCoAvailable, whose out values carry the result and the message.
 */
using System;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Ixsato.EVVETIA.Common4VLT;
using Xunit;

namespace Tests.Common4VLT
{
    public class CoTests
    {
        readonly TestVault v = new TestVault();
        readonly CoMaster coMaster;

        public CoTests()
        {
            coMaster = new CoMaster(v.Cn);
            // A scheme for the CO class named ECO, with prefix ECO- and width 3;
            // NewEditableCoTakesNumberOfNamedSchemeOrTheGivenNumber selects it by passing "eco".
            v.Server.NumberingSchemes.Add(new NumSchm { SchmID = v.Server.NewId(), Name = "ECO", EntClassIdArray = new[] { "CO" }, Prefix = "ECO-", Width = 3 });
            var wf = new Workflow { Id = v.Server.NewId(), Name = "Fast Track" };
            v.Server.Workflows.Add(wf);
            // This routing is flagged IsDflt, yet the tests below still expect DefaultRouting to
            // be the one named Default Routing.
            v.Server.Routings.Add(new Routing { Id = v.Server.NewId(), Name = "Fast", IsDflt = true, WorkflowId = wf.Id });
            v.Server.Routings.Add(new Routing { Id = v.Server.NewId(), Name = "Review board", WorkflowId = v.Server.Workflows[0].Id });
        }

        [Fact]
        public void CoFoundByNumber()
        {
            // Added through the web service directly, so CoExists is checked against a change
            // order that CoMaster did not create.
            var added = v.Cn.WebServiceManager.ChangeOrderService.AddChangeOrder(coMaster.DefaultRouting.Id, "CO-42", "", "", DateTime.Now, null, null, null, null, null, null, null);
            ChangeOrder co;
            Assert.True(coMaster.CoExists("CO-42", out co));
            Assert.Equal(added.Id, co.Id);
            Assert.False(coMaster.CoExists("CO-43"));
        }

        [Fact]
        public void NewEditableCoTakesNumberOfDefaultScheme()
        {
            ChangeOrder co;
            bool created;
            string msg;
            // An empty name selects the vault's default scheme, not ECO, and gives CO-000001. If
            // the call fails, msg becomes the assertion message.
            Assert.True(coMaster.EditableCoAvailable("", out co, out created, out msg), msg);
            Assert.True(created);
            Assert.Equal("CO-000001", co.Num);
            Assert.True(co.Locked);
            Assert.Equal("Default Routing", v.Server.Routings.Single(r => r.Id == co.RoutingId).Name);
        }

        [Fact]
        public void NewEditableCoTakesNumberOfNamedSchemeOrTheGivenNumber()
        {
            ChangeOrder co;
            bool created;
            string msg;
            // "eco" picks the scheme named ECO regardless of case: the prefix ECO- plus the first
            // number padded to width 3 gives ECO-001.
            Assert.True(coMaster.EditableCoAvailable("eco", out co, out created, out msg), msg);
            Assert.Equal("ECO-001", co.Num);
            // X-7 names no scheme, so it becomes the number itself and a new change order is
            // created.
            Assert.True(coMaster.EditableCoAvailable("X-7", out co, out created, out msg), msg);
            Assert.True(created);
            Assert.Equal("X-7", co.Num);
        }

        [Fact]
        public void ExistingCoIsReservedOnceThenRefusedAsLocked()
        {
            v.Cn.WebServiceManager.ChangeOrderService.AddChangeOrder(coMaster.DefaultRouting.Id, "CO-42", "", "", DateTime.Now, null, null, null, null, null, null, null);
            ChangeOrder co;
            bool created;
            string msg;
            Assert.True(coMaster.EditableCoAvailable("CO-42", out co, out created, out msg), msg);
            Assert.False(created);
            Assert.True(co.Locked);

            // The first call locked CO-42, so the second is refused with co null and a message
            // naming the number.
            Assert.False(coMaster.EditableCoAvailable("CO-42", out co, out created, out msg));
            Assert.Null(co);
            Assert.Contains("CO-42", msg);
            Assert.Contains("CO locked", msg);
        }

        [Fact]
        public void WorkflowDataOfDefaultWorkflow()
        {
            Assert.Equal("Default Change Order Workflow", coMaster.DefaultWorkflow.Name);
            Assert.Equal("Default Routing", coMaster.DefaultRouting.Name);
            // The keys follow the server's workflow list in order, and each value's Workflow Id
            // matches its key.
            Assert.Equal(v.Server.Workflows.Select(w => w.Id), coMaster.AllLcStatesAndActivities.Keys);
            Assert.All(coMaster.AllLcStatesAndActivities, p => Assert.Equal(p.Key, p.Value.Workflow.Id));
        }
    }
}
