/*
 * A record view for one settlement, with a header of fields, four grids on tabs and Save, Settle
 * and Close buttons. The constructor builds the layout and wires the buttons; Save and Settle go
 * through RunWithPolicy to the presentation. BindControls ties the fields, grids and enabled
 * states to presentation properties, and ViewPart_Showing loads an existing record by Criteria or
 * starts a new one. Each time a grid finishes binding, ApplyColumnProperties copies captions,
 * visibility and read-only marks from the bound DataTable onto its columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using VeldeBex;
using VeldeBex.Core;
using VeldeBex.Windows.Forms.Composite;
using IXLEDEX.Settlement.UI.Presentation;

namespace IXLEDEX.Settlement.UI
{
    /// <summary>
    /// One day's settlement: the day's cash book, its collections by the other modes of payment and
    /// its sessions, the values the day is settled with (the other parameters, footfall, no-sale
    /// reason, comment), saving them and settling the day.
    /// </summary>
    public class SettlementUI : RecordView<SettlementPresentation>
    {
        /// <summary>
        /// The controls are built by field initializers, which run before the constructor body, so
        /// BuildLayout can place them at once.
        /// </summary>
        private readonly TextBox txtSettlementFor = NewBox(true);
        private readonly TextBox txtStatus = NewBox(true);
        private readonly TextBox txtSettledOn = NewBox(true);
        private readonly TextBox txtFootFall = NewBox(false);
        /// <summary>
        /// DropDownList limits the reason to the entries of the bound list; free text cannot be
        /// typed.
        /// </summary>
        private readonly ComboBox cmbReason = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
        private readonly TextBox txtComment = NewBox(false);
        private readonly DataGridView grdCashBook = NewGrid(true);
        private readonly DataGridView grdCollections = NewGrid(true);
        private readonly DataGridView grdSessions = NewGrid(true);
        /// <summary>
        /// The only grid created editable; BindControls later makes it read-only when SaveEnabled
        /// is false.
        /// </summary>
        private readonly DataGridView grdOthParams = NewGrid(false);
        private readonly Button btnSave = new Button { Text = "&Save", Width = 90 };
        private readonly Button btnSettle = new Button { Text = "S&ettle", Width = 90 };
        private readonly Button btnClose = new Button { Text = "Cl&ose", Width = 90 };

        public SettlementUI(SettlementPresentation pmodel, UserAction action)
            : base(pmodel, action)
        {
            SupportsSizing = true;
            Size = new Size(780, 560);
            BuildLayout();

            btnSave.Click += (s, e) => RunWithPolicy(Model.Save);
            // Settle is always called with false from this button.
            btnSettle.Click += (s, e) => RunWithPolicy(() => Model.Settle(false));
            btnClose.Click += (s, e) => CloseView();
            CancelButton = btnClose;
            // Grid columns are generated anew whenever a grid binds, so the column properties are
            // applied again after every bind, not once.
            foreach (DataGridView grid in new[] { grdCashBook, grdCollections, grdSessions, grdOthParams })
                grid.DataBindingComplete += (s, e) => ApplyColumnProperties((DataGridView)s);
            // Focus starts on the one grid the user can edit.
            InitialFocus = grdOthParams;
        }

        private static TextBox NewBox(bool readOnly)
        {
            return new TextBox { ReadOnly = readOnly, Width = 150 };
        }

        /// <summary>
        /// Read-only grids select whole rows and the editable grid selects single cells; no grid
        /// lets the user add or delete rows, and columns share the grid's width.
        /// </summary>
        private static DataGridView NewGrid(bool readOnly)
        {
            return new DataGridView
            {
                Dock = DockStyle.Fill,
                ReadOnly = readOnly,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                SelectionMode = readOnly ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect,
                MultiSelect = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
        }

        /// <summary>
        /// The captions, visibility and read-only marks that the presentation gives the columns of
        /// its tables.
        /// </summary>
        private static void ApplyColumnProperties(DataGridView grid)
        {
            // Only a BindingSource over a DataTable is handled. A BindingSource over a DataView,
            // for example, yields null at the next step, and the grid keeps its generated headers.
            BindingSource source = grid.DataSource as BindingSource;
            DataTable table = source == null ? null : source.DataSource as DataTable;
            if (table == null)
                return;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                // Grid columns are matched to table columns by DataPropertyName; a column with no
                // match is skipped.
                DataColumn dataColumn = table.Columns[column.DataPropertyName];
                if (dataColumn == null)
                    continue;
                object caption = dataColumn.ExtendedProperties[ExtendedColumnProperties.Caption.ToString()];
                object visible = dataColumn.ExtendedProperties[ExtendedColumnProperties.Visible.ToString()];
                object readOnly = dataColumn.ExtendedProperties[ExtendedColumnProperties.ReadOnly.ToString()];
                // Each mark is applied only when its key is present, so an absent key leaves the
                // grid's own setting for that column.
                if (caption != null)
                    column.HeaderText = Convert.ToString(caption);
                if (visible != null)
                    column.Visible = Convert.ToBoolean(visible);
                if (readOnly != null)
                    column.ReadOnly = Convert.ToBoolean(readOnly);
            }
        }

        private void BuildLayout()
        {
            // Six columns hold three label and box pairs per row.
            TableLayoutPanel header = new TableLayoutPanel { Dock = DockStyle.Top, Height = 100, ColumnCount = 6, RowCount = 3 };
            AddField(header, "Settlement For", txtSettlementFor, 0, 0);
            AddField(header, "Status", txtStatus, 2, 0);
            AddField(header, "Settled On", txtSettledOn, 4, 0);
            AddField(header, "Foot Fall", txtFootFall, 0, 1);
            AddField(header, "No Sale Reason", cmbReason, 2, 1);
            AddField(header, "Comment", txtComment, 0, 2);
            // The comment box spans from its column to the last one, filling the rest of the third
            // row.
            header.SetColumnSpan(txtComment, 5);
            txtComment.Dock = DockStyle.Fill;

            TabControl tabs = new TabControl { Dock = DockStyle.Fill };
            AddTab(tabs, "Other Values", grdOthParams);
            AddTab(tabs, "Cash Book", grdCashBook);
            AddTab(tabs, "Collections", grdCollections);
            AddTab(tabs, "Sessions", grdSessions);

            // With right-to-left flow, the first button added (Close) sits rightmost, with Settle
            // and then Save to its left.
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(btnClose);
            buttons.Controls.Add(btnSettle);
            buttons.Controls.Add(btnSave);

            // WinForms docks the most recently added control first, so adding the Fill tabs first
            // lets the header and buttons claim their edges and leaves the tabs the space between
            // them.
            Controls.Add(tabs);
            Controls.Add(buttons);
            Controls.Add(header);
        }

        private static void AddField(TableLayoutPanel panel, string caption, Control box, int column, int row)
        {
            panel.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, column, row);
            // The box goes in the column after its label, so the column passed in is always the
            // label's.
            panel.Controls.Add(box, column + 1, row);
        }

        private static void AddTab(TabControl tabs, string caption, Control content)
        {
            TabPage page = new TabPage(caption);
            page.Controls.Add(content);
            tabs.TabPages.Add(page);
        }

        protected override void BindControls()
        {
            // Display only: DataSourceUpdateMode.Never means the text is never written back. A
            // null value shows as empty, and "d" shows the date without its time.
            txtSettlementFor.DataBindings.Add("Text", Model, "SettlementFor", true, DataSourceUpdateMode.Never, "", "d");
            txtStatus.DataBindings.Add("Text", Model, "StatusDisplay");
            txtSettledOn.DataBindings.Add("Text", Model, "SettledOn", true, DataSourceUpdateMode.Never, "", "g");
            // FootFall is written back when the box validates, and an empty box maps to the
            // binding's null value.
            txtFootFall.DataBindings.Add("Text", Model, "FootFall", true, DataSourceUpdateMode.OnValidation, "");
            txtComment.DataBindings.Add("Text", Model, "Comment");

            // DataSource and the members are set before SelectedValue is bound, so the bound
            // ReasonId can be matched against the list's ReasonId values.
            cmbReason.DataSource = Model.NoSaleReasonsBindingSource;
            cmbReason.DisplayMember = "Reason";
            cmbReason.ValueMember = "ReasonId";
            cmbReason.DataBindings.Add("SelectedValue", Model, "ReasonId");

            grdOthParams.DataSource = Model.SettlementOthParamList;
            grdCashBook.DataSource = Model.SettlementCashBookList;
            grdCollections.DataSource = Model.SettlementInapplicableCollections;
            grdSessions.DataSource = Model.SettlementSessionList;
            // This is set once at bind time and is not bound, so a later change of SaveEnabled
            // does not change whether the grid is editable.
            grdOthParams.ReadOnly = !Model.SaveEnabled;

            btnSave.DataBindings.Add("Enabled", Model, "SaveEnabled");
            btnSettle.DataBindings.Add("Enabled", Model, "SettlementEnabled");
        }

        protected override void ViewPart_Showing()
        {
            // With no user action, nothing is loaded and the bound model keeps its current record.
            if (UserAction == null)
                return;
            // Criteria present means an existing settlement is fetched; without it the model
            // starts a new one.
            if (Criteria != null)
                Model.Get(Criteria);
            else
                Model.New();
        }

        public override void ProcessParentKeyDownEvent(object sender, KeyEventArgs e)
        {
            // Escape goes through Close's click, so both paths end in CloseView.
            if (e.KeyCode == Keys.Escape)
                btnClose.PerformClick();
        }
    }
}
