// Stand-in for the ViewWindow display-control library that shows HALCON pictures and shapes. Only the
// members this program calls: it paints the picture scaled to the control and each shape's contours in its colour.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HalconDotNet;

namespace ViewWindow.Model
{
    public class ROI
    {
        protected HObject region;

        public HObject getRegion()
        {
            return region;
        }
    }

    public class HWindow_Final : UserControl
    {
        HImage image;
        readonly List<KeyValuePair<HObject, Color>> shown = new List<KeyValuePair<HObject, Color>>();

        public HWindow_Final()
        {
            DoubleBuffered = true;
            BackColor = Color.Black;
        }

        public void HobjectToHimage(HImage picture)
        {
            image = picture;
            shown.Clear();
            Invalidate();
        }

        public void DispObj(HObject obj, string colour)
        {
            shown.Add(new KeyValuePair<HObject, Color>(obj, Color.FromName(colour)));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (image == null)
                return;
            float scaleX = (float)Width / image.Picture.Width, scaleY = (float)Height / image.Picture.Height;
            e.Graphics.DrawImage(image.Picture, 0, 0, Width, Height);
            foreach (var obj in shown)
                using (var pen = new Pen(obj.Value, 2))
                    foreach (PointF[] contour in obj.Key.Contours)
                        e.Graphics.DrawLines(pen, contour.Select(p => new PointF(p.X * scaleX, p.Y * scaleY)).ToArray());
        }
    }
}
