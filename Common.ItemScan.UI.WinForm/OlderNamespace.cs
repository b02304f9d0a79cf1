using System.Data;
using Common.Types.ItemScan;

namespace Common.ItemScan.UI
{
    /// <summary>The pause window under the namespace the older screens use.</summary>
    public class PauseEntry : WinForm.PauseEntry
    {
        public PauseEntry()
        {
        }

        public PauseEntry(string message)
            : base(message)
        {
        }
    }

    /// <summary>The rounding helper under the namespace the older screens use.</summary>
    public class AutoRoundOffColumns : WinForm.AutoRoundOffColumns
    {
        public AutoRoundOffColumns(DataTable table)
            : base(table)
        {
        }
    }

    /// <summary>The item scan panel under the namespace the older screens use.</summary>
    public class ItemScannerUI : WinForm.ItemScannerUI
    {
        public ItemScannerUI(IItemScannerPresentation pmodel)
            : base(pmodel)
        {
        }
    }
}
