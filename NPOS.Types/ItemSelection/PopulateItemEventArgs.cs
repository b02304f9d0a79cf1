using System.Data;

namespace NPOS.Types.ItemSelection
{
    /// <summary>
    /// Carries one selected item row to the screen that populates it. Subscribers may cast the
    /// event data to this type or to its base.
    /// </summary>
    public class PopulateItemEventArgs : global::Common.Types.ItemSelection.PopulateItemEventArgs
    {
        public PopulateItemEventArgs(DataRow itemRow)
            : base(itemRow)
        {
        }
    }

    /// <summary>
    /// Carries all selected item rows at once to the screen that populates them. Subscribers may
    /// cast the event data to this type or to its base.
    /// </summary>
    public class PopulateAllItemEventArgs : global::Common.Types.ItemSelection.PopulateAllItemEventArgs
    {
        public PopulateAllItemEventArgs(DataTable itemTable)
            : base(itemTable)
        {
        }
    }
}
