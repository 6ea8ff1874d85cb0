// Stand-in for BarCode.vectShapes (outside label library): a control holding QR-code labels (s.List), drawn in
// millimetres (scaled by Zoom, shifted by dx/dy) and printed through PrintDocument by Stampa(). QR codes are
// made with QRCoder.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using QRCoder;

namespace BarCode
{
    public class vectShapes : UserControl
    {
        public vectShapes()
        {
            DoubleBuffered = true;
        }

        public Shapes s { get; } = new Shapes();
        /// <summary>Print on A4 paper; otherwise on a page the size of the labels.</summary>
        public bool A4 { get; set; }
        public int dx { get; set; }
        public int dy { get; set; }
        /// <summary>Grid spacing in millimetres, 0 for none.</summary>
        public int gridSize { get; set; }
        public bool ShowDebug { get; set; }
        public float Zoom { get; set; } = 1f;
        public CompositingQuality CompositingQuality { get; set; }
        public InterpolationMode InterpolationMode { get; set; }
        public SmoothingMode SmoothingMode { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            float kx = g.DpiX / 25.4f * Zoom, ky = g.DpiY / 25.4f * Zoom;
            if (gridSize > 0)
                using (var pen = new Pen(Color.LightGray, 0))
                {
                    for (float x = 0; x < Width; x += gridSize * kx) g.DrawLine(pen, x, 0, x, Height);
                    for (float y = 0; y < Height; y += gridSize * ky) g.DrawLine(pen, 0, y, Width, y);
                }
            Draw(g, Zoom);
        }

        /// <summary>Draws in device pixels, millimetres scaled by the device resolution and zoom.</summary>
        private void Draw(Graphics g, float zoom)
        {
            g.PageUnit = GraphicsUnit.Pixel;
            g.CompositingQuality = CompositingQuality;
            g.InterpolationMode = InterpolationMode;
            g.SmoothingMode = SmoothingMode;
            g.TextRenderingHint = TextRenderingHint;
            float kx = g.DpiX / 25.4f * zoom, ky = g.DpiY / 25.4f * zoom;
            foreach (var label in s.List) label.Draw(g, kx, ky, dx, dy, ShowDebug);
        }

        /// <summary>Prints the labels on the default printer.</summary>
        public void Stampa()
        {
            using (var doc = new PrintDocument())
            {
                if (!A4)
                {
                    float w = s.List.Select(l => l.X + l.Width).DefaultIfEmpty(10).Max() + dx, h = s.List.Select(l => l.Y + l.Height).DefaultIfEmpty(10).Max() + dy;
                    doc.DefaultPageSettings.PaperSize = new PaperSize("Label", (int)Math.Ceiling(w / 0.254f), (int)Math.Ceiling(h / 0.254f));
                }
                else doc.DefaultPageSettings.PaperSize = new PaperSize("A4", 827, 1169);
                doc.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                doc.PrintPage += (o, e) =>
                {
                    Draw(e.Graphics, 1f);
                    e.HasMorePages = false;
                };
                doc.Print();
            }
        }
    }

    public class Shapes
    {
        public List<QrLabel> List { get; } = new List<QrLabel>();

        /// <summary>Main label: QR code of code (side = height) at x,y, with text and text2 beside it; sizes in millimetres.</summary>
        public void CommonQr(int height, int width, int x, int y, string code, string text, float fontSize, string text2)
        {
            List.Add(new QrLabel(height, width, x, y, code, fontSize, text, text2));
        }

        /// <summary>Secondary label: QR code of code with one line of text.</summary>
        public void CommonQrSpenl(int height, int width, int x, int y, string code, string text, float fontSize)
        {
            List.Add(new QrLabel(height, width, x, y, code, fontSize, text));
        }
    }

    public class QrLabel
    {
        public readonly int Height, Width, X, Y;
        public readonly string Code;
        public readonly float FontSize;
        public readonly string[] Lines;
        private readonly bool[,] modules;

        internal QrLabel(int height, int width, int x, int y, string code, float fontSize, params string[] lines)
        {
            Height = height; Width = width; X = x; Y = y; Code = code; FontSize = fontSize;
            Lines = lines.Where(t => !string.IsNullOrEmpty(t)).ToArray();
            using (var gen = new QRCodeGenerator())
            using (QRCodeData data = gen.CreateQrCode(code ?? "", QRCodeGenerator.ECCLevel.M))
            {
                int n = data.ModuleMatrix.Count;
                modules = new bool[n, n];
                for (int r = 0; r < n; r++)
                    for (int c = 0; c < n; c++) modules[r, c] = data.ModuleMatrix[r][c];
            }
        }

        internal void Draw(Graphics g, float kx, float ky, float dx, float dy, bool showBounds)
        {
            int n = modules.GetLength(0);
            float side = Math.Min(Height, Width), m = side / n, left = X + dx, top = Y + dy;
            for (int r = 0; r < n; r++)
                for (int c = 0; c < n; c++)
                    if (modules[r, c]) g.FillRectangle(Brushes.Black, (left + c * m) * kx, (top + r * m) * ky, m * kx + 0.5f, m * ky + 0.5f);
            Font f = CsCont._FootCodeFontSize;
            using (var font = new Font(f?.FontFamily ?? FontFamily.GenericSansSerif, FontSize / 72f * 25.4f * ky, f?.Style ?? FontStyle.Regular, GraphicsUnit.Pixel))
            {
                float tx = (left + side + 1 + CsCont.codeFontX) * kx, ty = (top + CsCont.codeFontY) * ky;
                foreach (string line in Lines)
                {
                    g.DrawString(line, font, Brushes.Black, tx, ty);
                    ty += font.GetHeight(g);
                }
            }
            if (showBounds)
                using (var pen = new Pen(Color.Red, 0)) g.DrawRectangle(pen, left * kx, top * ky, Width * kx, Height * ky);
        }
    }
}
