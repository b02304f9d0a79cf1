/*
 * Holds the fixed text pieces of an XML bill document, to be written out one after another in the
 * order their LineN names give: the XML declaration and root element, a file-details header, then
 * a regular pos_bill with customer, bill totals, line items, applied vouchers and four payment
 * blocks. Constants that contain {0} are composite-format templates that each take one value, for
 * example through string.Format. All the other constants are written as they stand. Every opening
 * tag has a matching closing constant further down, so the pieces must be emitted in full and in
 * order for the result to be well-formed XML.
 */
namespace IXLEDEX.POS.Invoice.Business
{
    public class POSCapillaryStructure
    {
        /// <summary>
        /// The XML declaration has to be the very first text of the output, before the root element
        /// that HeaderLine2 opens and Line59_Body closes.
        /// </summary>
        public const string HeaderLine1 = "<?xml version=\"1.0\" encoding=\"utf-8\"?>";
        public const string HeaderLine2 = "<pos_capillary_integration>";

        public const string Line1_SubHeader = "<integration>";
        public const string Line2_SubHeader = "<file_details>";
        public const string Line4_SubHeader = "<file_version></file_version>";
        public const string Line5_SubHeader = "<file_location></file_location>";
        /// <summary>
        /// The bill date goes in as whatever text the caller formats, because no date format is
        /// fixed here. The templates do no XML escaping of any inserted value.
        /// </summary>
        public const string Line6_SubHeader_BillDate = "<generated_time>{0}</generated_time>";
        public const string Line7_SubHeader_SiteShortName = "<generated_store_name>{0}</generated_store_name>";
        /// <summary>
        /// Because this is an XML comment, writing it into the output adds no data element.
        /// </summary>
        public const string Line8_SubHeader = "<!-- Might be used to keep track of communication (optional) -->";
        public const string Line9_SubHeader_POSBillID = "<transaction_id>{0}</transaction_id>";
        public const string Line10_SubHeader = "</file_details>";
        public const string Line11_SubHeader = "</integration>";

        /// <summary>
        /// The type attribute is always regular here, and pos_bill stays open until Line58_Body, so
        /// the line items, vouchers and payments all sit inside it.
        /// </summary>
        public const string Line12_Body = "<pos_bill type=\"regular\">";
        public const string Line12_1_Body_CustomerMobile = "<customer_mobile>{0}</customer_mobile>";
        public const string Line12_2_Body_CustomerName = "<customer_name>{0}</customer_name>";
        public const string Line13_Body_POSBillNo = "<bill_number>{0}</bill_number>";
        public const string Line14_Body_POSBillNetPayable = "<bill_amount>{0}</bill_amount>";
        public const string Line15_Body_POSBillRemarks = "<bill_notes>{0}</bill_notes>";

        /// <summary>
        /// This opens the item list that Line37_Body closes. With no items, only the two tags are
        /// written and the element is empty.
        /// </summary>
        public const string Line16_Body = "<bill_lineitems>";

        //Insert for each detail
        public const string Line17_Detail = "<lineitem>";
        /// <summary>
        /// Everything from Line17_Detail to Line36_Detail is one lineitem block, repeated once for
        /// each bill detail in this order.
        /// </summary>
        public const string Line18_Detail_ItemID = "<item_code>{0}</item_code>";
        public const string Line19_Detail_ItemName = "<item_name>{0}</item_name>";
        public const string Line20_Detail_ItemDescription = "<item_description>{0}</item_description>";
        public const string Line21_Detail_ItemQuantity = "<item_quantity>{0}</item_quantity>";
        public const string Line22_Detail_ItemRate = "<item_rate>{0}</item_rate>";
        public const string Line23_Detail_ItemValue = "<item_value>{0}</item_value>";
        public const string Line24_Detail_ItemDiscount = "<item_discount>{0}</item_discount>";
        public const string Line25_Detail_ItemNetAmount = "<item_amount>{0}</item_amount>";
        public const string Line26_Detail_ItemShortName = "<item_ShortName>{0}</item_ShortName>";
        public const string Line27_Detail_ItemDivision = "<item_Division>{0}</item_Division>";
        public const string Line28_Detail_ItemSection = "<item_Section>{0}</item_Section>";
        public const string Line29_Detail_ItemDepartment = "<item_Department>{0}</item_Department>";
        /// <summary>
        /// The hyphens in these element names are valid because XML allows a hyphen anywhere in a
        /// name except at its start.
        /// </summary>
        public const string Line30_Detail_ItemCategory1 = "<item_Category-1>{0}</item_Category-1>";
        public const string Line31_Detail_ItemCategory2 = "<item_Category-2>{0}</item_Category-2>";
        public const string Line32_Detail_ItemCategory3 = "<item_Category-3>{0}</item_Category-3>";
        public const string Line33_Detail_ItemCategory4 = "<item_Category-4>{0}</item_Category-4>";
        public const string Line34_Detail_ItemCategory5 = "<item_Category-5>{0}</item_Category-5>";
        public const string Line35_Detail_ItemCategory6 = "<item_Category-6>{0}</item_Category-6>";
        public const string Line36_Detail = "</lineitem>";
        //Till here

        public const string Line37_Body = "</bill_lineitems>";

        /// <summary>
        /// The voucher container is closed by Line41_Body. The voucher template between them has no
        /// placeholder, so it can only be written verbatim.
        /// </summary>
        public const string Line38_Body = "<capillary_vouchers_applied>";
        //Insert for each voucher
        public const string Line40_Body = "<voucher code=\"amount=\"/>";
        public const string Line41_Body = "</capillary_vouchers_applied>";

        /// <summary>
        /// The credit card, cash and external card blocks each take their value through a template,
        /// while the bank code and card number elements are always empty.
        /// </summary>
        public const string Line42_Body = "<payment type=\"creditcard\">";
        public const string Line43_Body = "<bank_code></bank_code>";
        public const string Line44_Body_PayValueEDC = "<payment_value>{0}</payment_value>";
        public const string Line45_Body = "</payment>";

        public const string Line46_Body = "<payment type=\"debitcard\">";
        public const string Line47_Body = "<bank_code></bank_code>";
        /// <summary>
        /// The debit card amount is fixed at 0 and has no placeholder, so it never carries a value.
        /// </summary>
        public const string Line48_Body = "<payment_value>0</payment_value>";
        public const string Line49_Body = "</payment>";

        public const string Line50_Body = "<payment type=\"cash\">";
        public const string Line51_Body_PayValueCSH = "<payment_value>{0}</payment_value>";
        public const string Line52_Body = "</payment>";
        public const string Line53_Body = "<!-- Can be used for sodexos etc. -->";

        public const string Line54_Body = "<payment type=\"externalcard\">";
        public const string Line55_Body = "<card_number></card_number>";
        public const string Line56_Body_PayValueEDC_CSH = "<payment_value>{0}</payment_value>";
        public const string Line57_Body = "</payment>";

        public const string Line58_Body = "</pos_bill>";
        /// <summary>
        /// This closes the root element opened by HeaderLine2, so it must be the last text written.
        /// </summary>
        public const string Line59_Body = "</pos_capillary_integration>";

         
       

    }
    
    

   
}
