/*
 * Loads the display settings for one VFD configuration. These are a master row with two text lines
 * for each of five situations (idle, item entry, bill save, payment, customer tag), plus detail
 * rows keyed by SettingName that carry field lengths and format strings. Get resolves the terminal
 * data-access service from the Unity container, fetches both datasets and fills the get-only
 * properties, after the private constructor has set each of them to an empty string or zero
 * through Reset_Values. HasValue turns true only when the master row exists and every required
 * detail row was found and parsed.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Security;
using Microsoft.Practices.Unity;
using NPOS;
using IXLEDEX.POS.Terminal.DataAccess;

namespace IXLEDEX.POS.Terminal.Business
{
    public class VFDSettingInfo : InfoObjectBase
    {
        #region Public Properties

        /// <summary>
        /// Taken from the master row's Id column, not from the id passed to Get.
        /// </summary>
        public int VFDSettingMasterId { get; private set; }

        #region Master Properties

        /// <summary>
        /// Filled from the first master row; each pair is the two display lines for one situation,
        /// read with an empty string as the converter fallback.
        /// </summary>
        public string VFDSettingName { get; private set; }

        public string VFDIdleLine1 { get; private set; }

        public string VFDIdleLine2 { get; private set; }

        public string VFDItemEntryLine1 { get; private set; }

        public string VFDItemEntryLine2 { get; private set; }

        public string VFDBillSaveLine1 { get; private set; }

        public string VFDBillSaveLine2 { get; private set; }

        public string VFDPaymentLine1 { get; private set; }

        public string VFDPaymentLine2 { get; private set; }

        public string VFDCustomerTagLine1 { get; private set; }

        public string VFDCustomerTagLine2 { get; private set; }


        #endregion

        #region Detail Properties

        /// <summary>
        /// Each length is parsed with int.Parse from the Value column of its SettingName row; every
        /// length row except ShortnameLength must be present.
        /// </summary>
        public int DivisionLength { get; private set; }

        public int SectionLength { get; private set; }

        public int DepartmentLength { get; private set; }

        public int ArticleLength { get; private set; }

        public int BarcodeLength { get; private set; }

        public int ItemNameLength { get; private set; }

        public int ShortnameLength { get; private set; }

        public int Cat1Length { get; private set; }

        public int Cat2Length { get; private set; }

        public int Cat3Length { get; private set; }

        public int Cat4Length { get; private set; }

        public int Cat5Length { get; private set; }

        public int Cat6Length { get; private set; }

        public string ItemPriceFormat { get; private set; }

        public string ItemQuantityFormat { get; private set; }

        public string ItemDiscountFormat { get; private set; }

        public string ItemNetAmtFormat { get; private set; }

        public string BillTotalQuantityFormat { get; private set; }

        public string BillTotalDiscountFormat { get; private set; }

        public string BillNetPayableFormat { get; private set; }

        public string BillTotalTenderFormat { get; private set; }

        public string BillChangeFormat { get; private set; }

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// A vfdSettingId of 0 returns the reset instance without touching the database. Otherwise
        /// master and detail are both fetched before the master row count is checked, so the detail
        /// query runs even when no master row exists.
        /// </summary>
        public static VFDSettingInfo Get(int vfdSettingId)
        {
            VFDSettingInfo info = new VFDSettingInfo();

            if (vfdSettingId == 0)
                return info;

            ITerminalDataAccess _dataAccess = VeldeBex.Unity.Instance.Resolve<ITerminalDataAccess>();

            DataSet dsVFDSettingMaster = _dataAccess.GetVFDSettingMaster(vfdSettingId);
            DataSet dsVFDSettingDetail = _dataAccess.GetVFDSettingDetail(vfdSettingId);

            // With no master row the detail rows are ignored, and the result keeps its reset
            // values without HasValue being set true.
            if (dsVFDSettingMaster.Tables[0].Rows.Count > 0)
            {
                info.VFDSettingMasterId = DBValueToCLRConverter.ToInt(dsVFDSettingMaster.Tables[0].Rows[0]["Id"], 0);
                info.VFDSettingName = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["Name"], "");
                info.VFDIdleLine1 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnIdleLine1"], "");
                info.VFDIdleLine2 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnIdleLine2"], "");
                info.VFDItemEntryLine1 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnItemEntryLine1"], "");
                info.VFDItemEntryLine2 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnItemEntryLine2"], "");
                info.VFDBillSaveLine1 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnBillSaveLine1"], "");
                info.VFDBillSaveLine2 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnBillSaveLine2"], "");
                info.VFDPaymentLine1 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnPaymentLine1"], "");
                info.VFDPaymentLine2 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnPaymentLine2"], "");
                info.VFDCustomerTagLine1 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnCustomerTagLine1"], "");
                info.VFDCustomerTagLine2 = DBValueToCLRConverter.ToString(dsVFDSettingMaster.Tables[0].Rows[0]["OnCustomerTagLine2"], "");
                
                // Each lookup filters the detail table with DataTable.Select and takes the first
                // match. A missing SettingName row makes [0] throw IndexOutOfRangeException, and a
                // non-numeric Value makes int.Parse throw FormatException. A DBNull Value turns
                // into an empty string through ToString and fails int.Parse the same way. For
                // example, a row with SettingName DivisionLength and Value 2 sets DivisionLength
                // to 2.
                info.DivisionLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'DivisionLength'")[0]["Value"].ToString());
                info.SectionLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'SectionLength'")[0]["Value"].ToString());
                info.DepartmentLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'DepartmentLength'")[0]["Value"].ToString());
                info.ArticleLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'ArticleLength'")[0]["Value"].ToString());
                info.BarcodeLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'BarcodeLength'")[0]["Value"].ToString());
                // ShortnameLength is read only when its detail row is present; otherwise it stays
                // at the zero set by Reset_Values.
                DataRow[] shortnameRows = dsVFDSettingDetail.Tables[0].Select("SettingName = 'ShortnameLength'");
                if (shortnameRows.Length > 0)
                    info.ShortnameLength = int.Parse(shortnameRows[0]["Value"].ToString());
                // If several rows share a SettingName, only the first one returned by Select is
                // used.
                info.ItemNameLength = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'ItemNameLength'")[0]["Value"].ToString());
                info.Cat1Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat1Length'")[0]["Value"].ToString());
                info.Cat2Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat2Length'")[0]["Value"].ToString());
                info.Cat3Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat3Length'")[0]["Value"].ToString());
                info.Cat4Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat4Length'")[0]["Value"].ToString());
                info.Cat5Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat5Length'")[0]["Value"].ToString());
                info.Cat6Length = int.Parse(dsVFDSettingDetail.Tables[0].Select("SettingName = 'Cat6Length'")[0]["Value"].ToString());

                // Format strings are read the same way but not parsed, so any text is accepted,
                // including the empty string a DBNull Value gives; a missing row still throws.
                info.ItemPriceFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'ItemPriceFormat'")[0]["Value"].ToString();
                info.ItemQuantityFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'ItemQuantityFormat'")[0]["Value"].ToString();
                info.ItemDiscountFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'ItemDiscountFormat'")[0]["Value"].ToString();
                info.ItemNetAmtFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'ItemNetAmtFormat'")[0]["Value"].ToString();
                info.BillTotalQuantityFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'BillTotalQuantityFormat'")[0]["Value"].ToString();
                info.BillTotalDiscountFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'BillTotalDiscountFormat'")[0]["Value"].ToString();
                info.BillNetPayableFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'BillNetPayableFormat'")[0]["Value"].ToString();
                info.BillTotalTenderFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'BillTotalTenderFormat'")[0]["Value"].ToString();
                info.BillChangeFormat = dsVFDSettingDetail.Tables[0].Select("SettingName = 'BillChangeFormat'")[0]["Value"].ToString();

                // Reached only when every required detail row was found and parsed, since any
                // failure above throws out of Get.
                info.HasValue = true;
            }
            return info;
        }

        /// <summary>
        /// Calls Reset_Values so the string properties start empty rather than null.
        /// </summary>
        private VFDSettingInfo()
        {
            Reset_Values();
        }

        #endregion

        #region ResetValues

        /// <summary>
        /// Sets every master and detail property back to an empty string or zero; HasValue belongs
        /// to the base class and is not changed here.
        /// </summary>
        protected override void Reset_Values()
        {
            this.VFDSettingMasterId = 0;
            this.VFDSettingName = "";
            this.VFDIdleLine1 = "";
            this.VFDIdleLine2 = "";
            this.VFDItemEntryLine1 = "";
            this.VFDItemEntryLine2 = "";
            this.VFDBillSaveLine1 = "";
            this.VFDBillSaveLine2 = "";
            this.VFDPaymentLine1 = "";
            this.VFDPaymentLine2 = "";
            this.VFDCustomerTagLine1 = "";
            this.VFDCustomerTagLine2 = "";
            this.DivisionLength = 0;
            this.SectionLength = 0;
            this.DepartmentLength = 0;
            this.ArticleLength = 0;
            this.BarcodeLength = 0;
            this.ItemNameLength = 0;
            this.ShortnameLength = 0;
            this.Cat1Length = 0;
            this.Cat2Length = 0;
            this.Cat3Length = 0;
            this.Cat4Length = 0;
            this.Cat5Length = 0;
            this.Cat6Length = 0;
            this.ItemPriceFormat = "";
            this.ItemQuantityFormat = "";
            this.ItemDiscountFormat = "";
            this.ItemNetAmtFormat = "";
            this.BillTotalQuantityFormat = "";
            this.BillTotalDiscountFormat = "";
            this.BillNetPayableFormat = "";
            this.BillTotalTenderFormat = "";
            this.BillChangeFormat = "";
        }

        #endregion
    }
}
