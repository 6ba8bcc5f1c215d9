/*
 * A dockable window that lists the owner's sports and lets the user edit the text items of the
 * selected sport. Selecting a sport rebuilds the panel with a label and a text box for each text
 * item, tags each box with the key from SelreRenInput.BuildItemCodeGui, and then fills the boxes
 * from owner.GuiTextItems. Save writes each box's text into GuiTextItems under its tag, and Revert
 * copies the stored values back into the boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Welvanix.DisplayLink.Inputs.SelreRen
{
    /// <summary>
    /// Form used to test the SelreRen Interface.
    /// </summary>
    public partial class Form_MultiSport : DockContent
    {
        SelreRenInput owner;

        /// <summary>
        /// Initializes a new instance of the <see cref="Form_MultiSport"/> class.
        /// </summary>
        internal Form_MultiSport(SelreRenInput owner)
        {
            this.owner = owner;
            InitializeComponent();
            listBox1.DataSource = owner.Sports;
        }

        private void listBox1_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Index is negative when there is no item to draw, for example in an empty list, so
            // only the background is painted.
            if (e.Index < 0)
                return;
            var sport = (sender as ListBox).Items[e.Index] as Sport;
            if (sport?.Icon != null)
            {
                e.Graphics.DrawImage(sport.Icon, e.Bounds.Left + 2, e.Bounds.Top + 2);
            }
            // The text starts 35 pixels right of the item's left edge, past the icon, with its top
            // at the row's vertical middle; for a 35-pixel row that is 35 / 2 = 17 pixels down.
            e.Graphics.DrawString(sport.Name, e.Font,
                new SolidBrush(e.ForeColor), e.Bounds.Left + 35, e.Bounds.Top + e.Bounds.Height / 2);
            e.DrawFocusRectangle();
        }

        private void listBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Old controls are cleared first so the panel shows only the current sport's items.
            panel1.Controls.Clear();
            panel1.SuspendLayout();
            int yloc = 0;
            if ((sender as ListBox).SelectedItem != null)
            {
                Sport sport = (sender as ListBox).SelectedItem as Sport;
                foreach (var guiItem in sport.GuiItems)
                {
                    if (guiItem.ItemType == GuiItemType.TextIem)
                    {
                        var label = new Label();

                        label.Text = guiItem.DisplayName;
                        label.Location = new Point(5, yloc);
                        var edit = new TextBox();
                        edit.Location = new Point(label.Width + 15, yloc);
                        // The tag is the key that Save and Revert use to find this box's value in
                        // owner.GuiTextItems.
                        edit.Tag = SelreRenInput.BuildItemCodeGui(sport.Prefix, guiItem.Name);
                        yloc += edit.Height + 5;
                        panel1.Controls.Add(label);
                        panel1.Controls.Add(edit);
                    }
                }
            }
            panel1.ResumeLayout(true);
            // Revert ignores its arguments, so calling it here fills the new boxes with stored
            // values; a box whose key has no stored value stays empty.
            button2_Click(null, null);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            foreach (var c in panel1.Controls)
            {
                if (c is System.Windows.Forms.TextBox)
                {
                    // The indexer adds the key or overwrites an earlier value.
                    owner.GuiTextItems[(c as System.Windows.Forms.TextBox).Tag as string] =
                        (c as System.Windows.Forms.TextBox).Text;
                }
            }
        }
        
        private void button2_Click(object sender, EventArgs e)
        {
            foreach (var c in panel1.Controls)
            {
                if (c is System.Windows.Forms.TextBox &&
                    owner.GuiTextItems.TryGetValue((c as System.Windows.Forms.TextBox).Tag as string, out string s))
                {
                    (c as System.Windows.Forms.TextBox).Text = s;
                }
            }
        }

        private void Form_MultiSport_Load(object sender, EventArgs e)
        {
            // All returns true for an empty collection, so the warning also shows when there are
            // no inputs at all.
            if (owner.scoreboardInputs.All(si=>!si.PortOpen))
            {
                MessageBox.Show("There are no input devices open.\r\n\r\n Please check the settings.");
            }
        }
    }
}
