/*
 * Runs a modal picker where the cashier chooses the free "get" items of a memo-level promotion,
 * for one of two benefit kinds: a quantity allowance or a rewards value allowance. The constructor
 * picks the mode from which resolver it receives and sets labels, grid columns and grid data to
 * match. After that, every add, remove or grid edit is passed to the active resolver, and then
 * RefreshSummary reads the allowed and consumed figures back into the labels. The Populate button
 * commits the selections to the bill through the resolver and closes the form with OK, while
 * Cancel closes it with Cancel.
 */
using System;
using System.Data;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Security.Business;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex.Windows.Forms.Lookup;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.Promotion;
using IXLEDEX.POS.Invoice.UI;
using NPOS.Types;
using NPOS.Types.ItemMaster;
using Microsoft.Practices.Unity;
using DevExpress.XtraEditors;
using Common.Types.ItemScan;

namespace IXLEDEX.POS.Invoice.Presenter
{
    /// <summary>
    /// The presenter keeps no item list of its own; the active resolver holds the selected items,
    /// and the grid is bound straight to that resolver's BillPromoGetItems.
    /// </summary>
    public class MemoLevelGetItemSelectionPresenter : PresenterBase
    {
        xctlMemoLevelGetItemSelection _ui;
        MemoLevelGetXQuantityBenefitResolver _memoLevelGetXQuantityBenefitResolver = null;
        MemoLevelGetXRewardsBenefitResolver _memoLevelGetXRewardsBenefitResolver = null;
        MemoPromoType _memoPromoType;
        PromotionInfo _applicablePromo;
        IXLEDEX.POS.Invoice.Business.IInvoice _invoice;
        /// <summary>
        /// Set only in Rewards mode, from the matching promo slab's DiscountPriceBasis; "M" and "R"
        /// switch the labels to MRP or RSP wording and choose the general item lookup, and any
        /// other value keeps the benefit wording and the assortment lookup.
        /// </summary>
        String _priceBasis;
        #region Constructor
        /// <summary>
        /// The first resolver argument drives quantity mode and the second drives rewards mode;
        /// callers are expected to pass one and leave the other null.
        /// </summary>
        public MemoLevelGetItemSelectionPresenter
            (MemoLevelGetXQuantityBenefitResolver memoLevelGetItemBenefitResolver,
            MemoLevelGetXRewardsBenefitResolver memoLevelGetXRewardsBenefitResolver, PromotionInfo applicablePromo)
        {
            _memoLevelGetXQuantityBenefitResolver = memoLevelGetItemBenefitResolver;
            _memoLevelGetXRewardsBenefitResolver = memoLevelGetXRewardsBenefitResolver;         
            _applicablePromo = applicablePromo;
            
            // Quantity takes precedence: Rewards is chosen only when the rewards resolver is given
            // and the quantity resolver is null, so passing both still gives Quantity.
            _memoPromoType = MemoPromoType.Quantity;
            if (_memoLevelGetXRewardsBenefitResolver != null)
                _memoPromoType = MemoPromoType.Rewards;
            if (_memoLevelGetXQuantityBenefitResolver != null)
                _memoPromoType = MemoPromoType.Quantity;

            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            
            // UI is the base-class view slot; _ui keeps a typed reference so the control's labels,
            // grid and buttons can be reached directly.
            UI = new xctlMemoLevelGetItemSelection();
            _ui = (xctlMemoLevelGetItemSelection)UI;

            #region Populate grid data if exists            
            if (_memoPromoType == MemoPromoType.Quantity)
            {
                _ui.lblAllowedLabel.Text = "Allowed Quantity:";
                _ui.lblAllowedValue.Text = _memoLevelGetXQuantityBenefitResolver.GetAllowedQuantity().ToString();

                _ui.lblTakenLabel.Text = "Selected Quantity:";
                _ui.lblTakenValue.Text = "0";


                // Quantity mode counts items only, so the per-unit and total value columns are
                // hidden.
                _ui.gridView1.Columns["UnitValue"].Visible = false;
                _ui.gridView1.Columns["Value"].Visible = false;

                _ui.gridBillPromoItems.DataSource = _memoLevelGetXQuantityBenefitResolver.BillPromoGetItems;
            }
            else if (_memoPromoType == MemoPromoType.Rewards)
            {
                Assortment assortmentDetails;
                string assortmentId = "";
                assortmentDetails = _memoLevelGetXRewardsBenefitResolver.GetGetAssortment();
                assortmentId = assortmentDetails.AssortmentId;

                // Finds the slab row whose GetAssortmentId matches this promo's get assortment.
                // Single quotes are doubled so the id stays inside the filter literal; an id A'1
                // becomes the filter GetAssortmentId = 'A''1'. A null id is treated as an empty
                // string.
                DataRow[] dr = _applicablePromo.PromoSlabs.Select("GetAssortmentId = '" + (assortmentId ?? "").Replace("'", "''") + "'");
                // The first matching slab supplies the price basis that the labels, column caption
                // and lookup choice below depend on.
                _priceBasis = dr[0]["DiscountPriceBasis"].ToString();

                _ui.lblAllowedLabel.Text = "Allowed Benefit Value :";
                _ui.lblAllowedValue.Text = _memoLevelGetXRewardsBenefitResolver.GetAllowedRewards().ToString();

                _ui.lblTakenLabel.Text = "Taken Benefit Value:";
                _ui.lblTakenValue.Text = "0";
                // The generic captions set above stay in place unless the basis is "M" or "R"; the
                // UnitValue column is relabelled to name the price it shows.
                if (_priceBasis == "M")
                {
                    _ui.lblAllowedLabel.Text = "Allowed MRP Value :";
                    _ui.lblTakenLabel.Text = "Taken MRP Value:";
                    _ui.gridView1.Columns["UnitValue"].Caption = "MRP Value";
                }
                else if (_priceBasis == "R")
                {
                    _ui.lblAllowedLabel.Text = "Allowed RSP Value :";
                    _ui.lblTakenLabel.Text = "Taken RSP Value:";
                    _ui.gridView1.Columns["UnitValue"].Caption = "RSP Value";
                }

                _ui.gridBillPromoItems.DataSource = _memoLevelGetXRewardsBenefitResolver.BillPromoGetItems;
            }
            #endregion

            _ui.lblPromotionName.Text = applicablePromo.PromoName;
            _ui.lblPromotionDescription.Text = applicablePromo.PromoDescription;
            #region Hook UI Events
            // Handlers are attached once here, and each button or key action routes to the private
            // helpers below.
            _ui.btnCancel.Click += new EventHandler(btnCancel_Click);
            _ui.btnRemove.Click += new EventHandler(BtnRemove_Click);
            _ui.btnRemoveAll.Click += new EventHandler(BtnRemoveAll_Click);
            _ui.gridView1.KeyDown += new KeyEventHandler(gridView1_KeyDown);            
            _ui.gridView1.CellValueChanged += GridView1_CellValueChanged;
            _ui.KeyDown += new KeyEventHandler(_ui_KeyDown);            
            _ui.btnEditSelectItem.KeyDown += new KeyEventHandler(btnEditSelectItem_KeyDown);            
            _ui.btnPopulateItem.Click += new EventHandler(BtnPopulateItem_Click);
            _ui.btnEditSelectItem.ButtonPressed += btnEditSelectItem_ButtonPressed;
            #endregion
        }

        /// <summary>
        /// A value edited in the grid may change the consumed total, so the summary labels are
        /// recomputed on every cell change.
        /// </summary>
        private void GridView1_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {

                #region RefreshSummary
                RefreshSummary(); 
                #endregion
            }
            catch (Exception exc)
            {
                // Enterprise Library's HandleException returns true when the configured policy
                // asks for a rethrow; otherwise the error is absorbed by the policy.
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy")) throw;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Opens a single-selection lookup and only places the chosen barcode in the select box;
        /// the item is added later, when the user presses Enter and AddItem runs. The handlers in
        /// this class call it only in Rewards mode.
        /// </summary>
        public void LookupItems()
        {
            Assortment assortmentDetails;
            string assortmentId = "";
            if (_memoPromoType == MemoPromoType.Quantity)
            {
                assortmentDetails = _memoLevelGetXQuantityBenefitResolver.GetGetAssortment();
                assortmentId = assortmentDetails.AssortmentId;
            }
            else if (_memoPromoType == MemoPromoType.Rewards)
            {
                assortmentDetails = _memoLevelGetXRewardsBenefitResolver.GetGetAssortment();
                assortmentId = assortmentDetails.AssortmentId;
            }                

            LookupManager lm = new LookupManager();
            
            // With an MRP or RSP basis, any item can be chosen from the general item lookup;
            // otherwise the lookup is limited to items of the promo's get assortment through the
            // reader built from assortmentId.
            if (_priceBasis == "M" || _priceBasis == "R")
            {
                lm.Show(ApplicationLookups.ItemLookup, LookupSelectionModes.Single);
            }
            else
            {
                IXLEDEX.SharedBusiness.Business.MemoLevelGetItemLookupReader ilr = new IXLEDEX.SharedBusiness.Business.MemoLevelGetItemLookupReader(assortmentId);
                lm.Show(ilr, LookupSelectionModes.Single);
            }   
            
            

            // An empty selection leaves the select box text as it was.
            if (lm.GetSelection().Length == 0)
                return;

            DataRow selectedRow = lm.GetSelection()[0];

            _ui.btnEditSelectItem.Text = DBValueToCLRConverter.ToString(selectedRow["Barcode"], "");

        }

        #endregion

        #region Button Events
        private void BtnPopulateItem_Click(object sender, EventArgs e)
        {
            try
            {
                #region AddItemsToBill
                // Any mode other than Quantity is treated as Rewards here.
                if (_memoPromoType == MemoPromoType.Quantity)
                {
                    _memoLevelGetXQuantityBenefitResolver.AddItemsToBill();
                }
                else
                {
                    _memoLevelGetXRewardsBenefitResolver.AddItemsToBill();
                }                
                #endregion

                // OK is set before Close so the caller can tell that the items were committed.
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void BtnRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                #region Remove
                RemoveAll(); 
                #endregion
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void BtnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                #region Remove
                Remove(); 
                #endregion
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception exc)
            {
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        } 
        #endregion

        #region KeyEvents

        /// <summary>
        /// Resolves an item's negative-stock alert: the value "Policy" defers to the
        /// NegativeStockCheckMode policy setting, and any other value is returned unchanged.
        /// </summary>
        private string DeriveNegativeStockMode(ItemInfo item)
        {
            if (item.NegativeStockAlert == "Policy")
                return PolicySettingReader.Read("NegativeStockCheckMode").ToString();
            else
                return item.NegativeStockAlert;
        }

        void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Tab)
            {
                // When the grid receives Tab, a Tab keystroke is sent again through SendKeys.
                SendKeys.Send("{TAB}");                
            }
        }

        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            { 
                // Escape closes the hosting form directly, without setting DialogResult first.
                _ui.FindForm().Close();
            }
        }

        private void btnEditSelectItem_KeyDown(object sender, KeyEventArgs e)
        {
            #region Description
            /*
               This function serves following functionality:
               1. onEnter selects barcode from ButtonEdit text
               2. onF2 selects barcode from lookup
             */
            #endregion
            try
            {
                // Enter adds the typed barcode. F2 opens the lookup only in Rewards mode; in
                // Quantity mode it shows a warning.
                if (sender is ButtonEdit)
                {
                    if (e.KeyCode == Keys.Return)
                    {
                        string barcode = Convert.ToString(_ui.btnEditSelectItem.EditValue);

                        // An empty box only returns focus, so pressing Enter on nothing neither
                        // adds an item nor shows an error.
                        if (!string.IsNullOrEmpty(barcode))
                        {
                            AddItem(barcode);

                            _ui.btnEditSelectItem.Text = "";
                            _ui.btnEditSelectItem.Focus();
                        }
                        else
                        {
                            _ui.btnEditSelectItem.Focus();
                        }
                    }
                    else if (e.KeyCode == Keys.F2)
                    {
                        if (_memoPromoType == MemoPromoType.Rewards)
                            LookupItems();
                        else
                            WindowsHelper.ShowMessage("Item lookup is not available for this benefit.", MessageBoxIcon.Warning);
                    }
                }
            }
            catch (InvalidBarcodeException ex)
            {
                // An unknown barcode raised by AddItem shows its message and selects the typed
                // text, so the cashier can overwrite it straight away.
                WindowsHelper.ShowMessage(ex.Message, MessageBoxIcon.Warning);
                _ui.btnEditSelectItem.SelectAll();
                _ui.btnEditSelectItem.Focus();
            }
            catch (Exception exc)
            {
                // Text is selected and focus restored before the policy runs, so the box is ready
                // for new input even if the exception is rethrown.
                _ui.btnEditSelectItem.SelectAll();
                _ui.btnEditSelectItem.Focus();
                if (ExceptionPolicy.HandleException(exc, "WinFormUIPolicy"))
                    throw;
            }
        }

        #endregion

        #region Private Methods

        private void AddItem(string barcode)
        {
            // The second argument is passed through to ItemInfo.Get; an empty result turns into
            // InvalidBarcodeException, with the message built from the Invoice_InvalidBarcode
            // resource and the barcode.
            var item = ItemInfo.Get(barcode, true);
            if (!item.HasValue)
            {
                var ex = new InvalidBarcodeException(barcode, string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_InvalidBarcode"), barcode));
                throw ex;
            }
            decimal? conversionRate = null;

            if (_memoPromoType == MemoPromoType.Quantity)
            {
                // The resolver checks the item and records it against its allowance; the summary
                // is refreshed only after the call returns, so labels change only on success.
                _memoLevelGetXQuantityBenefitResolver.AddItem(barcode, item);
            }
            else if (_memoPromoType == MemoPromoType.Rewards)
            {
                _memoLevelGetXRewardsBenefitResolver.AddItem(barcode, item, out conversionRate);
            }            
            RefreshSummary();

            _ui.btnEditSelectItem.Text = "";
            _ui.btnEditSelectItem.Focus();            
        }

        private void Remove()
        {
            // With no focused data row, GetDataRow gives null and nothing is removed.
            DataRow selectedRow = _ui.gridView1.GetDataRow(_ui.gridView1.FocusedRowHandle);
            if (selectedRow != null)
            {
                // Items are removed by barcode taken from the focused row's Barcode column; how
                // rows that share a barcode are handled is left to the resolver.
                string barcode = DBValueToCLRConverter.ToString(selectedRow["Barcode"], "");

                if (_memoPromoType == MemoPromoType.Quantity)
                {
                    _memoLevelGetXQuantityBenefitResolver.RemoveItem(barcode);
                }
                else
                {
                    _memoLevelGetXRewardsBenefitResolver.RemoveItem(barcode);
                }
                RefreshSummary();
            }
        }

        private void RemoveAll()
        {
            if (_memoPromoType == MemoPromoType.Quantity)
            {
                _memoLevelGetXQuantityBenefitResolver.RemoveAllItems();
            }
            else
            {
                _memoLevelGetXRewardsBenefitResolver.RemoveAllItems();
            }
               
            RefreshSummary(); 
        }

        /// <summary>
        /// Both the allowed and the consumed figures are read again from the active resolver on
        /// every call, so the labels always show the resolver's current state and not a running
        /// total kept here.
        /// </summary>
        private void RefreshSummary()
        {
            if (_memoPromoType == MemoPromoType.Quantity)
            {
                _ui.lblAllowedValue.Text = _memoLevelGetXQuantityBenefitResolver.GetAllowedQuantity().ToString();
                _ui.lblTakenValue.Text = _memoLevelGetXQuantityBenefitResolver.GetConsumedQuantity().ToString();
            }
            else if (_memoPromoType == MemoPromoType.Rewards)
            {
                _ui.lblAllowedValue.Text = _memoLevelGetXRewardsBenefitResolver.GetAllowedRewards().ToString();
                _ui.lblTakenValue.Text = _memoLevelGetXRewardsBenefitResolver.GetConsumedRewards().ToString();
            }
        }
        #endregion

        private void btnEditSelectItem_ButtonPressed(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // Quantity mode offers no lookup, so the button only shows a warning.
                if (_memoPromoType == MemoPromoType.Quantity)
                {
                    WindowsHelper.ShowMessage("Item lookup is not available for this benefit.", MessageBoxIcon.Warning);
                    return;
                }
                
                DevExpress.XtraEditors.ButtonEdit be = (DevExpress.XtraEditors.ButtonEdit)sender;
                // Only the first button of the edit (index 0) opens the lookup; presses on any
                // other button are ignored.
                int buttonIndex = be.Properties.Buttons.IndexOf(e.Button);
                if (buttonIndex == 0)//If the provider icon is clicked do the following...
                    LookupItems();
            }
            catch (Exception ex)
            {
                // Errors from the lookup are shown to the user and not passed to the exception
                // policy, so they never propagate beyond this handler.
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine + ex.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Tracks which resolver is active; every branching method in the class switches on this
        /// value.
        /// </summary>
        private enum MemoPromoType { Rewards, Quantity}
    }
}
