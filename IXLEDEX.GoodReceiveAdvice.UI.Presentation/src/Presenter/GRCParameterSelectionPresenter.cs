using System.Windows.Forms;
using IXLEDEX.GoodReceiveAdvice.UI.WindowsUI;

namespace IXLEDEX.GoodReceiveAdvice.UI.Presenter
{
    /// <summary>
    /// Asks for the numbering scheme and the stock point of the goods receive that a "receive in
    /// full" creates. The values passed in are shown first; OK keeps the choice, Cancel empties it.
    /// </summary>
    public class GRCParameterSelectionPresenter
    {
        private readonly GRCParameterSelectionUI _ui;

        public GRCParameterSelectionPresenter(string docScheme, int stockPointId, string stockPoint)
        {
            DocScheme = docScheme;
            StockPointId = stockPointId;
            StockPoint = stockPoint;
            _ui = new GRCParameterSelectionUI(this);
        }

        /// <summary>The view to show in a dialog.</summary>
        public Control UI
        {
            get { return _ui; }
        }

        public string DocScheme { get; internal set; }

        public int StockPointId { get; internal set; }

        public string StockPoint { get; internal set; }

        internal void Cancel()
        {
            DocScheme = string.Empty;
            StockPointId = 0;
            StockPoint = string.Empty;
        }
    }
}
