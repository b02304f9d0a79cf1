/*
 * Shows the promotions that apply to one item and, for the focused promo row, its line benefits as
 * text. The constructor creates the view, resolves the invoice service from the Unity container
 * and wires Escape, Close and focused-row handling. LoadApplicablePromos has to run before the
 * focused-row handler is useful, because it fills _dtblPromoDetail. The focused-row handler then
 * filters that table by the focused row's PromoCode.
 */
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    #region USING

    using Microsoft.Practices.Unity;

    using VeldeBex;
    using VeldeBex.Core;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.CompositeUI;

    using IXLEDEX.POS.Invoice.Business;
    using IXLEDEX.POS.Invoice.UI;
    using NPOS.Types.Reason;

    using System;
    using System.Data;

    #endregion

    public class PromoDetailPresenter : PresenterBase
    {
        private PromoDetail _ui;
        private IInvoice _invoice;
        private DataTable _dtblPromoDetail;
        private string _promoDetail = "";
        public PromoDetailPresenter()
        {
            this.UI = new PromoDetail();
            _ui = (PromoDetail)this.UI;
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _ui.KeyDown += new System.Windows.Forms.KeyEventHandler(_ui_KeyDown);
            _ui.btnClose.Click += new EventHandler(btnClose_Click);
            _ui.gvPromoDetail.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridView1_FocusedRowChanged);
            _dtblPromoDetail = new DataTable();
        }
        /// <summary>
        /// Load applicable promo options
        /// </summary>
        /// <param name="itemId"></param>
        public void LoadApplicablePromos(string itemId)
        {
            
            // The full applicable-promo list is fetched and then narrowed to this item in memory.
            DataTable dt = _invoice.GetApplicablePromos();
            _dtblPromoDetail = _invoice.GetApplicablePromoDetails();
            // Single quotes are doubled so that an id such as O'Brien becomes 'O''Brien' and stays
            // a literal in the filter expression. A null id is treated as empty.
            DataRow[] dr = dt.Select("ItemId = '" + (itemId ?? "").Replace("'", "''") + "'");

            // When nothing matches, the grid keeps its previous data source. CopyToDataTable
            // cannot build a table from an empty row array.
            if (dr.Length > 0)
            {
                // ToTable(true) drops rows whose every column value repeats another row.
                _ui.grdApplPromos.DataSource = dr.CopyToDataTable().DefaultView.ToTable(true);
            }
        }

        private void _ui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                _ui.FindForm().Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            _ui.FindForm().Close();
        }
        /// <summary>
        /// Negative handles mean no data row is focused, so the description keeps its previous
        /// text.
        /// </summary>
        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            //Get the currently focused row
            if (e.FocusedRowHandle >= 0)
            {
                string promoDetail = _ui.gvPromoDetail.GetFocusedDataRow()["PromoCode"].ToString();
                // Duplicate rows are removed first, so a repeated benefit line is shown once. The
                // focused row's PromoCode is matched against PromoMasterId, with quotes escaped as
                // above.
                DataRow[] dr = _dtblPromoDetail.DefaultView.ToTable(true).Select("PromoMasterId = '" + promoDetail.Replace("'", "''") + "'");
                string lineBenefits = string.Empty;
                // Benefits are joined by newlines, so rows "A" and "B" give "A", a newline, then
                // "B". A null benefit becomes "".
                foreach (DataRow row in dr)
                {
                    if (!string.IsNullOrEmpty(lineBenefits))
                        lineBenefits += Environment.NewLine + DBValueToCLRConverter.ToString(row["LineBenefit"], "");
                    else
                        lineBenefits = DBValueToCLRConverter.ToString(row["LineBenefit"], "");
                }
                _ui.txtPromoDesc.Text = lineBenefits;
            }
        }
    }
}
