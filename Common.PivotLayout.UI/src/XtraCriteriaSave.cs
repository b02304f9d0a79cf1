/*
 * Asks the user for a name under which to save a query string, which is shown read-only. The name
 * is rejected if it is blank or if the chosen model reports that it already exists. Otherwise the
 * name is stored in CriteriaName and the dialog closes with OK. The constructor resolves one of
 * two filtration models by criteria type, and the click handler repeats that same type test to
 * pick which model to query.
 */
using System;
using System.Windows.Forms;
using Common.Types.Analytics;
using VeldeBex.Windows.Forms;
using Microsoft.Practices.Unity;

namespace Common.PivotLayout.UI
{
    public partial class XtraCriteriaSave : DevExpress.XtraEditors.XtraForm
    {
        #region Data members

        CriteriaType _criteriaType;
        IGlobalAssortmentFiltrationModel _globalAssortmentCriteriaModel = null;
        IGlobalSiteFiltrationModel _globalSiteCriteriaModel = null;

        #endregion

        #region Constructors

        public XtraCriteriaSave()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Resolves only the model that matches the criteria type, so the other model field stays
        /// null.
        /// </summary>
        public XtraCriteriaSave(CriteriaType criteriaType, String queryString)
        {
            _criteriaType = criteriaType;

            if (_criteriaType == CriteriaType.AssortmentReportView ||
                _criteriaType == CriteriaType.AssortmentMenu)
                _globalAssortmentCriteriaModel = VeldeBex.Unity.Instance.Resolve<IGlobalAssortmentFiltrationModel>();
            else
                _globalSiteCriteriaModel = VeldeBex.Unity.Instance.Resolve<IGlobalSiteFiltrationModel>();

            InitializeComponent();

            txtQueryString.Text = queryString;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set only once validation passes. It holds the untrimmed text, although the checks ran on
        /// the trimmed text.
        /// </summary>
        public String CriteriaName { get; set; }

        #endregion
        
        #region Event handling

        private void btnSaveDB_Click(object sender, EventArgs e)
        {
            // Whitespace-only input counts as empty, so a name of "   " is rejected.
            if (string.IsNullOrEmpty(txtCriteriaName.Text.Trim()))
            {
                WindowsHelper.ShowMessage("Please give a valid criteria name.", MessageBoxIcon.Warning);
            }
            else
            {
                if (_criteriaType == CriteriaType.AssortmentReportView ||
                    _criteriaType == CriteriaType.AssortmentMenu)
                {
                    // Only the assortment check receives the criteria type; the site check below
                    // takes just the name.
                    if (_globalAssortmentCriteriaModel.IsCriteriaNameExist(txtCriteriaName.Text.Trim(), _criteriaType))
                    {
                        WindowsHelper.ShowMessage("Criteria name already exist.", MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        CriteriaName = this.txtCriteriaName.Text;
                    }
                }
                else
                {
                    if (_globalSiteCriteriaModel.IsCriteriaNameExist(txtCriteriaName.Text.Trim()))
                    {
                        WindowsHelper.ShowMessage("Criteria name already exist.", MessageBoxIcon.Warning);
                        return;
                    }
                    else
                    {
                        CriteriaName = this.txtCriteriaName.Text;
                    }
                }

                // For a form, FindForm returns the form itself. Setting OK lets a ShowDialog
                // caller tell a saved name apart from a cancel.
                this.FindForm().DialogResult = DialogResult.OK;
                this.FindForm().Close();
            }
        }

        /// <summary>
        /// Closes without setting CriteriaName.
        /// </summary>
        private void btnCancelDB_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        #endregion
    }
}
