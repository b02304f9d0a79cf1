/*
 * Command and event handling for the invoice screen. Most internal methods follow one pattern:
 * call the presentation model `_pmodel`, close the shared popup `ultraPopupControlContainer1`, and
 * sometimes return focus to `txtBarcode`. Any exception is passed to the Enterprise Library policy
 * "WinFormUIPolicy". The barcode key handlers read and toggle `_itemSearchMode` and read the
 * `radGroupBcodeDS` selection, while the popup handlers keep `isPOPUPOpen` and `isOpenFromButton`
 * current. Terminal, amount and customer details are resolved from the Unity container and placed
 * just above their panel in the shared popup, which is only shown when nothing else is displayed
 * in it.
 */
namespace IXLEDEX.POS.Invoice.UI
{
    using VeldeBex;
    using VeldeBex.EventBroker;
    using VeldeBex.Windows.Forms;
    using VeldeBex.Windows.Forms.Composite;
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using Microsoft.Practices.Unity;
    using IXLEDEX.POS.Invoice.Business;
    using IXLEDEX.POS.Invoice.UI.Presenter;
    using NPOS.Types;
    using System;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using global::Common.ItemScan.UI;
    using global::Common.Types.ItemScan;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using C1.Win.C1Sizer;
    using Infragistics.Win.Misc;
    using C1.Win.C1FlexGrid;
    using RegionNames = NPOS.Types.RegionNames;

    public partial class Invoice : ViewPart
    {
        #region Private Event Handlers

        #region Custom

        /// <summary>
        /// The model is called before the popup is closed, so if the model call throws, the popup
        /// stays open and only the exception policy runs.
        /// </summary>
        internal void ShowBillSearchForVoidBill()
        {
            try
            {
                this._pmodel.ShowBillSearchForVoidBill();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                // HandleException returns true when the policy asks for a rethrow, and the bare
                // throw keeps the original stack trace; otherwise the exception is absorbed here.
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        internal void ShowCustomerSearchUI()
        {
            try
            {
                this._pmodel.ShowCustomerSearchUI();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        /// <summary>
        /// Unlike the search commands above, this one sends focus back to the barcode box so
        /// scanning can carry on at once.
        /// </summary>
        internal void RemoveCustomerFromInvoice()
        {
            try
            {
                this._pmodel.RemoveCustomerFromInvoice();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowSalesPersonListForItem()
        {
            try
            {
                this._pmodel.ShowSalesPersonListForItem();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ClearSalesPersonFromItem()
        {
            try
            {
                // Removal is attempted only when the model reports a sales person tagged on the
                // current item; otherwise the method just closes the popup and refocuses.
                if (this._pmodel.CheckIfAnySalesPersonIsTaggedForCurrentItem())
                    this._pmodel.RemoveTaggedSalesPerson();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowItemComment()
        {
            try
            {
                this._pmodel.ShowItemComment();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowItemRemarks()
        {
            try
            {
                // With null or empty remarks the method returns early, so no dialog is shown and
                // the popup is left as it is.
                if (string.IsNullOrEmpty(this._pmodel.ItemRemarksDisplay))
                    return;

                xctlMessages itemRemarks = new xctlMessages(this._pmodel.ItemRemarksDisplay, "Item Remarks");
                // The dialog is modal, so the popup is closed only after the operator dismisses
                // the remarks.
                itemRemarks.ShowDialog();


                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowItemList()
        {
            try
            {
                // Here the popup is closed before the model call, so it is already gone when the
                // item list opens.
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowItemList();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #endregion

        internal void ShowBillSearchForReturnBillItems()
        {
            try
            {
                this._pmodel.ShowBillSearchForReturnBillItems();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        internal void ShowReturnBillReasonEntry()
        {
            try
            {
                this._pmodel.ShowReturnBillReasonEntry();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowReturnBillSearchFromStores()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowReturnBillSearchFromStores();
                // Focus is set directly rather than through SetFocusToBarcode, so a focus failure
                // is handled by this method's own catch.
                this.txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowOpeningAmt()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowOpeningAmt();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowClosingAmt()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                // The popup is checked on both sides of the model call, so it is also closed if it
                // is displayed once the closing-amount step returns.
                this._pmodel.ShowClosingAmt();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowItemDownLoad()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                // Each call builds its own presenter and host form, and nothing is kept between
                // calls.
                ItemDownloadPresenter itemDownloadPresenter = new ItemDownloadPresenter();
                System.Windows.Forms.Form itemDownloadForm = WindowsHelper.LoadControlInForm(itemDownloadPresenter.UI, "Online Item Download", false);
                itemDownloadForm.ShowDialog();
                // The presenter's UI is unloaded before the form is disposed, since a disposed
                // Form also disposes the controls it still holds. The presenter itself is disposed
                // last.
                WindowsHelper.UnloadControlFromForm(itemDownloadForm, itemDownloadPresenter.UI);
                itemDownloadForm.Dispose();
                itemDownloadPresenter.Dispose();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        internal void CloseSession(bool isBlind)
        {
            try
            {
                // isBlind is passed to the model unchanged, and the popup is closed and focus
                // restored only after the model call returns.
                this._pmodel.CloseSession(isBlind);
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void CreateSession()
        {
            try
            {
                this._pmodel.CreateSession();
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void DrawerSummary()
        {
            try
            {
                this._pmodel.ViewDrawerSummary();
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ReprintLastBill()
        {
            try
            {
                this._pmodel.ReprintLastBill();
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void SetPrinterState()
        {
            try
            {
                this._pmodel.SetPrinterState();
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void SetReturnMode()
        {
            try
            {
                this._pmodel.SetReturnMode();
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this.SetFocusToBarcode();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Has its own policy handling, which lets the item buttons call it from finally blocks
        /// without adding error handling there.
        /// </summary>
        internal void SetFocusToBarcode()
        {
            try
            {
                this.txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowKeyBoardUI()
        {
            try
            {
                // ShowKeyBoard has no handler of its own, so its failures are routed to the policy
                // through this wrapper.
                ShowKeyBoard();

                if (ultraPopupControlContainer1.IsDisplayed) ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }

      /// <summary>
      /// Toggles an on-screen keyboard as an extra last row of the c1SizerBottom grid, growing or
      /// shrinking panelMainBottom by the keyboard height. With 3 rows and a 200px keyboard,
      /// showing it inserts row 3 and adds 200px. The next call sees 4 rows, removes row 3 and
      /// subtracts 200px.
      /// </summary>
      public  void ShowKeyBoard()
        {
            // The row count is read before any change, so i-1 is the current last row when
            // removing and i is the new append position when inserting.
            int i = c1SizerBottom.Grid.Rows.Count;
            if (c1SizerBottom.Contains(keyBoard))
            {
                // The height is captured before the control is removed so that the panel shrinks
                // by exactly what was added.
                int temp = keyBoard.Height;
                c1SizerBottom.Grid.Rows.Remove(i - 1);
                c1SizerBottom.Controls.Remove(keyBoard);
                panelMainBottom.Height = panelMainBottom.Height - temp;
            }
            else
            {
                // A new keyboard instance is created on every show, and the field then holds the
                // latest one for the Contains check.
                keyBoard = new OnScreenKeyboard();
                panelMainBottom.Height = panelMainBottom.Height + keyBoard.Height;
                c1SizerBottom.Grid.Rows.Insert(i);
                c1SizerBottom.Grid.Rows[i].Size = keyBoard.Height;
                // The keyboard spans every column of the new row.
                c1SizerBottom.AddControl(keyBoard, i, 0, 0, c1SizerBottom.Grid.Columns.Count);
            }
        }
        internal void ShowCustomer()
        {
            try
            {
                // Drawing of the parent form is paused while the model swaps in the customer view,
                // so intermediate layout changes are not painted.
                WindowsHelper.SuspendDrawing(this.ParentForm);

                this._pmodel.ShowCustomer();

                WindowsHelper.ResumeDrawing(this.ParentForm);

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                // This finally call makes sure drawing resumes when the model throws. On the
                // normal path ResumeDrawing has already run once in the try block.
                WindowsHelper.ResumeDrawing(this.ParentForm);
            }
        }

        internal void SwitchUser()
        {
            try
            {
                
                // The popup is closed before the switch-user screen opens.
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.ShowSwitchUserUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowDepositUI()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.ShowDeposiBillUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowUDFInformation()
        {
            try
            {
                // The popup is closed without the IsDisplayed check that most other commands use.
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowUDFInformation();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowTerminalDeviceConfig()
        {
            try
            {
                this._pmodel.ShowTerminalDeviceConfig();

                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowDeliverySlipSearchUIToPick()
        {
            try
            {
                // Same unconditional close as ShowUDFInformation, followed by the pick-mode
                // delivery-slip search.
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowDeliverySlipSearchToPick();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowDeliverySlipSearchUIToVoid()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowDeliverySlipSearchToVoid();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowDeliverySlipWiseDiscountUI()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.ShowDeliverySlipWiseDiscountUI();

                // Focus goes back to the barcode box after the discount step so the next entry can
                // be scanned.
                this.txtBarcode.Focus();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowDeliverySlipRemoveUI()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowDeliverySlipRemoveUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowOrderItemSelection()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.ShowOrderItemSelection();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowPOSOrderUI()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.ShowPOSOrderUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowEasyRewardzRedemption()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowERRedemptionUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Error handling here differs from the other commands. A CapillaryRedemptionException
        /// shows a generic message, and any other exception is only written to the log file, so
        /// nothing reaches the policy or the caller. C# requires the specific catch to come before
        /// the general one.
        /// </summary>
        internal void InvokeCapillaryRedemption()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ProcessCapillaryRedemption();
            }
            catch (IXLEDEX.Common.CapillaryRedemptionException)
            {
                WindowsHelper.ShowMessage("There was an error processing your request. Kindly get in touch with your system administrator.", MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                Logger.LogToFile("Process Capillary Redemption Error: " + ex.Message);
            }
        }

        internal void ShowDelayedSearchUI()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();
                this._pmodel.ShowDelayedSearchItemList();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void OpenCashDrawer()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this._pmodel.OpenCashDrawer();

            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// The mode string is passed through to the model unchanged, and this method does not
        /// inspect it.
        /// </summary>
        internal void OpenPayinPayout(string mode)
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();
                this._pmodel.OpenPayinPayout(mode);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        internal void ShowPayDropUI()
        {
            try
            {
                if (this.ultraPopupControlContainer1.IsDisplayed)
                    this.ultraPopupControlContainer1.Close();

                this._pmodel.OpenPayDrop();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Dispatches to a redemption flow based on the CRM reported by the model. Values other
        /// than EasyRewardz and Capillary do nothing beyond closing the popup.
        /// </summary>
        internal void ShowThirdPartyUI()
        {
            try
            {
                this.ultraPopupControlContainer1.Close();

                switch (this._pmodel.CurrentlyIntegratedCRM())
                {
                    case IntegratedCRMs.EasyRewardz:
                        this.ShowEasyRewardzRedemption();
                        break;
                    case IntegratedCRMs.Capillary:
                        this.InvokeCapillaryRedemption();
                        break;
                    default:
                        break;
                }
            }
            catch
            {

            }
        }
        
        /// <summary>
        /// Handles Enter and '*' in the barcode box. Enter either adds the scanned code or, in
        /// search mode, looks it up among the bill items. '*' toggles search mode. Invalid barcodes
        /// and delivery slips each open their own pause dialog.
        /// </summary>
        private void txtBarcode_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            try
            {
                bool isDeliverySlip = false;
                // A delivery slip is assumed only when the selector is visible and its first
                // option is selected. A hidden selector always means a normal barcode. Alt+S and
                // Alt+B in txtBarcode_KeyDown change this selection.
                if (this.radGroupBcodeDS.Visible && radGroupBcodeDS.SelectedIndex == 0)
                    isDeliverySlip = true;
                
                if (e.KeyChar == (char)Keys.Enter)
                {
                    if(!this._itemSearchMode)
                    {
                        // The text box is cleared only after AddItem returns. If it throws, the
                        // text stays and is selected in the catch, so the next scan overwrites it.
                        this._pmodel.AddItem(isDeliverySlip);
                        this.txtBarcode.Text = "";
                    }
                    else
                    {
                        // Control is in Bill search mode
                        if (this._pmodel.POSBillItems.Count > 0)
                        {
                            // The bill item list's Current item is cast to DataRowView, so its
                            // row's SerialNo can be passed along with the typed text to FindItem.
                            DataRow drv = ((System.Data.DataRowView)(this._pmodel.POSBillItems.Current)).Row;
                            int sno = DBValueToCLRConverter.ToInt(drv["SerialNo"], 0);
                            this._pmodel.FindItem(sno, this.txtBarcode.Text);
                        }
                        else
                        {
                            // This exception has no special catch. It falls through to the general
                            // handler, which selects the text and applies the policy.
                            throw new Exception("The invoice is in SEARCH mode.\n\nNo matching items found in this invoice.");
                        }
                    }
                }

                // Only the presence of the BillSearchOff key is tested, so any value under that
                // key, even "false", turns off the '*' toggle.
                if (VeldeBex.AppContext.AppSettings.Settings.AllKeys.Contains("BillSearchOff") == false)
                {
                    if (e.KeyChar == (char)42)
                    {
                        if (this._itemSearchMode == false)
                        {
                            this.StartSearchMode();
                            // Marking the event handled stops the '*' from being typed into the
                            // barcode box in either direction of the toggle.
                            e.Handled = true;
                        }
                        else
                        {
                            this.StopSearchMode();
                            e.Handled = true;
                        }
                    }
                }	
            }
            catch (InvalidBarcodeException)
            {
                this.txtBarcode.SelectAll();
                // Invalid barcodes reuse the form-level pauseForm, while invalid delivery slips
                // build a new dialog with the exception's message text.
                this.pauseForm.ShowDialog();
            }
            catch (InvalidDeliverySlipException exDs)
            {
                this.txtBarcode.SelectAll();
                PauseDeliverySlipEntry pauseDeliverySlip = new PauseDeliverySlipEntry(exDs.MessageText);
                pauseDeliverySlip.ShowDialog();
            }
            catch (Exception ex)
            {
                this.txtBarcode.SelectAll();
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void itemRemoveButton_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.RemoveItem();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                // The finally block returns focus to the barcode box whether the removal succeeds,
                // fails or is rethrown.
                this.SetFocusToBarcode();
            }
        }

        private void itemEditQuantityButton_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.ShowItemQuantityEdit();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                this.SetFocusToBarcode();
            }
        }

        private void itemEditPriceButton_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.ShowItemPriceEdit();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                this.SetFocusToBarcode();
            }
        }

        /// <summary>
        /// Unlike the remove, quantity and price buttons, the discount button does not refocus the
        /// barcode box afterwards.
        /// </summary>
        private void itemDiscountButton_Click(object sender, EventArgs e)
        {
            try
            {
                this._pmodel.ShowItemDiscount();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// The button text is the mode state: "R&amp;eturn" means the invoice is in sale mode, and
        /// the &amp; gives the button an Alt+E mnemonic. The label flips only when ToggleSaleReturn
        /// returns a non-empty string. Switching back to sale also clears the return reason.
        /// HandleBillCleared resets the label, so the strings must match exactly.
        /// </summary>
        private void itemSaleReturnButton_Click(object sender, EventArgs e)
        {
            string toggledTo = "";
            try
            {
                if (this.btnItemSaleReturn.Text == "R&eturn")
                {
                    toggledTo = this._pmodel.ToggleSaleReturn(true);
                    if (!string.IsNullOrEmpty(toggledTo))
                    {
                        this.btnItemSaleReturn.Text = "Sal&e";
                    }
                }
                else
                {
                    toggledTo = this._pmodel.ToggleSaleReturn(false);
                    if (!string.IsNullOrEmpty(toggledTo))
                    {
                        this.btnItemSaleReturn.Text = "R&eturn";
                        this._pmodel.ClearReturnReason();
                    }                                           
                }
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
            finally
            {
                this.SetFocusToBarcode();
            }
        }

        /// <summary>
        /// Runs when a taskpad view is removed. It picks where focus goes and resizes the taskpad
        /// to the now-active view's preferred width.
        /// </summary>
        private void _taskPadRegion_ViewRemoved(object sender, GlobalEventArgs e)
        {
            try
            {
                // The active view is the taskpad left on top after the removal.
                ViewPart view = this._taskPadRegion.GetActiveView();
                
                // if the attached taskpad was the last one and the view
                // requests to be no longer be visible
                if (RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ViewCount == 1)
                {
                    // bring focus to the main invoice screen
                    this.SetFocusToBarcode();
                }
                else
                {
                    // set the focus on the last/top taskpad that was added
                    if (view.InitialFocus != null)
                        view.InitialFocus.Focus();
                    else
                        view.Focus();
                }
                // Width rule: a positive PreferredWidth is used and anything else falls back to
                // 325. When the TaskpadExpandedManually setting exists, the "ItemListDevX" view is
                // forced to 525 first. A view with width 0 gets 325, and ItemListDevX under that
                // setting gets 525.
                if (view != null)
                {
                    try
                    {
                        // Drawing is paused during the resize and resumed in the inner finally,
                        // even if the width change throws.
                        WindowsHelper.SuspendDrawing(this.ParentForm);

                        if (VeldeBex.AppContext.HasSettings<bool>("TaskpadExpandedManually"))
                        {
                            if (view.Name == "ItemListDevX")
                            {
                                view.PreferredWidth = 525;
                            }

                        }

                        if (view.PreferredWidth > 0)
                            this._pmodel.SetTaskPadWidth(view.PreferredWidth);
                        else
                            this._pmodel.SetTaskPadWidth(325);
                    }
                    finally
                    {
                        WindowsHelper.ResumeDrawing(this.ParentForm);
                    }
                }
                else
                    this._pmodel.SetTaskPadWidth(325);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnTerminalDetail_Click(object sender, EventArgs e)
        {
            try
            {
                // A TerminalDetails view is resolved on every click and stored in _terminalView
                // before the popup is shown.
                this._terminalView = VeldeBex.Unity.Instance.Resolve<TerminalDetails>();
                this.ShowTerminalPopup(this.panelTerminal, this._terminalView);
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        private void btnPrinterSettings_Click(object sender, EventArgs e)
        {
            try
            {
                IXLEDEX.POS.Invoice.UI.Presentation.InvoicePresentation controlModel;
                controlModel = this._pmodel;
                // The model is reached through a local of type InvoicePresentation, which
                // ShowTerminalUI is called on.
                controlModel.ShowTerminalUI();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }

        /// <summary>
        /// Places the view in the shared popup with its bottom edge at the reference control's top.
        /// The control's Location is relative to its parent, so it is converted through
        /// panelRightBottomLeft. A screen Y of 700 and a view 250px high put the popup at Y 450.
        /// </summary>
        private void ShowTerminalPopup(System.Windows.Forms.Control referenceControl, ViewPart view)
        {
            Point location = referenceControl.Location;
            Point pictureLocation = this.panelRightBottomLeft.PointToScreen(location);
            pictureLocation.Y = (pictureLocation.Y - view.Height);

            // If the popup is already displayed the click has no visible effect, although the view
            // has still been resolved and stored.
            if (!this.ultraPopupControlContainer1.IsDisplayed)
            {
                this.ultraPopupControlContainer1.PopupControl = view;
                this.ultraPopupControlContainer1.Show(this.ParentForm, pictureLocation);
            }
        }

        private void btnAmountDetail_Click(object sender, EventArgs e)
        {
            // The ParameterOverride gives AmountDetailUI the shared popup container through its
            // constructor parameter named "_container". This handler has no try/catch, so resolve
            // failures propagate.
            _amountDetailView = VeldeBex.Unity.Instance.Resolve<AmountDetailUI>(new ParameterOverride("_container", this.ultraPopupControlContainer1));
            this.ShowAmountPopup(this.panelAmount, _amountDetailView);
        }

        /// <summary>
        /// Same placement rule as ShowTerminalPopup, but the location is converted through
        /// panelRightBottomRight.
        /// </summary>
        private void ShowAmountPopup(System.Windows.Forms.Control referenceControl, ViewPart view)
        {
            Point location = referenceControl.Location;
            Point pictureLocation = this.panelRightBottomRight.PointToScreen(location);
            pictureLocation.Y = (pictureLocation.Y - view.Height);

            if (!this.ultraPopupControlContainer1.IsDisplayed)
            {
                this.ultraPopupControlContainer1.PopupControl = view;
                this.ultraPopupControlContainer1.Show(this.ParentForm, pictureLocation);
            }
        }

        private void btnCustomerDetail_Click(object sender, EventArgs e)
        {
            // Customer details open only when the model reports a tagged customer; otherwise the
            // localized Invoice_NoCustomerAssigned message is shown instead.
            if (_pmodel.CheckIfAnyCustomerIsTagged())
            {
                this._customerView = VeldeBex.Unity.Instance.Resolve<CustomerDetails>();
                this.ShowCustomerPopup(this.panelCustomer, this._customerView);
            }
            else
            {
                WindowsHelper.ShowMessage(string.Format(VeldeBex.AppContext.ResourceManager.GetString("Invoice_NoCustomerAssigned")), MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Same placement rule as the other popups, converting through panelRightBottomMiddle.
        /// </summary>
        private void ShowCustomerPopup(System.Windows.Forms.Control referenceControl, ViewPart view)
        {
            Point location = referenceControl.Location;
            Point pictureLocation = this.panelRightBottomMiddle.PointToScreen(location);
            pictureLocation.Y = (pictureLocation.Y - view.Height);

            if (!this.ultraPopupControlContainer1.IsDisplayed)
            {
                this.ultraPopupControlContainer1.PopupControl = view;
                this.ultraPopupControlContainer1.Show(this.ParentForm, pictureLocation);
            }
        }

        private void txtBarcode_Enter(object sender, System.EventArgs e)
        {
            // Selecting all on entry means a fresh scan replaces whatever is left in the box.
            this.txtBarcode.SelectAll();
        }

        private void btnSlide_Click(object sender, EventArgs e)
        {
            // The slider toggle is raised with no payload.
            this.OnSliderControlToggle(this, new GlobalEventArgs(null));
        }

        private void ultraPopupControlContainer1_Opened(object sender, EventArgs e)
        {
            isPOPUPOpen = true;

            // isOpenFromButton is true only when the sender of the Opened event is a Button.
            if (sender is System.Windows.Forms.Button)
                isOpenFromButton = true;
            else
                isOpenFromButton = false;
        }

        private void ultraPopupControlContainer1_Closed(object sender, EventArgs e)
        {
            isPOPUPOpen = false;
        }


        #endregion

        private void lblItemRemarks_Click(object sender, EventArgs e)
        {
            // The tooltip carries the full label text, and the same remarks dialog as
            // ShowItemRemarks is then opened.
            lblItemRemarks.ToolTip = lblItemRemarks.Text;
            this.ShowItemRemarks();
        }

        private void lblReturnRemarks_Click(object sender, EventArgs e)
        {
            // Only the tooltip is set for return remarks, and no dialog is opened.
            lblReturnRemarks.ToolTip = lblReturnRemarks.Text;
        }

        private void lblItemRemarks_OpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                lblItemRemarks.ToolTip = lblItemRemarks.Text;
                this.ShowItemRemarks();
            }
            catch (Exception ex)
            {
                // An exception escaping here is rethrown as a plain Exception that carries only
                // the original message, not its type.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Alt+S selects the first option, which txtBarcode_KeyPress treats as a delivery slip.
        /// Alt+B selects the second, which it treats as a normal barcode.
        /// </summary>
        private void txtBarcode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == true)
            {
                if (e.KeyCode == Keys.S)
                {
                    this.radGroupBcodeDS.SelectedIndex = 0;
                }
            }
            if (e.Alt == true)
            {
                if (e.KeyCode == Keys.B)
                {
                    this.radGroupBcodeDS.SelectedIndex = 1;
                }
            }
        }

        private void lblApplicablePromo_OpenLink(object sender, OpenLinkEventArgs e)
        {
            try
            {
                this._pmodel.ShowApplicablePromoDetail();
            }
            catch (Exception ex)
            {
                if (ExceptionPolicy.HandleException(ex, "WinFormUIPolicy"))
                    throw;
            }
        }
        #region Event Handlers

        private void HandleBillCleared(object sender, GlobalEventArgs e)
        {
            // Focus returns to the barcode box only when the barcode/delivery-slip selector is
            // hidden.
            if (!this.radGroupBcodeDS.Visible)
                this.txtBarcode.Focus();
            // This resets the label that itemSaleReturnButton_Click reads as its sale/return
            // state.
            this.btnItemSaleReturn.Text = "R&eturn";
        }

        private void HandlePaymentUIClosed(object sender, GlobalEventArgs e)
        {
            // After payment, the applicable-promotions panel is shown again and the
            // applied-promotions panel is hidden.
            pnlApplcblPromo.Visible = true;
            pnlAppldPromo.Visible = false;
        }

       

        private void HandleItemScanModeChange(object sender, GlobalEventArgs e)
        {
            // Any change of item scan mode ends the '*' search mode.
            this.StopSearchMode();
        }

        /// <summary>
        /// Handles necessary steps to eb taken when the Promotion is resolved on backend.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandlePromoResolving(object sender, GlobalEventArgs e)
        {
            // Drawing is paused on Parent, not ParentForm, and the grid is unbound. Neither
            // drawing nor binding is restored in this method.
            VeldeBex.Windows.Forms.WindowsHelper.SuspendDrawing(this.Parent);
            this.flexPOSBillItems.DataSource = null;
        }
        #endregion
    }
}
