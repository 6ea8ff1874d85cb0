// Stand-in for myCustonForm.CusImagePanel (outside UI library): a panel that draws Image centred and lights up
// under the mouse, in red when it is a close button.
using System.Drawing;
using System.Windows.Forms;

namespace myCustonForm
{
    public class CusImagePanel : Panel
    {
        private bool hover;

        public CusImagePanel()
        {
            DoubleBuffered = true;
            Cursor = Cursors.Hand;
        }

        public Image Image { get; set; }
        public bool isCloseButton { get; set; }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            hover = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hover = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (hover)
                using (var b = new SolidBrush(isCloseButton ? Color.FromArgb(232, 17, 35) : Color.FromArgb(40, Color.Black)))
                    e.Graphics.FillRectangle(b, ClientRectangle);
            if (Image != null)
                e.Graphics.DrawImage(Image, (Width - Image.Width) / 2, (Height - Image.Height) / 2, Image.Width, Image.Height);
        }
    }
}
