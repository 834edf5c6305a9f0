// Stand-in for the Gma.QrCodeNet encoder (namespace Gma.QrCodeNet.Encoding): QrEncoder turns a
// text into a QR code's module matrix. The encoding itself is handed on to QRCoder.
using System;
using System.Collections.Generic;
using QRCoder;

namespace Gma.QrCodeNet.Encoding
{
    public enum ErrorCorrectionLevel { L, M, Q, H }

    /// <summary>A square grid of modules; true is a dark module.</summary>
    public class BitMatrix
    {
        private readonly bool[,] modules;

        public BitMatrix(int width) { modules = new bool[width, width]; }

        public int Width => modules.GetLength(0);

        /// <summary>The module at column i, row j.</summary>
        public bool this[int i, int j]
        {
            get => modules[i, j];
            set => modules[i, j] = value;
        }
    }

    public class QrCode
    {
        public QrCode(BitMatrix matrix) { Matrix = matrix; }

        /// <summary>The code's modules, without a quiet zone.</summary>
        public BitMatrix Matrix { get; }
    }

    public class QrEncoder
    {
        private readonly ErrorCorrectionLevel level;

        public QrEncoder(ErrorCorrectionLevel errorCorrectionLevel) { level = errorCorrectionLevel; }

        /// <summary>
        /// Encodes content. On failure (no content, or too long for a QR code) it returns false
        /// and gives a code with an empty matrix.
        /// </summary>
        public bool TryEncode(string content, out QrCode qrCode)
        {
            qrCode = new QrCode(new BitMatrix(0));
            if (content == null) return false;
            QRCodeData data;
            try
            {
                using (var generator = new QRCodeGenerator())
                    data = generator.CreateQrCode(content, ToQrCoder(level));
            }
            catch (Exception ex) when (ex is QRCoder.Exceptions.DataTooLongException || ex is ArgumentException)
            {
                return false;
            }
            using (data)
            {
                List<System.Collections.BitArray> rows = data.ModuleMatrix;
                // QRCoder's matrix carries a quiet zone of 4 modules on every side; the symbol is
                // what is inside it (a version v symbol is 17 + 4v modules wide).
                int size = 17 + 4 * data.Version;
                int border = (rows.Count - size) / 2;
                var matrix = new BitMatrix(size);
                for (int j = 0; j < size; j++)
                    for (int i = 0; i < size; i++)
                        matrix[i, j] = rows[j + border][i + border];
                qrCode = new QrCode(matrix);
            }
            return true;
        }

        private static QRCodeGenerator.ECCLevel ToQrCoder(ErrorCorrectionLevel level)
        {
            switch (level)
            {
                case ErrorCorrectionLevel.L: return QRCodeGenerator.ECCLevel.L;
                case ErrorCorrectionLevel.M: return QRCodeGenerator.ECCLevel.M;
                case ErrorCorrectionLevel.Q: return QRCodeGenerator.ECCLevel.Q;
                default: return QRCodeGenerator.ECCLevel.H;
            }
        }
    }
}
