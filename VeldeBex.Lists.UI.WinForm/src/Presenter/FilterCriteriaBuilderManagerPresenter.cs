/*
 * Shows a saved-filter picker for one list. On construction it loads that list's criteria from a
 * model resolved through Unity, binds their names to the lookup and preselects the current or
 * fallback filter. Applying looks the chosen name up in the cached table and raises
 * FilterCriteriaChanged with its query; this event is registered with the application event
 * broker. The add button opens a modal builder, then reloads the cache and reapplies if the
 * default changed. Load refills _dtCriteriaList and both handlers read it.
 */
using VeldeBex.Core;
using VeldeBex.EventBroker;
using VeldeBex.Types.Lists;
using VeldeBex.Windows.Forms;
using VeldeBex.Windows.Forms.CompositeUI;
using Microsoft.Practices.Unity;
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace VeldeBex.Lists.UI.WinForm.Presenter
{
    public class FilterCriteriaBuilderManagerPresenter : PresenterBase
    {
        #region --- Member variable declarations ---

        /// <summary>
        /// Replaced on every Load; until then it is an empty table, so a name lookup finds no rows.
        /// </summary>
        private DataTable _dtCriteriaList = new DataTable();
        /// <summary>
        /// Typed view of the base UI property, kept so the control's internal editors and buttons
        /// can be reached without casting.
        /// </summary>
        private xctlFilterCriteriaBuilderManager _ui;
        private IFilterCriteriaBuilder _filterCriteriaBuilderModel;
        private string _listShortCode;

        #endregion

        #region --- Constructors ---

        public FilterCriteriaBuilderManagerPresenter(string listShortCode)
        {
            // UI must be set before Load, which binds data into _ui.
            UI = new xctlFilterCriteriaBuilderManager();
            _ui = (xctlFilterCriteriaBuilderManager)UI;
            _listShortCode = listShortCode;
            _filterCriteriaBuilderModel =
                   (IFilterCriteriaBuilder)Unity.Instance.Resolve<IFilterCriteriaBuilder>();
            //Loads Filter Criteria List
            Load();
            // Links this presenter's FilterCriteriaChanged event to the broker under the same
            // name; OnDispose undoes this and the click wiring.
            ApplicationEventBroker.Instance.RegisterPublisher("FilterCriteriaChanged", this, "FilterCriteriaChanged");
            _ui.btnApplyFilter.Click += btnApplyFilter_Click;
            _ui.btnAddFilter.Click += btnAddFilter_Click;
        }

        #endregion

        #region --- Public Events ---
        public event EventHandler<GlobalEventArgs> FilterCriteriaChanged;
        #endregion

        #region --- protected overridden members ---

        protected override void OnDispose()
        {
            _ui.btnApplyFilter.Click -= btnApplyFilter_Click;
            _ui.btnAddFilter.Click -= btnAddFilter_Click;
            ApplicationEventBroker.Instance.UnregisterPublisher("FilterCriteriaChanged", this, "FilterCriteriaChanged");
        }

        #endregion

        #region --- Public methods ---

        public void Load()
        {
            // Single quotes are doubled so the code stays one literal: O'Brien becomes 'O''Brien'.
            _dtCriteriaList =
                _filterCriteriaBuilderModel.LoadListCriteria
                (new FilterCriteria("ListShortCode = '" + (_listShortCode ?? string.Empty).Replace("'", "''") + "'"));
            // Only distinct name/query pairs are bound, so repeated rows appear once in the
            // lookup.
            _ui.lueSelectCriteria.Properties.DataSource = _dtCriteriaList.DefaultView.ToTable(true, new string[] { "CriteriaName", "CriteriaQuery" });
            _ui.lueSelectCriteria.Properties.DisplayMember = "CriteriaName";
            // Value and display are both the name, so EditValue holds a name that the apply
            // handler matches back to a row.
            _ui.lueSelectCriteria.Properties.ValueMember = "CriteriaName";
            DataRow[] _drSelected = _dtCriteriaList.Select("IsCurrentFilter = 1");
            if (_drSelected.Length == 0)
            {
                // Without a current filter, the row with Id -1 is the fallback. If neither exists,
                // the editor keeps its previous value.
                _drSelected = _dtCriteriaList.Select("Id = -1");
                if (_drSelected.Length == 0)
                    return;
            }
            _ui.lueSelectCriteria.EditValue = DBValueToCLRConverter.ToString(_drSelected[0]["CriteriaName"], string.Empty);
        }

        #endregion

        #region --- Event Handlers ---

        private void btnApplyFilter_Click(object sender, EventArgs e)
        {
            try
            {
                #region Apply Selected Filter

                // With nothing selected, clicking does nothing and raises no event.
                if (_ui.lueSelectCriteria.EditValue != null)
                {
                    String _criteriaName = DBValueToCLRConverter.ToString(_ui.lueSelectCriteria.EditValue, string.Empty);
                    DataRow[] _drSelectedFilter = _dtCriteriaList.Select("CriteriaName = '" + (_criteriaName ?? string.Empty).Replace("'", "''") + "'");
                    if (_drSelectedFilter.Length == 0)
                    {
                        return;
                    }
                    ListFilterInfo _filterInfo = new ListFilterInfo();
                    _filterInfo.FilterCriteria = DBValueToCLRConverter.ToString(_drSelectedFilter[0]["CriteriaQuery"], string.Empty);
                    _filterInfo.ListShortCode = _listShortCode;
                    // RecordCount starts at 0, and the label reads it after the event, so it shows
                    // whatever value is on _filterInfo once the handlers return.
                    _filterInfo.RecordCount = 0;
                    OnFilterCriteriaChanged(this, new GlobalEventArgs(_filterInfo));
                    _ui.lblRecordCount.Text = _filterInfo.RecordCount.ToString() + " records found";
                }

                #endregion
            }
            catch (Exception ex)
            {
                // The policy decides whether the exception goes up to the caller or is swallowed
                // here.
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
            finally { }
        }

        /// <summary>
        /// Add Filter Button Click event definition.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        private void btnAddFilter_Click(object sender, EventArgs e)
        {
            try
            {
                var ctlFilterCriteria = new FilterCriteriaBuilderPresenter(_listShortCode);
                ctlFilterCriteria.Load();
                System.Windows.Forms.Form frmCriteria = WindowsHelper.LoadControlInForm(ctlFilterCriteria.UI, "Filter Criteria Builder", true);
                frmCriteria.MaximizeBox = false;
                frmCriteria.MinimizeBox = false;
                frmCriteria.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                frmCriteria.ShowDialog();
                WindowsHelper.UnloadControlFromForm(frmCriteria, ctlFilterCriteria.UI);
                frmCriteria.Dispose();
                // Reloading after the dialog closes shows new or edited criteria and reselects the
                // current filter. This must come before the click below, so that apply reads the
                // refreshed table and selection.
                Load();
                if (ctlFilterCriteria.IsDefaultFilterChanged)
                    _ui.btnApplyFilter.PerformClick();
                ctlFilterCriteria.Dispose();
                GC.Collect();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) { throw; }
            }
            finally { }
        }

        private void OnFilterCriteriaChanged(object sender, GlobalEventArgs e)
        {
            // The null check skips raising when no one has subscribed.
            if (FilterCriteriaChanged != null)
                FilterCriteriaChanged(sender, e);
        }

        #endregion
    }
}
