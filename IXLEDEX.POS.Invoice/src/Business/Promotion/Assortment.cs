/*
 * Loads promotion assortments from the invoice data access service, which is resolved through the
 * Unity container. Each assortment is an id and name plus typed tables of include and exclude
 * rows. Get builds one assortment by id from two filtered queries. GetAllAssortmentsInPromo runs
 * three SQL queries for a promotion master, then splits the include and exclude rows among its
 * assortments in memory. Caller values pass through EscapeSqlValue before they are placed in
 * quoted SQL literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VeldeBex.Core;
using IXLEDEX.POS.Invoice.DataAccess;
using Microsoft.Practices.Unity;

namespace IXLEDEX.POS.Invoice.Business.Promotion
{
    public class Assortment : InfoObjectBase
    {
        public string AssortmentId { get; set;}
        public string AssortmentName { get; set; }
        public bool IsCombo { get; set; }

        public POSBillItemCollection.AssortmentIncludeDataTable IncludeItems { get; set; }
        public POSBillItemCollection.AssortmentExcludeDataTable ExcludeItems { get; set; }
        

        /// <summary>
        /// Both tables start empty, so an assortment with no matching rows still has usable
        /// zero-row tables rather than null.
        /// </summary>
        public Assortment()
        {
            IncludeItems = new POSBillItemCollection.AssortmentIncludeDataTable();
            ExcludeItems =new POSBillItemCollection.AssortmentExcludeDataTable();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. Null comes back as null, which string concatenation then turns into an
        /// empty literal ''.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Uses only the first table of each DataSet. IsCombo is fixed to false and HasValue is set
        /// to true whatever the queries return, so an id with no rows yields an assortment with
        /// empty item tables.
        /// </summary>
        public static Assortment Get(string assortmentId)
        {
            Assortment assortmentInfo = new Assortment();
            IInvoiceDataAccess invDA = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            DataSet includeAssmts = invDA.GetIncludedAssortments(null, new FilterCriteria("AssortmentId = '" + EscapeSqlValue(assortmentId) + "'"), null);
            DataSet excludeAssmts = invDA.GetExcludedAssortments(null, new FilterCriteria("AssortmentId = '" + EscapeSqlValue(assortmentId) + "'"), null);
            
            assortmentInfo.AssortmentId = assortmentId;
            assortmentInfo.IsCombo = false;
            VeldeBex.Utilities.BuildTypedDataTable(assortmentInfo.IncludeItems, includeAssmts.Tables[0]);
            VeldeBex.Utilities.BuildTypedDataTable(assortmentInfo.ExcludeItems, excludeAssmts.Tables[0]);
            assortmentInfo.HasValue = true;
            return assortmentInfo;
        }

        public static List<Assortment> GetAllAssortmentsInPromo(string promoMasterId)
        {
            IInvoiceDataAccess da = VeldeBex.Unity.Instance.Resolve<IInvoiceDataAccess>();
            string safePromoMasterId = EscapeSqlValue(promoMasterId);

            // Keeps include rows whose assortment appears in PromoBuy for this master, so one
            // query returns include rows for every assortment of the promotion.
            string includeSql = "select pm.PromoMasterId, includeAssmt.* from v_PromoAssmtInclude includeAssmt, v_PromoMaster pm " +
                "where includeAssmt.AssortmentId in (select AssortmentId from PromoBuy where PromoBuy.PromoMasterId = pm.PromoMasterId) and pm.PromoMasterId = '" + safePromoMasterId + "'";
            DataSet includeAssmts = da.GetDataSet(includeSql);

            string excludeSql = "select pm.PromoMasterId, excludeAssmt.* from v_PromoAssmtExclude excludeAssmt, v_PromoMaster pm " +
                "where excludeAssmt.AssortmentId in (select AssortmentId from PromoBuy where PromoBuy.PromoMasterId = pm.PromoMasterId) and pm.PromoMasterId = '" + safePromoMasterId + "'";

            DataSet excludeAssmts = da.GetDataSet(excludeSql);

            // This distinct list decides which assortments are returned. Include or exclude rows
            // for an assortment not listed here are ignored.
            string sql = "select distinct AssortmentId, AssortmentName from PromoBuy where PromoBuy.PromoMasterId = '" + safePromoMasterId + "'";
            DataSet allAssortmentsInPromo = da.GetDataSet(sql);
            List<Assortment> allAssortments = new List<Assortment>();
            Assortment assortmentInfo;
            foreach (DataRow item in allAssortmentsInPromo.Tables[0].Rows)
            {
                assortmentInfo = new Assortment();
                assortmentInfo.AssortmentId = VeldeBex.DBValueToCLRConverter.ToString(item["AssortmentId"],"");
                assortmentInfo.AssortmentName = VeldeBex.DBValueToCLRConverter.ToString(item["AssortmentName"], "");
                DataTable includedAssmtsTable = includeAssmts.Tables[0].Clone();
                DataTable excludedAssmtsTable = excludeAssmts.Tables[0].Clone();
                DataRow[] relatedIncludes = includeAssmts.Tables[0].Select("AssortmentId = '" + assortmentInfo.AssortmentId + "'");
                // The length check is needed because CopyToDataTable throws when given no rows.
                // With no matches, IncludeItems keeps the empty table from the constructor.
                if (relatedIncludes.Length > 0)
                { 
                    includedAssmtsTable = relatedIncludes.CopyToDataTable();
                    VeldeBex.Utilities.BuildTypedDataTable(assortmentInfo.IncludeItems, includedAssmtsTable);
                }
                    
                DataRow[] relatedExcludes = excludeAssmts.Tables[0].Select("AssortmentId = '" + assortmentInfo.AssortmentId + "'");
                // Same guard as for the includes; ExcludeItems stays empty when nothing matches.
                if (relatedExcludes.Length > 0)
                {
                    excludedAssmtsTable = relatedExcludes.CopyToDataTable();
                    VeldeBex.Utilities.BuildTypedDataTable(assortmentInfo.ExcludeItems, excludedAssmtsTable);
                }    
                allAssortments.Add(assortmentInfo);
            }
            return allAssortments;
        }
    }
}
