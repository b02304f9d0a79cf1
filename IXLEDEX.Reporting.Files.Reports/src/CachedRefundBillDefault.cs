/*
 * Wraps the RefundBillDefault report as a cacheable component. Callers read the three policy
 * properties to decide how to cache the report, then call CreateReport to get a fresh report
 * instance. Every property setter discards its value, so the policy is fixed in code and can only
 * change by overriding the virtual members.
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
    /// The toolbox icon is the bitmap resource named report.bmp, looked up alongside the
    /// ExportOptions type.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedRefundBillDefault : Component, ICachedReport
    {
        public CachedRefundBillDefault()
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
            // Assignments are ignored, so IsCacheable stays true on every instance.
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
                // The value comes from the shared constant, so every wrapper that reads it changes
                // together.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {}
        }
        
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            RefundBillDefault rptDoc = new RefundBillDefault();
           // Copying Site hands the wrapper's container site to the new report. Each call builds a
           // separate document.
           rptDoc .Site = this.Site; 
            return rptDoc;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Always null, because no request data feeds into the key.
            string key = null;

            return key;
        }
    }
}
