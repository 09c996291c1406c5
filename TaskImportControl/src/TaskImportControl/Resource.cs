// Stands in for the control library's image resources (Resource.resx and its generated class),
// which did not come with the code: the same names, each a plain 16×16 picture drawn here.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace TaskImportControl
{
    internal class Resource
    {
        /// <summary>A page (the project).</summary>
        internal static Bitmap Document
        {
            get
            {
                return Draw(g =>
                {
                    g.FillRectangle(Brushes.White, 3, 1, 10, 14);
                    g.DrawRectangle(Pens.DimGray, 3, 1, 10, 14);
                    // Text lines fall at y = 4, 7, 10 and 13, inside the page rectangle that spans
                    // y 1..15.
                    for (int y = 4; y < 14; y += 3) g.DrawLine(Pens.SteelBlue, 5, y, 11, y);
                });
            }
        }

        /// <summary>A cabinet with a drawer.</summary>
        internal static Bitmap drawer
        {
            get
            {
                return Draw(g =>
                {
                    g.FillRectangle(Brushes.LightGray, 2, 1, 12, 14);
                    g.DrawRectangle(Pens.DimGray, 2, 1, 12, 14);
                    g.DrawRectangle(Pens.DimGray, 4, 8, 8, 5);
                    g.DrawLine(Pens.Black, 7, 10, 9, 10);
                });
            }
        }

        internal static Bitmap folder { get { return Folder(false); } }

        /// <summary>
        /// Gives the same picture as folder; only folder_Open differs.
        /// </summary>
        internal static Bitmap folder_Close { get { return Folder(false); } }

        internal static Bitmap folder_Open { get { return Folder(true); } }

        /// <summary>The busy mark shown while data loads.</summary>
        internal static Bitmap loading
        {
            get
            {
                return Draw(g =>
                {
                    using (Pen pen = new Pen(Color.SteelBlue, 2))
                    {
                        // A 270° sweep leaves a quarter gap, so the ring reads as a spinner.
                        g.DrawArc(pen, 2, 2, 12, 12, 0, 270);
                    }
                });
            }
        }

        /// <summary>A green tick (the current version).</summary>
        internal static Bitmap check_16
        {
            get
            {
                return Draw(g =>
                {
                    using (Pen pen = new Pen(Color.ForestGreen, 2))
                    {
                        g.DrawLines(pen, new[] { new Point(2, 8), new Point(6, 12), new Point(14, 3) });
                    }
                });
            }
        }

        /// <summary>A person (a member).</summary>
        internal static Bitmap User3
        {
            get
            {
                return Draw(g =>
                {
                    g.FillEllipse(Brushes.SteelBlue, 5, 1, 6, 6);
                    // A sweep from 180 to 360 fills the top half of an ellipse centred at y 15, so
                    // the shoulders span y 8..15 and fit the bitmap.
                    g.FillPie(Brushes.SteelBlue, 2, 8, 12, 14, 180, 180);
                });
            }
        }

        private static Bitmap Folder(bool open)
        {
            return Draw(g =>
            {
                g.FillRectangle(Brushes.Goldenrod, 1, 3, 6, 3);
                g.FillRectangle(Brushes.Goldenrod, 1, 5, 14, 9);
                if (open)
                {
                    // The open folder overlays a lighter flap on the lower body.
                    g.FillPolygon(Brushes.Gold, new[] { new Point(3, 8), new Point(15, 8), new Point(13, 14), new Point(1, 14) });
                }
            });
        }

        /// <summary>
        /// Every property get draws a new 16×16 bitmap, which the caller then owns and should
        /// dispose.
        /// </summary>
        private static Bitmap Draw(System.Action<Graphics> paint)
        {
            Bitmap bitmap = new Bitmap(16, 16);
            // The Graphics is disposed before the bitmap is returned, so all drawing is finished
            // when the caller gets it.
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Anti-aliasing smooths the arc, ellipse, pie and slanted polygon edges at this
                // small size.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                paint(g);
            }
            return bitmap;
        }
    }
}
