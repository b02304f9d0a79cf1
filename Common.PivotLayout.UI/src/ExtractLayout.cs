/*
 * Lets the user pick a folder and export the layout with the given id into it through the
 * presentation model. When the view is showing, it loads that layout by filtering on
 * PivotReportLayoutId. The folder text box is two-way bound to LayoutPath, and the browse dialog
 * writes to LayoutPath rather than to the box. Extract does nothing while the path is empty, and
 * errors go to the "WinFormUIPolicy" exception policy. Closing clears the bindings and disposes
 * the model, so the view cannot be used after that.
 */
using System;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Common.PivotLayout.UI.Presentation;

namespace Common.PivotLayout.UI
{
    /// <summary>
    /// Writes a pivot layout to a .pvlayout file in a chosen folder.
    /// </summary>
    public class ExtractLayout : ViewPart
    {
        private ExtractLayoutPresentation _pmodel;
        private readonly int _layoutId;
        private TextBox txtLayoutPath;

        public ExtractLayout(ExtractLayoutPresentation pmodel, int layoutId)
        {
            _pmodel = pmodel;
            _layoutId = layoutId;
            Name = _pmodel.DisplayName;
            DisplayName = _pmodel.DisplayName;

            Controls.Add(new Label { Text = "Folder:", Left = 8, Top = 11, AutoSize = true });
            txtLayoutPath = new TextBox { Left = 60, Top = 8, Width = 300 };
            // OnPropertyChanged pushes every keystroke into LayoutPath, so the empty check in
            // btnExtract_Click sees the current text even while the box still has focus.
            txtLayoutPath.DataBindings.Add("Text", _pmodel, "LayoutPath", false, DataSourceUpdateMode.OnPropertyChanged);
            Button btnBrowse = new Button { Text = "...", Left = 366, Top = 7, Width = 30 };
            Button btnExtract = new Button { Text = "&Extract", Left = 240, Top = 40 };
            Button btnClose = new Button { Text = "&Close", Left = 321, Top = 40 };
            btnBrowse.Click += delegate
            {
                using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                {
                    // Only OK changes anything; the chosen path reaches the text box through the
                    // binding's change notification for LayoutPath.
                    if (dialog.ShowDialog(this) == DialogResult.OK)
                        _pmodel.LayoutPath = dialog.SelectedPath;
                }
            };
            btnExtract.Click += btnExtract_Click;
            // Close removes this view from its host region by its registered name instead of
            // closing a form.
            btnClose.Click += delegate { HostRegion.RemoveView(RegisteredName); };
            Controls.AddRange(new Control[] { txtLayoutPath, btnBrowse, btnExtract, btnClose });
        }

        private void btnExtract_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty path returns without any message to the user.
                if (String.IsNullOrEmpty(_pmodel.LayoutPath))
                    return;
                _pmodel.ExtractLayout();
            }
            catch (Exception exc)
            {
                // A true result means the policy wants the exception rethrown; false swallows it
                // and the view stays open.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        protected override void ViewPart_Showing()
        {
            // The id is concatenated into the criteria text, so id 42 gives "PivotReportLayoutId =
            // 42".
            _pmodel.Get(new FilterCriteria("PivotReportLayoutId = " + _layoutId));
        }

        protected override void ViewPart_Closing()
        {
            // The model is cleared below, so this check makes a second closing call do nothing.
            if (_pmodel == null)
                return;
            ClearDataBinding();
            _pmodel.Dispose();
            _pmodel = null;
        }
    }
}
