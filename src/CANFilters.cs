using System;
using System.Drawing;
using System.Windows.Forms;

namespace PelvoLio
{
    /// <summary>
    /// The filter list: item i is message i of the translation file, then "Unknown Messages",
    /// then "All Messages".
    /// </summary>
    public struct stFILTER_ITEMS
    {
        public String[] asFilter;
        public bool[] aflChecked;
        public uint u32NumberOfItems;
    }

    /// <summary>
    /// The "Port Filters" window: which messages the Zennerix Bus tab shows.
    /// </summary>
    public class CANFilters : Form
    {
        public stFILTER_ITEMS gstItems;
        private CheckedListBox FilterCheckedListBox;

        public CANFilters()
        {
            gstItems.asFilter = new String[200];
            // Room for every message line and the two items after them.
            gstItems.aflChecked = new bool[256];
            this.FilterCheckedListBox = new CheckedListBox();
            this.FilterCheckedListBox.Name = "FilterCheckedListBox";
            this.FilterCheckedListBox.Dock = DockStyle.Fill;
            this.FilterCheckedListBox.CheckOnClick = true;
            this.FilterCheckedListBox.ItemCheck += new ItemCheckEventHandler(this.FilterCheckedListBox_ItemCheck);
            this.Controls.Add(this.FilterCheckedListBox);
            this.ClientSize = new Size(260, 320);
            this.Name = "CANFilters";
            this.Text = "Port Filters";
        }

        /// <summary>
        /// Fills the list from asFilter; only "All Messages" starts checked.
        /// </summary>
        public void fnLoadFilter()
        {
            this.FilterCheckedListBox.Items.Clear();
            Array.Clear(gstItems.aflChecked, 0, gstItems.aflChecked.Length);
            for (int i = 0; i < gstItems.asFilter.Length && gstItems.asFilter[i] != null; i++)
            {
                this.FilterCheckedListBox.Items.Add(gstItems.asFilter[i]);
            }
            this.FilterCheckedListBox.Items.Add("Unknown Messages");
            this.FilterCheckedListBox.Items.Add("All Messages", true);
            gstItems.u32NumberOfItems = (uint)this.FilterCheckedListBox.Items.Count;
            gstItems.aflChecked[gstItems.u32NumberOfItems - 1] = true;
        }

        private void FilterCheckedListBox_ItemCheck(Object sender, ItemCheckEventArgs e)
        {
            gstItems.aflChecked[e.Index] = (e.NewValue == CheckState.Checked);
        }

        /// <summary>
        /// Closing by the user only hides the window, so the menu can show it again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Hide();
            }
            base.OnFormClosing(e);
        }
    }
}
