/*
 * Wraps the TaxSummaryDaily report as a cacheable component. Callers read the fixed caching policy
 * from the properties and obtain a new report through CreateReport. Setters are empty, so
 * assigning IsCacheable, ShareDBLogonInfo or CacheTimeOut has no effect unless a subclass
 * overrides them.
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
    /// The toolbox icon is the report.bmp bitmap resource resolved relative to the ExportOptions
    /// type.
    /// </summary>
    [ToolboxBitmap(typeof(ExportOptions), "report.bmp")]
    public class CachedTaxSummaryDaily : Component, ICachedReport
    {
        public CachedTaxSummaryDaily()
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
            set
            {}
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool ShareDBLogonInfo
        {
            get
            {
                // Always false, and the setter below ignores attempts to turn sharing on.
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
                // The timeout is shared with the other wrappers that read this constant.
                return CachedReportConstants.DEFAULT_TIMEOUT;
            }
            set
            {}
        }
        
        public virtual CrystalDecisions.CrystalReports.Engine.ReportDocument CreateReport()
        {
            TaxSummaryDaily rptDoc = new TaxSummaryDaily();
           // The new document takes this component's Site; a fresh TaxSummaryDaily is built per
           // call.
           rptDoc .Site = this.Site; 
            return rptDoc;
        }

        public virtual string GetCustomizedCacheKey(RequestContext request)
        {
            // Stays null, and the request argument is never read.
            string key = null;

            return key;
        }
    }
}
