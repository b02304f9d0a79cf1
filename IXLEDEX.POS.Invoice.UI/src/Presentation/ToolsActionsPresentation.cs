using System;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;
using IXLEDEX.POS.Terminal.Business;

namespace IXLEDEX.POS.Invoice.UI.Presentation
{
	/// <summary>
	/// Model for the tools action pad; holds no state the view reads, apart from its display name.
	/// </summary>
	public class ToolsActionsPresentation : PresentationModelBase
	{
		private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
		private int _selectedItemSerial;
		
		#region Constructors
		/// <summary>
        /// Constructors
        /// 1. Init field objects
        /// 2. Register as Subscriber of ItemSelection Event, so that this class receives serial number of the selected item from the sales item list
        /// 3. Bind fileds of the current presentation class with the Domain Model
		/// </summary>
		public ToolsActionsPresentation()
        {
			_invoice = Unity.Instance.Resolve<IInvoice>();
            _task = Unity.Instance.Resolve<ITask>();
            _terminal = Unity.Instance.Resolve<ICurrentTerminal>();
			
			DisplayName = "Tasks";

			// Registered here and removed in OnDispose, so a disposed pad no longer gets item
			// selection events.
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
        /// Event data must parse as an int, or int.Parse throws.
        /// </summary>
        private void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
			// Item has been selected
			_selectedItemSerial = int.Parse(e.EventData.ToString());
        }
        
        #endregion EventHanlders

	}
}
