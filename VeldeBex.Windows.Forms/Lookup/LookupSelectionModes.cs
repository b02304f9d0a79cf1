using System;

namespace VeldeBex.Windows.Forms.Lookup
{
    /// <summary>
    /// How a lookup lets the user choose. The callers use several names for the one-row choice;
    /// they are the same mode.
    /// </summary>
    public enum LookupSelectionModes
    {
        /// <summary>One row: the current row when the user confirms.</summary>
        Single = 0,
        SINGLE = Single,
        Singly = Single,
        SingleSelection = Single,
        SingleSelect = Single,
        SingleItem = Single,
        SingleRow = Single,
        SingleRowSelect = Single,
        SingleRecord = Single,
        SingleMode = Single,
        First = Single,
        Select = Single,
        RadioButton = Single,
        None = Single,
        ReadOnly = Single,

        /// <summary>Any number of rows, ticked in a check-box column.</summary>
        MultipleSelection = 1,
        CheckBoxSelect = MultipleSelection
    }
}
