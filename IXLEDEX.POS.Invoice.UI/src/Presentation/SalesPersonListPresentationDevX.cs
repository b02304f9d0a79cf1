/*
 * Presentation model for assigning a sales person to one bill item, identified by its serial
 * number. The list is rebuilt from the invoice's sales persons each time SalesPersonList is read,
 * and the current-row handler keeps track of the selected person's id. AddSalesPerson records that
 * person against the current item serial on the invoice and then publishes SalesPersonSelected
 * through the application event broker. The item serial also follows the broker's
 * ItemSelectionChanged topic, so the target item can change while the view is open.
 */
using System;
using System.Windows.Forms;
using System.Data;

using VeldeBex;
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Windows.Forms;

using Microsoft.Practices.Unity;

using IXLEDEX.POS.Terminal.Business;
using IXLEDEX.POS.Invoice.Business;
using IXLEDEX.POS.Task.Business;

using static IXLEDEX.POS.Invoice.Business.POSBillItemCollection;
namespace IXLEDEX.POS.Invoice.UI.Presentation
{
    public class SalesPersonListPresentationDevX : PresentationModelBase
    {
        private IInvoice _invoice;
        private ITask _task;
        private ICurrentTerminal _terminal;
        private SalespersonsDataTable _salesPersonList;
        private BindingSource _salesPersonListBindingSource;
        /// <summary>
        /// Id read from the current grid row; it stays 0 until a row becomes current.
        /// </summary>
        private int _selectedSalesPersonId;
        /// <summary>
        /// Bill item the chosen sales person is attached to. It is set in the constructor and later
        /// by ItemSelectionChanged.
        /// </summary>
        private int _selectedItemSerial;

        public event EventHandler<GlobalEventArgs> SalesPersonSelected;

        #region Event Raisers

        private void OnSalesPersonSelected(object sender, GlobalEventArgs e)
        {
            if (SalesPersonSelected != null)
            {
                SalesPersonSelected(sender, e);
            }
        }

        #endregion

        /// <summary>
        /// Subscribing to ItemSelectionChanged lets other publishers update the item serial; both
        /// broker registrations made here are undone in OnDispose.
        /// </summary>
        public SalesPersonListPresentationDevX(string applyAt, int itemSerial)
        {
            _invoice = VeldeBex.Unity.Instance.Resolve<IInvoice>();
            _task = VeldeBex.Unity.Instance.Resolve<ITask>();
            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            _salesPersonListBindingSource = new BindingSource();

            SelectedItemSerial = itemSerial;
            DisplayName = "Sales Person";

            ApplicationEventBroker.Instance.RegisterPublisher(
                "SalesPersonSelected",
                this,
                "SalesPersonSelected");

            ApplicationEventBroker.Instance.RegisterSubscriber(
                "ItemSelectionChanged",
                HandleItemSelectionChanged);

            _salesPersonListBindingSource.CurrentChanged += new EventHandler(_salesPersonListBindingSource_CurrentChanged);

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            ApplicationEventBroker.Instance.UnregisterSubscriber(
                "ItemSelectionChanged",
                HandleItemSelectionChanged);

            ApplicationEventBroker.Instance.UnregisterPublisher(
                "SalesPersonSelected",
                this,
                "SalesPersonSelected");

            UnbindFromDomainModels();
            base.OnDispose();
        }

        #region Public Properties

        public int SelectedSalesPersonId
        {
            get { return _selectedSalesPersonId; }
        }

        public int SelectedItemSerial
        {
            get { return _selectedItemSerial; }

            set
            {
                _selectedItemSerial = value;
                OnPropertyChanged("SelectedItemSerial");
            }
        }

        /// <summary>
        /// Each read calls PrepareList, which calls _invoice.GetSalesPersons() again, reapplies the
        /// metadata and reassigns DataSource. Binding the grid once avoids repeated rebinding.
        /// </summary>
        public BindingSource SalesPersonList
        {
            get
            {
                PrepareList();
                return _salesPersonListBindingSource;
            }
        }

        /// <summary>
        /// A current row is required; without one an error is shown and neither the invoice nor any
        /// subscriber is told. The invoice is updated before the event is raised, so a
        /// SalesPersonSelected handler sees the assignment already made.
        /// </summary>
        public void AddSalesPerson()
        {
            if (_salesPersonListBindingSource.Current == null)
            {
                WindowsHelper.ShowMessage(
                    "No sales person is selected. Please select a sales person.",
                    MessageBoxIcon.Error);

                return;
            }

          _invoice.AddItemSalesPerson(SelectedItemSerial, SelectedSalesPersonId);
         OnSalesPersonSelected(this, new GlobalEventArgs(SelectedSalesPersonId));

        }

        /// <summary>
        /// Always false, so the list is read-only in the view.
        /// </summary>
        public bool SalesPersonListEditingAllowed
        {
            get { return false; }
        }

        #endregion

        #region Framework Methods

        /// <summary>
        /// Empty because the list is bound lazily in PrepareList when SalesPersonList is read.
        /// </summary>
        protected override void BindToDomainModels()
        {
        }

        protected override void UnbindFromDomainModels()
        {
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Hides the id column, gives name and code their captions and widths of 70 and 30 percent,
        /// and sets DataSource last so the grid sees the finished metadata.
        /// </summary>
        private void PrepareList()
        {
            _salesPersonList = _invoice.GetSalesPersons();

            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.CurrentRowPointer, false);
            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.GridLines, "N");
            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.ListMode, true);
            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.FilterStyle, "R");
            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.RowHeight, 25);

            Utilities.AddColumnProperty(_salesPersonList.SalesPersonIdColumn, ExtendedColumnProperties.Visible, false);
            Utilities.AddColumnProperty(_salesPersonList.SalesPersonNameColumn, ExtendedColumnProperties.Caption, "Name");
            Utilities.AddColumnProperty(_salesPersonList.SpNoColumn, ExtendedColumnProperties.Caption, "Code");
            
            Utilities.AddColumnProperty(_salesPersonList.SalesPersonNameColumn, ExtendedColumnProperties.WidthInPercentage, 70);
            Utilities.AddColumnProperty(_salesPersonList.SpNoColumn, ExtendedColumnProperties.WidthInPercentage, 30);

            Utilities.AddTableProperty(_salesPersonList, ExtendedTableProperties.FilterStyle, 'D');

            _salesPersonListBindingSource.DataSource = _salesPersonList;
        }

        /// <summary>
        /// int.Parse needs the event data to be integer text; anything else throws FormatException
        /// here. Going through the property raises SelectedItemSerial change notification.
        /// </summary>
        void HandleItemSelectionChanged(object sender, GlobalEventArgs e)
        {
            SelectedItemSerial = int.Parse(e.EventData.ToString());
        }

        /// <summary>
        /// A null current row leaves the last id in place; otherwise the id is read by column name
        /// and converted with 0 as the default.
        /// </summary>
        private void _salesPersonListBindingSource_CurrentChanged(object sender, EventArgs e)
        {
            if (_salesPersonListBindingSource.Current == null)
                return;

            DataRow currentRow = ((DataRowView)_salesPersonListBindingSource.Current).Row;
            this._selectedSalesPersonId = DBValueToCLRConverter.ToInt(currentRow["SalesPersonId"], 0);
        }

        #endregion
    }
}
