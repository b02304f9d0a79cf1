/*
 * Loads one delivery slip by id into an info object. Get resolves IInvoiceDataAccess from the
 * Unity container, filters delivery slips on DeliverySlipId, and copies the first row's columns
 * into private fields exposed through getters. An id of 0 returns an unloaded object with no
 * query, and HasValue is set only when a row is found.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.DataAccess;
using System.Data;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.Business
{
    public class DeliverySlipInfo : InfoObjectBase
    {
        private int _slipId;
        private string _slipNo;
        private string _heldBy;
        private DateTime _slipDate;
        private DateTime? _heldBillDate;
        private decimal _netAmt;
        private int? _posBillHoldId;
        private string _customerId;

        public int SlipId
        {
            get { return _slipId; }
        }

        public string SlipNo
        {
            get { return _slipNo; }
        }

        public DateTime SlipDate
        {
            get { return _slipDate; }
        }

        public decimal NetAmt
        {
            get { return _netAmt; }
        }

        public int? POSBillHoldId
        {
            get { return _posBillHoldId; }
        }

        public DateTime? HeldBillDate
        {
            get { return _heldBillDate; }
        }

        public string HeldBy
        {
            get { return _heldBy; }
        }

        public string CustomerId
        {
            get { return _customerId; }
        }

        /// <summary>
        /// Defaults for an unloaded slip: zero amount, empty text, null hold data and the current
        /// time as the slip date.
        /// </summary>
        protected override void Reset_Values()
        {
            _slipId = 0;
            _slipNo = "";
            _slipDate = DateTime.Now;
            _netAmt = 0;
            _posBillHoldId = null;
            _heldBillDate = null;
            _heldBy = "";
            _customerId = "";
        }

        public static DeliverySlipInfo Get(int deliverySlipId)
        {
            DeliverySlipInfo deliverySlipInfo = new DeliverySlipInfo();

            if (deliverySlipId == 0)
                return deliverySlipInfo;

            IInvoiceDataAccess posDAL = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            // The null arguments are cast to ColumnList and SortOrder so the compiler can pick
            // this GetDeliverySlips overload.
            DataSet dsDeliverySlip = posDAL.GetDeliverySlips((ColumnList)null, new FilterCriteria("DeliverySlipId = " + deliverySlipId), (SortOrder)null);

            if (dsDeliverySlip.Tables[0].Rows.Count > 0)
            {
                deliverySlipInfo._slipId = DBValueToCLRConverter.ToInt(dsDeliverySlip.Tables[0].Rows[0]["DeliverySlipId"], 0);

                deliverySlipInfo._slipNo = DBValueToCLRConverter.ToString(dsDeliverySlip.Tables[0].Rows[0]["SlipNo"], "");

                deliverySlipInfo._slipDate = DBValueToCLRConverter.ToDateTime(dsDeliverySlip.Tables[0].Rows[0]["SlipDate"], DateTime.Now);

                // The net amount is read from the DSNetAmt column and defaults to 0 when null.
                deliverySlipInfo._netAmt = DBValueToCLRConverter.ToDecimal(dsDeliverySlip.Tables[0].Rows[0]["DSNetAmt"], 0);

                // The hold id and held date stay null for a slip with no held bill.
                deliverySlipInfo._posBillHoldId = DBValueToCLRConverter.ToNullableInt(dsDeliverySlip.Tables[0].Rows[0]["POSBillHoldId"]);

                deliverySlipInfo._heldBillDate = DBValueToCLRConverter.ToNullableDateTime(dsDeliverySlip.Tables[0].Rows[0]["HeldBillDate"]);

                // HeldBy is filled from the HoldBy column.
                deliverySlipInfo._heldBy = DBValueToCLRConverter.ToString(dsDeliverySlip.Tables[0].Rows[0]["HoldBy"], "");

                // HasValue is set before CustomerId is copied, but both happen in the same branch,
                // so a found row always gets both.
                deliverySlipInfo.HasValue = true;

                deliverySlipInfo._customerId = DBValueToCLRConverter.ToString(dsDeliverySlip.Tables[0].Rows[0]["CustomerId"], "");

            }

            return deliverySlipInfo;
        }

        private DeliverySlipInfo()
        {
        }
        
    }
}
