using System;
using System.Drawing;

namespace Symelix.CCR.Utilitarios.CodigoBarras.GenCode128
{
  /// <summary>
  /// Desenha o codigo de barras Code 128.
  /// </summary>
  public static class Code128Rendering
  {
    // Larguras (em modulos) de barra, espaco, barra, espaco, barra, espaco de cada valor 0-105; o 106 (parada) tem uma barra final.
    private static readonly string[] cPatterns =
    {
      "212222", "222122", "222221", "121223", "121322", "131222", "122213", "122312", "132212", "221213",
      "221312", "231212", "112232", "122132", "122231", "113222", "123122", "123221", "223211", "221132",
      "221231", "213212", "223112", "312131", "311222", "321122", "321221", "312212", "322112", "322211",
      "212123", "212321", "232121", "111323", "131123", "131321", "112313", "132113", "132311", "211313",
      "231113", "231311", "112133", "112331", "132131", "113123", "113321", "133121", "313121", "211331",
      "231131", "213113", "213311", "213131", "311123", "311321", "331121", "312113", "312311", "332111",
      "314111", "221411", "431111", "111224", "111422", "121124", "121421", "141122", "141221", "112214",
      "112412", "122114", "122411", "142112", "142211", "241211", "221114", "413111", "241112", "134111",
      "111242", "121142", "121241", "114212", "124112", "124211", "411212", "421112", "421211", "212141",
      "214121", "412121", "111143", "111341", "131141", "114113", "114311", "411113", "411311", "113141",
      "114131", "311141", "411131", "211412", "211214", "211232", "2331112"
    };

    private const int cQuietWidth = 10;

    /// <summary>
    /// Gera a imagem do codigo de barras.
    /// </summary>
    /// <param name="InputData">Conteudo em ASCII</param>
    /// <param name="BarWeight">Largura em pixels do modulo (barra mais estreita)</param>
    /// <param name="AddQuietZone">Se acrescenta a zona de silencio de 10 modulos de cada lado</param>
    public static Image MakeBarcodeImage(string InputData, int BarWeight, bool AddQuietZone)
    {
      int[] codes = new Code128Content(InputData).Codes;

      int modulos = (codes.Length - 1) * 11 + 13 + (AddQuietZone ? 2 * cQuietWidth : 0);
      int largura = modulos * BarWeight;
      int altura = Math.Max(largura * 15 / 100, 32);

      Bitmap imagem = new Bitmap(largura, altura);
      using (Graphics g = Graphics.FromImage(imagem))
      {
        g.FillRectangle(Brushes.White, 0, 0, largura, altura);
        int x = AddQuietZone ? cQuietWidth * BarWeight : 0;
        foreach (int code in codes)
        {
          string pattern = cPatterns[code];
          for (int i = 0; i < pattern.Length; i++)
          {
            int w = (pattern[i] - '0') * BarWeight;
            if (i % 2 == 0)
              g.FillRectangle(Brushes.Black, x, 0, w, altura);
            x += w;
          }
        }
      }
      return imagem;
    }
  }
}
