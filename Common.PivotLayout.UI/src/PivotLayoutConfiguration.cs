/*
 * Builds the configuration view in code. A left settings table holds text boxes and check boxes
 * bound by property name to the presentation model, and a field list is bound to the model's field
 * binding source. Selecting a field tells the model which field is current, and that choice drives
 * the edit-formula and remove commands. Every button goes through one wrapper that sends
 * exceptions to the "WinFormUIPolicy" policy. Closing clears the bindings and disposes the model.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Windows.Forms.Composite;
using DevExpress.XtraPivotGrid;
using Common.PivotLayout.UI.Presentation;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Configuration of the current pivot layout: its name, page, totals and headers, chart, and
    /// its fields (add source or calculated fields, edit formulas, remove).
    /// </summary>
    public class PivotLayoutConfiguration : ViewPart
    {
        /// <summary>
        /// Each string is both the check box caption and the bound model property name, so it must
        /// match a public bool property exactly, including case, as with "ShowColumntotals".
        /// </summary>
        private static readonly string[] Options =
        {
            "ShowColumnHeader", "ShowColumntotals", "ShowColumnGrandTotalHeader", "ShowColumnGrandTotals",
            "ShowColumnTotalsForSingleValue", "ShowColumnGrandTotalsForSingleValue", "ShowRowHeader", "ShowRowTotals",
            "ShowRowGrandTotalHeader", "ShowRowGrandTotal", "ShowRowTotalsForSingleValue", "ShowDataHeaders",
            "ShowFilterHeaders", "ShowFilterSeparatorBar", "ShowGraph", "SelectionOnly", "ShowGrandTotalRow",
            "ShowColumnGrandTotal", "GenerateSeriesFromColumns"
        };

        private PivotLayoutConfigPresentation _pmodel;
        private ListBox lstFields;
        private Button btnEditFormula;

        public PivotLayoutConfiguration(PivotLayoutConfigPresentation pmodel)
        {
            _pmodel = pmodel;
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;
            Width = 640;
            Height = 520;

            // Two columns: text rows put a label in the first and the box in the second, while
            // check boxes span both.
            TableLayoutPanel settings = new TableLayoutPanel { Dock = DockStyle.Left, Width = 330, ColumnCount = 2, AutoScroll = true };
            AddText(settings, "Layout name:", "LayoutName");
            AddText(settings, "Page size:", "PageSize");
            AddText(settings, "Update delay:", "UpdateDelay");
            AddCheck(settings, "Portrait", "PortraitChecked", null);
            AddCheck(settings, "Landscape", "LandscapeChecked", null);
            foreach (string option in Options)
                AddCheck(settings, option, option, option == "ShowGraph" ? "ShowGraphEnabled" : null);
            // The combo's source is the model's ChartType binding source, so picking a name moves
            // that source's current item, and the model then sets the chart's series view.
            ComboBox cboChartType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DataSource = _pmodel.ChartType };
            settings.Controls.Add(new Label { Text = "Chart type:", AutoSize = true });
            settings.Controls.Add(cboChartType);

            // The model sorts this source by FieldName, so the list is alphabetical, not in the
            // grid's order.
            lstFields = new ListBox { Dock = DockStyle.Fill, DataSource = _pmodel.PivotGridFieldsBindingSource, DisplayMember = "FieldName" };
            lstFields.SelectedIndexChanged += delegate
            {
                // The as cast yields null when nothing is selected; the model is then not called
                // and keeps its previous field.
                PivotGridField field = lstFields.SelectedItem as PivotGridField;
                if (field != null)
                    _pmodel.SetCurrentPivotGridField(field.FieldName);
            };

            FlowLayoutPanel fieldCommands = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 64 };
            AddCommand(fieldCommands, "Add &source field", _pmodel.AddSourceField);
            AddCommand(fieldCommands, "Add ca&lculated field", _pmodel.AddCalculatedField);
            btnEditFormula = AddCommand(fieldCommands, "Edit &formula", _pmodel.UpdateExpression);
            // The button is enabled only while EditFormulaEnabled is true, which needs a selected
            // field with an unbound expression.
            btnEditFormula.DataBindings.Add("Enabled", _pmodel, "EditFormulaEnabled");
            AddCommand(fieldCommands, "&Remove field", _pmodel.RemoveField);

            // RightToLeft flow puts the first button added, Close, at the right edge.
            FlowLayoutPanel commands = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            AddCommand(commands, "&Close", CloseForm);
            AddCommand(commands, "&Save", _pmodel.Save);

            Controls.Add(lstFields);
            Controls.Add(fieldCommands);
            Controls.Add(settings);
            Controls.Add(commands);
        }

        private void AddText(TableLayoutPanel panel, string caption, string property)
        {
            TextBox box = new TextBox { Width = 150 };
            // Formatting is enabled so the binding can convert the text to and from non-string
            // properties such as the int UpdateDelay; the value is written to the model when the
            // box validates.
            box.DataBindings.Add("Text", _pmodel, property, true, DataSourceUpdateMode.OnValidation);
            panel.Controls.Add(new Label { Text = caption, AutoSize = true });
            panel.Controls.Add(box);
        }

        private void AddCheck(TableLayoutPanel panel, string caption, string property, string enabledProperty)
        {
            CheckBox box = new CheckBox { Text = caption, AutoSize = true };
            box.DataBindings.Add("Checked", _pmodel, property, false, DataSourceUpdateMode.OnPropertyChanged);
            // A null enabledProperty leaves the check box always enabled.
            if (enabledProperty != null)
                box.DataBindings.Add("Enabled", _pmodel, enabledProperty);
            panel.Controls.Add(box);
            panel.SetColumnSpan(box, 2);
        }

        /// <summary>
        /// The button is returned so callers can add more bindings, as done for Edit formula.
        /// </summary>
        private Button AddCommand(FlowLayoutPanel panel, string text, Action command)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += delegate
            {
                try
                {
                    command();
                }
                catch (Exception exc)
                {
                    // True means rethrow; false swallows the error and the view stays as it was.
                    if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                        throw;
                }
            };
            panel.Controls.Add(button);
            return button;
        }

        private void CloseForm()
        {
            Form form = FindForm();
            // FindForm is null when the view is not hosted in a form, and then nothing is closed.
            if (form != null)
                form.Close();
        }

        protected override void ViewPart_Closing()
        {
            // The model is cleared below, so a repeated closing call returns here.
            if (_pmodel == null)
                return;
            ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
