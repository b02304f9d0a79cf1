/*
 * Supplies the labels for a row of seven action buttons, and keeps the serial of the currently
 * selected sale item from ItemSelectionChanged broker events. Each label is a function key and a
 * caption on two lines, F2 to F8 in order. The constructor registers the subscription and
 * OnDispose removes it, while the bind and unbind methods do nothing.
 */
using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.EventBroker;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	public class TaskActionsPresentation : PresentationModelBase
	{
		private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
		/// <summary>
		/// Updated by every ItemSelectionChanged event.
		/// </summary>
		private int _selectedItemSerial;

		#region Constructors
		/// <summary>
        /// Constructors
        /// 1. Init field objects
        /// 2. Register as Subscriber of ItemSelection Event, so that this class receives serial number of the selected item from the sales item list
        /// 3. Bind fileds of the current presentation class with the Domain Model
		/// </summary>
		public TaskActionsPresentation()
        {
			_invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
			
			DisplayName = "Invoice";
			
			// Paired with the unregistration in OnDispose so the broker stops calling a disposed
			// instance.
			ApplicationEventBroker.Instance.RegisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
			
			BindToDomainModels();
		}
        #endregion Constructors
        
        #region StandardFunctions

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber("ItemSelectionChanged", HandleItemSelectionChanged);
            UnbindFromDomainModels();

            base.OnDispose();
        }

        #endregion StandardFunctions

        /// <summary>
        /// Environment.NewLine splits the key from the caption, so for example Button1 shows "F2"
        /// above "Item".
        /// </summary>
        public string Button1_Text
        {
            get { return "F2" + Environment.NewLine + "Item"; }
        }

        public string Button2_Text
        {
            get { return "F3" + Environment.NewLine + "Customer"; }
        }

        public string Button3_Text
        {
            get { return "F4" + Environment.NewLine + "Bill"; }
        }

        public string Button4_Text
        {
            get { return "F5" + Environment.NewLine + "Tasks"; }
        }

        public string Button5_Text
        {
            get { return "F6" + Environment.NewLine + "Tools"; }
        }

        public string Button6_Text
        {
            get { return "F7" + Environment.NewLine + "Return"; }
        }

        public string Button7_Text
        {
            get { return "F8" + Environment.NewLine + "Payment"; }
        }

        #region Bind To/UnBind From Domain Object Models

        protected override void BindToDomainModels()
        {

        }

        protected override void UnbindFromDomainModels()
        {
        }
        #endregion Bind To/UnBind From Domain Object Models
        #region Event Handlers

        /// <summary>
        /// int.Parse throws FormatException if the event data's text is not an integer.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
			// Item has been selected
			_selectedItemSerial = int.Parse(e.EventData.ToString());
        }
        
        #endregion EventHanlders

	}
}
