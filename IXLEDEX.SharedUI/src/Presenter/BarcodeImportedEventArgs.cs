using System;
using System.Data;

namespace IXLEDEX.SharedUI.Presenter
{
    /// <summary>
    /// The barcodes read from a text file (ImportBarcodeFromTextPresenter's "BarcodeImported"
    /// event) and which of the columns Barcode, Rate and Quantity the user has mapped. Handlers
    /// write each row's outcome in its Remarks column.
    /// </summary>
    public class BarcodeImportedEventArgs : EventArgs
    {
        public DataTable ImportedBarcodes { get; set; }

        public bool IsBarcodeColumnMapped { get; set; }

        public bool IsRateColumnMapped { get; set; }

        public bool IsQuantityColumnMapped { get; set; }
    }
}
