namespace Symelix.CCR.Utilitarios.CodigoBarras.GenCode128
{
  /// <summary>
  /// Conjuntos de codigos do Code 128 usados na codificacao.
  /// </summary>
  public enum CodeSet
  {
    CodeA,
    CodeB
  }

  /// <summary>
  /// Regras de codificacao de caracteres ASCII em valores do Code 128.
  /// </summary>
  public static class Code128Code
  {
    private const int cSHIFT = 98;
    private const int cCODEA = 101;
    private const int cCODEB = 100;
    private const int cSTARTA = 103;
    private const int cSTARTB = 104;
    private const int cSTOP = 106;

    /// <summary>
    /// Conjuntos em que um caractere pode ser codificado.
    /// </summary>
    public enum CodeSetAllowed
    {
      CodeA,
      CodeB,
      All
    }

    /// <summary>
    /// Indica em quais conjuntos o caractere existe: controles (0-31) so no A, minusculas e afins (96-127) so no B.
    /// </summary>
    public static CodeSetAllowed CodesetAllowedForChar(int CharAscii)
    {
      if (CharAscii < 32)
        return CodeSetAllowed.CodeA;
      if (CharAscii > 95)
        return CodeSetAllowed.CodeB;
      return CodeSetAllowed.All;
    }

    /// <summary>
    /// Valor do caractere de inicio para o conjunto.
    /// </summary>
    public static int StartCodeForCodeSet(CodeSet cs)
    {
      return cs == CodeSet.CodeA ? cSTARTA : cSTARTB;
    }

    /// <summary>
    /// Valores que codificam o caractere atual, trocando de conjunto (quando o proximo tambem exige) ou usando SHIFT.
    /// </summary>
    public static int[] CodesForChar(int CurrChar, int NextChar, ref CodeSet CurrCodeSet)
    {
      CodeSetAllowed permitido = CodesetAllowedForChar(CurrChar);
      if (permitido == CodeSetAllowed.All || (permitido == CodeSetAllowed.CodeA) == (CurrCodeSet == CodeSet.CodeA))
        return new int[] { CodeValueForChar(CurrChar, CurrCodeSet) };

      CodeSet outro = CurrCodeSet == CodeSet.CodeA ? CodeSet.CodeB : CodeSet.CodeA;
      if (NextChar != -1 && CodesetAllowedForChar(NextChar) == permitido)
      {
        CurrCodeSet = outro;
        return new int[] { outro == CodeSet.CodeA ? cCODEA : cCODEB, CodeValueForChar(CurrChar, outro) };
      }
      return new int[] { cSHIFT, CodeValueForChar(CurrChar, outro) };
    }

    /// <summary>
    /// Valor do caractere de parada.
    /// </summary>
    public static int StopCode()
    {
      return cSTOP;
    }

    private static int CodeValueForChar(int CharAscii, CodeSet cs)
    {
      return (cs == CodeSet.CodeA && CharAscii < 32) ? CharAscii + 64 : CharAscii - 32;
    }
  }
}
