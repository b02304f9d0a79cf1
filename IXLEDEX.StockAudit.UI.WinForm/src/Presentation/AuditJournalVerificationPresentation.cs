using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using VeldeBex;
using VeldeBex.Core;
using NPOS.Types.StockAudit;

namespace IXLEDEX.StockAudit.UI.WinForm.Presentation
{
    /// <summary>
    /// Verification of an audit journal: the book stock against the counted stock of each item
    /// (the journal's verification data), shown in a pivot grid that can be previewed for print.
    /// </summary>
    public class AuditJournalVerificationPresentation : PresentationModelBase
    {
        private IStockAuditJournal _journal;
        private readonly BindingSource _list = new BindingSource();
        private bool _loaded;

        public AuditJournalVerificationPresentation(IStockAuditJournal journal, int auditJournalId)
        {
            _journal = journal;
            DisplayName = "Audit Journal Verification";
            _journal.Get(new FilterCriteria("AuditJournalId = " + auditJournalId));
        }

        protected override void OnDispose()
        {
            if (_journal != null)
                _journal.Dispose();
            _journal = null;
            base.OnDispose();
        }

        public string PlanName
        {
            get { return _journal.AuditPlanName; }
        }

        public DateTime? BookStockDate
        {
            get { return _journal.BookStockDate; }
        }

        public DateTime AuditStartDate
        {
            get { return _journal.AuditStartDate; }
        }

        public DateTime AuditEndDate
        {
            get { return _journal.AuditEndDate; }
        }

        /// <summary>The verification rows; read the first time it is asked for.</summary>
        public BindingSource List
        {
            get
            {
                if (!_loaded)
                {
                    _loaded = true;
                    _list.DataSource = _journal.GetJournalVerificationData();
                    OnDataBindingChanged();
                }
                return _list;
            }
        }

        /// <summary>Print preview of the pivot grid under a header naming the plan and the dates.</summary>
        public void Preview(PivotGridControl pivotGrid)
        {
            PageHeaderArea headerArea = new PageHeaderArea();
            headerArea.Font = new Font("Calibri", 14, FontStyle.Bold);
            headerArea.Content.Add(string.Format("Audit Journal Verification - {0} ({1:d} to {2:d})", PlanName, AuditStartDate, AuditEndDate));
            headerArea.LineAlignment = BrickAlignment.Center;
            PrintableComponentLink link = new PrintableComponentLink(new PrintingSystem());
            link.Component = pivotGrid;
            link.PageHeaderFooter = new PageHeaderFooter(headerArea, null);
            link.Landscape = false;
            link.ShowPreview();
        }
    }
}
