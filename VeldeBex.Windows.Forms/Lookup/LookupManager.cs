using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Practices.Unity;
using VeldeBex.Types.Lookup;
using VeldeBex.Windows.Forms.Lookup.Presenter;

namespace VeldeBex.Windows.Forms.Lookup
{
    /// <summary>
    /// Shows the data of a lookup reader in a modal window and keeps the rows the user chose,
    /// which <see cref="GetSelection"/> returns (none when the user cancels).
    /// </summary>
    public class LookupManager
    {
        private DataRow[] _selection = new DataRow[0];

        /// <summary>Shows the lookup registered in the Unity container under the name.</summary>
        public void Show(string lookupName, LookupSelectionModes mode = LookupSelectionModes.Single)
        {
            ILookupReader reader = VeldeBex.Unity.Instance.Resolve<ILookupReader>(lookupName);
            Show(reader, mode);
        }

        public void Show(ILookupReader reader, LookupSelectionModes mode = LookupSelectionModes.Single)
        {
            if (reader == null) throw new ArgumentNullException("reader");
            _selection = new DataRow[0];

            bool multiple = mode == LookupSelectionModes.MultipleSelection;
            DataSet data = multiple ? reader.GetData(true) : reader.GetData();
            if (data == null || data.Tables.Count == 0) return;

            using (LookupPresenter presenter = new LookupPresenter(mode))
            {
                presenter.Load(data.Tables[0], multiple ? LookupPresenter.DefaultSelectionColumn : null);
                Form form = WindowsHelper.LoadControlInForm(presenter.UI, reader.DisplayName, true);
                if (reader.LookupFormWidth > 0 && reader.LookupFormHeight > 0)
                    form.Size = new System.Drawing.Size(reader.LookupFormWidth, reader.LookupFormHeight);
                form.FormBorderStyle = FormBorderStyle.Sizable;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ShowDialog();
                _selection = presenter.GetSelection();
                WindowsHelper.UnloadControlFromForm(form, presenter.UI);
                form.Dispose();
                presenter.UI.Dispose();
            }
        }

        /// <summary>The rows chosen in the last Show; empty when the user cancelled.</summary>
        public DataRow[] GetSelection()
        {
            return _selection;
        }
    }
}
