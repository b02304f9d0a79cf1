/*
 * Supplies the captions for seven function-key buttons, F2 to F8, each showing the key name and a
 * label on two lines. It also records the serial of the item selected in the item list. The serial
 * arrives through the application event broker under "ItemSelectionChanged". The subscription is
 * made in the constructor and removed in OnDispose, so the two must stay paired. No invoice events
 * are bound.
 */
using System;
using System.ComponentModel;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Services;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Invoice.Business.Messages;
using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Task.Business;

namespace IXLEDEX.POS.Invoice.UI.WinForm.Presentation
{
    public class TaskActionsPresentation : PresentationModelBase
    {
        IInvoice _invoice = null;
        ITask _task = null;
        ICurrentTerminal _terminal = null;

        /// <summary>
        /// Stays 0 until the first ItemSelectionChanged event arrives.
        /// </summary>
        int _selectedItemSerial = 0;

        public TaskActionsPresentation()
            : base()
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();
            this.DisplayName = "Invoice";
            // OnDispose unregisters this same handler, so the broker stops calling into a disposed
            // model.
            ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            UnbindFromDomainModels();            
            base.OnDispose();
        }

        public String Button1_Text
        {
            get
            {
                // Environment.NewLine puts the key on the first line and the label on the second,
                // for example "F2" above "Item".
                return "F2" + System.Environment.NewLine + "Item";
            }
        }

        public String Button2_Text
        {
            get
            {
                return "F3" + System.Environment.NewLine + "Customer";
            }
        }

        public String Button3_Text
        {
            get
            {
                return "F4" + System.Environment.NewLine + "Bill";
            }
        }

        public String Button4_Text
        {
            get
            {
                return "F5" + System.Environment.NewLine + "Tasks";
            }
        }

        public String Button5_Text
        {
            get
            {
                return "F6" + System.Environment.NewLine + "Tools";
            }
        }

        public String Button6_Text
        {
            get
            {
                return "F7" + System.Environment.NewLine + "Return";
            }
        }

        public String Button7_Text
        {
            get
            {
                return "F8" + System.Environment.NewLine + "Payment";
            }
        }


        #region Protected members

        /// <summary>
        /// Nothing to bind, since this model reads no invoice state. The matching unbind below is
        /// empty as well.
        /// </summary>
        protected override void BindToDomainModels()
        {
            return;
        }

        protected override void UnbindFromDomainModels()
        {
            return;
        }

        #endregion


        #region Event handlers

        /// <summary>
        /// Handles selection change event from the item list view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleItemSelectionChanged(object sender, VeldeBex.EventBroker.GlobalEventArgs e)
        {
            // The event data is converted through its string form: a boxed 3 becomes "3" and then
            // 3. Non-numeric data throws FormatException, and null data throws
            // NullReferenceException.
            _selectedItemSerial = Int32.Parse(e.EventData.ToString());
        }

        #endregion


    }
}
