/*
 * Renders a Code 128 barcode as a GIF and reads the bar widths back from the image. It then checks
 * which code values Code128Content chooses when the text mixes character sets.
 */
using System.Drawing;
using System.IO;
using System.Text;
using Symelix.CCR.Utilitarios.CodigoBarras;
using Symelix.CCR.Utilitarios.CodigoBarras.GenCode128;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class GeradorCodigoBarrasTestes
    {
        [Fact]
        public void GifComAsBarrasDoCode128()
        {
            byte[] gif = GeradorCodigoBarras.Gerar("12345");
            Assert.Equal("GIF8", Encoding.ASCII.GetString(gif, 0, 4));
            using (var imagem = new Bitmap(new MemoryStream(gif)))
            {
                var larguras = new StringBuilder();
                // Scans the middle row from left to right and groups runs of dark or light pixels.
                // Each run's width is halved to get its module count, so the image is taken to
                // draw two pixels per module.
                int y = imagem.Height / 2, x = 0;
                while (x < imagem.Width)
                {
                    int inicio = x;
                    bool preto = imagem.GetPixel(x, y).R < 128;
                    while (x < imagem.Width && (imagem.GetPixel(x, y).R < 128) == preto)
                        x++;
                    larguras.Append((x - inicio) / 2);
                }
                // silencio 10, inicio B, "1".."5", verificador 90, parada, silencio 10
                Assert.Equal("10" + "211214" + "123221223211221132221231213212" + "214121" + "2331112" + "10", larguras.ToString());
            }
        }

        [Fact]
        public void TrocaDeConjuntoParaDoisCaracteresEShiftParaUm()
        {
            // "AB" starts in set B (104, then 33 and 34). The two control characters switch to set
            // A (101, then 65 and 66). The lone "c" uses shift 98 instead of a switch, then 67.
            // The check value is (104+33+68+303+260+330+588+469) mod 103 = 2155 mod 103 = 95,
            // followed by stop 106.
            Assert.Equal(new[] { 104, 33, 34, 101, 65, 66, 98, 67, 95, 106 }, new Code128Content("AB\u0001\u0002c").Codes);
            // Text that begins with control characters starts in set A, code 103.
            Assert.Equal(103, new Code128Content("\u0001\u0002").Codes[0]);
        }
    }
}
