/*
 * Hosts the backup screen: on Load it creates a BackupPresenter and adds that presenter's UI
 * control into pnlBackup, which fills the form.
 */
using System;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Windows.Forms;
using DevExpress.XtraEditors;
using DBBackup.Presenter;
using DBBackup.Business;

namespace DBBackup.UI
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            BackupPresenter presenter = new BackupPresenter();
            pnlBackup.Controls.Add(presenter.UI);
        }
    }
}
