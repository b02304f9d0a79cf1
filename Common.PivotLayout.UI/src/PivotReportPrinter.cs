/*
 * Shows a print preview of a pivot layout's grid, optionally followed by its chart, as one
 * composite document. Preview reads page orientation, paper size and three header lines from the
 * IPivotLayout model and uses them to set up a DevExpress CompositeLink. When the chart is shown,
 * its docking is cleared while the preview is built and restored once ShowPreview returns.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.ComponentModel;
using System.Windows.Forms;
using Common.Types.Analytics;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrintingLinks;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
namespace Common.PivotLayout.UI
{
	public class PivotReportPrinter
	{
		public static void Preview(IPivotLayout pivotLayoutModel)
		{ 
		string displayName=pivotLayoutModel.DisplayName;
		string category=pivotLayoutModel.Category;
		string subCategory  =  pivotLayoutModel.SubCategory ;
		string sourceName=  pivotLayoutModel.SourceName ;
		string sourceType =  pivotLayoutModel.SourceType ;
        string layoutName = pivotLayoutModel.LayoutName;
        string orientation = pivotLayoutModel.PageOrientation;
        string pageSize = pivotLayoutModel.PageSize;
        bool showChart = false;
        string reportHeader;
    
        PageHeaderArea  header=new PageHeaderArea ();
        // Concatenating a null header part yields an empty string, so the two newlines still leave
        // blank lines in the header.
        reportHeader=pivotLayoutModel.ReportHeader1 + Environment.NewLine + pivotLayoutModel.ReportHeader2 + Environment.NewLine + pivotLayoutModel.ReportHeader3 ;
		header.Font=new Font ("Calibri",14.0f,System.Drawing.FontStyle.Bold );
		// DevExpress reads the three Content entries as left, center and right parts, so the
		// header text goes in the center slot.
		header.Content.Add ("");
		header.Content.Add (reportHeader);
		header.Content.Add ("");
        header.LineAlignment = BrickAlignment.Center; 
        PageHeaderFooter pageHeaderFooter= new PageHeaderFooter (header,null  );
            
        CompositeLink link = new CompositeLink(new  PrintingSystem());
        PrintableComponentLink link1 = new PrintableComponentLink();

		// The grid link is added first, so the grid prints before the chart.
		link1.Component=pivotLayoutModel.PivotGrid;
		link.Links.Add (link1);
            if (pivotLayoutModel.ShowGraph)
            {
                PrintableComponentLink link2 = new PrintableComponentLink();
                link2.Component = pivotLayoutModel.Chart ;
                link.Links.Add(link2);
            }
        link.PageHeaderFooter = pageHeaderFooter;
            // Only "L" gives landscape; any other value, including null, gives portrait.
            if (orientation == "L")
                link.Landscape = true;
            else
                link.Landscape = false;
            // Only "A4" selects A4; every other value falls back to Letter.
            if (pageSize == "A4")
                link.PaperKind = System.Drawing.Printing.PaperKind.A4;
            else
                link.PaperKind = System.Drawing.Printing.PaperKind.Letter;
            link.Margins.Left = 0;
            link.Margins.Right = 0;
            DockStyle  chartDock = DockStyle.Fill;
    
            if (pivotLayoutModel.ShowGraph)
            {
                // The chart's dock is saved and cleared so that the width set below is not
                // overridden by docking.
                chartDock = pivotLayoutModel.Chart.Dock;
                pivotLayoutModel.Chart.Dock = DockStyle.None;
                if (pivotLayoutModel.Chart.OptionsPrint.SizeMode  ==  DevExpress.XtraCharts.Printing.PrintSizeMode.None)
                    if (link.Landscape)
                        pivotLayoutModel.Chart.Width = (int)link.PrintingSystem.PageSettings.PageSettings.PrintableArea.Height;
                    else
                        pivotLayoutModel.Chart.Width = (int)link.PrintingSystem.PageSettings.PageSettings.PrintableArea.Width;
            }
        link.ShowPreview();
            // Puts back the dock saved before the preview.
            if (pivotLayoutModel.ShowGraph)
                pivotLayoutModel.Chart.Dock = chartDock;
		}
		
	}

}
