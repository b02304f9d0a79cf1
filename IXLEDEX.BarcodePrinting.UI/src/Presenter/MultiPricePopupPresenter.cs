/*
 * Shows a read-only grid of the price rows passed to the constructor and lets the user pick one,
 * either with the Select button or by double-clicking a row. A pick copies the row's MRP and RSP
 * into ApplicableMRP and ApplicableRSP and closes the host form with an OK result for the caller
 * to check; Cancel closes it with a Cancel result. Barcode and ItemName must be set before
 * LoadMultiPricePopup, which copies them into labels and formats the grid.
 */
using VeldeBex;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;

namespace IXLEDEX.BarcodePrinting.UI.Presenter
{
    public class MultiPricePopupPresenter : PresenterBase
    {
        private xctlMultiPricePopup _ui;
        private string _barcode;
        private string _itemName;

        #region Constructor
        public MultiPricePopupPresenter(DataTable dtMultiPrice)
        {
            UI = new xctlMultiPricePopup();
            _ui = (xctlMultiPricePopup)UI;
            _ui.btnSelect.Click += btnSelect_Click;
            _ui.btnCancel.Click += btnCancel_Click;
            _ui.KeyDown += _ui_KeyDown;
            _ui.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            _ui.grdPriceList.DataSource = dtMultiPrice;

        }
        #endregion

        #region Dispose Method
        /// <summary>
        /// Unhooks each handler wired in the constructor. Removing through a new EventHandler works
        /// because delegates compare equal by target and method.
        /// </summary>
        protected override void OnDispose()
        {
            _ui.btnSelect.Click -= btnSelect_Click;
            _ui.btnCancel.Click -= btnCancel_Click;
            _ui.KeyDown -= _ui_KeyDown;
            _ui.gridView1.DoubleClick -= new System.EventHandler(this.gridView1_DoubleClick);
            base.OnDispose();
        }
        #endregion

        # region Properties

        /// <summary>
        /// Write-only and read only by LoadMultiPricePopup, so set it before that call.
        /// </summary>
        public string Barcode
        {
            set { _barcode = value; }
        }

        public string ItemName
        {
            set { _itemName = value; }
        }


        /// <summary>
        /// Stays 0 unless a row is picked, so check for an OK dialog result before using it.
        /// </summary>
        public decimal ApplicableMRP { get; set; }

        public decimal ApplicableRSP { get; set; }

        #endregion

        public void LoadMultiPricePopup()
        {
            _ui.lblBarcode.Text = _barcode;
            _ui.lblName.Text = _itemName;

            // Needs an EffectiveDate column in the table passed to the constructor; its dates are
            // shown day first.
            _ui.gridView1.Columns["EffectiveDate"].DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            _ui.gridView1.Columns["EffectiveDate"].DisplayFormat.FormatString = "dd/MM/yyyy";
            // Every column is made read-only and 100 pixels wide, so the grid serves only for
            // choosing a row.
            for (int i = 0; i <= (_ui.gridView1.Columns.Count - 1); i++)
            {
                _ui.gridView1.Columns[i].OptionsColumn.AllowEdit = false;
                _ui.gridView1.Columns[i].Width = 100;
            }
        }


        /// <summary>
        /// Escape closes the form without setting a DialogResult, so neither price is filled in.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }

        }

        /// <summary>
        /// Hit testing at the mouse position ignores double-clicks on headers or empty grid space.
        /// Only a click on a row or cell picks the focused row, and a missing data row does
        /// nothing.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                GridView view = (GridView)sender;
                Point pt = view.GridControl.PointToClient(Control.MousePosition);
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info = view.CalcHitInfo(pt);
                if (info.InRow || info.InRowCell)
                {
                    DataRow dr = view.GetFocusedDataRow();
                    if (dr == null)
                        return;

                    ApplicableMRP = DBValueToCLRConverter.ToDecimal(dr["MRP"]);
                    ApplicableRSP = DBValueToCLRConverter.ToDecimal(dr["RSP"]);
                    _ui.FindForm().DialogResult = DialogResult.OK;
                    _ui.FindForm().Close();
                }
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }

        /// <summary>
        /// Picks the focused row. If there is no focused data row, it does nothing and the form
        /// stays open.
        /// </summary>
        private void btnSelect_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow drCurrent = _ui.gridView1.GetFocusedDataRow();
                if (drCurrent == null)
                    return;

                ApplicableMRP = DBValueToCLRConverter.ToDecimal(drCurrent["MRP"]);
                ApplicableRSP = DBValueToCLRConverter.ToDecimal(drCurrent["RSP"]);
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool reThrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (reThrow)
                    throw;
            }
        }
    }

}
