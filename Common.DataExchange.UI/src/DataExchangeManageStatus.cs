using System.Windows.Forms;

using VeldeBex.Windows.Forms.Composite;
using Common.DataExchange.UI.Presenter;

namespace Common.DataExchange.UI
{
    /// <summary>
    /// Manage Status of a sent or received package (dxType "DxSend" or "DxReceive"): the signature
    /// decoder's control, driven by its presenter, on the dashboard's window.
    /// </summary>
    public class DataExchangeManageStatus : ViewPart
    {
        private readonly SignatureDecoderPresenter _presenter = new SignatureDecoderPresenter();

        public DataExchangeManageStatus(string dxType, int dxId)
        {
            if (dxType == "DxSend")
                _presenter.LoadDXSendId(dxId);
            else
                _presenter.LoadDXReceiveId(dxId);
            Size = _presenter.UI.Size;
            _presenter.UI.Dock = DockStyle.Fill;
            Controls.Add(_presenter.UI);
            DisplayName = "Manage Status";
        }

        protected override void ViewPart_Closing()
        {
            _presenter.Dispose();
        }
    }
}
