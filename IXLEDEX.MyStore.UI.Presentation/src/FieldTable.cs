namespace IXLEDEX.MyStore.UI.Presentation
{
    using System.Windows.Forms;

    using VeldeBex.Windows.Forms;

    /// <summary>
    /// Lays out captioned, read-only fields two to a row and binds each to a property of a
    /// presentation model.
    /// </summary>
    internal class FieldTable : TableLayoutPanel
    {
        public FieldTable()
        {
            ColumnCount = 4;
            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 130F));
            ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            AutoScroll = true;
            Padding = new Padding(6);
        }

        /// <summary>Adds a caption and a read-only text box named txt + property.</summary>
        public void AddText(string caption, string property)
        {
            TextBox box = new TextBox();
            box.Name = "txt" + property;
            box.ReadOnly = true;
            box.Dock = DockStyle.Fill;
            AddField(caption, box, property);
        }

        /// <summary>Adds a caption and a disabled check box named chk + property.</summary>
        public void AddCheck(string caption, string property)
        {
            CheckBox box = new CheckBox();
            box.Name = "chk" + property;
            box.Enabled = false;
            AddField(caption, box, property);
        }

        /// <summary>(Re)binds every field to its property of the data source.</summary>
        public void Bind(object dataSource)
        {
            foreach (Control control in Controls)
            {
                string property = control.Tag as string;
                if (property == null)
                    continue;
                string controlProperty = control is CheckBox ? "Checked" : "Text";
                control.AddDataBinding(dataSource, controlProperty, property, true, DataSourceUpdateMode.Never);
            }
        }

        private void AddField(string caption, Control box, string property)
        {
            int index = Controls.Count / 2;
            int row = index / 2;
            int column = (index % 2) * 2;
            if (RowCount <= row)
            {
                RowCount = row + 1;
                RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            }
            Label label = new Label();
            label.Text = caption;
            label.AutoSize = true;
            label.Anchor = AnchorStyles.Left;
            box.Tag = property;
            Controls.Add(label, column, row);
            Controls.Add(box, column + 1, row);
        }
    }
}
