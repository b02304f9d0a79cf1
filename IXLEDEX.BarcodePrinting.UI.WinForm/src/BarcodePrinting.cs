/*
 * Declares the barcode printing user control, whose constructor builds the two-tab search layout,
 * item grids and data bindings from the designer partial.
 */
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Windows.Forms.CompositeUI;
using VeldeBex;
using System.Drawing.Printing;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using NPOS.Types.DataAccess.DataSets;
using VeldeBex.EventBroker;
using Common.Types;

namespace IXLEDEX.BarcodePrinting.UI.WinForm
{
    public partial class BarcodePrinting : XtraUserControlBase
    {
        public BarcodePrinting()
        {
            // Every control field stays null until this runs.
            InitializeComponent();
        }
    }
}
