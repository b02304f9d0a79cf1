/*
 * Shows one report layout for editing: the presentation model loads an existing layout or starts a
 * new one when the view is shown, and raises DataBindingChanged when its data is ready. The view
 * then rebinds its controls to the model. Load and Save buttons call the model through Run, which
 * hands any exception to the UI exception policy. Closing unhooks the event, clears bindings and
 * disposes the model.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Common.ReportLayout.UI.Presentation;

namespace Common.ReportLayout.UI
{
    /// <summary>
    /// Edit view for one report layout: shows its settings, loads a layout file and saves it.
    /// </summary>
    public class ReportLayoutUI : ViewPart
    {
        /// <summary>
        /// Set to null on closing, so a second close finds nothing to release.
        /// </summary>
        private ReportLayoutPresentation _pmodel;
        private readonly UserAction _action;
        private TextBox txtLayoutName;
        private Label lblDetails;
        private Button btnLoad;
        private Button btnSave;
        private Button btnClose;

        public ReportLayoutUI(ReportLayoutPresentation pmodel, UserAction action)
        {
            _pmodel = pmodel;
            _action = action;

            txtLayoutName = new TextBox { Left = 8, Top = 8, Width = 300 };
            lblDetails = new Label { Left = 8, Top = 36, Width = 400, Height = 80 };
            btnLoad = new Button { Left = 8, Top = 124, Text = "Load..." };
            btnSave = new Button { Left = 90, Top = 124, Text = "Save" };
            btnClose = new Button { Left = 172, Top = 124, Text = "Close" };
            btnLoad.Click += btnLoad_Click;
            btnSave.Click += btnSave_Click;
            // Close removes this view from its host region under the name it was registered with.
            btnClose.Click += delegate { HostRegion.RemoveView(RegisteredName); };
            Controls.AddRange(new Control[] { txtLayoutName, lblDetails, btnLoad, btnSave, btnClose });
            Size = new System.Drawing.Size(416, 156);

            Name = _pmodel.DisplayName;
            // No binding is made here; controls are bound only when the model raises
            // DataBindingChanged.
            _pmodel.DataBindingChanged += _pmodel_DataBindingChanged;
        }

        private void SetDataBinding()
        {
            // Existing bindings are cleared first because adding a second binding for the same
            // property throws.
            txtLayoutName.DataBindings.Clear();
            btnSave.DataBindings.Clear();
            // OnPropertyChanged writes each keystroke to LayoutName, so SaveEnabled can react at
            // once.
            txtLayoutName.DataBindings.Add("Text", _pmodel, "LayoutName", false, DataSourceUpdateMode.OnPropertyChanged);
            btnSave.DataBindings.Add("Enabled", _pmodel, "SaveEnabled");
            // The details label is plain text, not bound, so it changes only when
            // DataBindingChanged fires again.
            lblDetails.Text = String.Format("Category: {0}\r\nPrinting mode: {1}\r\nOwner: {2}\r\nVersion: {3}",
                _pmodel.Category, _pmodel.PrintingMode, _pmodel.Owner, _pmodel.PrintingVersion);
        }

        private void _pmodel_DataBindingChanged(object sender, DataBindingChangedEventArgs e)
        {
            SetDataBinding();
        }

        protected override void ViewPart_Showing()
        {
            // An action carrying FilterCriteria loads the matching layout; a null action or any
            // other data starts a new one.
            if (_action != null && _action.ActionData is FilterCriteria)
                _pmodel.Get((FilterCriteria)_action.ActionData);
            else
                _pmodel.New();
        }

        protected override void ViewPart_Closing()
        {
            if (_pmodel == null)
                return;
            // The event is unhooked before the model is disposed, so a late event cannot rebind to
            // a disposed model.
            _pmodel.DataBindingChanged -= _pmodel_DataBindingChanged;
            WindowsHelper.ClearDataBinding(this);
            _pmodel.Dispose();
            _pmodel = null;
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    Run(delegate { _pmodel.LoadLayoutData(dialog.FileName); });
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Run(_pmodel.Save);
        }

        /// <summary>
        /// Exceptions are passed to the "WinFormUIPolicy" policy and rethrown only when it returns
        /// true; otherwise they are swallowed here.
        /// </summary>
        private void Run(Action work)
        {
            try
            {
                work();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }
    }
}
