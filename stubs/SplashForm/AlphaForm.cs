// Stand-in for SplashForm.AlphaForm (outside UI library): a form drawn over a separate borderless window that
// shows BlendedBackground (e.g. a shadowed frame). m_layeredWnd.Location is the offset of the form's client area
// inside that background; the background window follows the form.
using System.Drawing;
using System.Windows.Forms;

namespace SplashForm
{
    public class AlphaForm : Form
    {
        protected Form m_layeredWnd = new Form
        {
            FormBorderStyle = FormBorderStyle.None,
            ShowInTaskbar = false,
            StartPosition = FormStartPosition.Manual,
            BackgroundImageLayout = ImageLayout.Stretch
        };
        private Point offset;

        public Bitmap BlendedBackground { get; set; }

        protected override void OnShown(System.EventArgs e)
        {
            offset = m_layeredWnd.Location;
            if (BlendedBackground != null)
            {
                m_layeredWnd.BackgroundImage = BlendedBackground;
                m_layeredWnd.Size = BlendedBackground.Size;
                m_layeredWnd.Show(Owner);
                Follow();
                BringToFront();
            }
            base.OnShown(e);
        }

        protected override void OnMove(System.EventArgs e)
        {
            base.OnMove(e);
            Follow();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_layeredWnd.Close();
            base.OnFormClosed(e);
        }

        private void Follow()
        {
            if (m_layeredWnd.Visible)
                m_layeredWnd.Location = new Point(PointToScreen(Point.Empty).X - offset.X, PointToScreen(Point.Empty).Y - offset.Y);
        }
    }
}
