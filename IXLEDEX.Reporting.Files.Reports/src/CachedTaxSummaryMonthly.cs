/*
 * Wraps the TaxSummaryMonthly report as a cacheable component. The caching policy is hard-coded:
 * always cacheable, no shared logon information, and the shared default timeout. CreateReport
 * builds a new TaxSummaryMonthly and passes it this component's site. Property setters discard
 * values, so only an override can change the policy.
 */
namespace IXLEDEX.Reporting.Files.Reports {
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Runtime.Serialization;

    using CrystalDecisions.CrystalReports;
    using CrystalDecisions.ReportSource;
    using CrystalDecisions.Shared;
    using ExportOptions = CrystalDecisions.Shared.ExportOptions;
    
    /// <summary>
    /// The toolbox icon is the report.bmp bitmap resource found relative to the ExportOptions type.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedTaxSummaryMonthly : Component, ICachedReport
    {
        public CachedTaxSummaryMonthly()
        {
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsCacheable
        {
            get
            {
                return true;
            }
            // Assignments are discarded, so the property keeps returning true.
            set
            {}
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                return false;
            }
            set
            {}
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual TimeSpan CacheTimeOut
        {
            get
            {
                // Reads the shared constant, so a change there affects every wrapper that uses it.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {}
        }
        
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            TaxSummaryMonthly rptDoc = new TaxSummaryMonthly();
           // The report inherits the wrapper's site; each call returns a distinct document.
           rptDoc .Site = this.Site; 
            return rptDoc;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Null is returned for every request, since the argument is unused.
            string key = null;

            return key;
        }
    }
}
