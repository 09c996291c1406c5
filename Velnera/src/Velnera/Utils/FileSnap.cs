/*
 * Two System.Drawing utilities. GetDwgImageAndSave finds an image block in a binary file through
 * offsets stored in the file itself, puts a freshly written bitmap file header in front of it so
 * GDI+ can decode it, saves a 500 by 300 JPEG and returns the decoded image. MakeThumbnail loads
 * an image from disk and writes a JPEG thumbnail that is resized or cropped according to a mode
 * string.
 */
using System;
using System.IO;
using System.Drawing;

namespace Velnera.Utils
{
    public class FileSnap
    {

        //声明位图文件头结构，预定义变量数据类型大小
        private struct BITMAPFILEHEADER
        {
            public short bfType;//图整体类型
            public int bfSize;//位图文件大小
            public short bfReserved1;
            public short bfReserved2;
            public int bfOffBits;
        }

        /// <summary>
        /// Returns null and saves nothing when the byte checked by the switch is neither 2 nor 3. A
        /// missing file throws FileNotFoundException before the try block, so callers receive it
        /// unwrapped; any later failure is rethrown as a plain Exception that carries only the
        /// original message.
        /// </summary>
        public static Image GetDwgImageAndSave(string FileName, string savePath)
        {
            if (!File.Exists(FileName))
                throw new System.IO.FileNotFoundException("文件没有被找到");

            FileStream fs;
            int iType;
            
             MemoryStream memoryStream = new MemoryStream();
             BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
           
            Image Source = null;
            try
            {
                //定义文件结构体

                fs = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                BinaryReader br = new BinaryReader(fs);
                // Reads an Int32 at byte 13, then jumps to that value plus 30; for example, a
                // stored 20 moves the reader to offset 50 for the byte the switch tests.
                br.BaseStream.Seek(13, SeekOrigin.Begin);
                iType = br.ReadInt32();
                //文件类型
                br.BaseStream.Seek(iType + 30, SeekOrigin.Begin);
                int bpp = br.ReadByte();
                switch (bpp)
                {
                    case 2:
                    case 3:
                        //文件开始位置
                        int iBegin = br.ReadInt32();
                        //文件大小
                        int iSize = br.ReadInt32();
                        // iBegin and iSize locate the image block, and the Int16 at iBegin+14 is
                        // read as bits, which sets the palette space added to the header below.
                        br.BaseStream.Seek(iBegin + 14, SeekOrigin.Begin);
                        short bits = br.ReadInt16();
                        br.BaseStream.Seek(iBegin, SeekOrigin.Begin);
                        byte[] imageBuf;
                        imageBuf = br.ReadBytes(iSize);
                        br.Close();
                        fs.Close();

                        BITMAPFILEHEADER Header;
                        Header.bfType = (short)19778;
                        // Example with a 1000-byte block: bits 4 gives 54 + 4*16 + 1000 = 1118,
                        // while bits 24 gives 54 + 1000 = 1054.
                        if (bits < 9)
                        {
                            Header.bfSize = 54 + (int)(4 * Math.Pow(2, bits)) + iSize;
                        }
                        else
                        {
                            Header.bfSize = 54 + iSize;
                        }
                        Header.bfReserved1 = 0;
                        Header.bfReserved2 = 0;
                        // This is 54 plus the palette size counted above (1078 for bits 8, 54 above 8).
                        Header.bfOffBits = Header.bfSize - iSize;

                        // Writes 14 header bytes (2+4+2+2+4), little-endian as BinaryWriter always
                        // does, and then the block, so the memory stream holds a whole bitmap file
                        // from position 0.
                        binaryWriter.Write(Header.bfType);
                        binaryWriter.Write(Header.bfSize);
                        binaryWriter.Write(Header.bfReserved1);
                        binaryWriter.Write(Header.bfReserved2);
                        binaryWriter.Write(Header.bfOffBits);
                        binaryWriter.Write(imageBuf);

                        memoryStream.Seek(0, SeekOrigin.Begin);
                        Source = Image.FromStream(memoryStream);
                        // The saved JPEG is always 500 by 300, stretched from the source with no
                        // aspect correction.
                        Bitmap bmp = new Bitmap(500, 300);
                        Graphics drawImg = Graphics.FromImage(bmp);
                        drawImg.Clear(Color.Transparent);
                        drawImg.DrawImage(Source, 0, 0, 500, 300);
                        bmp.Save(savePath, System.Drawing.Imaging.ImageFormat.Jpeg);

                        drawImg.Dispose();
                        bmp.Dispose();

                        // An image from Image.FromStream needs its stream to stay open, so it is
                        // copied into a new Bitmap before the source image and the memory stream
                        // are closed.
                        Image copy = new Bitmap(Source);
                        Source.Dispose();
                        Source = copy;

                        binaryWriter.Close();
                        memoryStream.Close();

                        break;
                    default:
                        break;
                }
                return Source;
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }
        }

        /// <summary>
        /// 生成缩略图
        /// </summary>
        /// <param name="originalImagePath">源图路径（物理路径）</param>
        /// <param name="thumbnailPath">缩略图路径（物理路径）</param>
        /// <param name="width">缩略图宽度</param>
        /// <param name="height">缩略图高度</param>
        /// <param name="mode">生成缩略图的方式</param>    
        public static void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode, out string outthumbnailPath)
        {
            // Image.FromFile keeps the source file locked until the image is disposed in the
            // finally block.
            System.Drawing.Image originalImage = System.Drawing.Image.FromFile(originalImagePath);

            // A target size that is zero or negative, given or derived, reaches the Bitmap
            // constructor, which throws. Mode "W" can round down to 0: a 1000×1 source at width
            // 200 gives toheight 1*200/1000 = 0.
            int towidth = width;
            int toheight = height;

            int x = 0;
            int y = 0;
            int ow = originalImage.Width;
            int oh = originalImage.Height;

            // "HW" and any unknown mode stretch the whole image to width×height. "W" and "H"
            // derive the other side with integer arithmetic, so a 1000×600 source at width 200
            // gets toheight 600*200/1000 = 120. "Cut" keeps the requested size and crops the
            // source to that aspect ratio.
            switch (mode)
            {
                case "HW"://指定高宽缩放（可能变形）        
                    break;
                case "W"://指定宽，高按比例                    
                    toheight = originalImage.Height * width / originalImage.Width;
                    break;
                case "H"://指定高，宽按比例
                    towidth = originalImage.Width * height / originalImage.Height;
                    break;
                case "Cut":
                    // Example: cutting 1000×600 to 200×200 gives 1.67 > 1, so the source region is
                    // 600×600 from x = (1000-600)/2 = 200, trimming the sides equally. A taller
                    // source takes the else branch and trims top and bottom instead.
                    if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                    {
                        oh = originalImage.Height;
                        ow = originalImage.Height * towidth / toheight;
                        y = 0;
                        x = (originalImage.Width - ow) / 2;
                    }
                    else
                    {
                        ow = originalImage.Width;
                        oh = originalImage.Width * height / towidth;
                        x = 0;
                        y = (originalImage.Height - oh) / 2;
                    }
                    break;
                default:
                    break;
            }

            //新建一个bmp图片
            System.Drawing.Image bitmap = new System.Drawing.Bitmap(towidth, toheight);

            //新建一个画板
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);

            //设置高质量插值法
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            //设置高质量,低速度呈现平滑程度
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //清空画布并以透明背景色填充

            g.Clear(Color.Transparent);

            //在指定位置并且按指定大小绘制原图片的指定部分
            g.DrawImage(originalImage, new System.Drawing.Rectangle(0, 0, towidth, toheight),
                new System.Drawing.Rectangle(x, y, ow, oh),
                System.Drawing.GraphicsUnit.Pixel);

            // outthumbnailPath is assigned only when the save succeeds; on failure the exception
            // propagates, and the files and GDI+ handles are released in finally.
            try
            {
                //以jpg格式保存缩略图
                bitmap.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Jpeg);
                outthumbnailPath = thumbnailPath;
            }
            catch (System.Exception e)
            {
                throw e;
            }
            finally
            {
                originalImage.Dispose();
                bitmap.Dispose();
                g.Dispose();
            }
        }
    }
}
