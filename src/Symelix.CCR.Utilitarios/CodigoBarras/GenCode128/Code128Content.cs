using System.Collections;

namespace Symelix.CCR.Utilitarios.CodigoBarras.GenCode128
{
  /// <summary>
  /// Summary description for Code128Content.
  /// </summary>
  public class Code128Content
  {
    private int[] mCodeList;
    /// <summary>
    /// Construcao do content com dados ASCII pre-definidos.
    /// </summary>
    /// <param name="AsciiData">Conteudos em ASCII a serem Codificados</param>
    public Code128Content(string AsciiData)
    {
      mCodeList = StringToCode128(AsciiData);
    }

    /// <summary>
    /// Recupera a lista de codigos gerado a partir do conteudo em ASCII.
    /// </summary>
    public int[] Codes
    {
      get
      {
        return mCodeList;
      }
    }

    /// <summary>
    /// Gera uma lista de codigos a partir de uma conversao do conteudo em ASCII
    /// preparada para a renderizacao das barras.
    /// </summary>
    /// <param name="AsciiData"></param>
    /// <returns></returns>
    private int[] StringToCode128(string AsciiData)
    {
      // Converte a string em array com os valores de cada caractere em
      // bytes.
      byte[] asciiBytes = System.Text.Encoding.ASCII.GetBytes(AsciiData);

      // Empty input leaves both as All, so the vote is zero and encoding starts in CodeB.
      Code128Code.CodeSetAllowed iset1 = (asciiBytes.Length > 0) ? Code128Code.CodesetAllowedForChar(asciiBytes[0]) : Code128Code.CodeSetAllowed.All;
      Code128Code.CodeSetAllowed iset2 = (asciiBytes.Length > 1) ? Code128Code.CodesetAllowedForChar(asciiBytes[1]) : Code128Code.CodeSetAllowed.All;

      CodeSet useSet = GetBestStartSet(iset1, iset2);


      ArrayList codeList = new ArrayList(asciiBytes.Length + 3);
      codeList.Add(Code128Code.StartCodeForCodeSet(useSet));
      for (int charIdx = 0; charIdx < asciiBytes.Length; charIdx++)
      {
        int currChar = asciiBytes[charIdx];
        int nextChar = (asciiBytes.Length > charIdx + 1) ? asciiBytes[charIdx + 1] : -1;

        // useSet is passed by ref, so a set change here carries into later characters.
        codeList.AddRange(Code128Code.CodesForChar(currChar, nextChar, ref useSet));
      }
      // Checksum weights the start code by 1 and each later symbol by its position, e.g. start
      // 104, then 33 and 34: 104 + 33*1 + 34*2 = 205, and 205 % 103 = 102.
      int iCheckSum = (int)codeList[0];
      for (int i = 1; i < codeList.Count; i++)
      {
        iCheckSum += i * (int)codeList[i];
      }

      // The check symbol goes after all data and before the stop code, so the stop code is never
      // part of the sum.
      codeList.Add(iCheckSum % 103);
      codeList.Add(Code128Code.StopCode());
      int[] codeArray = codeList.ToArray(typeof(int)) as int[];

      return codeArray;
    }

    private CodeSet GetBestStartSet(Code128Code.CodeSetAllowed csa1, Code128Code.CodeSetAllowed csa2)
    {
      int iVote = 0;

      iVote += (csa1 == Code128Code.CodeSetAllowed.CodeA) ? 1 : 0;
      iVote -= (csa1 == Code128Code.CodeSetAllowed.CodeB) ? 1 : 0;

      iVote += (csa2 == Code128Code.CodeSetAllowed.CodeA) ? 1 : 0;
      iVote -= (csa2 == Code128Code.CodeSetAllowed.CodeB) ? 1 : 0;

      // Ties and mixed votes fall to CodeB; CodeA needs a net majority.
      return (iVote > 0) ? CodeSet.CodeA : CodeSet.CodeB;
    }

  }
}
