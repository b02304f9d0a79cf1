/*
 * Supplies the stock point lookup: a fixed 500 by 400 form size, a display title, and a data set
 * of active stock points read through the resolved data access layer. Each column gets caption,
 * visibility and width properties, and a checkbox column can be put in front of the others.
 */
using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using Microsoft.Practices.Unity;
using NPOS.Types.StockPoint;

namespace IXLEDEX.StockPoint.Business
{
	public class StockPointLookupReader : ILookupReader
	{
		IStockPointDataAccess _DAL;
		public StockPointLookupReader()
		{
			// The data access implementation is resolved from the Unity container once per reader,
			// so IStockPointDataAccess must be registered before a reader is constructed.
			_DAL = Unity.Instance.Resolve<IStockPointDataAccess>();
		}		
		
		public int LookupFormHeight
		{
			get { return 400; }
		}

		public int LookupFormWidth
		{
			get { return 500; }
        }

		public string DisplayName
		{
            get { return "Stock Point Lookup"; }
		}
		
		public DataSet GetData()
		{
			return GetData(false);
		}
		
		public DataSet GetData(bool withSelection)
		{
			DataSet ds = new DataSet();
		
			// Only stock points that are not extinct and whose Type is not 'L' are returned,
			// ordered by name, with these three columns.
			ds = _DAL.GetStockPoint(new ColumnList( "StockPointId",
                                                    "StockPointName",
                                                    "TypeDisplay"),
                                                    new FilterCriteria("IsExtinct = 0 AND Type != 'L'"),
                                                    new SortOrder("StockPointName"));

			// The Selected column is moved to position 0 so it comes before the Id, Name and Type
			// columns.
			if (withSelection)
			{
				DataColumn column = new DataColumn("Selected", typeof(System.Boolean));
				column.DefaultValue = 0;
				ds.Tables[0].Columns.Add(column);
				ds.Tables[0].Columns["Selected"].SetOrdinal(0);
			}

            Utilities.AddColumnProperty(ds.Tables[0], "StockPointId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(ds.Tables[0], "StockPointName", ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(ds.Tables[0], "TypeDisplay", ExtendedColumnProperties.Caption, "Type");

			// The Id stays in the table but is hidden; the visible Name and Type columns share the
			// width as 70 and 30 percent.
			Utilities.AddColumnProperty(ds.Tables[0], "StockPointId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(ds.Tables[0], "StockPointName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(ds.Tables[0], "TypeDisplay", ExtendedColumnProperties.Visible, true);

            Utilities.AddColumnProperty(ds.Tables[0], "StockPointName", ExtendedColumnProperties.WidthInPercentage, 70);
			Utilities.AddColumnProperty(ds.Tables[0], "TypeDisplay", ExtendedColumnProperties.WidthInPercentage, 30);
			
			return ds;
		}					
	}// public class StockPointLookupReader : ILookupReader
} //namespace IXLEDEX.StockPoint.Business
