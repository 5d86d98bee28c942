/*
 * Renders a text as a Code 128 barcode image and returns that image's bytes in GIF format.
 */
using System.Drawing.Imaging;
using System.IO;

namespace Symelix.CCR.Utilitarios.CodigoBarras
{
    public class GeradorCodigoBarras
    {
        public static byte[] Gerar (string input)
        {
            using (var img = GenCode128.Code128Rendering.MakeBarcodeImage(input, 2, true))
            using (var ms = new MemoryStream())
            {
                img.Save(ms, ImageFormat.Gif);
                return ms.ToArray();
            }
           
        }

    }
}
