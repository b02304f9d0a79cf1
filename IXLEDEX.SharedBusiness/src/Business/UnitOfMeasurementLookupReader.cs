/*
 * Unit-of-measurement lookup. GetData asks SharedDataAccess.GetUOM for distinct units sorted by
 * UOM, with no filter criteria, and may put a Selected column first. The form size and title are
 * fixed.
 */
using System.Linq;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lookup;
using IXLEDEX.SharedBusiness.DataAccess.SQL;
using System.Data;


namespace IXLEDEX.SharedBusiness.Business
{
  public class UnitOfMeasurementLookupReader : ILookupReader
  {
    private SharedDataAccess _DAL = null;

    public UnitOfMeasurementLookupReader()
    {
      _DAL = new SharedDataAccess();
    }

    #region ILookupReader Members

    /// <summary>
    /// This method returns the collection of UOM used in Inventory Item lookup
    /// </summary>
    /// <returns></returns>
    public System.Data.DataSet GetData()
    {
      // Delegates with false, so no Selected column is added.
      return GetData(false);
    }

    public System.Data.DataSet GetData(bool withSelection)
    {
      DataSet dstUnitOfMeasurement = new DataSet();
      // Passing "Distinct UOM" as the only column yields each unit once. The result column is then
      // addressed by the name UOM.
      dstUnitOfMeasurement = _DAL.GetUOM(new ColumnList(new string[] { "Distinct UOM" }), null, new SortOrder(new string[] { "UOM" }));

      if (withSelection)
      {
        // The check column is moved to ordinal 0 so it comes before UOM.
        DataColumn dtcol = new DataColumn("Selected", typeof(bool));
        dtcol.DefaultValue = 0;
        dstUnitOfMeasurement.Tables[0].Columns.Add(dtcol);
        dstUnitOfMeasurement.Tables[0].Columns["Selected"].SetOrdinal(0);
      }
      // UOM is the only visible column and takes the whole width.
      Utilities.AddColumnProperty(dstUnitOfMeasurement.Tables[0], "UOM", ExtendedColumnProperties.Caption, "Unit Of Measurement");
      Utilities.AddColumnProperty(dstUnitOfMeasurement.Tables[0], "UOM", ExtendedColumnProperties.Visible, true);
      Utilities.AddColumnProperty(dstUnitOfMeasurement.Tables[0], "UOM", ExtendedColumnProperties.WidthInPercentage, 100);
      return dstUnitOfMeasurement;
    }

    public int LookupFormHeight
    {
      get { return 400; }
    }

    public int LookupFormWidth
    {
      get { return 550; }
    }

    public string DisplayName
    {
      get { return "Unit Of Measurement Lookup"; }
    }

    #endregion
  }
}
