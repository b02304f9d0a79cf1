/*
 * Presents one reason model to ReasonUI. Id and Reason read straight from the model, ReasonType
 * maps the model's type code, and ReasonTypes offers three fixed type choices through a
 * BindingSource. Construction attaches handlers, fills the choices and registers the model in the
 * Unity container under CurrentReasonModelInstance with an externally controlled lifetime, so the
 * container holds only a weak reference and does not own it. New and Get change the model and then
 * raise DataBindingChanged so the view rebinds, and model property changes are forwarded.
 * Disposing detaches the model handler and disposes the model.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Types.Lists;
using VeldeBex.Lists.Business;
using NPOS.Types.Reason;
using System.Data;

namespace IXLEDEX.Reason.UI.WinForm.Presentation
{
    public partial class ReasonPresentation : PresentationModelBase
    {
        #region Construction and Destruction
        public ReasonPresentation(IReasonModel reason)
        {
            _reason = reason;
            _reasonTypes = new BindingSource();
            this.DisplayName = "Reason";
            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }
        #endregion

        #region Public Properties
        public int Id
        {
            get { return _reason.ReasonId; }
        }

        /// <summary>
        /// The attribute routes validation of this property, which the designer's
        /// ValidationProvider checks for txtReason, to the validators declared for Reason on the
        /// business ReasonModel.
        /// </summary>
        [Microsoft.Practices.EnterpriseLibrary.Validation.Integration.
            VABPropertyValidationRouter(typeof(IXLEDEX.Reason.Business.ReasonModel),"Reason")]
        public string Reason
        {
            get { return _reason.ReasonName; }
        }

        public string ReasonType
        {
            // An empty type code is shown as POSRT, the first choice in BuildTypeDatatable, so a
            // new reason starts on that type.
            get { return _reason.ReasonTypes == "" ? "POSRT" : _reason.ReasonTypes; }
        }

        public BindingSource ReasonTypes
        {
            get { return _reasonTypes; }
        }
        #endregion

        #region Public Actions
        public void Get(FilterCriteria criteria)
        {
            // Loads the reason that matches the criteria into the same model object. The view sees
            // the new values only after the DataBindingChanged raised below.
            _lastAction = new UserAction(UserActions.Edit, null);
            _reason.Get(criteria);
            OnDataBindingChanged();
        }

        public DataTable BuildTypeDatatable()
        {
            DataTable dt = new DataTable();
            // These column names match the ValueMember "type" and DisplayMember "typeDisplay" that
            // ReasonUI sets on its combo.
            dt.Columns.Add("type");
            dt.Columns.Add("typeDisplay");
            DataRow dr = dt.NewRow();

            DataRow dr1 = dt.NewRow();
            DataRow dr2 = dt.NewRow();
            DataRow dr3 = dt.NewRow();
            DataRow dr4 = dt.NewRow();

            dr1["type"] = "POSRT"; dr2["type"] = "GRT";  dr3["type"] = "NOS"; 
            dr1["typeDisplay"] = "POS Return"; dr2["typeDisplay"] = "Goods Return"; dr3["typeDisplay"] = "No Sale";

            // The order in which rows are added fixes the order of the choices and which one comes
            // first.
            dt.Rows.Add(dr1);dt.Rows.Add(dr2);dt.Rows.Add(dr3);
            
            return dt;
        }
        #endregion

        #region  Domain Model Binding
        protected override void BindToDomainModels()
        {
            if (_reason == null) return;
            _reason.PropertyChanged += new PropertyChangedEventHandler(_reason_PropertyChanged);
            // Attached before DataSource is set, so the row made current when the table is bound
            // is already copied into the model's type code.
            _reasonTypes.CurrentChanged += new EventHandler(_reasonTypes_CurrentChanged);
            _reasonTypes.DataSource = BuildTypeDatatable();
            // The model object itself is registered, so anything that resolves this name gets the
            // same instance this presentation edits.
            Unity.Instance.RegisterInstance(
                "CurrentReasonModelInstance",
                _reason,
                new ExternallyControlledLifetimeManager());
        }

        void _reasonTypes_CurrentChanged(object sender, EventArgs e)
        {
            if (_reasonTypes.Current != null) {
                DataRow row = ((DataRowView)_reasonTypes.Current).Row;
                // Copies the chosen row's code, not its display text, into the model. A missing
                // value becomes an empty string, which ReasonType again shows as POSRT.
                _reason.ReasonTypes = DBValueToCLRConverter.ToString(row["type"], "");
                OnPropertyChanged("ReasonTypes");
            }

        }

        protected override void UnbindFromDomainModels()
        {
            if (_reason == null) return;
            _reason.PropertyChanged -= new PropertyChangedEventHandler(_reason_PropertyChanged);
            _reason.Dispose();
            _reason = null;
        }
        #endregion

        #region domain event handlers
        private void _reason_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raised under the same name, so a binding refreshes only when the model's property
            // name matches a presentation property.
            OnPropertyChanged(e.PropertyName);
        }
        #endregion

        #region Private Class Members
        private IReasonModel _reason;
        private UserAction _lastAction = null;
        private BindingSource _reasonTypes;
        #endregion

        /// <summary>
        /// Starts a new reason; the view binds again through DataBindingChanged.
        /// </summary>
        public void New()
        {
            _lastAction = new UserAction(UserActions.Add, null);
            _reason.New();
            OnDataBindingChanged();
        }

        /// <summary>
        /// Saves the reason through its model (validated first).
        /// </summary>
        public void Save()
        {
            _reason.Save();
        }
    }
}
