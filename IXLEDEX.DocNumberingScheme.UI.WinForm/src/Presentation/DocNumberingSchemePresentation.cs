/*
 * Backs the form that edits one document numbering scheme. It exposes the domain model's fields as
 * bindable properties and derives enablement flags from the model's state and the user's
 * permissions. The constructor builds binding sources for reset months, reset days and a fixed
 * menu list; BindToDomainModels then fills the month and day lists, forwards the model's
 * PropertyChanged and registers the model in the Unity container by name. Get loads a scheme by
 * criteria into the same model and signals a rebind. The reset-type flags map three check states
 * onto the single-letter ResetType, choosing a menu row writes its name into MenuName, and
 * disposing unsubscribes from and disposes the model.
 */
using System;
using NPOS.Types.DocNumberingScheme;
using System.Windows.Forms;
using System.Data;
using VeldeBex.Core;
using IXLEDEX.DocNumberingScheme.Business;
using IXLEDEX.DocNumberingScheme.UI.WinForm;
using Microsoft.Practices.Unity;

namespace IXLEDEX.DocNumberingScheme.UI.WinForm.Presentation
{
    public class DocNumberingSchemePresentation : VeldeBex.Core.PresentationModelBase
    {        
        private NPOS.Types.DocNumberingScheme.IDocNumberingScheme _docNumberingScheme;        
        private BindingSource _resetDays;
        private BindingSource _resetMonths;
        private BindingSource _menuList;

        #region 'Constructor'
        private VeldeBex.Core.UserAction _lastAction = null;
        public DocNumberingSchemePresentation(NPOS.Types.DocNumberingScheme.IDocNumberingScheme docNumberingScheme)
        {
            _docNumberingScheme = docNumberingScheme;            

            DisplayName = "Document Numbering Scheme";
            
            _resetDays = new BindingSource();
            _resetMonths = new BindingSource();
            _menuList = new BindingSource();
            // The handler is attached before DataSource is assigned, so any CurrentChanged raised
            // by that assignment already writes the current menu row into the model.
            _menuList.CurrentChanged += new EventHandler(_menuList_CurrentChanged);
            _menuList.DataSource = GetMenus();

            BindToDomainModels();
        }

        protected override void OnDispose()
        {
            UnbindFromDomainModels();
            base.OnDispose();
        }

        #endregion  
        #region 'Properties'
        public int Id
        {
            get { return _docNumberingScheme.Id; }
        }

        public string Name
        {
            get { return _docNumberingScheme.Name; }
            // Name, PrefixFormat and SuffixFormat are trimmed before storing, so "  INV " is
            // stored as "INV"; a null value throws at Trim.
            set { _docNumberingScheme.Name = value.Trim(); }
        }

        public string PrefixFormat
        {
            get { return _docNumberingScheme.PrefixFormat; }
            set { _docNumberingScheme.PrefixFormat = value.Trim(); }
        }

        public string SuffixFormat
        {
            get { return _docNumberingScheme.SuffixFormat; }
            set { _docNumberingScheme.SuffixFormat = value.Trim(); }
        }

        public int SeqStartFrom
        {
            get { return _docNumberingScheme.SeqStartFrom; }
            set { _docNumberingScheme.SeqStartFrom = value; }
        }

        public int SeqSegmentLength
        {
            get { return _docNumberingScheme.SeqSegmentLength; }
            set { _docNumberingScheme.SeqSegmentLength = value; }
        }

        public string SeqPaddingCharacter
        {
            get { return _docNumberingScheme.SeqPaddingCharacter; }
            set { _docNumberingScheme.SeqPaddingCharacter = value; }
        }

        public string MenuName
        {
            get { return _docNumberingScheme.MenuName; }
            set { _docNumberingScheme.MenuName = value; }
        }

        public string SampleDocNo
        {
            get { return _docNumberingScheme.SampleDocNo; }
            set { _docNumberingScheme.SampleDocNo = value; }
        }

        public BindingSource ResetDays
        {
            get { return _resetDays; }
        }

        public BindingSource ResetMonths
        {
            get { return _resetMonths; }
        }

        public int? ResetMonth
        {
            // With no ResetInfo the month defaults to 1.
            get { return _docNumberingScheme.ResetInfo == null ? 1 : _docNumberingScheme.ResetInfo.ResetMonth; }
        }

        public int? ResetDay
        {
            // Month 1 has 31 days in every year, so with no ResetInfo the reset date reads as
            // month 1, day 31.
            get { return _docNumberingScheme.ResetInfo == null ? DateTime.DaysInMonth(DateTime.Today.Year, 1) : _docNumberingScheme.ResetInfo.ResetDay; }
        }

        public bool IsExtinct
        {
            get { return _docNumberingScheme.IsExtinct; }
            set { _docNumberingScheme.IsExtinct = value; }
        }

        public BindingSource MenuList
        {
            get { return _menuList; }
        }

        #endregion
        #region 'Methods'
        public void Get(VeldeBex.Core.FilterCriteria criteria)
        {
            _lastAction = new VeldeBex.Core.UserAction(VeldeBex.UserActions.FetchingByCriteria, null);
            _docNumberingScheme.Get(criteria);
            // The fetch fills the existing model instance, and OnDataBindingChanged lets bound
            // views pick up the new values.
            OnDataBindingChanged();
        }
        #endregion
        #region 'Presentation Properties'
        public bool SampleDocNumberEnabled
        {
            get { return false; }
        }
        public bool ExtinctEnabled
        {
            // The extinct flag is editable only while the scheme is new.
            get { return _docNumberingScheme.IsNew; }
        }
        public bool SaveEnabled
        {
            get
            {
                // Both permission branches return the same thing, so the result is (can edit or
                // can create) and not read-only.
                if (VeldeBex.Security.AuthorizationRules.CanEditObject(typeof(DocNumberingSchemeModel)))
                {
                    if (!_docNumberingScheme.IsReadOnly) return true;
                    else return false;
                }
                else if (VeldeBex.Security.AuthorizationRules.CanCreateObject(typeof(DocNumberingSchemeModel)))
                {
                    if (!_docNumberingScheme.IsReadOnly) return true;
                    else return false;
                }
                else return false;
            }
        }

        public bool IsResetInfoEnabled
        {
            // Reset month and day apply only to type "S", the same value YearlyChecked tests;
            // ToUpper makes the comparison ignore case.
            get { return _docNumberingScheme.ResetType.ToUpper() == "S"; }
        }

        public bool DailyChecked
        {
            get { return _docNumberingScheme.ResetType.ToUpper() == "D"; }
            // Setting true writes "D", while setting false leaves ResetType unchanged, so a type
            // is cleared only by checking another one, as with radio buttons.
            set { _docNumberingScheme.ResetType = value ? "D" : _docNumberingScheme.ResetType; }
        }

        public bool MonthlyChecked
        {
            get { return _docNumberingScheme.ResetType.ToUpper() == "M"; }
            set { _docNumberingScheme.ResetType = value ? "M" : _docNumberingScheme.ResetType; }
        }

        public bool YearlyChecked
        {
            get { return _docNumberingScheme.ResetType.ToUpper() == "S"; }
            set { _docNumberingScheme.ResetType = value ? "S" : _docNumberingScheme.ResetType; }
        }
        #endregion
        #region 'DomainModel Bind/Unbind'
        protected override void BindToDomainModels()
        {
            if (_docNumberingScheme == null) return;
            // This replaces the DisplayName set in the constructor, because BindToDomainModels
            // runs after it.
            DisplayName = "Document Scheme";
            _resetMonths.DataSource = _docNumberingScheme.GetMonths();
            // Days are loaded for month 1, matching the default ResetMonth.
            _resetDays.DataSource = _docNumberingScheme.GetDays(1);
            _docNumberingScheme.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(_docNumberingScheme_PropertyChanged);
            // The model is registered by name so it can be resolved as the current scheme;
            // ExternallyControlledLifetimeManager leaves its disposal to this class, which happens
            // in UnbindFromDomainModels.
            VeldeBex.Unity.Instance.RegisterInstance<IDocNumberingScheme>("CurrentDocNumberingSchemeModelInstance", _docNumberingScheme, new Microsoft.Practices.Unity.ExternallyControlledLifetimeManager());
        }

        protected override void UnbindFromDomainModels()
        {
            if (_docNumberingScheme == null) return;
            _docNumberingScheme.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(_docNumberingScheme_PropertyChanged);

            _docNumberingScheme.Dispose();
            _docNumberingScheme = null;
        }
        #endregion
        #region 'Events'
        private void _docNumberingScheme_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Each model change is re-raised under the same name so bindings to these wrapping
            // properties refresh.
            OnPropertyChanged(e.PropertyName);

            // ResetMonth and ResetDay are derived from ResetInfo, so a change to it, matched
            // case-insensitively, also refreshes both.
            if (e.PropertyName.ToUpper() == "RESETINFO")
            {
                OnPropertyChanged("ResetMonth");
                OnPropertyChanged("ResetDay");
            }
        }
        #endregion

        private DataTable GetMenus()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("MenuName");            

            // The first row is left empty, and the handler reads its value with "" as the
            // fallback; the loop then adds one row per menu name after it.
            DataRow dr = dt.Rows.Add();
            foreach (string menu in new string[] { "POS Bill", "POS Payout", "POS On Account Deposit", "Goods Receive", "Goods Return", "Stock Point Transfer", "Stock Adjustment", "Credit Note", "POS GV Bill", "Debit Note", "Deposit Bill", "Refund Bill", "Petty Cash Bill" })
            {
                dr = dt.NewRow();
                dr["MenuName"] = menu;
                dt.Rows.Add(dr);
            }
            return dt;
        }

        private void _menuList_CurrentChanged(object sender, EventArgs e)
        {
            if (_menuList.Current != null)
            {
                // Column 0 is the table's only column, MenuName.
                _docNumberingScheme.MenuName = VeldeBex.DBValueToCLRConverter.ToString(((DataRowView)_menuList.Current).Row[0], "");
                OnPropertyChanged("MenuName");
            }
        }
    }
}
