/*
 * Edits an ordered list of property conditions for entity classes and returns them, with an
 * at-least-one flag, as a ConditionRulesConfig. The user picks an entity class, then one of its
 * property definitions, then a condition suited to the property's data type, and fills a value
 * control created for that type. Add and Replace copy those choices into a ConditionRule and its
 * grid row. Each row's Tag is the same ConditionRule object held in ConditionRuleList, and add,
 * remove and move keep the list in row order. GetValues reads the list and the check box, not the
 * grid.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Ixsato.EVVETIA.Common4VLT.ConfigControls
{
    public partial class ConditionRulesControl : BaseConfigControl
    {
        #region Constants

        /// <summary>
        /// This text is offered as a choice for list properties and is saved verbatim as the rule's
        /// Value when chosen; ConditionMaster reads it as an empty value.
        /// </summary>
        internal const string NULLOREMPTYCONDITIONVALUE = "Null or Empty";

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeThis replaces ConditionRuleList with a new list and then fills it with the
        /// saved rule objects themselves. Changes to a rule therefore also show in
        /// config.ConditionRules, while adding or removing rules does not.
        /// </summary>
        public ConditionRulesControl(Dictionary<Enums.ClassIds, List<PropertyDefinition>> dictionaryProperties, ConditionRulesConfig config)
        {
            DictionaryProperties = dictionaryProperties;
            Config = config;
            ConditionRuleList = config.ConditionRules;

            InitializeThis();
        }

        #endregion

        #region Properties

        ConditionRulesConfig Config { get; set; }
        Dictionary<Enums.ClassIds, List<PropertyDefinition>> DictionaryProperties { get; set; }
        List<ConditionRule> ConditionRuleList { get; set; }
        /// <summary>
        /// Condition names offered in cbConditions, one list per kind of property, built once in
        /// InitializeConditionCollections.
        /// </summary>
        List<string> StringConditionValues { get; set; }
        List<string> NumberConditionValues { get; set; }
        List<string> DateConditionValues { get; set; }
        List<string> BooleanConditionValues { get; set; }
        List<string> ListConditionValues { get; set; }
        internal List<DateFormatItem> ConversionDateFormatItems { get; set; }
        /// <summary>
        /// The value control currently in column 3, row 1 of tlpComboBoxes; its Text becomes the
        /// rule's Value.
        /// </summary>
        Control SelectedValueControl { get; set; }

        #endregion

        #region Init

        /// <summary>
        /// The designer controls must exist first. The condition lists must be built before a
        /// property can be chosen. UpdateValuesBySaveConfig runs last and adds the saved rules to
        /// the fresh ConditionRuleList and to the grid.
        /// </summary>
        void InitializeThis()
        {
            InitializeComponent();

            SelectedValueControl = tbValue;
            SystemName = "ConditionRules";
            DisplayName = "Condition rules";
            ConditionRuleList = new List<ConditionRule>();

            SetPropertyTypesCombobox();

            InitializeConditionCollections();

            UpdateValuesBySaveConfig();
        }

        void InitializeConditionCollections()
        {
            StringConditionValues = GetStringConditionValues();
            NumberConditionValues = GetNumberConditionValues();
            DateConditionValues = GetDateConditionValues();
            BooleanConditionValues = GetBooleanConditionValues();
            ListConditionValues = GetListConditionValues();
            ConversionDateFormatItems = GetConversionDateFormatItems();
        }

        #endregion

        #region Control

        /// <summary>
        /// A property with list values always gets the list conditions, whatever its data type.
        /// Otherwise the data type picks the list, and any other type throws
        /// NotImplementedException. The shared list itself is returned, not a copy.
        /// </summary>
        List<string> GetConditionCollectionByPropetyDataType(PropertyDefinition propDef)
        {
            List<string> conditionCollection = new List<string>();

            if (propDef.HasListValues)
            {
                conditionCollection = ListConditionValues;
            }
            else
            {
                switch (propDef.DataType)
                {
                    case PropertyDefinition.PropertyDataType.String:
                        conditionCollection = StringConditionValues;
                        break;
                    case PropertyDefinition.PropertyDataType.Numeric:
                        conditionCollection = NumberConditionValues;
                        break;
                    case PropertyDefinition.PropertyDataType.DateTime:
                        conditionCollection = DateConditionValues;
                        break;
                    case PropertyDefinition.PropertyDataType.Bool:
                        conditionCollection = BooleanConditionValues;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Type '{0}' was not implemented for property '{1}'.", propDef.DataType, propDef.DisplayName));
                }
            }
            return conditionCollection;
        }

        /// <summary>
        /// Enum member names, sorted as strings; the number, date and list versions below do the
        /// same with their own enums.
        /// </summary>
        List<string> GetStringConditionValues()
        {
            List<string> conditions = new List<string>();
            foreach (var item in Enum.GetValues(typeof(Enums.StringPropertyConditions)))
            {
                conditions.Add(item.ToString());
            }

            conditions = conditions.OrderBy(spc => spc).ToList();
            return conditions;
        }

        List<string> GetNumberConditionValues()
        {
            List<string> conditions = new List<string>();
            foreach (var item in Enum.GetValues(typeof(Enums.NumberPropertyConditions)))
            {
                conditions.Add(item.ToString());
            }

            conditions = conditions.OrderBy(npc => npc).ToList();
            return conditions;
        }

        List<string> GetDateConditionValues()
        {
            List<string> conditions = new List<string>();
            foreach (var item in Enum.GetValues(typeof(Enums.DatePropertyConditions)))
            {
                conditions.Add(item.ToString());
            }

            conditions = conditions.OrderBy(dpc => dpc).ToList();
            return conditions;
        }

        /// <summary>
        /// Unlike the other lists, the boolean conditions keep the enum's declaration order.
        /// </summary>
        List<string> GetBooleanConditionValues()
        {
            List<string> conditions = new List<string>();
            
            foreach (var item in Enum.GetValues(typeof(Enums.BooleanPropertyConditions)))
            {
                conditions.Add(item.ToString());
            }
            return conditions;
        }

        List<string> GetListConditionValues()
        {
            List<string> conditions = new List<string>();
            foreach (var item in Enum.GetValues(typeof(Enums.ListPropertyConditions)))
            {
                conditions.Add(item.ToString());
            }

            conditions = conditions.OrderBy(lpc => lpc).ToList();
            return conditions;
        }

        /// <summary>
        /// Builds one DateFormatItem per date format and sorts them by the items' ToString text.
        /// </summary>
        List<DateFormatItem> GetConversionDateFormatItems()
        {
            var list = new List<DateFormatItem>();

            foreach (var item in Enum.GetValues(typeof(Enums.DateFormats)))
            {
                // NA is skipped, so it can never be chosen as a conversion format.
                if ((Enums.DateFormats)item == Enums.DateFormats.NA)
                {
                    continue;
                }

                DateFormatItem dateFormat = new DateFormatItem();
                dateFormat.ConversionDateFormat = (Enums.DateFormats)item;

                list.Add(dateFormat);
            }

            list = list.OrderBy(df => df.ToString()).ToList();
            return list;
        }

        /// <summary>
        /// Creates a new value control each time a property is chosen. List properties get a
        /// drop-down list; otherwise the data type picks a text box, number box, date picker or
        /// true/false combo box, and any other type throws NotImplementedException. Only the
        /// control's Text is read later, so the control type decides the form of the saved Value.
        /// </summary>
        Control GetValueControlByPropertyDataType(PropertyDefinition propDef)
        {
            Control control = new Control();

            if (propDef.HasListValues)
            {
                ComboBox comboBoxListValue = new ComboBox()
                {
                    Dock          = DockStyle.Fill,
                    DropDownStyle = ComboBoxStyle.DropDownList,
                    Margin        = new System.Windows.Forms.Padding(2, 2, 2, 2)
                };


                // The empty-value choice comes first, ahead of the sorted list values; null
                // entries and null values are skipped.
                comboBoxListValue.Items.Add(NULLOREMPTYCONDITIONVALUE);

                List<string> valueList = new List<string>();
                foreach (PropertyDefinition.EnumeratedValue item in propDef.ValueList)
                {
                    if (item != null && item.Value != null)
                    {
                        valueList.Add(item.Value.ToString());
                    }
                }

                comboBoxListValue.Items.AddRange(valueList.OrderBy(o => o).ToArray());
                // Starts with no selection, so an unchanged drop-down list gives an empty Text.
                comboBoxListValue.SelectedIndex = -1;
                comboBoxListValue.SelectedItem  = null;
                control                         = comboBoxListValue;
            }
            else
            {
                switch (propDef.DataType)
                {
                    case PropertyDefinition.PropertyDataType.String:
                        TextBox textBoxStringValue = new TextBox()
                        {
                            Dock = DockStyle.Fill
                        };
                        control = textBoxStringValue;
                        break;
                    case PropertyDefinition.PropertyDataType.Numeric:
                        // Any number can be entered; the decimal places follow the entered value, so
                        // the stored text is the number as typed (250, 12.5).
                        NumericUpDown numericUpDownNumberValue = new NumericUpDown()
                        {
                            Dock    = DockStyle.Fill,
                            Minimum = decimal.MinValue,
                            Maximum = decimal.MaxValue
                        };
                        // decimal.GetBits()[3] holds the scale in bits 16 to 23. So 12.5 gives 1
                        // decimal place and 250 gives 0, and the shown text keeps the precision
                        // that was typed.
                        numericUpDownNumberValue.ValueChanged += (s, e) => numericUpDownNumberValue.DecimalPlaces = (decimal.GetBits(numericUpDownNumberValue.Value)[3] >> 16) & 0xFF;
                        control = numericUpDownNumberValue;
                        break;
                    case PropertyDefinition.PropertyDataType.DateTime:
                        // The picker's Text, not its Value, is saved, so the stored date follows
                        // the picker's display format.
                        DateTimePicker dateTimePickerDateValue = new DateTimePicker()
                        {
                            Dock = DockStyle.Fill
                        };
                        control = dateTimePickerDateValue;
                        break;
                    case PropertyDefinition.PropertyDataType.Bool:
                        // Items are boxed true and false, shown and read back as "True" and
                        // "False". The default drop-down style also lets other text be typed.
                        ComboBox comboBoxBooleanValue = new ComboBox()
                        {
                            Dock = DockStyle.Fill
                        };
                        comboBoxBooleanValue.Items.AddRange(new object[] { true, false });
                        comboBoxBooleanValue.SelectedIndex = -1;
                        comboBoxBooleanValue.SelectedItem  = null;
                        control                            = comboBoxBooleanValue;
                        break;
                    default:
                        throw new NotImplementedException(string.Format("Type '{0}' was not implemented for property '{1}'.", propDef.DataType, propDef.DisplayName));
                }
            }
            return control;
        }

        #endregion

        #region Events

        void ComboBoxProperties_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The condition list is refilled for the new property before its value control is
                // swapped.
                SetConditionsCombobox();

                // The old control is removed before the new one is added, so only one control sits
                // in column 3, row 1. SelectedValueControl always refers to whichever control is
                // currently in that cell. With no property selected, the first text box is put back.
                tlpComboBoxes.Controls.Remove(SelectedValueControl);
                SelectedValueControl = cbProperties.SelectedItem == null ? tbValue : GetValueControlByPropertyDataType((PropertyDefinition)cbProperties.SelectedItem);
                tlpComboBoxes.Controls.Add(SelectedValueControl, 3, 1);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        void ComboBoxConditions_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Choosing an entity class reloads cbProperties with that class's property definitions.
        /// </summary>
        void ComboBoxPropertyType_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetPropertiesCombobox();
        }

        /// <summary>
        /// Toggles on the cell's committed Value and writes the result into the row's rule. Checked
        /// rows take SelectedDataGridViewRow and unchecked ones the grid's BackgroundColor.
        /// </summary>
        void DataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                int index = e.RowIndex;

                if (e.ColumnIndex == 0 &&
                    index >= 0)
                {
                    ConditionRule cf = dgv.Rows[index].Tag as ConditionRule;

                    if (bool.Parse(dgv.Rows[index].Cells[dgvCheckRuleColumn.Index].Value.ToString()))
                    {
                        cf.Checked = false;
                        dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].Value = false;
                        dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor = dgv.BackgroundColor;
                    }
                    else

                    {
                        cf.Checked = true;
                        dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].Value = true;
                        dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor = SelectedDataGridViewRow;

                    }
                }
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Column 0 is left to the content-click handler. EditedFormattedValue is read rather than
        /// Value, so a check box change not yet committed counts; the row is then toggled the other
        /// way. Rows without a ConditionRule Tag are ignored.
        /// </summary>
        void DataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            bool isChecked = false;
            try
            {
                if (e.RowIndex < 0 || e.ColumnIndex <= 0 || e.Button != MouseButtons.Left)
                {
                    return;
                }


                if (dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].EditedFormattedValue != null && dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].EditedFormattedValue.Equals(true))
                {
                    isChecked = true;
                }

                ConditionRule cf = dgv.Rows[e.RowIndex].Tag as ConditionRule;
                if (cf == null)
                {
                    return;
                }

                if (!isChecked)
                {
                    cf.Checked = true;
                    dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].Value = true;
                    dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor = SelectedDataGridViewRow;
                }
                else
                {
                    cf.Checked = false;
                    dgv.Rows[e.RowIndex].Cells[dgvCheckRuleColumn.Index].Value = false;
                    dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor = dgv.BackgroundColor;
                }
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Remove, Replace, Up and Down are enabled only while a row is selected.
        /// </summary>
        void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                bool enabled = GetSelectedRowIndex(dgv) >= 0;
                SetControls(enabled);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        void DataGridView_MouseDown(object sender, MouseEventArgs e)
        {
            DataGridViewEventMouseDown(dgv, e);
        }

        #region Buttons

        /// <summary>
        /// Step +1 moves the selected row down one place; ButtonUp uses -1 to move it up.
        /// </summary>
        void ButtonDown_Click(object sender, EventArgs e)
        {
            MoveDataGridRowAndConditionRule(1);
        }

        void ButtonUp_Click(object sender, EventArgs e)
        {
            MoveDataGridRowAndConditionRule(-1);
        }

        /// <summary>
        /// After adding, the row buttons follow whether the grid has any rows, not whether one is
        /// selected.
        /// </summary>
        void ButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                AddCondition();
                SetControls(dgv.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        void ButtonReplace_Click(object sender, EventArgs e)
        {
            try
            {
                ReplaceCondition();
                SetControls(dgv.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        void ButtonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                RemoveCondition();
                SetControls(dgv.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Starts with no row selected and the row buttons disabled.
        /// </summary>
        void LoadControl(object sender, EventArgs e)
        {
            try
            {
                dgv?.ClearSelection();
                SetControls(false);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Offers the dictionary's keys in its enumeration order, with nothing selected.
        /// </summary>
        void SetPropertyTypesCombobox()
        {
            try
            {
                cbPropertyType.Items.Clear();
                foreach (Enums.ClassIds elem in DictionaryProperties.Keys)
                {
                    _ = cbPropertyType.Items.Add(elem);
                }

                cbPropertyType.SelectedIndex = -1;
                cbPropertyType.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Items are the PropertyDefinition objects themselves, which lets later code cast
        /// SelectedItem back. With no class chosen, or one missing from the dictionary, the list
        /// stays empty.
        /// </summary>
        void SetPropertiesCombobox()
        {
            try
            {
                cbProperties.Items.Clear();
                if (cbPropertyType.SelectedItem != null)
                {
                    if (DictionaryProperties.TryGetValue((Enums.ClassIds)cbPropertyType.SelectedItem, out List<PropertyDefinition> propDefCol))
                    {
                        cbProperties.Items.AddRange(propDefCol.ToArray());
                    }
                }
                cbProperties.SelectedIndex = -1;
                cbProperties.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// If the property's data type is not supported, the exception is shown here and the
        /// condition list stays empty.
        /// </summary>
        void SetConditionsCombobox()
        {
            try
            {
                cbConditions.Items.Clear();
                if (cbProperties.SelectedItem != null)
                {
                    PropertyDefinition propDef = (PropertyDefinition)cbProperties.SelectedItem;
                    List<string> conditions = GetConditionCollectionByPropetyDataType(propDef);

                    cbConditions.Items.AddRange(conditions.ToArray());
                }
                cbConditions.SelectedIndex = -1;
                cbConditions.SelectedItem = null;
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// If any selection is missing, creating the rule throws and nothing is added. The row is
        /// added before the rule joins ConditionRuleList, both at the end, so list and grid stay in
        /// the same order.
        /// </summary>
        void AddCondition()
        {
            try
            {
                ConditionRule ci = CreateConditionRuleConfig();
                AddConditionRow(ci);

                ConditionRuleList.Add(ci);

                dgv.Refresh();
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// New rules start checked, and their fields come from the current selections.
        /// </summary>
        ConditionRule CreateConditionRuleConfig()
        {
            try
            {
                ConditionRule ci = new ConditionRule();
                ci.Checked = true;
                UpdateConditionRuleConfig(ci);

                return ci;
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        /// <summary>
        /// The row's Tag is the rule object itself; the cells are filled before the row joins the
        /// grid.
        /// </summary>
        void AddConditionRow(ConditionRule ci)
        {
            try
            {
                DataGridViewRow row = new DataGridViewRow()
                {
                    Tag = ci,
                    Height = DataGridRowHeight
                };
                row.CreateCells(dgv);
                UpdateDataGridRow(ci, row);
                dgv.Rows.Add(row);
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        /// <summary>
        /// Overwrites the selected rule object in place with the current selections, so it keeps
        /// its list position and its Checked state. The row is then redrawn from it.
        /// </summary>
        void ReplaceCondition()
        {
            try
            {
                int index = GetSelectedRowIndex(dgv);
                if (index < 0)
                {
                    return;
                }

                ConditionRule ci = dgv.Rows[index].Tag as ConditionRule;
                UpdateConditionRuleConfig(ci);
                UpdateDataGridRow(ci, dgv.Rows[index]);

                dgv.Refresh();
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        void UpdateConditionRuleConfig(ConditionRule ci)
        {
            // The entity kind, condition and property must all be selected before this runs. A
            // null SelectedItem throws here, before the rule is changed, and the exception ends
            // the add or replace.
            if (cbPropertyType.SelectedItem == null || cbConditions.SelectedItem == null || cbProperties.SelectedItem == null)
            {
                throw new InvalidOperationException("Select the entity, the property and the condition first.");
            }
            // Value is taken as the value control's Text, for example "12.5" from the number box
            // or "True" from the boolean combo box.
            ci.EntityClassId = (Enums.ClassIds)cbPropertyType.SelectedItem;
            ci.Condition     = cbConditions.SelectedItem.ToString();
            ci.Value         = SelectedValueControl.Text;

            PropertyDefinition propDef = (PropertyDefinition)cbProperties.SelectedItem;
            ci.DisplayName = propDef.DisplayName;
            ci.PropDefId   = propDef.Id;
            // Stored as the enum name, such as "String" or "Numeric".
            ci.DataType    = propDef.DataType.ToString();
        }

        /// <summary>
        /// Sets every cell from the rule; the colour follows Checked as in the click handlers.
        /// </summary>
        void UpdateDataGridRow(ConditionRule ci, DataGridViewRow row)
        {
            row.Cells[dgvCheckRuleColumn.Index].Value  = ci.Checked;
            row.Cells[dgvPropertyColumn.Index].Value   = ci.DisplayName;
            row.Cells[dgvForEntityColumn.Index].Value  = ci.EntityClassId;
            row.Cells[dgvPropertyDataTypeColumn.Index].Value = ci.DataType;
            row.Cells[dgvConditionColumn.Index].Value  = ci.Condition;
            row.Cells[dgvValueColumn.Index].Value      = ci.Value;

            row.DefaultCellStyle.BackColor = ci.Checked ? SelectedDataGridViewRow : dgv.BackgroundColor;
        }

        /// <summary>
        /// The rule is removed from ConditionRuleList by reference and the row by index, so both
        /// stay aligned.
        /// </summary>
        void RemoveCondition()
        {
            try
            {
                int index = GetSelectedRowIndex(dgv);
                if (index < 0)
                {
                    return;
                }

                var itemToRemove = dgv.Rows[index].Tag as ConditionRule;
                ConditionRuleList.Remove(itemToRemove);

                dgv.Rows.RemoveAt(index);

                dgv.Refresh();
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        /// <summary>
        /// The rule is read from the row before it moves. The list entry moves only when
        /// MoveSelectedRow reports success, so a rejected move at either end changes neither.
        /// </summary>
        void MoveDataGridRowAndConditionRule(int step)
        {
            try
            {
                int index = GetSelectedRowIndex(dgv);
                if (index < 0)
                {
                    return;
                }

                var itemToMove = dgv.Rows[index].Tag as ConditionRule;
                if (MoveSelectedRow(dgv, step))
                {
                    MoveConditionRule(itemToMove, index, step);
                }
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        /// <summary>
        /// Mirrors the grid move in the list: a rule at index 2 with step -1 is removed and
        /// inserted at 1. This relies on list order matching row order.
        /// </summary>
        void MoveConditionRule(ConditionRule conditionRuleConfig, int index, int step)
        {
            _ = ConditionRuleList.Remove(conditionRuleConfig);
            ConditionRuleList.Insert(index + step, conditionRuleConfig);
        }

        /// <summary>
        /// Toggles Remove, Replace, Up and Down together.
        /// </summary>
        void SetControls(bool enable)
        {
            try
            {
                btnRemove.Enabled = enable;
                btnReplace.Enabled = enable;
                btnUp.Enabled = enable;
                btnDown.Enabled = enable;
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
                throw;
            }
        }

        #endregion

        #region Override

        /// <summary>
        /// A null Config leaves the control empty with the check box unchanged; with no saved rules
        /// only the check box is set. Saved rules are added in order to both ConditionRuleList and
        /// the grid, and the selection is cleared so no row starts selected.
        /// </summary>
        public sealed override void UpdateValuesBySaveConfig()
        {
            try
            {
                if (Config == null)
                {
                    return;
                }
                
                chbAtLeastOne.Checked = Config.AtLeastOne;

                if (Config.ConditionRules.IsNullOrEmpty())
                {
                    return;
                }

                Config.ConditionRules.ForEach(ci =>
                {
                    ConditionRuleList.Add(ci);
                    AddConditionRow(ci);
                });

                dgv.ClearSelection();
            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
        }

        /// <summary>
        /// Builds a new config from the check box and the current ConditionRuleList, in grid order;
        /// the rules are the same objects, not copies. On failure an empty or partly filled config
        /// is returned.
        /// </summary>
        public sealed override object GetValues()
        {
            ConditionRulesConfig conditionRulesConfig = new ConditionRulesConfig();

            try
            {
                conditionRulesConfig.AtLeastOne = chbAtLeastOne.Checked;

                if (ConditionRuleList.IsFilled())
                {
                    conditionRulesConfig.ConditionRules.AddRange(ConditionRuleList);
                }

            }
            catch (Exception ex)
            {
                ShowMessageError(ex.Message, MethodBase.GetCurrentMethod());
            }
            return conditionRulesConfig;
        }

        #endregion
    }
}
