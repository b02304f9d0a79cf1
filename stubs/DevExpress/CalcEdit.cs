// Stand-in for DevExpress WinForms (not served): DevExpress.XtraEditors.CalcEdit, a number box on
// ButtonEdit (no popup calculator); Value is the edit value as a decimal, 0 when empty or not a number.
using System;
using System.Globalization;

namespace DevExpress.XtraEditors
{
    public class CalcEdit : ButtonEdit
    {
        public decimal Value
        {
            get
            {
                object value = EditValue;
                if (value == null || value is DBNull)
                    value = Text;
                decimal result;
                if (value is string)
                    return decimal.TryParse((string)value, NumberStyles.Number, CultureInfo.CurrentCulture, out result) ? result : 0m;
                try
                {
                    return Convert.ToDecimal(value, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                    return 0m;
                }
                catch (InvalidCastException)
                {
                    return 0m;
                }
            }
            set { EditValue = value; }
        }
    }
}
