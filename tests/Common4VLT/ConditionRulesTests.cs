/*
 * Tests condition and category rules in two ways: how ConditionMaster evaluates them against file
 * property values and categories, and how ConditionRulesControl, CategoryRulesControl and
 * BaseConfigControl build and edit them in WinForms. Evaluation tests create files with NewFile,
 * which stores property values in the TestVault, build rules with Rule, and call
 * EntityMatchesConditions or its category variants. UI tests show a control in a form through
 * Host, drive it as a user would with Build and Find, let Dialogs close any message box, and then
 * read the result with GetValues. RoundTrip passes configs through XmlSerializer, so only what
 * survives serialization is checked.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.ConfigControls;
using Xunit;
using ClassIds = Ixsato.EVVETIA.Common4VLT.Enums.ClassIds;

namespace Tests.Common4VLT
{
    public class ConditionRulesTests
    {
        readonly TestVault v = new TestVault();

        FileIteration NewFile(long catId = -1, params object[] defsAndValues)
        {
            // The Guid name keeps repeated calls from clashing. defsAndValues is read pairwise as
            // PropDef then value, so an odd count throws at the last pair; the returned
            // FileIteration wraps the file for the connection.
            var file = v.Server.AddFile("$/Rules", Guid.NewGuid() + ".txt", new byte[0]);
            file.Cat = new CatInfo { CatId = catId };
            for (int i = 0; i < defsAndValues.Length; i += 2)
                v.Server.Values(file.Id)[((PropDef)defsAndValues[i]).Id] = defsAndValues[i + 1];
            return new FileIteration(v.Cn, file);
        }

        static ConditionRule Rule(PropDef def, string condition, string value, bool isChecked = true)
        {
            // The rule names its property by Id and copies the display name and the data type, as
            // text, from the definition. It is checked unless isChecked is false.
            return new ConditionRule { Checked = isChecked, EntityClassId = ClassIds.FILE, PropDefId = def.Id, DisplayName = def.DispName, DataType = def.Typ.ToString(), Condition = condition, Value = value };
        }

        static T RoundTrip<T>(T config)
        {
            // Serializes to a string and reads it back, so the caller gets a new object holding
            // only what XmlSerializer writes.
            var xs = new XmlSerializer(typeof(T));
            var text = new StringWriter();
            xs.Serialize(text, config);
            return (T)xs.Deserialize(new StringReader(text.ToString()));
        }

        static Form Host(Control control)
        {
            var form = new Form { Width = 640, Height = 480 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            // Show plus DoEvents creates the handles and runs pending layout and events before the
            // test drives the controls; the caller disposes the form.
            form.Show();
            Application.DoEvents();
            return form;
        }

        static T Find<T>(Control control, string name) where T : Control
        {
            // Searches all nested controls; indexing [0] throws when no control has that name.
            return (T)control.Controls.Find(name, true)[0];
        }

        /// <summary>Fills the rule builder as a user does (entity, property, condition, value) and clicks the given button.</summary>
        static void Build(ConditionRulesControl control, string property, string condition, Action<Control> setValue, string button = "btnAdd")
        {
            // Selecting the entity kind fills cbProperties; First throws when no property has the
            // given display name.
            Find<ComboBox>(control, "cbPropertyType").SelectedItem = ClassIds.FILE;
            var cbProperties = Find<ComboBox>(control, "cbProperties");
            cbProperties.SelectedItem = cbProperties.Items.Cast<PropertyDefinition>().First(p => p.DisplayName == property);
            Find<ComboBox>(control, "cbConditions").SelectedItem = condition;
            // The value editor sits at column 3, row 1 of tlpComboBoxes. The tests cast it to
            // NumericUpDown for a number, ComboBox for a bool or list property and DateTimePicker
            // for a date, and set Text otherwise.
            setValue(Find<TableLayoutPanel>(control, "tlpComboBoxes").GetControlFromPosition(3, 1));
            Find<Button>(control, button).PerformClick();
        }

        /// <summary>Runs the action, closing each modal box (error messages) it shows; returns their captions.</summary>
        static List<string> Dialogs(Action action)
        {
            var shown = new List<string>();
            var timer = new Timer { Interval = 50 };
            // Ticks run on the UI thread's message loop, which a modal box keeps pumping while
            // action blocks. The timer is never stopped, so every box shown during the action is
            // closed and its caption recorded.
            timer.Tick += (s, e) =>
            {
                // ToList copies the modal forms first, since closing one changes
                // Application.OpenForms during the loop.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    shown.Add(box.Text);
                    box.Close();
                }
            };
            timer.Start();
            try { action(); }
            finally { timer.Dispose(); }
            return shown;
        }

        ConditionRulesControl NewConditionControl(ConditionRulesConfig config = null)
        {
            // Gives the control property definitions for both the FILE and ITEM kinds; a null
            // config becomes an empty ConditionRulesConfig.
            var props = new Dictionary<ClassIds, List<PropertyDefinition>> { { ClassIds.FILE, PropertyMaster.GetPropertyDefinitionsWithFriendlyDataType(v.Cn, ClassIds.FILE) }, { ClassIds.ITEM, PropertyMaster.GetPropertyDefinitionsWithFriendlyDataType(v.Cn, ClassIds.ITEM) } };
            return new ConditionRulesControl(props, config ?? new ConditionRulesConfig());
        }

        /// <summary>
        /// Five rules of five data types, built through the UI, must all hold. The first file
        /// matches: Gearbox starts with Gear, 12 &gt; 10, it is released, 1 March is before 1 June,
        /// and the material is Steel. Changing only Material to Wood, or only Title to Shaft, makes
        /// it fail.
        /// </summary>
        [Fact]
        public void RuleSetMadeInControlMatchesAfterXmlRoundTrip()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var weight = v.Server.AddPropDef("Weight", DataType.Numeric, "FILE");
            var released = v.Server.AddPropDef("Released", DataType.Bool, "FILE");
            var due = v.Server.AddPropDef("Due", DataType.DateTime, "FILE");
            var material = v.Server.AddPropDef("Material", DataType.String, "FILE");
            material.ListValArray = new object[] { "Wood", "Steel" };
            var control = NewConditionControl();
            using (Host(control))
            {
                Build(control, "Title", "StartWith", c => c.Text = "Gear");
                Build(control, "Weight", "GreaterThan", c => ((NumericUpDown)c).Value = 10);
                Build(control, "Released", "Is", c => ((ComboBox)c).SelectedItem = true);
                Build(control, "Due", "LessThan", c => ((DateTimePicker)c).Value = new DateTime(2024, 6, 1));
                Build(control, "Material", "Is", c => ((ComboBox)c).SelectedItem = "Steel");
            }
            var rules = RoundTrip((ConditionRulesConfig)control.GetValues()).ConditionRules;

            Assert.Equal(5, rules.Count);
            Assert.True(ConditionMaster.EntityMatchesConditions(v.Cn, NewFile(-1, title, "Gearbox", weight, 12.0, released, true, due, new DateTime(2024, 3, 1), material, "Steel"), rules));
            Assert.False(ConditionMaster.EntityMatchesConditions(v.Cn, NewFile(-1, title, "Gearbox", weight, 12.0, released, true, due, new DateTime(2024, 3, 1), material, "Wood"), rules));
            Assert.False(ConditionMaster.EntityMatchesConditions(v.Cn, NewFile(-1, title, "Shaft", weight, 12.0, released, true, due, new DateTime(2024, 3, 1), material, "Steel"), rules));
        }

        /// <summary>
        /// Typed text is kept unchanged as the rule's value string, both "250" and "12.5".
        /// </summary>
        [Fact]
        public void NumberEditorKeepsTheTypedNumber()
        {
            v.Server.AddPropDef("Weight", DataType.Numeric, "FILE");
            var control = NewConditionControl();
            using (Host(control))
            {
                Build(control, "Weight", "GreaterThan", c => c.Text = "250");
                Build(control, "Weight", "GreaterThan", c => c.Text = "12.5");
            }
            Assert.Equal(new[] { "250", "12.5" }, ((ConditionRulesConfig)control.GetValues()).ConditionRules.Select(r => r.Value));
        }

        /// <summary>
        /// The rule keeps the property's Id, so renaming the display name to Heading after the rule
        /// is built still finds the Title value.
        /// </summary>
        [Fact]
        public void RuleFindsItsPropertyByIdAfterRename()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var rules = new List<ConditionRule> { Rule(title, "Is", "Gear") };
            title.DispName = "Heading";

            Assert.True(ConditionMaster.EntityMatchesConditions(v.Cn, NewFile(-1, title, "Gear"), rules));
        }

        [Fact]
        public void AtLeastOneRuleSuffices()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var rules = new List<ConditionRule> { Rule(title, "Is", "Shaft"), Rule(title, "Contains", "ear") };
            var file = NewFile(-1, title, "Gear");

            // By default every rule must hold, and Is Shaft fails. With true, Contains ear is
            // enough, but Is Shaft on its own still fails.
            Assert.False(ConditionMaster.EntityMatchesConditions(v.Cn, file, rules));
            Assert.True(ConditionMaster.EntityMatchesConditions(v.Cn, file, rules, true));
            Assert.False(ConditionMaster.EntityMatchesConditions(v.Cn, file, rules.Take(1).ToList(), true));
        }

        [Fact]
        public void EmptyRuleListOrNoRuleForTheEntityMatches()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var file = NewFile(-1, title, "Gear");
            var other = Rule(title, "Is", "Shaft");
            other.EntityClassId = ClassIds.ITEM;

            // An empty rule list counts as a match.
            Assert.True(ConditionMaster.EntityMatchesConditions(v.Cn, file, new List<ConditionRule>()));
            // The ITEM rule and the unchecked rule are both left out for this file, so the list
            // behaves as empty, although either one would fail if applied.
            Assert.True(ConditionMaster.EntityMatchesConditions(v.Cn, file, new List<ConditionRule> { other, Rule(title, "Is", "Shaft", false) }));
        }

        /// <summary>
        /// Makes a new property P with the given type and list values and converts the stored text
        /// into that type using the invariant culture; null is stored as no value. It then tests
        /// one checked rule on a new file. xUnit runs each theory row on a new class instance, so
        /// each row has its own vault.
        /// </summary>
        bool Matches(DataType type, object[] listValues, string condition, string ruleValue, string stored)
        {
            var def = v.Server.AddPropDef("P", type, "FILE");
            def.ListValArray = listValues;
            object value = stored;
            if (stored != null && type == DataType.Numeric) value = double.Parse(stored, CultureInfo.InvariantCulture);
            if (stored != null && type == DataType.Bool) value = bool.Parse(stored);
            if (stored != null && type == DataType.DateTime) value = DateTime.Parse(stored, CultureInfo.InvariantCulture);
            return ConditionMaster.EntityMatchesConditions(v.Cn, NewFile(-1, def, value), new List<ConditionRule> { Rule(def, condition, ruleValue) });
        }

        /// <summary>
        /// Text comparisons ignore case: EAR is found in Gear, GEAR is Gear, and AR ends Gear. A
        /// missing value counts as empty and also satisfies IsNot Gear.
        /// </summary>
        [Theory]
        [InlineData("Contains", "EAR", "Gear", true)]
        [InlineData("DoesNotContain", "ear", "Gear", false)]
        [InlineData("StartWith", "ge", "Gear", true)]
        [InlineData("DoesNotStartWith", "ge", "Gear", false)]
        [InlineData("EndWith", "AR", "Gear", true)]
        [InlineData("DoesNotEndWith", "x", "Gear", true)]
        [InlineData("IsEmpty", "", null, true)]
        [InlineData("IsEmpty", "", "Gear", false)]
        [InlineData("IsNotEmpty", "", "Gear", true)]
        [InlineData("Is", "GEAR", "Gear", true)]
        [InlineData("IsNot", "Gear", null, true)]
        public void StringOperators(string condition, string ruleValue, string stored, bool expected)
        {
            Assert.Equal(expected, Matches(DataType.String, null, condition, ruleValue, stored));
        }

        /// <summary>
        /// The rule value 12,5 equals the stored 12.5, so the comma is accepted in place of the
        /// point. GreaterThan is strict, and a missing number fails even IsNot.
        /// </summary>
        [Theory]
        [InlineData("Is", "12,5", "12.5", true)]
        [InlineData("IsNot", "12", "12.5", true)]
        [InlineData("GreaterThan", "12.5", "12.5", false)]
        [InlineData("LessThan", "13", "12.5", true)]
        [InlineData("GreaterThanOrEqual", "12.5", "12.5", true)]
        [InlineData("LessThanOrEqual", "12", "12.5", false)]
        [InlineData("IsNot", "12", null, false)]
        public void NumberOperators(string condition, string ruleValue, string stored, bool expected)
        {
            Assert.Equal(expected, Matches(DataType.Numeric, null, condition, ruleValue, stored));
        }

        /// <summary>
        /// Each rule date is compared with a stored date of 5 March: it is later than 1 January,
        /// equal to itself, and not on or after 6 March.
        /// </summary>
        [Theory]
        [InlineData("Is", "2024-03-05", "2024-03-05", true)]
        [InlineData("IsNot", "2024-03-05", "2024-03-05", false)]
        [InlineData("GreaterThan", "2024-01-01", "2024-03-05", true)]
        [InlineData("LessThan", "2024-01-01", "2024-03-05", false)]
        [InlineData("GreaterThanOrEqual", "2024-03-06", "2024-03-05", false)]
        [InlineData("LessThanOrEqual", "2024-03-05", "2024-03-05", true)]
        public void DateOperators(string condition, string ruleValue, string stored, bool expected)
        {
            Assert.Equal(expected, Matches(DataType.DateTime, null, condition, ruleValue, stored));
        }

        [Theory]
        [InlineData("True", "True", true)]
        [InlineData("False", "True", false)]
        [InlineData("False", "False", true)]
        public void BoolOperator(string ruleValue, string stored, bool expected)
        {
            Assert.Equal(expected, Matches(DataType.Bool, null, "Is", ruleValue, stored));
        }

        /// <summary>
        /// Values come from the list Steel, Wood, 5.0. The rule value Null or Empty stands for no
        /// value, which both a missing value and an empty string meet, while a stored 5 does not.
        /// </summary>
        [Theory]
        [InlineData(DataType.String, "Is", "Steel", "Steel", true)]
        [InlineData(DataType.String, "IsNot", "Steel", "Wood", true)]
        [InlineData(DataType.String, "Is", "Null or Empty", null, true)]
        [InlineData(DataType.String, "Is", "Null or Empty", "Steel", false)]
        [InlineData(DataType.String, "IsNot", "Null or Empty", "", false)]
        [InlineData(DataType.Numeric, "IsNot", "Null or Empty", "5", true)]
        public void ListOperators(DataType type, string condition, string ruleValue, string stored, bool expected)
        {
            Assert.Equal(expected, Matches(type, new object[] { "Steel", "Wood", 5.0 }, condition, ruleValue, stored));
        }

        [Fact]
        public void RowButtonsEditTheRuleList()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var config = new ConditionRulesConfig { ConditionRules = { Rule(title, "Is", "A"), Rule(title, "Is", "B"), Rule(title, "Is", "C") } };
            var control = NewConditionControl(config);
            var dgv = Find<DataGridView>(control, "dgv");
            using (Host(control))
            {
                dgv.Rows[2].Selected = true;
                Find<Button>(control, "btnUp").PerformClick();
                dgv.Rows[0].Selected = true;
                Find<Button>(control, "btnRemove").PerformClick();
                dgv.Rows[1].Selected = true;
                Build(control, "Title", "Contains", c => c.Text = "D", "btnReplace");

                Assert.Equal(new[] { "C", "D" }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[5].Value));
            }
            var rules = ((ConditionRulesConfig)control.GetValues()).ConditionRules;
            Assert.Equal(new[] { "Is C", "Contains D" }, rules.Select(r => r.Condition + " " + r.Value));
        }

        [Fact]
        public void PropertyDeselectedGetsAValueEditorWithoutError()
        {
            v.Server.AddPropDef("Weight", DataType.Numeric, "FILE");
            var control = NewConditionControl();
            using (Host(control))
            {
                var cbProperties = Find<ComboBox>(control, "cbProperties");
                var shown = Dialogs(() =>
                {
                    Find<ComboBox>(control, "cbPropertyType").SelectedItem = ClassIds.FILE;
                    cbProperties.SelectedIndex = 0;
                    // Another entity kind clears the property list; mono's Items.Clear raises no
                    // event, so the deselection that the clearing makes is made here directly.
                    cbProperties.SelectedIndex = -1;
                });

                Assert.Empty(shown);
                Assert.NotNull(Find<TableLayoutPanel>(control, "tlpComboBoxes").GetControlFromPosition(3, 1));
            }
        }

        [Fact]
        public void FailedReplaceLeavesTheRuleAsTheGridShowsIt()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var control = NewConditionControl(new ConditionRulesConfig { ConditionRules = { Rule(title, "Is", "A") } });
            var dgv = Find<DataGridView>(control, "dgv");
            using (Host(control))
            {
                dgv.Rows[0].Selected = true;
                var shown = Dialogs(() =>
                {
                    Find<ComboBox>(control, "cbPropertyType").SelectedItem = ClassIds.ITEM;
                    Find<Button>(control, "btnReplace").PerformClick();
                });

                Assert.NotEmpty(shown);
                Assert.Equal(ClassIds.FILE, dgv.Rows[0].Cells[2].Value);
            }
            Assert.Equal(ClassIds.FILE, ((ConditionRulesConfig)control.GetValues()).ConditionRules.Single().EntityClassId);
        }

        [Fact]
        public void RowAboveTheNewRowLineIsNotMovedDown()
        {
            var control = new BaseConfigControl();
            var dgv = new DataGridView { AllowUserToAddRows = true, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            dgv.Columns.Add("Name", "Name");
            control.Controls.Add(dgv);
            using (Host(control))
            {
                dgv.Rows.Add("A");
                dgv.Rows.Add("B");
                dgv.ClearSelection();
                dgv.Rows[1].Selected = true;
                bool moved = true;
                var shown = Dialogs(() => moved = control.MoveSelectedRow(dgv, 1));

                Assert.False(moved);
                Assert.Empty(shown);
                Assert.Equal(new object[] { "A", "B" }, dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => r.Cells[0].Value));
            }
        }

        [Fact]
        public void CheckBoxClickTogglesTheClickedRule()
        {
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var control = NewConditionControl(new ConditionRulesConfig { ConditionRules = { Rule(title, "Is", "A"), Rule(title, "Is", "B") } });
            var dgv = Find<DataGridView>(control, "dgv");
            using (Host(control))
            {
                dgv.Rows[0].Selected = true;
                typeof(ConditionRulesControl).GetMethod("DataGridView_CellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(control, new object[] { dgv, new DataGridViewCellEventArgs(0, 1) });

                Assert.Equal(new object[] { true, false }, dgv.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
            }
            Assert.Equal(new[] { true, false }, ((ConditionRulesConfig)control.GetValues()).ConditionRules.Select(r => r.Checked));
        }

        [Fact]
        public void CategoryRulesFromFilteredCheckAllMatchCategories()
        {
            var basic = v.Server.AddCategory("Base", "FILE");
            var eng = v.Server.AddCategory("Engineering", "FILE");
            var std = v.Server.AddCategory("Standard", "ITEM");
            var saved = new CategoryRulesConfig { CategoryRules = { new CategoryRule { Checked = true, CategoryId = eng.Id } } };
            var control = new CategoryRulesControl(v.Cn.CategoryManager.GetAvailableCategories().ToList(), saved);
            using (Host(control))
            {
                Find<ComboBox>(control, "cbCategoryFilter").SelectedItem = "ITEM";
                control.menuCategories.DropDownItems[0].PerformClick();
            }
            var rules = RoundTrip((CategoryRulesConfig)control.GetValues()).CategoryRules;

            Assert.Equal(new[] { eng.Id, std.Id }, rules.Select(r => r.CategoryId));
            var title = v.Server.AddPropDef("Title", DataType.String, "FILE");
            var conditions = new List<ConditionRule> { Rule(title, "Is", "Gear") };
            Assert.True(ConditionMaster.EntityMatchesConditionsAndCategory(v.Cn, NewFile(eng.Id, title, "Gear"), conditions, rules));
            Assert.False(ConditionMaster.EntityMatchesConditionsAndCategory(v.Cn, NewFile(basic.Id, title, "Gear"), conditions, rules));
            Assert.False(ConditionMaster.EntityMatchesConditionsAndCategory(v.Cn, NewFile(eng.Id, title, "Shaft"), conditions, rules));
        }

        [Fact]
        public void CategoryRulesOfOtherClassesOnlyLetTheEntityPass()
        {
            var eng = v.Server.AddCategory("Engineering", "FILE");
            var std = v.Server.AddCategory("Standard", "ITEM");
            var rules = new List<CategoryRule> { new CategoryRule { Checked = true, EntityClassId = ClassIds.ITEM, CategoryId = std.Id } };

            Assert.True(ConditionMaster.EntityMatchesCategory(v.Cn, NewFile(eng.Id), rules));
        }
    }
}
