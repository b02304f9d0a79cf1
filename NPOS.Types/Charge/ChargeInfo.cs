using System;
using System.Data;
using VeldeBex;
using VeldeBex.Core;

namespace NPOS.Types.Charge
{
    /// <summary>
    /// One charge of the charge master, read from v_Charge by its id. HasValue is false when no
    /// charge has that id.
    /// </summary>
    public class ChargeInfo : InfoObjectBase
    {
        private DataRow _row;

        public string ChargeId { get { return Text("ChargeId"); } }
        public string ChargeName { get { return Text("ChargeName"); } }
        public string Basis { get { return Text("Basis"); } }
        public string BasisDisplay { get { return Text("BasisDisplay"); } }
        public decimal Factor { get { return DBValueToCLRConverter.ToDecimal(Value("Factor"), 0m); } }
        public string Sign { get { return Text("Sign"); } }
        public int IsTax { get { return DBValueToCLRConverter.ToBoolean(Value("IsTax"), false) ? 1 : 0; } }
        public string Source { get { return Text("Source"); } }

        /// <summary>The source as shown to the user; the source code itself when the view gives no text for it.</summary>
        public string SourceDisplay
        {
            get
            {
                string display = Text("SourceDisplay");
                return display.Length > 0 ? display : Source;
            }
        }

        public static ChargeInfo Get(string chargeId)
        {
            ChargeInfo info = new ChargeInfo();
            if (string.IsNullOrEmpty(chargeId))
                return info;

            int id;
            if (!int.TryParse(chargeId, out id))
                return info;

            DataSet ds = new ViewReader().Read("v_Charge", new FilterCriteria("ChargeId = " + id));
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
                return info;

            info._row = ds.Tables[0].Rows[0];
            info.HasValue = true;
            return info;
        }

        private object Value(string column)
        {
            if (_row == null || !_row.Table.Columns.Contains(column))
                return DBNull.Value;
            return _row[column];
        }

        private string Text(string column)
        {
            return DBValueToCLRConverter.ToString(Value(column), string.Empty);
        }
    }
}
