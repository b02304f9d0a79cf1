/*
 * Supplies the rows for a terminal lookup form. It fetches active terminals through a data-access
 * object that it resolves from the Unity container when it is built, then adds display metadata to
 * the result. GetData returns a set whose first table holds the id, name and stock point name,
 * sorted by name. It can also put a boolean Selected column first. The form size and title come
 * from fixed property values.
 */
using System.Data;
using VeldeBex;
using VeldeBex.Types.Lookup;
using VeldeBex.Core;
using Microsoft.Practices.Unity;
using NPOS.Types.Terminal;


namespace IXLEDEX.Terminal.Business
{
    public class TerminalLookupReader : ILookupReader
    {
        private ITerminalDataAccess _DAL;

        public TerminalLookupReader()
        {
            // The data-access object is resolved once per reader, so every GetData call on this
            // instance uses it.
            _DAL = Unity.Instance.Resolve<ITerminalDataAccess>();
        }

        #region ILookupReader Members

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
            get { return "Terminal Lookup"; }
        }
        public DataSet GetData()
        {
            // This overload returns the lookup without the Selected column.
            return GetData(false);
        }
        
        public DataSet GetData(bool withSelection)
        {

            DataSet dsterminal = new DataSet();

            // Only rows matching IsActive = 1 come back, ordered by TerminalName, and the steps
            // below expect these three columns in Tables[0].
            dsterminal = _DAL.GetTerminal(new ColumnList("TerminalId", "TerminalName",
                                                                                "POSStockPointName"),
                new FilterCriteria("IsActive = 1"), new SortOrder("TerminalName"));

            if (withSelection)
            {
                DataColumn col = new DataColumn("Selected", typeof(bool));
                col.DefaultValue = 0;

                dsterminal.Tables[0].Columns.Add(col);
                // Setting ordinal 0 moves Selected ahead of TerminalId as the first column.
                dsterminal.Tables[0].Columns["Selected"].SetOrdinal(0);
            }

            // Captions, visibility and widths are stored as extended column properties, so the
            // column names themselves stay unchanged.
            Utilities.AddColumnProperty(dsterminal.Tables[0], "TerminalId", ExtendedColumnProperties.Caption, "Id");
            Utilities.AddColumnProperty(dsterminal.Tables[0], "TerminalName", ExtendedColumnProperties.Caption, "Terminal");
            Utilities.AddColumnProperty(dsterminal.Tables[0], "POSStockPointName", ExtendedColumnProperties.Caption, "StockPoint Name");
          
            // TerminalId stays in the table but is marked hidden.
            Utilities.AddColumnProperty(dsterminal.Tables[0], "TerminalId", ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(dsterminal.Tables[0], "TerminalName", ExtendedColumnProperties.Visible, true);
            Utilities.AddColumnProperty(dsterminal.Tables[0], "POSStockPointName", ExtendedColumnProperties.Visible, true);
          
            // The two visible columns split the width 50/50, and the hidden id gets no width.
            Utilities.AddColumnProperty(dsterminal.Tables[0], "TerminalName", ExtendedColumnProperties.WidthInPercentage, 50);
            Utilities.AddColumnProperty(dsterminal.Tables[0], "POSStockPointName", ExtendedColumnProperties.WidthInPercentage, 50);
            

            return dsterminal;
        }

        #endregion
    }
}
