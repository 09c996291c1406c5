using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace ExcelAddIn4Scm.Common
{
    /// <summary>
    /// 图片处理
    /// </summary>
    public static class ImageExtensions
    {
        /// <summary>
        /// 生成指定宽高的缩略图（JPEG格式的字节）
        /// </summary>
        public static byte[] MakeThumbnail(this Image image, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height))
            using (MemoryStream stream = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.InterpolationMode = InterpolationMode.High;
                    g.SmoothingMode = SmoothingMode.HighQuality;
                    // A new Bitmap starts fully transparent, and JPEG keeps no alpha, so without
                    // the white fill any transparent parts of the source would come out black.
                    g.Clear(Color.White);
                    // The image is stretched to exactly width × height and its aspect ratio is not
                    // kept, e.g. 400×200 drawn into 100×100 is squeezed sideways.
                    g.DrawImage(image, new Rectangle(0, 0, width, height));
                }
                bitmap.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
