/*
 * Holds an assortment id with two typed rule tables, one of rows that bring items in and one of
 * rows that keep items out. Get resolves the data-access service from the Unity container, queries
 * both rule sets by id and copies the first table of each result into the typed tables.
 */
using System;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.POSBillModification;
using Microsoft.Practices.Unity;
using System.Data;

namespace IXLEDEX.POSBillModification.Business
{
    public class Assortment : InfoObjectBase
    {
        public string AssortmentId
        {
            get;
            set;
        }

        public string AssortmentName
        {
            get;
            set;
        }

        public bool IsCombo
        {
            get;
            set;
        }

        public POSModifiableBillCollection.AssortmentIncludeDataTable IncludeItems
        {
            get;
            set;
        }

        public POSModifiableBillCollection.AssortmentExcludeDataTable ExcludeItems
        {
            get;
            set;
        }

        /// <summary>
        /// Both tables start empty rather than null, so code that loops over the rules also works
        /// on an object that was never loaded.
        /// </summary>
        public Assortment() : base()
        {
            this.IncludeItems = new POSModifiableBillCollection.AssortmentIncludeDataTable();
            this.ExcludeItems = new POSModifiableBillCollection.AssortmentExcludeDataTable();
        }

        public static Assortment Get(string assortmentId)
        {
            Assortment assortment = new Assortment();
            IPOSBillModificationDataAccess posBillModifiactionDataAccess = Unity.Instance.Resolve<IPOSBillModificationDataAccess>();
            // Single quotes are doubled because the id sits inside a quoted filter string, so ab'c
            // becomes ab''c. A null id concatenates as empty, giving AssortmentId = ''.
            string escapedAssortmentId = assortmentId == null ? null : assortmentId.Replace("'", "''");
            DataSet includeItems = posBillModifiactionDataAccess.GetIncludedAssortments(null, new FilterCriteria("AssortmentId = '" + escapedAssortmentId + "'"), null);
            DataSet excludeItems = posBillModifiactionDataAccess.GetExcludedAssortments(null, new FilterCriteria("AssortmentId = '" + escapedAssortmentId + "'"), null);
            assortment.AssortmentId = assortmentId;
            assortment.IsCombo = false;
            // Only the first table of each result is copied, so each query must return at least
            // one table.
            Utilities.BuildTypedDataTable(assortment.IncludeItems, includeItems.Tables[0]);
            Utilities.BuildTypedDataTable(assortment.ExcludeItems, excludeItems.Tables[0]);
            assortment.HasValue = true;
            return assortment;
        }
    }
}
