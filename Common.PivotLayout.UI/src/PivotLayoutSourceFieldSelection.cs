/*
 * Shows the model's AvailableSourceFields in a read-only grid where at most one row can be
 * selected, with OK and Cancel below. OK is enabled only while the model's OKEnabled is true, and
 * a double-click on a cell confirms only in that state. OK saves through the model and then closes
 * the hosting form, while a save error goes to the exception policy and leaves the dialog open.
 * Closing clears the bindings and disposes the model.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using Common.PivotLayout.UI.Presentation;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Picks a source field to add to the current pivot layout.
    /// </summary>
    public class PivotLayoutSourceFieldSelection : ViewPart
    {
        private SelectSourceFieldPresentation _pmodel;
        private readonly UserAction _action;
        private DataGridView grdFields;
        private Button btnOk;

        public PivotLayoutSourceFieldSelection(SelectSourceFieldPresentation pmodel, UserAction action)
        {
            _pmodel = pmodel;
            _action = action;
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;

            // FullRowSelect with MultiSelect off means the selection is a whole row and never more
            // than one.
            grdFields = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };
            grdFields.DataSource = _pmodel.AvailableSourceFields;
            FlowLayoutPanel pnlCommands = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "&Cancel" };
            btnOk = new Button { Text = "&OK" };
            btnOk.DataBindings.Add("Enabled", _pmodel, "OKEnabled");
            // This calls the class's own Close below, which closes the hosting form.
            btnCancel.Click += delegate { Close(); };
            btnOk.Click += btnOk_Click;
            // A double-click confirms only when OK is enabled, so it follows the same rule as the
            // button.
            grdFields.CellDoubleClick += delegate { if (btnOk.Enabled) btnOk.PerformClick(); };
            // With RightToLeft flow, Cancel is added first and sits at the right edge, with OK to
            // its left.
            pnlCommands.Controls.AddRange(new Control[] { btnCancel, btnOk });
            Controls.Add(grdFields);
            Controls.Add(pnlCommands);
            CancelButton = btnCancel;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.Save();
                // The form closes only after Save returns; an exception skips this line.
                Close();
            }
            catch (Exception exc)
            {
                // True means rethrow; false swallows the error and the dialog stays open for
                // another try.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void Close()
        {
            Form form = FindForm();
            // FindForm is null when the view has no hosting form, and then nothing closes.
            if (form != null)
                form.Close();
        }

        protected override void ViewPart_Closing()
        {
            // The model is cleared below, so a second closing call returns here.
            if (_pmodel == null)
                return;
            ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
