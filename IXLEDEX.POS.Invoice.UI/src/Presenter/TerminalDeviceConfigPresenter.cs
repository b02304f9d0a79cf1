/*
 * Backs a dialog where the user picks ports for the terminal's RFID, VFD and weighing-scale
 * devices. Each port field is a button editor: its first button or F2 opens a single-selection
 * port lookup, and its second button or Delete clears it. LoadTerminalDevicePort binds the
 * terminal, enables fields from HasVFDSettings and the POS mode, and preloads the weighing-scale
 * port from the application settings. On OK, the RFID and VFD choices are exposed through
 * properties with private setters for the caller to read. The weighing-scale port is written to
 * the application configuration and saved.
 */
using System;
using System.Data;
using DevExpress.XtraEditors;
using System.Windows.Forms;
using VeldeBex.Windows.Forms;
using VeldeBex;
using IXLEDEX.POS.Terminal.Business;
using System.Configuration;
using System.Linq;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup;
using VeldeBex.Windows.Forms.Port;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using DevExpress.XtraEditors.Controls;

using Microsoft.Practices.Unity;
namespace IXLEDEX.POS.Invoice.UI.Presenter
{
    public class TerminalDeviceConfigPresenter : VeldeBex.Windows.Forms.CompositeUI.PresenterBase
    {
        private xctlTerminalDeviceConfig _ui;
        private ICurrentTerminal _terminal;
        /// <summary>
        /// Holds the weighing-scale port: the configured value after loading, then the editor text
        /// when OK is pressed.
        /// </summary>
        private string selectedPort;

        public TerminalDeviceConfigPresenter()
        {
            base.UI = new xctlTerminalDeviceConfig();
            _ui = (xctlTerminalDeviceConfig)base.UI;

            _terminal = VeldeBex.Unity.Instance.Resolve<ICurrentTerminal>();

            this._ui.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this._ui.KeyDown +=new KeyEventHandler(_ui_KeyDown);
            this._ui.btnOK.Click += new System.EventHandler(this.btnOK_Click); ;
            this._ui.btnEditRFIDPort.ButtonPressed += new ButtonPressedEventHandler(btnEditRFIDPort_ButtonPressed);
            this._ui.btnEditVFDPort.ButtonPressed +=new ButtonPressedEventHandler(btnEditVFDPort_ButtonPressed);
            this._ui.btnEditRFIDPort.KeyDown += new KeyEventHandler(btnEditRFIDPort_KeyDown);
            this._ui.btnEditVFDPort.KeyDown += new KeyEventHandler(btnEditVFDPort_KeyDown);

            this._ui.btnEditWeighingScalePort.ButtonPressed += new ButtonPressedEventHandler(btnEditWeighingScalePort_ButtonPressed);
            this._ui.btnEditWeighingScalePort.KeyDown += new KeyEventHandler(btnEditWeighingScalePort_KeyDown);
        }

        #region Property
        public string RFIDPort
        {
            get;
            private set;
        }
        public string VFDPort
        {
            get;
            private set;
        }         
        /// <summary>
        /// Must be set before LoadTerminalDevicePort, which reads it once to enable or disable the
        /// VFD editor.
        /// </summary>
        public bool HasVFDSettings
        {
            set;
            get;
        }
        #endregion Property

        #region Public

        /// <summary>
        /// The terminal argument only feeds the binding source; the RFID check uses the _terminal
        /// resolved in the constructor. RFID is editable only in Billing mode. If the
        /// WeighingScalePort key is absent, the weighing-scale editor keeps whatever value it
        /// already had.
        /// </summary>
        public void LoadTerminalDevicePort(ICurrentTerminal terminal)
        {
            _ui.bsTerminalPort.DataSource = terminal;
            _ui.btnEditVFDPort.Enabled = this.HasVFDSettings;
            _ui.btnEditRFIDPort.Enabled = _terminal.POSMode == NPOS.Types.Terminal.POSMode.Billing;
             if (VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings.AllKeys.Contains("WeighingScalePort"))
             {
                 selectedPort= VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings["WeighingScalePort"].Value;
                _ui.btnEditWeighingScalePort.EditValue = selectedPort;
           }

        }
        /// <summary>
        /// Shows the port lookup and copies the PortName column of the first selected row,
        /// converted with an empty-string fallback and trimmed. If nothing is selected, the field
        /// keeps its current text. LookupVFD and LookupWeighingScale follow the same steps for
        /// their own editors.
        /// </summary>
        public void LookupRFID()
        {
            PortLookupReader portRead = new PortLookupReader();
            LookupManager lookupSelect = new LookupManager();
            lookupSelect.Show(portRead, LookupSelectionModes.SingleSelection);
            if (lookupSelect.GetSelection().Length == 0) return;
            DataRow selectedPort = lookupSelect.GetSelection()[0];
            _ui.btnEditRFIDPort.Text = DBValueToCLRConverter.ToString(selectedPort["PortName"], "").Trim();
        }
        public void LookupVFD()
        {
            PortLookupReader portRead = new PortLookupReader();
            LookupManager lookupSelect = new LookupManager();
            lookupSelect.Show(portRead, LookupSelectionModes.SingleSelection);
            if (lookupSelect.GetSelection().Length == 0) return;
            DataRow selectedPort = lookupSelect.GetSelection()[0];
            _ui.btnEditVFDPort.Text = DBValueToCLRConverter.ToString(selectedPort["PortName"], "").Trim();
        }
        public void LookupWeighingScale()
        {
            PortLookupReader portRead = new PortLookupReader();
            LookupManager lookupSelect = new LookupManager();
            lookupSelect.Show(portRead, LookupSelectionModes.SingleSelection);
            if (lookupSelect.GetSelection().Length == 0) return;
            DataRow selectedPort = lookupSelect.GetSelection()[0];
            _ui.btnEditWeighingScalePort.Text = DBValueToCLRConverter.ToString(selectedPort["PortName"], "").Trim();
        }
        /// <summary>
        /// Only clears the editor. RFIDPort, VFDPort and the saved weighing-scale setting change
        /// only when OK is pressed.
        /// </summary>
        public void RemoveRFID()
        {
            _ui.btnEditRFIDPort.ResetText();
        }
        public void RemoveVFD()
        {
            _ui.btnEditVFDPort.ResetText();
        }
        public void RemoveWeighingScale()
        {
            _ui.btnEditWeighingScalePort.ResetText();
        }
        #endregion Public

        #region Private
        /// <summary>
        /// Button index 0 opens the lookup and index 1 clears the field; any other index is
        /// ignored. Errors are shown in a message box and not rethrown.
        /// </summary>
        private void btnEditRFIDPort_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                ButtonEdit edit = (ButtonEdit)sender;
                int index = edit.Properties.Buttons.IndexOf(e.Button);
                if (index == 0)
                    LookupRFID();
                else if (index == 1)
                    RemoveRFID();
            }
            catch (Exception ext)
            {
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine +
                    ext.Message, MessageBoxIcon.Error);
            }
        }
        private void btnEditVFDPort_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                ButtonEdit edit = (ButtonEdit)sender;
                int index = edit.Properties.Buttons.IndexOf(e.Button);
                if (index == 0)
                    LookupVFD();
                else if (index == 1)
                    RemoveVFD();
            }
            catch (Exception ext)
            {
                WindowsHelper.ShowMessage("Reason can not be selected from lookup. Follwing error occured:" + Environment.NewLine +
                    ext.Message, MessageBoxIcon.Error);
            }
        }
        private void btnEditWeighingScalePort_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            try
            {
                ButtonEdit edit = (ButtonEdit)sender;
                int index = edit.Properties.Buttons.IndexOf(e.Button);
                if (index == 0)
                    LookupWeighingScale();
                else if (index == 1)
                    RemoveWeighingScale();
            }
            catch (Exception ext)
            {
                WindowsHelper.ShowMessage("Lookup could not open. Follwing error occured:" + Environment.NewLine +
                    ext.Message, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Delete clears the field and F2 opens the lookup; events from senders that are not a
        /// ButtonEdit are ignored.
        /// </summary>
        private void btnEditRFIDPort_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is ButtonEdit)
            {
                if (e.KeyCode == Keys.Delete)
                    RemoveRFID();
                if (e.KeyCode == Keys.F2)
                    LookupRFID();
            }
        }
        private void btnEditVFDPort_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is ButtonEdit)
            {
                if (e.KeyCode == Keys.Delete)
                    RemoveVFD();
                if (e.KeyCode == Keys.F2)
                    LookupVFD();
            }
        }
        private void btnEditWeighingScalePort_KeyDown(object sender, KeyEventArgs e)
        {
            if (sender is ButtonEdit)
            {
                if (e.KeyCode == Keys.Delete)
                    RemoveWeighingScale();
                if (e.KeyCode == Keys.F2)
                    LookupWeighingScale();
            }
        }

        /// <summary>
        /// Rejects the same port for RFID and VFD, compared case-insensitively (so "com3" and
        /// "COM3" clash), but only when both are filled. An empty field never conflicts.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(_ui.btnEditRFIDPort.Text) && !string.IsNullOrEmpty(_ui.btnEditVFDPort.Text))
                {
                    if (_ui.btnEditRFIDPort.Text.ToUpper() == _ui.btnEditVFDPort.Text.ToUpper())
                    {
                        WindowsHelper.ShowMessage("Port can not be same for VFD and RFID.", MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                // The properties are assigned only after validation passes, so a rejected OK keeps
                // their previous values and leaves the dialog open.
                VFDPort = _ui.btnEditVFDPort.Text;
                RFIDPort = _ui.btnEditRFIDPort.Text;
                selectedPort = _ui.btnEditWeighingScalePort.Text;
                // An empty weighing-scale field skips the configuration step entirely, so clearing
                // the field leaves the stored setting as it was.
                if (!string.IsNullOrEmpty(selectedPort))
                {
                    // Updates the key if it exists or adds it if not, each with its own success
                    // message, and both paths then save the configuration.
                    if (VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings.AllKeys.Contains("WeighingScalePort"))
                    {
                        VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings["WeighingScalePort"].Value = selectedPort;
                        WindowsHelper.ShowMessage("Configuration has been updated successfully.", MessageBoxIcon.Information);
                    }
                    else
                    {
                        VeldeBex.AppContext.CurrentConfiguration.AppSettings.Settings.Add("WeighingScalePort", selectedPort);
                        WindowsHelper.ShowMessage("Configuration has been saved successfully.", MessageBoxIcon.Information);
                    }

                    VeldeBex.AppContext.CurrentConfiguration.Save();
                }
                // DialogResult.OK is set before closing so the caller can tell this exit apart
                // from Cancel.
                _ui.FindForm().DialogResult = DialogResult.OK;
                _ui.FindForm().Close();
            }
            catch (Exception ext)
            {
                WindowsHelper.ShowMessage("Configuration could not be saved. Follwing error occured:" + Environment.NewLine +
                    ext.Message, MessageBoxIcon.Error);
            }
        }
       private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                _ui.FindForm().DialogResult = DialogResult.Cancel;
                _ui.FindForm().Close();
            }
            catch (Exception ex)
            {
                bool rethrow = ExceptionPolicy.HandleException(ex, "WinFormUIPolicy");
                if (rethrow) throw;
            }
        }
        /// <summary>
        /// Escape closes the form without setting DialogResult itself, unlike Cancel.
        /// </summary>
        private void _ui_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
                _ui.FindForm().Close();
        }
        #endregion Private
      }
   }
