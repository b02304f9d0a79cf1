/*
 * Applies a miscellaneous stock document received in a data exchange event to the local store.
 * HandleEvent first upserts the product hierarchy and master data (division, section, department,
 * article, item, item price), then writes the document header and its item lines. The header step
 * leaves the new document's id, number, date and stock point in instance fields. The item step
 * reads those fields to link each line and post its stock entry, so the header must be inserted
 * before the lines. All database work goes through the data-access object resolved in the
 * constructor.
 */
using VeldeBex;
using Microsoft.Practices.Unity;
using IXLEDEX.Inventory.Business;
using NPOS.Types.DataSync;
using NPOS.Types.Inventory;
using System;
using System.Data;

namespace IXLEDEX.DataSync.EventHandler.Business
{
public class DXMiscellaneousIssueHandler : Common.DataSync.Business.DXEventHandlerBase
{
	private IDataSyncEventHandlerDataAccess _DAL;
	/// <summary>
	/// Fixed when the handler is constructed and passed as the posting date to every stock entry
	/// made by InsertMiscellaneousDocumentItem; the local currentDate variables in the other
	/// methods do not touch it.
	/// </summary>
	private DateTime currentDate = VeldeBex.AppContext.CurrentDate; 
	private int _stockPointId = 0;
    private int _entryId = 0;
    private int _detailEntryId = 0;
    private string _miscDocNumber = string.Empty;
    private int _miscDocId = 0;
    private int _miscDetailDocId = 0;
    private DateTime _miscDocDate = VeldeBex.AppContext.CurrentDate;

    private int stockPointId = 0;
    private string lRemarks = string.Empty;
    private DateTime lastModifiedOn = VeldeBex.AppContext.CurrentDate;
	public DXMiscellaneousIssueHandler()
	{
		_DAL = VeldeBex.Unity.Instance.Resolve<IDataSyncEventHandlerDataAccess>();
	}

	/// <summary>
	/// Every table named below must be present in the event's data set, because the DataSet table
	/// indexer returns null for an unknown name and the Rows access then throws; an empty table is
	/// fine.
	/// </summary>
	protected override void HandleEvent(Common.Types.DataSync.IDataExchangeEvent dxEvent)
	{
		DataSet DxData;
		try
		{
			// Raised for this handler's log lines and lowered in the finally block, so the indent
			// is restored even when a step throws.
			Logger.IndentLevel = Logger.IndentLevel + 1;
			DxData = dxEvent.Data;
			
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Updating Division. Records = {0}...", DxData.Tables["Division"].Rows.Count), true); 
			// Parents go first: section rows carry a DIVISIONID and department rows a SECTIONID,
			// and the item tables are written before the document lines that reference items.
			UpdateDivision(DxData.Tables["Division"]);  
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Updating Section. Records = {0}...", DxData.Tables["Section"].Rows.Count), true);
			UpdateSection(DxData.Tables["Section"]);
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Updating Department. Records = {0}...", DxData.Tables["Department"].Rows.Count), true);
			UpdateDepartment(DxData.Tables["Department"]);
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler : Updating Section. Records = {0}...", DxData.Tables["Article"].Rows.Count), true);
			UpsertArticleInBulk(DxData.Tables["Article"]);
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Updating Item. Records = {0}...", DxData.Tables["Item"].Rows.Count), true); 
            UpdateItemInBulk(DxData.Tables["Item"]); 
            Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Updating Item. Records = {0}...", DxData.Tables["ItemPrice"].Rows.Count), true);
            UpsertItemPriceInBulk(DxData.Tables["ItemPrice"]);
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Inserting Misc. document. Records = {0}...", DxData.Tables["MiscDoc"].Rows.Count), true);
			InsertMiscellaneousDocument(DxData.Tables["MiscDoc"]); 
			Logger.Log(Common.Types.DataSync.LogLevel.Debug, string.Format("DXMiscellaneousIssueHandler: Inserting Misc. document item and respective stock entry. Records = {0}...", DxData.Tables["MiscDocItem"].Rows.Count), true);
			// The Item table is passed along so each line can look up whether its item is an
			// inventory item.
			InsertMiscellaneousDocumentItem(DxData.Tables["MiscDocItem"], DxData.Tables["Item"]);
		}
		finally
		{
			Logger.IndentLevel = Logger.IndentLevel - 1;
		}
	}

    private void UpdateItemInBulk(DataTable item)
    {
        // Empty tables skip the bulk call entirely; the same guard is used for item prices and
        // articles.
        if (item.Rows.Count > 0)
            _DAL.UpsertItemInBulk(item);
    }

    private void UpsertItemPriceInBulk(DataTable itemPrice)
    {
        if (itemPrice.Rows.Count > 0)
            _DAL.UpsertItemPriceInBulk(itemPrice);
    }

    private void UpdateDivision(DataTable division)
	{
		string DIVISIONID = string.Empty;
		string NAME = string.Empty;
		string ALIAS = string.Empty;
		int DISPLAYORDER = 0; 
		DateTime currentDate = VeldeBex.AppContext.CurrentDate;
		// One upsert per row; null columns become an empty string or a display order of 0 rather
		// than failing.
		foreach (DataRow dRow in division.Rows)
        {
			DIVISIONID = DBValueToCLRConverter.ToString(dRow["DIVISIONID"], "");
			NAME = DBValueToCLRConverter.ToString(dRow["NAME"], "");
			ALIAS = DBValueToCLRConverter.ToString(dRow["ALIAS"], "");
			DISPLAYORDER = DBValueToCLRConverter.ToInt(dRow["DISPLAYORDER"], 0);
			_DAL.UpsertDivision(DIVISIONID, NAME, ALIAS, DISPLAYORDER); 
		}
	}
	
	private void UpdateSection(DataTable section)
	{
		string SECTIONID = string.Empty;
		string NAME = string.Empty;
		string ALIAS = string.Empty;
		string DIVISIONID = string.Empty;
		int DISPLAYORDER = 0;
		DateTime currentDate = VeldeBex.AppContext.CurrentDate;
		foreach (DataRow dRow in section.Rows)
		{
			SECTIONID = DBValueToCLRConverter.ToString(dRow["SECTIONID"], "");
			NAME = DBValueToCLRConverter.ToString(dRow["NAME"], "");
			ALIAS = DBValueToCLRConverter.ToString(dRow["ALIAS"], "");
			DIVISIONID = DBValueToCLRConverter.ToString(dRow["DIVISIONID"], "");
			DISPLAYORDER = DBValueToCLRConverter.ToInt(dRow["DISPLAYORDER"], 0);
			_DAL.UpsertSection(SECTIONID, NAME, ALIAS, DIVISIONID, DISPLAYORDER); 
		}
	}

	private void UpdateDepartment(DataTable department)
	{
		string DEPARTMENTID = string.Empty;
		string NAME = string.Empty;
		string ALIAS = string.Empty;
		string CONVENTION = string.Empty;
		string SECTIONID = string.Empty;
		int DISPLAYORDER = 0;
		DateTime currentDate = VeldeBex.AppContext.CurrentDate;
		foreach (DataRow dRow in department.Rows)
		{
			DEPARTMENTID = DBValueToCLRConverter.ToString(dRow["DEPARTMENTID"], "");
			NAME = DBValueToCLRConverter.ToString(dRow["NAME"], "");
			ALIAS = DBValueToCLRConverter.ToString(dRow["ALIAS"], "");
			SECTIONID = DBValueToCLRConverter.ToString(dRow["SECTIONID"], "");
			DISPLAYORDER = DBValueToCLRConverter.ToInt(dRow["DISPLAYORDER"], 0);
			CONVENTION = DBValueToCLRConverter.ToString(dRow["IMG_CONVENTION"], ""); 
			_DAL.UpsertDepartment(DEPARTMENTID, NAME, ALIAS, SECTIONID, DISPLAYORDER, CONVENTION);
		}
	}

	private void UpsertArticleInBulk(DataTable article)
    {
        if (article.Rows.Count > 0)
            _DAL.UpsertArticleInBulk(article);
	}
	
	private void InsertMiscellaneousDocument(DataTable miscDoc)
    {
		string PARENTID = string.Empty;
		DateTime currentDate = VeldeBex.AppContext.CurrentDate;
		string REFDOCNO = String.Empty;
		int STOCKPOINTID = 0;
		string REMARKS = string.Empty;
		string CREATEDBY = string.Empty;
        DateTime? CREATEDON;
        string AUTHORIZEDBY = string.Empty;
        DateTime? AUTHORIZEDON;
        string LASTMODIFIEDBY = string.Empty;
        DateTime? LASTMODIFIEDON;

        // Each row overwrites the shared header fields and _miscDocId, so when the table holds
        // several documents only the last row's values are left for the item step.
        foreach (DataRow dRow in miscDoc.Rows)
        {
			PARENTID = DBValueToCLRConverter.ToString(dRow["PARENTID"], "");
			_miscDocNumber = DBValueToCLRConverter.ToString(dRow["DOCNO"], "");
            // A null DOCDATE falls back to the application's current date, while the created,
            // authorized and modified dates stay null when missing.
            _miscDocDate = DBValueToCLRConverter.ToDateTime(dRow["DOCDATE"], currentDate);                                                
			REFDOCNO = DBValueToCLRConverter.ToString(dRow["REFDOCNO"], "");
            _stockPointId = DBValueToCLRConverter.ToInt(dRow["STOCKPOINTID"], 0);
			REMARKS = DBValueToCLRConverter.ToString(dRow["REMARKS"], "");  
            CREATEDBY = DBValueToCLRConverter.ToString(dRow["CREATEDBY"], "");
            CREATEDON = DBValueToCLRConverter.ToNullableDateTime(dRow["CREATEDON"]);
            AUTHORIZEDBY = DBValueToCLRConverter.ToString(dRow["AUTHORIZEDBY"], "");
            AUTHORIZEDON = DBValueToCLRConverter.ToNullableDateTime(dRow["AUTHORIZEDON"]);
            LASTMODIFIEDBY = DBValueToCLRConverter.ToString(dRow["LASTMODIFIEDBY"], "");
            LASTMODIFIEDON = DBValueToCLRConverter.ToNullableDateTime(dRow["lastModifiedOn"]);                                     

			// The id returned by the insert becomes the parent id for every line written in
			// InsertMiscellaneousDocumentItem.
			_miscDocId = _DAL.InsertMiscDocument(PARENTID, _miscDocNumber, _miscDocDate, _stockPointId, REFDOCNO, REMARKS, CREATEDBY, CREATEDON, AUTHORIZEDBY, AUTHORIZEDON, LASTMODIFIEDBY, LASTMODIFIEDON);
		}
	}

	private void InsertMiscellaneousDocumentItem(DataTable miscDocItem, DataTable itemMaster)
    {
		string PARENTID = string.Empty;
		string PARENTDETAILID = string.Empty;
		string ITEMID = string.Empty;
		decimal QTY = 0;
		decimal RATE = 0;
		decimal VALUE = 0;
        foreach (DataRow dRow in miscDocItem.Rows)
        {
			PARENTID = DBValueToCLRConverter.ToString(dRow["PARENTID"], "");
			PARENTDETAILID = DBValueToCLRConverter.ToString(dRow["PARENTDETAILID"], "");
			ITEMID = DBValueToCLRConverter.ToString(dRow["ITEMID"], "");
			QTY = DBValueToCLRConverter.ToDecimal(dRow["QTY"], decimal.Zero);
			RATE = DBValueToCLRConverter.ToDecimal(dRow["RATE"], decimal.Zero);
			// The line value is derived here, not read: QTY -3 and RATE 12.50 give VALUE -37.50,
			// which is then posted as an issue.
			VALUE = QTY * RATE;
            int isInventoryItem = 0;

            // Single quotes in ITEMID are doubled so the filter expression stays valid, e.g. AB'1
            // becomes 'AB''1'; with no matching item row the flag stays 0.
            DataRow[] ItemMasters = itemMaster.Select("ITEMID = '" + ITEMID.Replace("'", "''") + "'");

            if (ItemMasters.Length > 0)
                isInventoryItem = DBValueToCLRConverter.ToInt(ItemMasters[0]["ISINVENTORYITEM"], 0);

            // The detail row is inserted for every line, including zero quantity, and its id is
            // the detail reference for the stock entry.
            _miscDetailDocId = _DAL.InsertMiscDocumentItem(_miscDocId, PARENTID, PARENTDETAILID, ITEMID, QTY, RATE);
			// The sign of QTY chooses the entry type: positive posts a miscellaneous receipt,
			// negative a miscellaneous issue, and zero posts nothing.
			if (QTY > decimal.Zero)
			{
				InventoryPostModel.Post(StockEntryTypes.MiscellaneousReceipt, _miscDocId, _miscDocNumber, 
				_miscDocDate, _miscDetailDocId, _stockPointId, ITEMID, isInventoryItem, QTY, VALUE, RATE, string.Empty, currentDate); 
			}
			else if (QTY < decimal.Zero)
            { 
                InventoryPostModel.Post(StockEntryTypes.MiscellaneousIssue, _miscDocId, _miscDocNumber, _miscDocDate, _miscDetailDocId, _stockPointId, ITEMID, isInventoryItem, QTY, VALUE, RATE, string.Empty, currentDate);
			}
        }
	}
	}



}
