// Stand-in for the Gma.QrCodeNet renderer (namespace Gma.QrCodeNet.Encoding.Windows.Render):
// draws a module matrix with GDI+ into a bitmap, a quiet zone around it, and saves the bitmap
// in the asked image format.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Gma.QrCodeNet.Encoding.Windows.Render
{
    /// <summary>Width of the light margin around the code, in modules.</summary>
    public enum QuietZoneModules { Two = 2 }

    public class FixedModuleSize
    {
        public FixedModuleSize(int moduleSize, QuietZoneModules quietZoneModules)
        {
            if (moduleSize < 1) throw new ArgumentOutOfRangeException(nameof(moduleSize));
            ModuleSize = moduleSize;
            QuietZone = (int)quietZoneModules;
        }

        internal int ModuleSize { get; }
        internal int QuietZone { get; }
    }

    public class GraphicsRenderer
    {
        private readonly FixedModuleSize size;
        private readonly Brush darkBrush, lightBrush;

        public GraphicsRenderer(FixedModuleSize fixedModuleSize, Brush darkBrush, Brush lightBrush)
        {
            size = fixedModuleSize ?? throw new ArgumentNullException(nameof(fixedModuleSize));
            this.darkBrush = darkBrush ?? throw new ArgumentNullException(nameof(darkBrush));
            this.lightBrush = lightBrush ?? throw new ArgumentNullException(nameof(lightBrush));
        }

        /// <summary>
        /// Draws the matrix, each module ModuleSize pixels square, inside a quiet zone of
        /// QuietZone modules, and writes the picture to stream in imageFormat.
        /// </summary>
        public void WriteToStream(BitMatrix matrix, ImageFormat imageFormat, Stream stream)
        {
            if (matrix == null) throw new ArgumentNullException(nameof(matrix));
            int m = size.ModuleSize, quiet = size.QuietZone;
            int pixels = (matrix.Width + 2 * quiet) * m;
            using (var bitmap = new Bitmap(pixels, pixels))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.FillRectangle(lightBrush, 0, 0, pixels, pixels);
                    for (int j = 0; j < matrix.Width; j++)
                        for (int i = 0; i < matrix.Width; i++)
                            if (matrix[i, j])
                                g.FillRectangle(darkBrush, (i + quiet) * m, (j + quiet) * m, m, m);
                }
                bitmap.Save(stream, imageFormat);
            }
        }
    }
}
