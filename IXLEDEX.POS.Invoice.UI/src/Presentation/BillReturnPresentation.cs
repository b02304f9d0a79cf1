/*
 * Offers the return operations for one bill whose id is fixed at construction. ReturnAllItems
 * returns every returnable item through the invoice service, while ReturnItems opens the
 * ReturnItemList view in the TaskPad region so items can be picked. Both methods stop with a
 * warning when the terminal has no open session.
 */
using System;
using System.Data;
using System.Text;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.Composite;
using NPOS.Types;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.Common;
using VeldeBex.Security.Business;
using System.Linq;
using AppContext = VeldeBex.AppContext;

using NPOS.Types.RegionNames;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class BillReturnPresentation : PresentationModelBase
    {
		#region Constructor

		private IInvoice _invoice;
		private ITask _task;
		private ICurrentTerminal _terminal;

		/// <summary>
		/// Passed to GetBillItemsForReturn, ReturnAllItemsFromBill and the ReturnItemList view.
		/// </summary>
		private int _billId;

		public BillReturnPresentation(int billId)
		{
			_invoice = AppContext.Container.Resolve<IInvoice>();
			_task = AppContext.Container.Resolve<ITask>();
			_terminal = AppContext.Container.Resolve<ICurrentTerminal>();

			_billId = billId;

			DisplayName = "Return";

			BindToDomainModels();
		}

		protected override void OnDispose()
		{
			UnbindFromDomainModels();
			base.OnDispose();
		}

		#endregion Constructor
		
		#region Bill Operations

		public void ReturnAllItems()
		{
			if (_terminal.CurrentSession.HasValue == false)
			{
				WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")),
					MessageBoxIcon.Warning);
				return;
			}

			POSBillItemCollection.ReturnItemsDataTable itemList = _invoice.GetBillItemsForReturn(_billId);
            // Rows whose POSReturnBehavior is not 'N' are the returnable ones. For example, 5
            // items with 2 marked 'N' leave 3 rows, which triggers the partial-return prompt
            // below.
            DataRow[] rows = itemList.Select("POSReturnBehavior <> 'N'");
            if (rows.Count() == 0)
            {
                WindowsHelper.ShowMessage(string.Format("Items in this bill are not allowed to be returned."), MessageBoxIcon.Error);
            }
            else
            {
                // The prompt is shown only when some items are excluded, thanks to the
                // short-circuit &&. Answering No aborts before anything is returned.
                if (rows.Count() < itemList.Rows.Count && WindowsHelper.ShowMessage(string.Format("Few Items in this bill are not allowed to be returned.{0}Do you want to continue returning other items?", Environment.NewLine), MessageBoxIcon.Information) == DialogResult.No)
                     return;

                _invoice.ReturnAllItemsFromBill(_billId);

                // After the return, a CRM loyalty customer's info is fetched again. Any error text
                // goes into EMRCustomerInfoDisplay instead of being raised.
                if (_invoice.Customer.HasValue)
                {
                    if (_invoice.ThirdPartyLoyalty == ThirdPartyLoyalty.ThirdPartyLoyaltyCRM)
                    {
                        string errorMsg = "";
                        EMRIntegrator doctor = AppContext.Container.Resolve<EMRIntegrator>();
                        doctor.LoadSettings();
                        doctor.GetCustomerInfo(_invoice.Customer.Mobile, _invoice.Customer.ISDCode, _invoice.Customer.MembershipNumber,
                            _invoice.Customer.IsEmployee, out errorMsg);
                        if (!string.IsNullOrEmpty(errorMsg))
                            _invoice.Customer.EMRCustomerInfoDisplay = errorMsg;
                    }
                }
                
            }
        }

        public void ReturnItems()
		{
			if (_terminal.CurrentSession.HasValue == false)
			{
				WindowsHelper.ShowMessage(string.Format(AppContext.ResourceManager.GetString("Generic_Invoice_SessionClosed")),
					MessageBoxIcon.Warning);
				return;
			}

            ParameterOverride billIdOverride = new ParameterOverride("billId", _billId);
            // Like the other views, ReturnItemList is added to the region only once by name, but
            // the newly resolved instance is always focused.
            ViewPart itemList = AppContext.Container.Resolve<ReturnItemList>("billId", billIdOverride);

            if (!RegionManager.Instance.GetRegion(POSRegions.TaskPad).ContainsView("ReturnItemList"))
            {
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).AddView(itemList, "ReturnItemList");
                RegionManager.Instance.GetRegion(POSRegions.TaskPad).ShowView("ReturnItemList");
            }
            itemList.Focus();
        }
		#endregion Bill Operations
		#region MVP Properties

		#region Data Binding

		/// <summary>
		/// No bindings of its own; it only notifies the base class.
		/// </summary>
		protected override void BindToDomainModels()
		{
			//Update the base with the modified bindings
			base.OnDataBindingChanged();
		}

		protected override void UnbindFromDomainModels()
		{
		}

		#endregion Data Binding

		#endregion MVP Properties
	}
}
