/*
 * Shows a read-only grid whose rows come from the public windowsEventsBindingSource. The grid is
 * bound once in the constructor, so a caller fills it by setting that binding source's DataSource
 * afterwards.
 */
using System;
using System.Windows.Forms;

namespace DatabaseLocator
{
    /// <summary>
    /// Lists the Windows events that the locator found, from windowsEventsBindingSource.
    /// </summary>
    public class EventViewer : Form
    {
        public BindingSource windowsEventsBindingSource;
        private DataGridView gridEvents;

        public EventViewer()
        {
            windowsEventsBindingSource = new BindingSource();
            gridEvents = new DataGridView();
            gridEvents.Dock = DockStyle.Fill;
            gridEvents.ReadOnly = true;
            gridEvents.AllowUserToAddRows = false;
            gridEvents.AllowUserToDeleteRows = false;
            gridEvents.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            // Columns are generated from whatever the binding source exposes, so the grid shows
            // whichever columns that source provides.
            gridEvents.DataSource = windowsEventsBindingSource;
            Controls.Add(gridEvents);
            ClientSize = new System.Drawing.Size(800, 450);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Windows Events";
        }
    }
}
