using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;


using IXLEDEX.POS.Invoice;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal;
using IXLEDEX.POS.Task;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;
using NPOS.Types;


using Microsoft.Practices.Unity;


namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    /// <summary>
    /// Presentation model for returning all or chosen items of one bill, allowed only while a till
    /// session is open.
    /// </summary>
    public class BillReturnPresentation : PresentationModelBase
    {
        #region Private Data Members

        IInvoice _invoice;
        ITask _task;
        ICurrentTerminal _terminal;
        int _billId = 0;
        #endregion

        #region Construction / Destruction 
        /// <summary>
        /// Base Constructor
        /// </summary>
        public BillReturnPresentation(int billId )
            : base()
        {
            // Resolve the references

            _invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();

            _billId = billId;
            

            DisplayName = "Return";
                       
            BindToDomainModels();
        }

        /// <summary>
        /// This method is called before the object is disposed
        /// </summary>
        protected override void OnDispose()
        {
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion

        
        #region Functions

        public void ReturnAllItems()
        {
            // Returning items needs an open till session; without one the user is told and nothing
            // is returned.
            if (_terminal.CurrentSession.HasValue)
                _invoice.ReturnAllItemsFromBill(_billId);
            else
                WindowsHelper.ShowMessage("Currently no session is active. Please create a session to proceed further.", 
                                            MessageBoxIcon.Error);
 
        }

        public void ReturnItems()
        {
            // Check whether a session is active before items can be returned
            if (_terminal.CurrentSession.HasValue)
            {

                // The override name must match the constructor parameter of ReturnItemList so the
                // bill id reaches the view.
                ParameterOverride override1 = new ParameterOverride("billId", _billId);

                // A new view is resolved on every call, even when one is already shown in the task
                // pad.
                ViewPart currentView = Microsoft.Practices.Unity.UnityContainerExtensions.Resolve<ReturnItemList>(Unity.Instance, "billId", override1);

                // The task pad holds at most one ReturnItemList; when one is already present, the
                // newly resolved view is neither added nor shown, yet it is the one that gets
                // focus.
                if (!RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ContainsView("ReturnItemList"))
                {
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).AddView(currentView, "ReturnItemList");
                    RegionManager.Instance.GetRegion(RegionNames.POSRegions.TaskPad).ShowView("ReturnItemList");
                    
                }

                currentView.Focus();
            }
            else
                WindowsHelper.ShowMessage("Currently no session is active. Please create a session to proceed further.", MessageBoxIcon.Error);
        }

        #endregion

        #region Domain Model bind / unbind

        /// <summary>
        /// Add methods of domain model events to method handlers
        /// </summary>
        protected override void BindToDomainModels()
        {
                                    //Add methods of domain model events to method handlers
            OnDataBindingChanged();
        }

        /// <summary>
        /// Remove methods of domain model events from method handlers
        /// </summary>
        protected override void UnbindFromDomainModels()
        {
                       //Remove methods of domain model events from method handlers
        }

        #endregion

    }
}
