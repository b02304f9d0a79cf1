using System;

namespace Common.Types.ItemScan
{
    /// <summary>
    /// Thrown when a scanned or typed barcode is not a valid item.
    /// </summary>
    [Serializable]
    public class InvalidBarcodeException : Exception
    {
        private string _barcode;

        public InvalidBarcodeException(string message)
            : base(message)
        {
        }

        public InvalidBarcodeException(string barcode, string message)
            : base(message)
        {
            _barcode = barcode;
        }

        /// <summary>
        /// The barcode that was rejected, when known.
        /// </summary>
        public string Barcode
        {
            get { return _barcode; }
        }
    }
}
