/*
 * Saves a suspended sale so it can be picked up later. One stored-procedure call writes the bill
 * header, and the identity that the procedure returns through its NewId output is read back. Then
 * one more call per row of the items DataTable writes each line under that identity. The header
 * must be written first because every item insert carries the new header id. Both stages share the
 * POSDB database object and reuse the same command variables, building a fresh command for each
 * call. Apart from converting string arguments, values are passed on exactly as the caller
 * computed them; no totals, taxes or discounts are recalculated here.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Linq.Expressions;
using VeldeBex;
using VeldeBex.Core;



namespace IXLEDEX.POS.Invoice.DataAccess.SQL
{
    public partial class InvoiceDataAccess : DataAccessBaseSQL, IInvoiceDataAccess
    {
        #region Sales

        /// <summary>
        /// Returns the id of the new hold header. The caller supplies every bill total, loyalty
        /// figure and user-defined field already worked out, plus an items table whose column names
        /// must match those read in the loop. If a row lacks one of those columns, the DataRow
        /// indexer throws ArgumentException after the header has already been inserted. Trace: if
        /// the header procedure sets NewId to 57 and items has three rows, three item inserts run
        /// with POSBillHoldId 57 and the method returns 57.
        /// </summary>
        public int SaveAsHoldBill(int POSBillId, string BillNo, DateTime BillDate, int POSSessionId, int TerminalId, string CustomerId, int StockPointId,
                                            string Remarks, int NoOfPrints, string MDiscountId,
                                            string MDiscountDesc, string MDiscountProcess,
                                            decimal? MRPAmt, decimal? BasicAmt, decimal? PromoAmt,
                                            decimal SaleAmount, decimal ReturnAmount, decimal GrossAmt, decimal? IDiscountAmt, decimal? MDiscountAmt, decimal DiscountAmt, decimal NetAmt, decimal ChargeAmt,
                                            decimal NetPayable, decimal RoundOff,
                                            string promoClearMode,
                                            string LPCardNo, decimal? LPDiscountAmt, decimal? LPPointsEarned, string LPDiscountBenefitId, string LPDiscountBenefitDetailId, string LPDiscountBenefit, string LPPointBenefitId, string LPPointBenefitDetailId, string LPPointBenefit, decimal exTaxAmt, int HoldById, DateTime HoldOn, DataTable items, string posMode,
                                            string UDFString1, string UDFString2, string UDFString3, string UDFString4, string UDFString5,
                                            string UDFString6, string UDFString7, string UDFString8, string UDFString9, string UDFString10,
                                            int? UDFNUM01, int? UDFNUM02, int? UDFNUM03, int? UDFNUM04, int? UDFNUM05,
                                            DateTime? UDFDATE01, DateTime? UDFDATE02, DateTime? UDFDATE03, DateTime? UDFDATE04, DateTime? UDFDATE05,
                                            string tradeGroupId)
        {
            // Used for the header command and then for each item command. Every assignment
            // replaces the previous command, so parameters never carry over from one call to the
            // next.
            string command;
            DbCommand dbCommand;

            // This starting value is never returned, because the parse after the header insert
            // either overwrites it or throws.
            int posBillHoldId = 0;

            command = "spPOSBillHoldIns";
            // The command runs as a stored procedure, and each parameter name added below is
            // expected to match a parameter declared by spPOSBillHoldIns.
            dbCommand = POSDB.GetStoredProcCommand(command);

            // The bill date is stored as the held-bill date. The moment of holding travels
            // separately as HoldOn, together with the operator in HoldById.
            POSDB.AddInParameter(dbCommand, "HeldBillDate", DbType.DateTime, BillDate);    //20151120 "HeldBillDate"
            POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
            POSDB.AddInParameter(dbCommand, "TerminalId", DbType.Int32, TerminalId);
            // Id and free-text strings go through CLRToDBValueConverter.ConvertString before
            // binding. Nullable numeric and date arguments are passed as they are, so a null one
            // reaches the provider as a CLR null rather than DBNull.Value.
            POSDB.AddInParameter(dbCommand, "CustomerId", DbType.String, CLRToDBValueConverter.ConvertString(CustomerId));
            POSDB.AddInParameter(dbCommand, "StockPointId", DbType.Int32, StockPointId);
            POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, CLRToDBValueConverter.ConvertString(Remarks));
            POSDB.AddInParameter(dbCommand, "NoOfPrints", DbType.Int32, NoOfPrints);
            POSDB.AddInParameter(dbCommand, "MDiscountId", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountId));
            POSDB.AddInParameter(dbCommand, "MDiscountDesc", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountDesc));
            POSDB.AddInParameter(dbCommand, "MDiscountProcess", DbType.String, CLRToDBValueConverter.ConvertString(MDiscountProcess));
            // MRPAmt, BasicAmt and PromoAmt are nullable and may be absent, while SaleAmt,
            // ReturnAmt, GrossAmt, NetAmt, ChargeAmt, NetPayable and RoundOff are non-nullable and
            // so always carry a value.
            POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, MRPAmt);
            POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, BasicAmt);
            POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, PromoAmt);
            POSDB.AddInParameter(dbCommand, "SaleAmt", DbType.Decimal, SaleAmount);
            POSDB.AddInParameter(dbCommand, "ReturnAmt", DbType.Decimal, ReturnAmount);
            // IDiscountAmt and MDiscountAmt are the nullable item-level and bill-level discount
            // totals, sent alongside the non-nullable combined DiscountAmt exactly as the caller
            // computed them.
            POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, IDiscountAmt);
            POSDB.AddInParameter(dbCommand, "MDiscountAmt", DbType.Decimal, MDiscountAmt);
            POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, GrossAmt);
            POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, DiscountAmt);
            POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, NetAmt);
            POSDB.AddInParameter(dbCommand, "ChargeAmt", DbType.Decimal, ChargeAmt);
            POSDB.AddInParameter(dbCommand, "NetPayable", DbType.Decimal, NetPayable);
            POSDB.AddInParameter(dbCommand, "RoundOff", DbType.Decimal, RoundOff);
            // Bill-level promotion details are always sent as null. Promotion data for a held bill
            // travels only on the item rows, and only the clear-mode value below comes from the
            // caller.
            POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, null);
            POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, null);
            POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, null);
            POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, null);
            POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, null);
            POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, null);
            POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, null);
            POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, null);
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, null);
            POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, null);
            POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, null);
            // The promoClearMode argument is stored through the PromoCleared parameter.
            POSDB.AddInParameter(dbCommand, "PromoCleared", DbType.String, CLRToDBValueConverter.ConvertString(promoClearMode));
            POSDB.AddInParameter(dbCommand, "LPCardNo", DbType.String, CLRToDBValueConverter.ConvertString(LPCardNo));
            POSDB.AddInParameter(dbCommand, "LPDiscountAmt", DbType.Decimal, LPDiscountAmt);
            // LPPointsEarned maps to the singular parameter name LPPointEarned.
            POSDB.AddInParameter(dbCommand, "LPPointEarned", DbType.Decimal, LPPointsEarned);
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefitId));
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "LPDiscountBenefit", DbType.String, CLRToDBValueConverter.ConvertString(LPDiscountBenefit));
            POSDB.AddInParameter(dbCommand, "LPPointBenefitId", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefitId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefitDetailId", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefitDetailId));
            POSDB.AddInParameter(dbCommand, "LPPointBenefit", DbType.String, CLRToDBValueConverter.ConvertString(LPPointBenefit));
            POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, exTaxAmt);
            // posMode is bound directly, unlike the other string arguments, so it skips the
            // ConvertString step.
            POSDB.AddInParameter(dbCommand, "POSMode", DbType.String, posMode);

            POSDB.AddInParameter(dbCommand, "HoldOn", DbType.DateTime, HoldOn);
            POSDB.AddInParameter(dbCommand, "HoldById", DbType.Int32, HoldById);

            // The ten string, five integer and five date user-defined fields map one to one onto
            // same-named procedure parameters. The strings are converted like other text, while
            // the nullable integers and dates go through unchanged.
            POSDB.AddInParameter(dbCommand, "UDFString1", DbType.String, CLRToDBValueConverter.ConvertString(UDFString1));
            POSDB.AddInParameter(dbCommand, "UDFString2", DbType.String, CLRToDBValueConverter.ConvertString(UDFString2));
            POSDB.AddInParameter(dbCommand, "UDFString3", DbType.String, CLRToDBValueConverter.ConvertString(UDFString3));
            POSDB.AddInParameter(dbCommand, "UDFString4", DbType.String, CLRToDBValueConverter.ConvertString(UDFString4));
            POSDB.AddInParameter(dbCommand, "UDFString5", DbType.String, CLRToDBValueConverter.ConvertString(UDFString5));
            POSDB.AddInParameter(dbCommand, "UDFString6", DbType.String, CLRToDBValueConverter.ConvertString(UDFString6));
            POSDB.AddInParameter(dbCommand, "UDFString7", DbType.String, CLRToDBValueConverter.ConvertString(UDFString7));
            POSDB.AddInParameter(dbCommand, "UDFString8", DbType.String, CLRToDBValueConverter.ConvertString(UDFString8));
            POSDB.AddInParameter(dbCommand, "UDFString9", DbType.String, CLRToDBValueConverter.ConvertString(UDFString9));
            POSDB.AddInParameter(dbCommand, "UDFString10", DbType.String, CLRToDBValueConverter.ConvertString(UDFString10));

            POSDB.AddInParameter(dbCommand, "UDFNUM01", DbType.Int32, UDFNUM01);
            POSDB.AddInParameter(dbCommand, "UDFNUM02", DbType.Int32, UDFNUM02);
            POSDB.AddInParameter(dbCommand, "UDFNUM03", DbType.Int32, UDFNUM03);
            POSDB.AddInParameter(dbCommand, "UDFNUM04", DbType.Int32, UDFNUM04);
            POSDB.AddInParameter(dbCommand, "UDFNUM05", DbType.Int32, UDFNUM05);

            POSDB.AddInParameter(dbCommand, "UDFDATE01", DbType.DateTime, UDFDATE01);
            POSDB.AddInParameter(dbCommand, "UDFDATE02", DbType.DateTime, UDFDATE02);
            POSDB.AddInParameter(dbCommand, "UDFDATE03", DbType.DateTime, UDFDATE03);
            POSDB.AddInParameter(dbCommand, "UDFDATE04", DbType.DateTime, UDFDATE04);
            POSDB.AddInParameter(dbCommand, "UDFDATE05", DbType.DateTime, UDFDATE05);

            // tradeGroupId is converted like the other text and sent as TradeGroupID.
            POSDB.AddInParameter(dbCommand, "TradeGroupID", DbType.String, CLRToDBValueConverter.ConvertString(tradeGroupId));

            // NewId is the only output of the header call. A size is given, but an Int32 value has
            // a fixed length.
            POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);

            // The affected-row count returned here is discarded; the new header id is read from
            // the output parameter instead.
            POSDB.ExecuteNonQuery(dbCommand);

            // The output value is turned into text and parsed. If the procedure leaves NewId as
            // DBNull, int.Parse throws FormatException, no items are written and nothing is
            // returned.
            posBillHoldId = int.Parse(POSDB.GetParameterValue(dbCommand, "NewId").ToString());

            //POS Bill Items
            foreach (DataRow dr in items.Rows)
            {
                // Runs once per row, in table order. An empty table skips the loop, so the method
                // returns the header id with no items saved. A null table throws
                // NullReferenceException when the loop reads Rows, after the header is already
                // saved.
                command = "spPOSBillItemHoldIns";
                dbCommand = POSDB.GetStoredProcCommand(command);


                // Every item is linked to the header just created through posBillHoldId. The
                // session comes from the method argument rather than from the row, so all items
                // share the header's session.
                POSDB.AddInParameter(dbCommand, "POSBillHoldId", DbType.Int32, posBillHoldId);
                // From here on, most values are the raw cell contents. A DBNull cell is passed on
                // as a database null, and each cell's value must be convertible to the DbType
                // given for it.
                POSDB.AddInParameter(dbCommand, "SerialNo", DbType.Int32, dr["SerialNo"]);
                POSDB.AddInParameter(dbCommand, "POSSessionId", DbType.Int32, POSSessionId);
                POSDB.AddInParameter(dbCommand, "RefPOSBillItemId", DbType.Int32, dr["RefPOSBillItemId"]);



                // Per-line prices and amounts (MRP, RSP, IPP, IPA, ESP and the amount columns) are
                // copied as stored in the row, with no rounding or recomputation here.
                POSDB.AddInParameter(dbCommand, "ItemId", DbType.String, dr["ItemId"]);
                POSDB.AddInParameter(dbCommand, "Qty", DbType.Decimal, dr["Qty"]);
                POSDB.AddInParameter(dbCommand, "MRP", DbType.Decimal, dr["MRP"]);
                POSDB.AddInParameter(dbCommand, "RSP", DbType.Decimal, dr["RSP"]);
                POSDB.AddInParameter(dbCommand, "IPP", DbType.Decimal, dr["IPP"]);
                POSDB.AddInParameter(dbCommand, "IPA", DbType.Decimal, dr["IPA"]);
                POSDB.AddInParameter(dbCommand, "ESP", DbType.Decimal, dr["ESP"]);
                POSDB.AddInParameter(dbCommand, "MRPAmt", DbType.Decimal, dr["MRPAmt"]);
                POSDB.AddInParameter(dbCommand, "BasicAmt", DbType.Decimal, dr["BasicAmt"]);
                POSDB.AddInParameter(dbCommand, "PromoAmt", DbType.Decimal, dr["PromoAmt"]);

                POSDB.AddInParameter(dbCommand, "GrossAmt", DbType.Decimal, dr["GrossAmt"]);
                POSDB.AddInParameter(dbCommand, "IDiscountAmt", DbType.Decimal, dr["IDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "IGrossAmt", DbType.Decimal, dr["IGrossAmt"]);
                POSDB.AddInParameter(dbCommand, "MDiscountAmt", DbType.Decimal, dr["MDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "DiscountAmt", DbType.Decimal, dr["DiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "NetAmt", DbType.Decimal, dr["NetAmt"]);
                // Flag-like columns such as this one, the promotion and loyalty satisfied markers,
                // ReturnMode and ChargeTaxExtra are bound as Int32, so the items table must hold
                // values convertible to an integer there.
                POSDB.AddInParameter(dbCommand, "IsPriceIncludesTax", DbType.Int32, dr["IsPriceIncludesTax"]);
                POSDB.AddInParameter(dbCommand, "TaxDescription", DbType.String, dr["TaxDescription"]);
                POSDB.AddInParameter(dbCommand, "TaxPercent", DbType.Decimal, dr["TaxPercent"]);
                POSDB.AddInParameter(dbCommand, "TaxAmt", DbType.Decimal, dr["TaxAmt"]);


                // VATId and TaxableAmt sit next to the tax description, percent and amount taken
                // from the same row, so the line keeps its own tax basis independent of the
                // header.
                POSDB.AddInParameter(dbCommand, "VATId", DbType.String, dr["VATId"]);

                POSDB.AddInParameter(dbCommand, "TaxableAmt", DbType.Decimal, dr["TaxableAmt"]);





                // Only IDiscountId is stringified before conversion. ToString turns whatever the
                // cell holds, DBNull included, into a string, so ConvertString always receives
                // text for this column rather than DBNull.
                POSDB.AddInParameter(dbCommand, "IDiscountId", DbType.String, CLRToDBValueConverter.ConvertString(dr["IDiscountId"].ToString()));
                POSDB.AddInParameter(dbCommand, "IDiscountDesc", DbType.String, dr["IDiscountDesc"]);
                POSDB.AddInParameter(dbCommand, "IDiscountBasis", DbType.String, dr["IDiscountBasis"]);

                // The item discount basis and factor, and the bill-level discount basis and factor
                // that follow, are stored per line, so the held line keeps the discount rule it
                // was priced with.
                POSDB.AddInParameter(dbCommand, "IDiscountFactor", DbType.Decimal, dr["IDiscountFactor"]);

                POSDB.AddInParameter(dbCommand, "MDiscountBasis", DbType.String, dr["MDiscountBasis"]);
                POSDB.AddInParameter(dbCommand, "MDiscountFactor", DbType.Decimal, dr["MDiscountFactor"]);

                // SalesPersonId and Remarks come from each row, so different lines of one held
                // bill can carry different salespeople and notes.
                POSDB.AddInParameter(dbCommand, "SalesPersonId", DbType.Int32, dr["SalesPersonId"]);
                POSDB.AddInParameter(dbCommand, "Remarks", DbType.String, dr["Remarks"]);

                // Each line carries its own promotion snapshot: code, number, name, validity dates
                // and times, slab range, benefit and discount rule. The header's promotion
                // parameters, by contrast, are null.
                POSDB.AddInParameter(dbCommand, "PromoCode", DbType.String, dr["PromoCode"]);
                POSDB.AddInParameter(dbCommand, "PromoNo", DbType.String, dr["PromoNo"]);
                POSDB.AddInParameter(dbCommand, "PromoName", DbType.String, dr["PromoName"]);
                POSDB.AddInParameter(dbCommand, "PromoStartDate", DbType.Date, dr["PromoStartDate"]);
                POSDB.AddInParameter(dbCommand, "PromoEndDate", DbType.Date, dr["PromoEndDate"]);
                POSDB.AddInParameter(dbCommand, "PromoStartTime", DbType.DateTime, dr["PromoStartTime"]);
                POSDB.AddInParameter(dbCommand, "PromoEndTime", DbType.DateTime, dr["PromoEndTime"]);
                POSDB.AddInParameter(dbCommand, "PromoAdvtMedia", DbType.String, dr["PromoAdvtMedia"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeFrom", DbType.Decimal, dr["PromoSlabRangeFrom"]);
                POSDB.AddInParameter(dbCommand, "PromoSlabRangeTo", DbType.Decimal, dr["PromoSlabRangeTo"]);
                POSDB.AddInParameter(dbCommand, "PromoBenefit", DbType.String, dr["PromoBenefit"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountType", DbType.String, dr["PromoDiscountType"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountFactor", DbType.Decimal, dr["PromoDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "PromoDiscountPriceBasis", DbType.String, dr["PromoDiscountPriceBasis"]);
                // The buy and get satisfied markers and ReturnMode are taken from the row without
                // checks, so whatever state the caller recorded for the line is what gets held.
                POSDB.AddInParameter(dbCommand, "PromoBuySatisfied", DbType.Int32, dr["PromoBuySatisfied"]);
                POSDB.AddInParameter(dbCommand, "PromoGetSatisfied", DbType.Int32, dr["PromoGetSatisfied"]);
                POSDB.AddInParameter(dbCommand, "ReturnMode", DbType.Int32, dr["ReturnMode"]);

                // Loyalty discount and earning factors are stored per line next to MGrossAmt, the
                // amount alongside which the row keeps them.
                POSDB.AddInParameter(dbCommand, "LPDiscountFactor", DbType.Decimal, dr["LPDiscountFactor"]);
                POSDB.AddInParameter(dbCommand, "MGrossAmt", DbType.Decimal, dr["MGrossAmt"]);

                POSDB.AddInParameter(dbCommand, "LPDiscountAmt", DbType.Decimal, dr["LPDiscountAmt"]);
                POSDB.AddInParameter(dbCommand, "LPAmountSpendFactor", DbType.Decimal, dr["LPAmountSpendFactor"]);
                POSDB.AddInParameter(dbCommand, "LPPointEarnedFactor", DbType.Decimal, dr["LPPointEarnedFactor"]);
                POSDB.AddInParameter(dbCommand, "ChargeTaxExtra", DbType.Int32, dr["ChargeTaxExtra"]);

                // The line's extra-tax amount is stored here, alongside the header's exTaxAmt
                // total supplied separately by the caller.
                POSDB.AddInParameter(dbCommand, "ExTaxAmt", DbType.Decimal, dr["ExTaxAmt"]);

                // Delivery slip ids and the slip's header remarks are copied from the row as they
                // are, including DBNull when the row holds none.
                POSDB.AddInParameter(dbCommand, "DeliverySlipId", DbType.Int32, dr["DeliverySlipId"]);
                POSDB.AddInParameter(dbCommand, "DeliverySlipItemId", DbType.Int32, dr["DeliverySlipItemId"]);

                POSDB.AddInParameter(dbCommand, "DSHeaderRemarks", DbType.String, dr["DSHeaderRemarks"]);

                // These three markers record, per line, whether item promotion, bill promotion and
                // loyalty conditions were met, as the caller determined them.
                POSDB.AddInParameter(dbCommand, "ItemPromoSatisfied", DbType.Int32, dr["ItemPromoSatisfied"]);
                POSDB.AddInParameter(dbCommand, "BillPromoSatisfied", DbType.Int32, dr["BillPromoSatisfied"]);
                POSDB.AddInParameter(dbCommand, "LoyaltySatisfied", DbType.Int32, dr["LoyaltySatisfied"]);

                // The return reason travels with each line, so returned and sold lines can be
                // mixed in one held bill.
                POSDB.AddInParameter(dbCommand, "ReturnReason", DbType.String, dr["ReturnReason"]);

                // The tax breakdown stores each tax (IGST, CGST, SGST, CESS) as a rate and amount
                // pair taken straight from the row. Nothing here checks that the pieces add up to
                // TaxAmt.
                POSDB.AddInParameter(dbCommand, "TaxRegime", DbType.String, dr["TaxRegime"]);
                POSDB.AddInParameter(dbCommand, "HSNSACCode", DbType.String, dr["HSNSACCode"]);

                POSDB.AddInParameter(dbCommand, "IGSTRate", DbType.Decimal, dr["IGSTRate"]);
                POSDB.AddInParameter(dbCommand, "IGSTAmt", DbType.Decimal, dr["IGSTAmt"]);

                POSDB.AddInParameter(dbCommand, "CGSTRate", DbType.Decimal, dr["CGSTRate"]);
                POSDB.AddInParameter(dbCommand, "CGSTAmt", DbType.Decimal, dr["CGSTAmt"]);

                POSDB.AddInParameter(dbCommand, "SGSTRate", DbType.Decimal, dr["SGSTRate"]);
                POSDB.AddInParameter(dbCommand, "SGSTAmt", DbType.Decimal, dr["SGSTAmt"]);

                POSDB.AddInParameter(dbCommand, "CESSRate", DbType.Decimal, dr["CESSRate"]);
                POSDB.AddInParameter(dbCommand, "CESSAmt", DbType.Decimal, dr["CESSAmt"]);

                // ExtraChgFactor is stored per line as given, next to the header's ChargeAmt,
                // which the caller supplies separately.
                POSDB.AddInParameter(dbCommand, "ExtraChgFactor", DbType.Decimal, dr["ExtraChgFactor"]);

                // These reference fields identify an earlier bill and store that a line refers to,
                // and they are copied unchanged.
                POSDB.AddInParameter(dbCommand, "RefStoreCUID", DbType.String, dr["RefStoreCUID"]);                                //20161015 - string
                POSDB.AddInParameter(dbCommand, "RefBillNo", DbType.String, dr["RefBillNo"]);                                      //20150419
                POSDB.AddInParameter(dbCommand, "RefBillDate", DbType.DateTime, dr["RefBillDate"]);                                //20150419
                POSDB.AddInParameter(dbCommand, "RefPOSBillID", DbType.Int32, dr["RefPOSBillID"]);

                POSDB.AddOutParameter(dbCommand, "NewId", DbType.Int32, 10);
                // Each line is a separate database call, so a table of n rows costs n + 1 calls in
                // all, counting the header.
                POSDB.ExecuteNonQuery(dbCommand);
            }

            // The returned value is the header id from NewId, the key that ties the held header to
            // its item rows.
            return posBillHoldId; //Success
        }

        #endregion
    }
}
