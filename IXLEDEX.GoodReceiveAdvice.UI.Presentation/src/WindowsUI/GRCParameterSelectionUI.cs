/*
 * A dialog body for picking a document numbering scheme and a stock point, each through a
 * single-selection lookup. Each pick is written into the presenter right away, and the chosen name
 * is shown in a read-only text box. OK and Cancel only set the hosting form's DialogResult. Cancel
 * first calls the presenter's Cancel.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using NPOS.Types;
using IXLEDEX.GoodReceiveAdvice.UI.Presenter;

namespace IXLEDEX.GoodReceiveAdvice.UI.WindowsUI
{
    /// <summary>
    /// The numbering scheme and stock point choice of GRCParameterSelectionPresenter; OK and
    /// Cancel close the dialog holding it.
    /// </summary>
    public class GRCParameterSelectionUI : UserControl
    {
        private readonly GRCParameterSelectionPresenter _presenter;
        private readonly TextBox txtDocScheme = new TextBox { ReadOnly = true };
        private readonly TextBox txtStockPoint = new TextBox { ReadOnly = true };
        private readonly Button btnDocScheme = new Button { Text = "..." };
        private readonly Button btnStockPoint = new Button { Text = "..." };
        private readonly Button btnOK = new Button { Text = "&OK" };
        private readonly Button btnCancel = new Button { Text = "&Cancel" };

        public GRCParameterSelectionUI(GRCParameterSelectionPresenter presenter)
        {
            _presenter = presenter;
            Size = new Size(400, 120);

            Controls.Add(new Label { Text = "Document Scheme", Location = new Point(10, 14), AutoSize = true });
            Controls.Add(new Label { Text = "Stock Point", Location = new Point(10, 44), AutoSize = true });
            txtDocScheme.SetBounds(130, 11, 220, 20);
            btnDocScheme.SetBounds(355, 10, 30, 22);
            txtStockPoint.SetBounds(130, 41, 220, 20);
            btnStockPoint.SetBounds(355, 40, 30, 22);
            btnOK.SetBounds(220, 80, 80, 26);
            btnCancel.SetBounds(305, 80, 80, 26);
            Controls.AddRange(new Control[] { txtDocScheme, btnDocScheme, txtStockPoint, btnStockPoint, btnOK, btnCancel });

            // The boxes start with the presenter's current values. Being read-only, they change
            // only through the lookup buttons.
            txtDocScheme.Text = presenter.DocScheme;
            txtStockPoint.Text = presenter.StockPoint;
            btnDocScheme.Click += new EventHandler(btnDocScheme_Click);
            btnStockPoint.Click += new EventHandler(btnStockPoint_Click);
            // OK does not touch the presenter, because each selection was already stored when it
            // was picked.
            btnOK.Click += (s, e) => Close(DialogResult.OK);
            btnCancel.Click += (s, e) => { _presenter.Cancel(); Close(DialogResult.Cancel); };
        }

        private void btnDocScheme_Click(object sender, EventArgs e)
        {
            // The scheme lookup is resolved from the container with a menuName override. The stock
            // point lookup is shown directly by its lookup id instead.
            ILookupReader reader = Unity.Instance.Resolve<ILookupReader>(ApplicationLookups.DocNumberingSchemeLookup,
                new ParameterOverride("menuName", "Goods Receive"));
            DataRow row = Select(reader);
            // When nothing is selected, the presenter and the text box keep their previous values.
            if (row == null)
                return;
            // A DB null name becomes an empty string.
            _presenter.DocScheme = DBValueToCLRConverter.ToString(row["DocSchemeName"], "");
            txtDocScheme.Text = _presenter.DocScheme;
        }

        private void btnStockPoint_Click(object sender, EventArgs e)
        {
            LookupManager manager = new LookupManager();
            manager.Show(ApplicationLookups.StockPointLookup, LookupSelectionModes.Single);
            if (manager.GetSelection().Length == 0)
                return;
            DataRow row = manager.GetSelection()[0];
            // A DB null id becomes 0. The id and the name are updated together, so the presenter
            // holds a matching pair.
            _presenter.StockPointId = DBValueToCLRConverter.ToInt(row["StockPointId"], 0);
            _presenter.StockPoint = DBValueToCLRConverter.ToString(row["StockPointName"], "");
            txtStockPoint.Text = _presenter.StockPoint;
        }

        private static DataRow Select(ILookupReader reader)
        {
            LookupManager manager = new LookupManager();
            manager.Show(reader, LookupSelectionModes.Single);
            // This returns the first selected row, or null when the selection is empty.
            return manager.GetSelection().Length == 0 ? null : manager.GetSelection()[0];
        }

        private void Close(DialogResult result)
        {
            // Outside a form there is nothing to close, so the call does nothing. On a form shown
            // with ShowDialog, setting DialogResult closes it.
            Form form = FindForm();
            if (form != null)
                form.DialogResult = result;
        }
    }
}
