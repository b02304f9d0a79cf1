/*
 * Colors the rows of the bill-items grid by each row's PromoColoringMode value, and passes a few
 * button and link clicks on to the presentation model. Each mode I, M, B or N maps to a pair of
 * styles: a "current" one for the grid's cursor row and a "nonCurrent" one for the other rows.
 * Global events drive the changes. A resolved or resumed promo repaints the whole grid, a cleared
 * promo resets rows to the normal style, and a completed set-off marks problem rows by background
 * color. When the cursor moves, only the row left and the row entered are restyled. The click
 * handlers share one pattern: they call the model, hand any exception to the WinFormUIPolicy
 * policy, and rethrow only when that policy asks for it.
 */
using C1.Win.C1FlexGrid;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace IXLEDEX.POS.Invoice.UI
{
    public partial class Invoice : ViewPart
    {
        #region BEGIN Button Event Handlers

        /// <summary>
        /// Asks the model to show the image; HandleException decides whether the exception is
        /// swallowed or rethrown.
        /// </summary>
        private void btnViewImage_Click(object sender, EventArgs e)
        {
            try
            {
                _pmodel.ViewImage();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    // A bare throw rethrows the same exception with its original stack trace.
                    throw;
                }
            }
        }

        #endregion

        #region BEGIN Link Label Event Handlers
        /// <summary>
        /// Opens the customer profile through the model, with the same exception handling as the
        /// image button.
        /// </summary>
        private void lblCustomerName_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                _pmodel.ShowCustomerProfile();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        #endregion

        #region END Link Label Event Handlers
        #region Event Handlers - BEGIN
        /// <summary>
        /// Rebinds the grid to the model's bill items, resumes drawing on the parent control, then
        /// repaints, so the styles land on the rows of the new binding.
        /// </summary>
        private void HandlePromoResolved(object sender, GlobalEventArgs e)
        {
            //Begin : Coloring Changes
            flexPOSBillItems.SetDataBinding(_pmodel.POSBillItems, "");
            WindowsHelper.ResumeDrawing(this.Parent);
            DoPromoColoring();
            //End : Coloring Changes
        }

        /// <summary>
        /// Aligns every column's text to the top, then styles every row by its mode and gives the
        /// cursor row the current variant.
        /// </summary>
        private void DoPromoColoring()
        {
            foreach (Column col in flexPOSBillItems.Cols)
            {
                // Center-center alignment becomes center-top; any other alignment becomes
                // general-top.
                if (col.StyleNew.TextAlign == TextAlignEnum.CenterCenter)
                    col.StyleNew.TextAlign = TextAlignEnum.CenterTop;
                else
                    col.StyleNew.TextAlign = TextAlignEnum.GeneralTop;
            }
            // An exception here, such as ToString on a null PromoColoringMode cell, ends the pass
            // silently and leaves later rows and the cursor row as they were.
            try // As Rows Count adding empty row(not sure)
            {
                // Each row gets the nonCurrent style for its mode; a value other than I, M, B or N
                // leaves that row's style unchanged.
                foreach (Row row in flexPOSBillItems.Rows)
                {
                    if (row["PromoColoringMode"].ToString() == "I")
                        row.Style = _nonCurrentIncompleteBuyStyle;
                    else if (row["PromoColoringMode"].ToString() == "M")
                        row.Style = _nonCurrentBenefitMissingStyle;
                    else if (row["PromoColoringMode"].ToString() == "B")
                        row.Style = _nonCurrentBenefittedItemStyle;
                    else if (row["PromoColoringMode"].ToString() == "N")
                        row.Style = _nonCurrentNormalRowStyle;
                }
                // The cursor row then overrides its style with the current variant. Example: with
                // the cursor on row 3 in mode B, row 3 ends with _currentBenefittedItemStyle while
                // the other B rows keep the nonCurrent style.
                if (flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"].ToString() == "I")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentIncompleteBuyStyle;
                else if (flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"].ToString() == "M")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentBenefitMissingStyle;
                else if (flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"].ToString() == "B")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentBenefittedItemStyle;
                else if (flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"].ToString() == "N")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentNormalRowStyle;
            }
            catch { }
        }


        //Begin Task#2545520 : Promotion Coloring Changes
        private void HandlePOSOrderItemSetOffCompleted(object sender, GlobalEventArgs e)
        {
            // The cast throws unless the event data is POSOrderItemSetOffCompletedEventData, and
            // this handler has no catch.
            POSOrderItemSetOffCompletedEventData data = (POSOrderItemSetOffCompletedEventData)e.EventData;
            int rowIndex, tRow;
            rowIndex = -1;
            // The cursor row is saved so its background stays as it is while every other row is
            // reset to white.
            tRow = flexPOSBillItems.Row; //Temporary store
            foreach (Row dr in flexPOSBillItems.Rows)
            {
                // Row 0 is skipped, matching the searches below, which start at row 1.
                if (dr.Index == 0) continue;
                if (dr.Index != tRow)
                    dr.StyleNew.BackColor = Color.FromKnownColor(KnownColor.White);
            }
            // Each key is a serial number looked up in the SerialNo column; FindRow gives -1 when
            // no row matches, and the rowIndex > 0 check skips that case.
            foreach (int serialNo in data.OrderItemsWithMultiplePendingOrders.Keys)
            {
                rowIndex = flexPOSBillItems.FindRow(serialNo, 1, flexPOSBillItems.Cols["SerialNo"].Index, false);
                if (rowIndex > 0)
                    flexPOSBillItems.Rows[rowIndex].StyleNew.BackColor = Color.FromKnownColor(KnownColor.PaleVioletRed);
            }
            // Excess-quantity rows are marked after the multiple-pending rows, so a serial number
            // found in both dictionaries ends up orange-red.
            foreach (int serialNo in data.OrderItemsWithExcessQtyIssued.Keys)
            {
                rowIndex = flexPOSBillItems.FindRow(serialNo, 1, flexPOSBillItems.Cols["SerialNo"].Index, false);
                if (rowIndex > 0)
                    flexPOSBillItems.Rows[rowIndex].StyleNew.BackColor = Color.FromKnownColor(KnownColor.OrangeRed);
            }
        }
        //End Task#2545520 : Promotion Coloring Changes

        #endregion
        #region Link Label Events - BEGIN

        private void lblPromoApplied_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // Shows the description of the applied promotion through the model, with the same
            // exception handling as the other clicks.
            try
            {
                _pmodel.ShowPromoDescription();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow)
                {
                    throw;
                }
            }
        }
        #endregion

        #region Event Handlers - Newly Added FOR GRID Hightlighting- BEGIN
        private void HandlePromoCleared(object sender, GlobalEventArgs e)
        {
            try
            {
                if (e.EventData.ToString() == "I" || e.EventData.ToString() == "B")
                {
                    foreach (Row row in flexPOSBillItems.Rows)
                    {
                        if (row.Index < 1) continue;
                        row.Style = _nonCurrentNormalRowStyle;
                    }
                    flexPOSBillItems.Rows[0].StyleNew.BackColor = Color.FromArgb(245, 206, 129);
                }
            }
            catch { }
        }

        /// <summary>
        /// Repeats the row pass of DoPromoColoring but leaves column alignment alone.
        /// Convert.ToString turns a null cell into an empty string instead of throwing.
        /// </summary>
        private void HandlePromoResumed(object sender, GlobalEventArgs e)
        {
            try
            {
                foreach (Row row in flexPOSBillItems.Rows)
                {
                    // Rows in mode N keep whatever style they had here, but the cursor row below
                    // is also set for N.
                    if (Convert.ToString(row["PromoColoringMode"]) == "I")
                        row.Style = _nonCurrentIncompleteBuyStyle;
                    else if (Convert.ToString(row["PromoColoringMode"]) == "M")
                        row.Style = _nonCurrentBenefitMissingStyle;
                    else if (Convert.ToString(row["PromoColoringMode"]) == "B")
                        row.Style = _nonCurrentBenefittedItemStyle;
                }

                if (Convert.ToString(flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"]) == "I")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentIncompleteBuyStyle;
                else if (Convert.ToString(flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"]) == "M")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentBenefitMissingStyle;
                else if (Convert.ToString(flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"]) == "B")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentBenefittedItemStyle;
                else if (Convert.ToString(flexPOSBillItems.Rows[flexPOSBillItems.Row]["PromoColoringMode"]) == "N")
                    flexPOSBillItems.Rows[flexPOSBillItems.Row].Style = _currentNormalRowStyle;
            }
            catch { }


        }
        #endregion

        private void flexPOSBillItems_AfterRowColChange(object sender, RangeEventArgs e)
        {
            try
            {
                //Begin : Promotion Coloring Changes
                if (flexPOSBillItems.Row < 0) return;
                // A grid holding only row 0 has no item rows to style.
                if (flexPOSBillItems.Rows.Count > 1)// As Rows Count adding empty row(not sure)
                {
                    // The check skips row 0 and negative indexes, so only an item row left by the
                    // cursor is restyled.
                    if (e.OldRange.TopRow >= 1)
                    {
                        if (Convert.ToString(flexPOSBillItems.Rows[e.OldRange.TopRow]["PromoColoringMode"]) == "I")
                        {
                            flexPOSBillItems.Rows[e.OldRange.TopRow].Style = _nonCurrentIncompleteBuyStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.OldRange.TopRow]["PromoColoringMode"]) == "M")
                        {
                            flexPOSBillItems.Rows[e.OldRange.TopRow].Style = _nonCurrentBenefitMissingStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.OldRange.TopRow]["PromoColoringMode"]) == "B")
                        {
                            flexPOSBillItems.Rows[e.OldRange.TopRow].Style = _nonCurrentBenefittedItemStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.OldRange.TopRow]["PromoColoringMode"]) == "N")
                        {
                            flexPOSBillItems.Rows[e.OldRange.TopRow].Style = _nonCurrentNormalRowStyle;
                        }
                    }
                    // The row entered gets the current style for its mode, under the same index
                    // check.
                    if (e.NewRange.TopRow >= 1)
                    {
                        if (Convert.ToString(flexPOSBillItems.Rows[e.NewRange.TopRow]["PromoColoringMode"]) == "I")
                        {
                            flexPOSBillItems.Rows[e.NewRange.TopRow].Style = _currentIncompleteBuyStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.NewRange.TopRow]["PromoColoringMode"]) == "M")
                        {
                            flexPOSBillItems.Rows[e.NewRange.TopRow].Style = _currentBenefitMissingStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.NewRange.TopRow]["PromoColoringMode"]) == "B")
                        {
                            flexPOSBillItems.Rows[e.NewRange.TopRow].Style = _currentBenefittedItemStyle;
                        }
                        else if (Convert.ToString(flexPOSBillItems.Rows[e.NewRange.TopRow]["PromoColoringMode"]) == "N")
                        {
                            flexPOSBillItems.Rows[e.NewRange.TopRow].Style = _currentNormalRowStyle;
                        }
                    }


                }
                //End : Promotion Coloring Changes
            }
            catch { }
        }

        #endregion



    }
}
