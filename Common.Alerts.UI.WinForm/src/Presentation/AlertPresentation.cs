/*
 * Presentation model for the alert window. It loads one receiver's alerts of one priority into a
 * DataTable, exposes them to the grid through a BindingSource, and copies the current row into
 * bindable properties for code, text, time, sender and display flag. Changing the current row
 * refreshes those properties, and the display flag is written back into the row. DeleteHiddenAlert
 * asks the store to delete each row whose Display value is 0. The model also subscribes to and
 * publishes "AlertDeleted" on the application event broker, dropping a matching row when a
 * deletion is reported; disposal undoes the registrations and disposes the IAlerts source.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Common.Types.Alerts;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.EventBroker;

namespace Common.Alerts.UI.WinForm.Presentation
{
	public class AlertPresentation : VeldeBex.Core.PresentationModelBase
	{
		#region "Fields"
		private IAlerts _alert;
		private int _priority;
		private int _alertId;
		private string _alertCode;
		private string _receiver;
		private string _alertText;
		private string _sender;
		private bool _isRunningParent;
		private bool _display;
        private BindingSource _alertCollection;
		
        private DataTable _alertSource;
		#endregion
        private string _alertTime;

        public event EventHandler<GlobalEventArgs> AlertDeleted;
        private void OnAlertDeleted(object sender, GlobalEventArgs e)
        {
            if (AlertDeleted != null)
                AlertDeleted(sender, e);

        }

		#region "Constructors"
		 /// <summary>
		 /// The CurrentChanged handler is attached before BindToDomainModels assigns the data
		 /// source, so the first row, if there is one, fills the detail properties during
		 /// construction. _isRunningParent stays false when no parent/child detection service is
		 /// registered.
		 /// </summary>
		 public AlertPresentation(IAlerts alert,string receiver, int priority)
         {
             _alert = alert;
             _receiver = receiver;
             _priority = priority;

            DisplayName = "Alert";

            //initialize all collection objects
            _alertCollection = new BindingSource();

            //Subscribe to all collection's event
            _alertCollection.CurrentChanged += _alertCollection_CurrentChanged;
            
            //Bind existing data
            BindToDomainModels();
            //check if this app is running at parent location.
            if (Unity.Instance.IsRegistered<VeldeBex.Security.IParentChildDetectionService>() == true)
            {
                VeldeBex.Security.IParentChildDetectionService parentChildDetectionService = Unity.Instance.Resolve<VeldeBex.Security.IParentChildDetectionService>();
                _isRunningParent = parentChildDetectionService.IsRunningAtParent();
            }
            // OnDispose unregisters with the same name, handler and publisher, so a model stays
            // attached to the broker until it is disposed.
            VeldeBex.ApplicationEventBroker.Instance.RegisterSubscriber("AlertDeleted", HandleAlertDeleted);
            VeldeBex.ApplicationEventBroker.Instance.RegisterPublisher("AlertDeleted", this, "AlertDeleted");

         }

        #endregion

		#region "Overridden Methods"
        protected override void OnDispose()
        {
            //Unsubscribe to all collections event
            _alertCollection.CurrentChanged -= _alertCollection_CurrentChanged;


            //Unbind from data sources
            UnbindFromDomainModels();

            VeldeBex.ApplicationEventBroker.Instance.UnregisterSubscriber("AlertDeleted", HandleAlertDeleted);
            VeldeBex.ApplicationEventBroker.Instance.UnregisterPublisher("AlertDeleted", this, "AlertDeleted");
            base.OnDispose();
        }
		#endregion

		#region "Properties"
        public string AlertCode
        {
            get
            {
                return _alertCode;

            }
            set
            {
                _alertCode = value;

                //Set the state dirty
                MarkDirty();

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("AlertCode");

            }
        }
        public string Sender
        {
            get
            {
                return _sender;

            }
            set
            {
                _sender = value;

                //Set the state dirty
                MarkDirty();

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("Sender");

            }
        }
        

        public int Priority
        {
            get
            {
                return _priority;

            }
            set
            {
                _priority = value;

                //Set the state dirty
                MarkDirty();

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("Priority");

            }
        }
        

        public string AlertText
        {
            get
            {
                return _alertText;

            }
            set
            {
                _alertText = value;

                //Set the state dirty
                MarkDirty();

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("AlertText");

            }
        }

        public bool AlertDisplay
        {
            get
            {
                return _display;

            }
            set
            {
                _display = value;

                //Set the state dirty
                MarkDirty();

                // The flag is stored inverted in the row: true writes Display 0 and false writes
                // 1, which pairs with the negated read in _alertCollection_CurrentChanged.
                if (AlertCollection.Current != null)
                {
                    if (_display == true)
                        ((DataRowView)_alertCollection.Current).Row["Display"] = 0;
                    else
                        ((DataRowView)_alertCollection.Current).Row["Display"] = 1;
                }

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("AlertDisplay");

            }
        }
        public string AlertTime
        {
            get
            {
                return _alertTime;

            }
            set
            {
                _alertTime = value;

                //Set the state dirty
                MarkDirty();

                // Raise the PropertyChanged event bubble 
                OnPropertyChanged("AlertTime");

            }
        }

        public BindingSource AlertCollection
        {
            get
            {
                return _alertCollection;
            }
        }

        /// <summary>
        /// Writes 0 when AlertDisplay is true and 1 otherwise, as the row mapping in the
        /// AlertDisplay setter does.
        /// </summary>
        public void UpdateAlert()
        {
            
            int i;

            if (AlertDisplay == true)
                i = 0;
            else
                i = 1;

            _alert.Update(_alertCode, i, _receiver);
        }

        public void DeleteHiddenAlert()
        {
            // Walks every loaded row, not just the current one. It asks the store to delete, by
            // AlertId, each row whose Display is 0, meaning each alert whose checkbox was ticked.
            // The rows themselves stay in _alertSource.
            foreach(DataRow dr in _alertSource.Rows)
            {
                _alertId = DBValueToCLRConverter.ToInt(dr["AlertId"], 0);
                if (DBValueToCLRConverter.ToInt(dr["Display"], 0) == 0)
                    _alert.Delete(_alertId);
                
            }
        }

        public void PreviousAlert()
        {
            
            // Changing the position raises CurrentChanged, which copies the new row into the
            // detail properties.
            _alertCollection.MovePrevious();
           
        }
        public void NextAlert()
        { 
          _alertCollection.MoveNext();
          
        }
        public void InsertAlert()
        { 
          // Inserts using the current code, sender, priority and text, without a receiver.
          _alert.InsertAlert(_alertCode,Sender,Priority,_alertText);
          
        }


        #endregion

        #region Databinding
        protected override void BindToDomainModels()
        {
            //Bind to domaim model of the control's
            if (_alert == null) return;

            // Columns are configured before the table becomes the DataSource, so binding sees the
            // renamed column and the Visible flags from the start.
            _alertSource = _alert.GetAlertData(_receiver,_priority);
            foreach (DataColumn dc in _alertSource.Columns)
            {
                // Only the alert text is marked visible; it is renamed to Message and made
                // read-only. This is why the CurrentChanged handler reads "Message" and not
                // "AlertText".
                if (dc.ColumnName == "AlertText")
                {
                    dc.ExtendedProperties.Add("Visible", true);
                    dc.ColumnName = "Message";
                    dc.ReadOnly = true;
                    
                }
                else
                {
                    dc.ExtendedProperties.Add("Visible", false);
                    
                }
                
                 
            }
            
            AlertCollection.DataSource = _alertSource;

        }




        protected override void UnbindFromDomainModels()
        {
            if (_alert == null) return;

            //Dispose of the domaim model
            _alert.Dispose();
            // Nulling the field makes a second call return early instead of disposing again, and
            // BindToDomainModels then also returns early.
            _alert = null;
        }


        #endregion
        
  
        #region "Event handlers"

        /// <summary>
        /// Each setter calls MarkDirty and raises PropertyChanged, so moving between rows refreshes
        /// the bound controls through these properties.
        /// </summary>
        private void _alertCollection_CurrentChanged(object sender, EventArgs e)
        {
            if (_alertCollection.Current != null)
            { 

                DataRow dr = ((DataRowView)_alertCollection.Current).Row ;

                AlertCode = DBValueToCLRConverter.ToString(dr["AlertCode"], "");
                AlertText = DBValueToCLRConverter.ToString(dr["Message"], "");
                // Display is negated to match the setter, which writes 0 for true. Assigning
                // AlertDisplay here also writes the matching value back into the row.
                AlertDisplay = !DBValueToCLRConverter.ToBoolean(dr["Display"]);
               

                DateTime dDate = DBValueToCLRConverter.ToDateTime(dr["AlertTime"], VeldeBex.AppContext.CurrentDate);

                // dd/MM/yyyy with a 12-hour clock and the current culture's AM/PM designator.
                // VeldeBex.AppContext.CurrentDate is the default handed to the converter.
                AlertTime = dDate.ToString("dd/MM/yyyy h:mm:ss tt");

                Sender = DBValueToCLRConverter.ToString(dr["Sender"], "");
            }
          
        
        }
        private void HandleAlertDeleted(object sender, GlobalEventArgs e)
        {
            string s =  e.EventData.ToString();
            // Removes only the first row that matches both the reported code and this model's
            // receiver. Single quotes in either value are doubled first.
            DataRow[] dr = _alertSource.Select("AlertCode = '" + EscapeFilterValue(s) + "' AND receiver ='" + EscapeFilterValue(_receiver) + "'");
            if (dr.Length > 0)
                _alertSource.Rows.Remove(dr[0]);

            
        }

        /// <summary>
        /// Keeps quotes inside the Select filter literal, for example "a'b" becomes "a''b"; null
        /// stays null.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion
    }
}
