/*
 * A clickable list row that acts as one option in a single-choice group. Clicking its label clears
 * every sibling UserZoneItem in the same parent, marks this one orange and raises
 * UserControlClick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EvtaLia._5
{
    /// <summary>
    /// 组/地址/场景列表项
    /// </summary>
    public class UserZoneItem : UserControl
    {
        /// <summary>
        /// This nested delegate hides System.EventHandler inside the class, which is why the
        /// label's Click handler is wired with the fully qualified type.
        /// </summary>
        public delegate void EventHandler(object sender, EventArgs e);
        public event EventHandler UserControlClick = null;
        public Label lbName;
        public int ItemIndex = 0;
        public bool isClicked = false;

        public UserZoneItem()
        {
            lbName = new Label();
            lbName.Dock = DockStyle.Fill;
            lbName.TextAlign = ContentAlignment.MiddleLeft;
            lbName.Click += new System.EventHandler(lbName_Click);
            this.Controls.Add(lbName);
            this.Height = 26;
        }

        public void setYellowColor()
        {
            lbName.BackColor = Color.Orange;
        }

        private void lbName_Click(object sender, EventArgs e)
        {
            // 单选：先清除同级项的选中状态，再选中本项并触发事件
            if (this.Parent != null)
            {
                foreach (Control c in this.Parent.Controls)
                {
                    UserZoneItem item = c as UserZoneItem;
                    if (item != null)
                    {
                        item.isClicked = false;
                        // Each sibling's label goes back to that item's own BackColor, which
                        // undoes the orange highlight.
                        item.lbName.BackColor = item.BackColor;
                    }
                }
            }
            isClicked = true;
            setYellowColor();
            if (UserControlClick != null)
                UserControlClick(this, e);
        }
    }
}
