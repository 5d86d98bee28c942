/*
 * Checks Brazilian CPF and CNPJ numbers, e-mail, password and digit-only strings, and the check
 * digits of bank agency and account numbers. The bank validators share one path. First,
 * retiraMascara trims and strips '-', '.' and '/', and completaString left-pads with zeros to a
 * fixed width. Then the base digits go through a weighted sum with a modulus of 11 or 10, and the
 * computed digit string is compared with the last character typed. Only ValidarCPF and ValidarCNPJ
 * catch exceptions, so null input, or a non-digit where a digit is parsed, can throw elsewhere
 * instead of returning false.
 */
using System;
using System.Text.RegularExpressions;

namespace Symelix.CCR.Utilitarios
{
  /// <summary>
  /// Classe para implementação de regras de validação do sistema
  /// </summary>
  public static class Validacoes
  {
#region Documentos
    /// <summary>
    /// Realiza uma validação do número do CPF ou do CNPJ
    /// </summary>
    /// <param name="str">número do CPF ou CNPJ para ser validado</param>
    /// <returns>true = válido | false = inválido</returns>
    public static Boolean ValidarCpfOuCnpj(this string str)
    {
      // CPF is tried first. A string that fails it is still checked as a CNPJ, which is
      // left-padded to 14 digits, so an 11-digit string can pass as a CNPJ with three leading
      // zeros.
      return ValidarCPF(str) || ValidarCNPJ(str);
    }

    /// <summary>
    /// Realiza uma validação do número do titulo de eleitor
    /// </summary>
    /// <param name="tit">número do titulo de eleitor</param>
    /// <returns>sempre true</returns>
    public static Boolean ValidarTituloEleitor(this string tit)
    {
      return true;
    }

    /// <summary>
    /// Realiza uma validação do número do CPF
    /// </summary>
    /// <param name="cpf">número do CPF para ser validado</param>
    /// <returns>true = cpf válido | false = cpf inválido</returns>
    public static Boolean ValidarCPF(this string cpf)
    {

      //se o cpf estiver vazio ou diferente de 11 caracteres, retorne falso.
      if (cpf.Equals(string.Empty) || cpf.Length != 11)
        return false;

      try {
        // Non-digit characters make Convert.ToInt32 throw, and the catch below turns that into
        // false. A masked CPF with dots and a dash is already rejected by the length check.
        int prod = 0, dig = 0, soma = 0, i = 0;
        soma = 0;

        //Faz o cálculo de validação do CPF - primeiro digito de validação
        for (i = 0; i <= 8; i++) {
          prod += Convert.ToInt32(cpf.Substring(i, 1)) * (10 - i);
        }

        // soma is prod divided by 11 rounded down, so dig works out to 11 minus prod % 11. For
        // example, prod 100 gives soma 9 and dig 11 - 1 = 10, which becomes 0; remainders 0 and 1
        // both map to digit 0.
        soma = (prod - ((prod % 11))) / 11;
        dig = 11 - (prod - soma * 11);
        if (dig == 10 || dig == 11) {
          dig = 0;
        }

        if (dig != Convert.ToInt32(cpf.Substring(9, 1))) {
          return false;
        }

        prod = 0;

        //Faz o cálculo de validação do CPF - segundo digito de validação
        for (i = 0; i <= 9; i++) {
          // The second pass covers ten digits, including the first check digit just verified, with
          // weights 11 down to 2.
          prod += Convert.ToInt32(cpf.Substring(i, 1)) * (11 - i);
        }

        soma = (prod - ((prod % 11))) / 11;
        dig = 11 - (prod - soma * 11);
        if (dig == 10 || dig == 11) {
          dig = 0;
        }

        //Verifica se o dig é diferente do segundo dig
        if (dig != Convert.ToInt32(cpf.Substring(10, 1))) {
          return false;
        }
        return true;
      } catch (Exception) {
        //Trata na Exeção se houver Excção na validação
        return false;
      }
    }

    /// <summary>
    /// Realiza uma validação do número do CNPJ
    /// </summary>
    /// <param name="cnpj">número do CNPJ para ser validado</param>
    /// <returns>true = cnpj válido | false = cnpj inválido</returns>
    public static Boolean ValidarCNPJ(this string cnpj)
    {
      // Shorter input gets leading zeros, so "191" becomes "00000000000191". Longer input, such as
      // a number masked with dots, slash and dash, stays longer and falls through to the final
      // return false.
      cnpj = cnpj.PadLeft(14, '0');

      // All zeros would otherwise pass, since both weighted sums are 0 and 11 - 0 maps to 0.
      if (cnpj == "00000000000000")
        return false;

      try {
        //Faz o cálculo do primeiro digito de validação
        if (cnpj.Length == 14) {
          // Weights run 5, 4, 3, 2 and then 9 down to 2 over the twelve base digits. A non-digit
          // character throws and is caught as false.
          int prod = (Convert.ToInt32(cnpj.Substring(0, 1)) * 5) +
                   (Convert.ToInt32(cnpj.Substring(1, 1)) * 4) +
                   (Convert.ToInt32(cnpj.Substring(2, 1)) * 3) +
                   (Convert.ToInt32(cnpj.Substring(3, 1)) * 2) +
                   (Convert.ToInt32(cnpj.Substring(4, 1)) * 9) +
                   (Convert.ToInt32(cnpj.Substring(5, 1)) * 8) +
                   (Convert.ToInt32(cnpj.Substring(6, 1)) * 7) +
                   (Convert.ToInt32(cnpj.Substring(7, 1)) * 6) +
                   (Convert.ToInt32(cnpj.Substring(8, 1)) * 5) +
                   (Convert.ToInt32(cnpj.Substring(9, 1)) * 4) +
                   (Convert.ToInt32(cnpj.Substring(10, 1)) * 3) +
                   (Convert.ToInt32(cnpj.Substring(11, 1)) * 2);

          // A remainder of 0 or 1 gives 11 or 10, both mapped to 0.
          int dig1 = 11 - prod % 11;
          if (dig1 == 10 || dig1 == 11) {
            dig1 = 0;
          }

          //Verifica o primeiro dig informado para o calculado na fórmula
          if (dig1 == Convert.ToInt32(cnpj.Substring(12, 1))) {
            //Faz o cálculo do segundo dig
            int dig2 = (Convert.ToInt32(cnpj.Substring(0, 1)) * 6) +
                     (Convert.ToInt32(cnpj.Substring(1, 1)) * 5) +
                     (Convert.ToInt32(cnpj.Substring(2, 1)) * 4) +
                     (Convert.ToInt32(cnpj.Substring(3, 1)) * 3) +
                     (Convert.ToInt32(cnpj.Substring(4, 1)) * 2) +
                     (Convert.ToInt32(cnpj.Substring(5, 1)) * 9) +
                     (Convert.ToInt32(cnpj.Substring(6, 1)) * 8) +
                     (Convert.ToInt32(cnpj.Substring(7, 1)) * 7) +
                     (Convert.ToInt32(cnpj.Substring(8, 1)) * 6) +
                     (Convert.ToInt32(cnpj.Substring(9, 1)) * 5) +
                     (Convert.ToInt32(cnpj.Substring(10, 1)) * 4) +
                     (Convert.ToInt32(cnpj.Substring(11, 1)) * 3) +
                     (Convert.ToInt32(cnpj.Substring(12, 1)) * 2);

            int dig = 11 - dig2 % 11;
            if (dig == 10 || dig == 11) {
              dig = 0;
            }

            if (dig != Convert.ToInt32(cnpj.Substring(13, 1))) {
              return false;
            }

            return true;
          }

          return false;
        }

        return false;
      } catch (Exception) {
        return false;
      }
    }
#endregion

#region Grupo
    /// <summary>
    /// Verifica se o email esta no formato válido
    /// </summary>
    /// <param name="email">endereco de email informado</param>
    /// <returns></returns>
    public static Boolean ValidarEmail(this string email)
    {
      Regex VerificaEMail = new Regex(@"^[A-Za-z0-9](([_\.\-]?[a-zA-Z0-9])*)@([A-Za-z0-9])(([\.\-]?[a-zA-Z0-9])*)\.([A-Za-z]{2,})$");
      return VerificaEMail.IsMatch(email);
    }

    /// <summary>
    /// Verifica se a senha informada esta no padrao de casos validos segundo regra de negócio
    /// </summary>
    /// <param name="senha">senha informada pelo usuario</param>
    /// <returns></returns>
    public static Boolean ValidarSenha(this string senha)
    {
      // Accepts one or more ASCII letters or digits and nothing else. There is no length rule, and
      // an empty string fails.
      Regex VerificaSenha = new Regex(@"^[a-zA-Z0-9]+$");
      return VerificaSenha.IsMatch(senha);
    }
#endregion

#region Números
    /// <summary>
    /// Verifica se a string informada contem apenas digitos numericos
    /// </summary>
    /// <param name="numero">numero informado</param>
    /// <returns></returns>
    public static Boolean ValidarSomenteNumero(this string numero)
    {
      // At least one ASCII digit is required, so an empty string returns false, and signs, spaces
      // or decimal separators fail.
      Regex VerificaNumero = new Regex(@"^[0-9]+$");
      return VerificaNumero.IsMatch(numero);
    }
#endregion

#region utilitarios
    /// <summary>
    /// Only outer whitespace and the characters '-', '.' and '/' are removed. Inner spaces or other
    /// separators survive and later make int.Parse throw.
    /// </summary>
    private static string retiraMascara(string sTexto)
    {
      string sRetorno = sTexto.Trim();

      sRetorno = sRetorno.Replace("-", "");
      sRetorno = sRetorno.Replace(".", "");
      sRetorno = sRetorno.Replace("/", "");

      return sRetorno;
    }
    /// <summary>
    /// Prepends SComplemento once per missing character and never truncates. For example, ("12",
    /// "0", 4) gives "0012" and ("12345", "0", 4) returns "12345".
    /// </summary>
    private static string completaString(string sValor, string SComplemento, int iTamanho)
    {
      string sRetorno = "";
      int iValorTamanho = sValor.Length;

      if (iValorTamanho < iTamanho)
      {
        int iTamanhoAComplementar = iTamanho - iValorTamanho;
        sRetorno = sValor;
        for (int i = 1; i <= iTamanhoAComplementar; i++)
        {
          sRetorno = SComplemento + sRetorno;
        }
      }
      else
      {
        sRetorno = sValor;
      }

      return sRetorno;
    }
#endregion

#region validacoes
    /// <summary>
    /// Valida o Digito Verificador da Agencia Bank of Brasil
    /// Formato esperado NNNN-D
    /// </summary>
    /// <param name="pAgencia"></param>
    /// <returns></returns>
    public static Boolean validaBBAgencia(string pAgencia)
    {
      pAgencia = retiraMascara(pAgencia);

      Boolean bRetorno = true;
      string parte2, sTemp, sDigito;
      int x, iAtual, iCalc;
      int iSoma = 0, iResto = 0;
      // Needs exactly four digits plus the check character after unmasking. Weights 6 to 9 apply
      // left to right, and the digit is the remainder itself, with 10 written as "X". For
      // "1234-3", 1*6 + 2*7 + 3*8 + 4*9 = 80 and 80 % 11 = 3, so it passes. The comparison is
      // case-sensitive, so a lowercase "x" fails.
      if (pAgencia.Length == 5)
      {
        parte2 = pAgencia.Substring(0, 4);
        sTemp = pAgencia.Substring(4, 1);
        for (x = 0; x <= 3; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (6 + (x));
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;
        if (iResto == 10)
        {
          sDigito = "X";
        }
        else
        {
          sDigito = iResto.ToString();
        }
        if (sDigito == sTemp)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    /// <summary>
    /// Valida o DV da conta do Banco do Brasil
    /// Formato: NNNNN-D onde [N..N] é a Conta e o D é o Digito Verificador
    /// </summary>
    /// <param name="pConta"></param>
    /// <returns></returns>
    public static Boolean validaBBContaCorrente(string pConta)
    {
      string sDigito;

      pConta = retiraMascara(pConta);

      Boolean bRetorno = true;
      // Up to nine characters are accepted with no minimum, and an empty string makes Substring
      // throw. The last character is the check digit, and the base is padded to eight digits and
      // weighted 2 to 9 from the left. For "12-4", "00000012" sums to 1*8 + 2*9 = 26 and 26 % 11 =
      // 4, so it passes.
      if (pConta.Length <= 9)
      {
        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        var parte2 = pConta.Substring(0, pConta.Length - 1);
        var verificador = pConta.Substring(pConta.Length - 1, 1);

        if (parte2.Length < 8)
        {
          parte2 = completaString(parte2, "0", 8);
        }

        for (x = 0; x <= 7; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (2 + (x));
          iSoma = iSoma + iCalc;
        }

        iResto = iSoma % 11;
        if (iResto == 10)
        {
          sDigito = "X";
        }
        else
        {
          sDigito = iResto.ToString();
        }
        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else { bRetorno = false; }

        return bRetorno;
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    /// <summary>
    /// Valida DV da Poupança
    /// Formato: NNNNN-D onde [N..N] é a Conta e o D é o Digito Verificador
    /// </summary>
    /// <param name="pConta"></param>
    /// <returns></returns>
    public static Boolean validaBBContaPoupanca(string pConta)
    {
      string sDigito;

      pConta = retiraMascara(pConta);

      Boolean bRetorno = true;
      // Computes the same digit as the checking-account validator above: eight zero-padded base
      // digits, weights 2 to 9, the remainder as the digit and 10 as uppercase "X".
      if (pConta.Length <= 9)
      {
        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        var parte2 = pConta.Substring(0, pConta.Length - 1);
        var verificador = pConta.Substring(pConta.Length - 1, 1);

        if (parte2.Length < 8)
        {
          parte2 = completaString(parte2, "0", 8);
        }

        for (x = 0; x <= 7; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (2 + (x));
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;

        if (iResto == 10)
        {
          sDigito = "X";
        }
        else
        {
          sDigito = iResto.ToString();
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    /// <summary>
    /// Valida DV do Santander Entrada esperada NNNN/NNNNNNN-D
    /// </summary>
    /// <param name="pAgencia">(NNNN) Numero</param>
    /// <param name="pConta">(NNNNNNN-D) Numero - Digito verificador</param>
    /// <returns></returns>
    public static Boolean validaSantander(string pAgencia, string pConta)
    {
      int[] vtPeso = { 9, 7, 3, 1, 9, 7, 1, 3, 1, 9, 7, 3 };
      string sAgencia;
      string sConta;
      Boolean bRetorno = false;
      string sDigito, sAgeConta, sDigitoTratado;
      int x, iAtual, iCalc;
      int iSoma = 0;

      sAgencia = retiraMascara(pAgencia);
      sConta = retiraMascara(pConta);

      // Agency padded to four digits and account base padded to eight give the twelve digits that
      // the twelve weights need.
      if (sAgencia.Length <= 4 && sConta.Length <= 9)
      {
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        // The account's last character is the typed check digit, and an empty account makes
        // Substring throw.
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        sAgencia = completaString(sAgencia, "0", 4);
        parte2 = completaString(parte2, "0", 8);

        sAgeConta = sAgencia + parte2;

        for (x = 0; x <= 11; x++)
        {
          iAtual = int.Parse(sAgeConta.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];

          // A product above 9 (at most 81) adds only its units digit, so 7*9 = 63 adds 3.
          if (iCalc > 9)
          {
            sDigitoTratado = iCalc.ToString();
            sDigitoTratado = sDigitoTratado.Substring(1, 1);
            iSoma = iSoma + int.Parse(sDigitoTratado);
          }
          else
          {
            iSoma = iSoma + iCalc;
          }
        }

        // The sum is at most 108, so these branches keep its units digit. The check digit is 10
        // minus that digit, or 0 when it is 0; a sum of 47 gives 10 - 7 = 3.
        sDigito = iSoma.ToString();

        if (iSoma > 9)
        {
          if (iSoma > 99)
          {
            sDigito = sDigito.Substring(2, 1);
          }
          else
          {
            sDigito = sDigito.Substring(1, 1);
          }
        }

        if (int.Parse(sDigito) > 0)
        {
          sDigito = (10 - int.Parse(sDigito)).ToString();
        }
        else
        {
          sDigito = "0";
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }

      return bRetorno;
    }

    /// <summary>
    /// Valida o Digito Verificador da Conta do Citibank
    /// Conta: (NNNNNNNNNN-D) Numero - Digito verificador
    /// </summary>
    /// <param name="pConta"></param>
    /// <returns></returns>
    public static Boolean validaCitibankConta(string pConta)
    {
      string sDigito;

      pConta = retiraMascara(pConta);

      Boolean bRetorno = true;
      if (pConta.Length <= 11)
      {
        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        var parte2 = pConta.Substring(0, pConta.Length - 1);
        var verificador = pConta.Substring(pConta.Length - 1, 1);

        // The base is padded to ten digits and weighted 11 down to 2. Remainders 0 and 1 give
        // digit 0 and others give 11 minus the remainder, so the result is always a single digit.
        if (parte2.Length < 10)
        {
          parte2 = completaString(parte2, "0", 10);
        }

        for (x = 0; x <= 9; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (11 - (x));
          iSoma = iSoma + iCalc;
        }

        iResto = iSoma % 11;
        if (iResto > 1)
        {
          sDigito = (11 - (iResto)).ToString();
        }
        else
        {
          sDigito = "0";
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }

        return bRetorno;
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    public static Boolean validaCaixaEconomica(string pAgencia, string pTipo, string pConta)
    {
      string sAgencia;
      string sTipo;
      string sConta;

      sAgencia = retiraMascara(pAgencia);
      sTipo = retiraMascara(pTipo);
      sConta = retiraMascara(pConta);

      Boolean bRetorno = true;
      if (sConta.Length <= 9 && sAgencia.Length <= 4)
      {
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        if (parte2.Length < 8)
        {
          parte2 = completaString(parte2, "0", 8);
        }

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;
        string sTemp, sDigito;

        // Agency padded to 4 and type padded to 3 form seven digits weighted 8 down to 2. The
        // type's length is unchecked, and only the first seven characters of this string are read.
        sTemp = completaString(sAgencia, "0", 4) + completaString(sTipo, "0", 3);

        for (x = 0; x <= 6; x++)
        {
          iAtual = int.Parse(sTemp.Substring(x, 1));
          iCalc = iAtual * (8 - (x));
          iSoma = iSoma + iCalc;
        }

        // The account base, padded to eight digits, is weighted 9 down to 2 and added to the same
        // sum.
        for (x = 0; x <= 7; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (9 - (x));
          iSoma = iSoma + iCalc;
        }

        // Multiplying by 10 before the remainder yields the digit directly, and 10 maps to 0, so
        // the digit is always 0 to 9.
        iResto = iSoma * 10 % 11;
        if (iResto == 10)
        {
          sDigito = "0";
        }
        else
        {
          sDigito = iResto.ToString();
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    public static Boolean validaBradescoAgencia(string pAgencia)
    {
      string sDigito;

      string sAgencia = retiraMascara(pAgencia);
      Boolean bRetorno = true;
      if (sAgencia.Length <= 5)
      {
        var parte2 = sAgencia.Substring(0, sAgencia.Length - 1);
        var verificador = sAgencia.Substring(sAgencia.Length - 1, 1);

        if (parte2.Length < 4)
        {
          parte2 = completaString(parte2, "0", 4);
        }

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        // The base is padded to four digits and weighted 5 down to 2. Remainder 0 gives "0" and
        // otherwise 11 minus it, so remainder 1 produces "10", written as uppercase "P".
        for (x = 0; x <= 3; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * (5 - (x));
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;
        sDigito = iResto == 0 ? "0" : (11 - (iResto)).ToString();

        if (sDigito == "10")
        {
          sDigito = "P";
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }

      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }
    public static Boolean validaBradescoContaCorrente(string pConta)
    {
      Boolean bRetorno = true;
      string sDigito;
      string sConta;

      // Weights for the eight padded base digits. With at most eight characters in total, the base
      // has at most seven digits, so the first weight always meets a padding zero.
      int[] vtPeso = { 3, 2, 7, 6, 5, 4, 3, 2 };

      sConta = retiraMascara(pConta);
      if (sConta.Length <= 8)
      {
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        if (parte2.Length < 8)
        {
          parte2 = completaString(parte2, "0", 8);
        }

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        for (x = 0; x <= 7; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;
        // Remainder 0 gives "0", remainder 1 would give 10 and becomes "P", and others give 11
        // minus the remainder.
        if (iResto > 0)
        {
          if (iResto == 1)
          {
            sDigito = "P";
          }
          else
          {
            sDigito = (11 - (iResto)).ToString();
          }
        }
        else
        {
          sDigito = "0";
        }

        // A computed "P" also matches a typed "0", so both forms are accepted for remainder 1.
        if (sDigito == verificador || (sDigito == "P" && verificador == "0"))
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }
    public static Boolean validaItau(string pAgencia, string pConta)
    {
      int[] vtPeso = { 2, 1, 2, 1, 2, 1, 2, 1, 2 };

      string sAgencia;
      string sConta;
      sAgencia = retiraMascara(pAgencia);
      sConta = retiraMascara(pConta);

      Boolean bRetorno = true;
      if (sAgencia.Length <= 4 && sConta.Length <= 6)
      {
        string sDigito;
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        if (parte2.Length < 5)
        {
          parte2 = completaString(parte2, "0", 5);
        }
        if (sAgencia.Length < 4)
        {
          sAgencia = completaString(sAgencia, "0", 4);
        }

        // Agency (four digits) and account base (five) give nine digits for the alternating
        // weights 2 and 1.
        var sTemp = sAgencia + parte2;

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        for (x = 0; x <= 8; x++)
        {
          string sAux;

          iAtual = int.Parse(sTemp.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];
          // A product above 9, at most 18, is replaced by the sum of its digits, so 2*7 = 14
          // becomes 1 + 4 = 5.
          if (iCalc > 9)
          {
            var sTempAux = iCalc.ToString();
            sAux = sTempAux.Substring(1, 1);
            sTempAux = sTempAux.Substring(0, 1);
            iCalc = int.Parse(sTempAux) + int.Parse(sAux);
          }
          iSoma = iSoma + iCalc;
        }

        // The check digit is 10 minus the sum's last digit, or 0 when the sum is a multiple of 10.
        iResto = iSoma % 10;

        if (iResto > 0)
        {
          sDigito = (10 - iResto).ToString();
        }
        else
        {
          sDigito = "0";
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }

    public static Boolean validaBRB(string pConta)
    {
      // Weights for the nine zero-padded base digits of an account of up to ten characters.
      int[] vtPeso = { 2, 9, 8, 7, 6, 5, 4, 3, 2 };
      string sConta;
      Boolean bRetorno = true;

      sConta = retiraMascara(pConta);
      if (sConta.Length <= 10)
      {
        string sDigito;
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        if (parte2.Length < 9)
        {
          parte2 = completaString(parte2, "0", 9);
        }

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        for (x = 0; x <= 8; x++)
        {
          iAtual = int.Parse(parte2.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;

        // Remainders 0 and 1 give digit 0, others 11 minus the remainder.
        if (iResto.Equals(0) || iResto.Equals(1))
        {
          sDigito = "0";
        }
        else
        {
          sDigito = (11 - iResto).ToString();
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }
    public static Boolean validaHSBC(string pAgencia, string pConta)
    {
      // Weights for four agency digits followed by six account-base digits, ten positions in all.
      int[] vtPeso = { 8, 9, 2, 3, 4, 5, 6, 7, 8, 9 };
      string sAgencia;
      string sConta;
      sAgencia = retiraMascara(pAgencia);
      sConta = retiraMascara(pConta);

      Boolean bRetorno = true;

      if (sAgencia.Length <= 4 && sConta.Length <= 7)
      {
        string sDigito;
        var parte2 = sConta.Substring(0, sConta.Length - 1);
        var verificador = sConta.Substring(sConta.Length - 1, 1);

        if (sAgencia.Length < 4)
        {
          sAgencia = completaString(sAgencia, "0", 4);
        }

        if (parte2.Length < 6)
        {
          parte2 = completaString(parte2, "0", 6);
        }

        var sTemp = sAgencia + parte2;

        int x, iAtual, iCalc;
        int iSoma = 0, iResto = 0;

        for (x = 0; x <= 9; x++)
        {
          iAtual = int.Parse(sTemp.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 11;
        // Unlike the other mod-11 checks here, the digit is the remainder itself, with 0 and 10
        // both written as "0".
        if (iResto == 0 || iResto == 10)
        {
          sDigito = "0";
        }
        else
        {
          sDigito = iResto.ToString();
        }

        if (sDigito == verificador)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }

      return bRetorno;
    }
    public static Boolean validaBanrisulAgencia(string pAgencia)
    {
      string sAgencia;

      sAgencia = retiraMascara(pAgencia);

      Boolean bRetorno = true;

      if (sAgencia.Length <= 6)
      {
        string sTemp, sDigito, sDigito1;
        int x, iAtual, iCalc, iCalc2;
        int iSoma = 0, iResto = 0;
        int[] vtPeso = { 1, 2, 1, 2 };
        int[] vtPeso2 = { 6, 5, 4, 3, 2 };

        // The last two characters are both check digits and the loop reads four base digits. So
        // the input must be exactly six characters after unmasking, and shorter strings make
        // Substring throw.
        sTemp = sAgencia.Substring(0, sAgencia.Length - 2);
        sDigito = sAgencia.Substring(sAgencia.Length - 2, 2);

        // First digit: weights 1, 2, 1, 2, with two-digit products reduced to their digit sum,
        // then 10 minus the remainder mod 10, or 0.
        for (x = 0; x <= 3; x++)
        {
          iAtual = int.Parse(sTemp.Substring(x, 1));
          iCalc = iAtual * vtPeso[x];
          if (iCalc > 9)
          {
            var sTempAux = iCalc.ToString();
            string sAux;
            sAux = sTempAux.Substring(1, 1);
            sTempAux = sTempAux.Substring(0, 1);
            iCalc = int.Parse(sTempAux) + int.Parse(sAux);
          }
          iSoma = iSoma + iCalc;
        }
        iResto = iSoma % 10;

        if (iResto == 0)
        {
          sDigito1 = "0";
        }
        else
        {
          sDigito1 = (10 - iResto).ToString();
        }

        sTemp = sTemp + sDigito1;

        iSoma = 0;

        // Second digit: the four base digits plus the first check digit, weighted 6 down to 2,
        // with the remainder mod 11 taken from 11. The two digits are then compared as one string.
        for (x = 0; x <= 4; x++)
        {
          iAtual = int.Parse(sTemp.Substring(x, 1));
          iCalc2 = iAtual * vtPeso2[x];
          iSoma = iSoma + iCalc2;
        }
        iResto = iSoma % 11;
        sDigito1 = sDigito1 + (11 - iResto).ToString();

        if (sDigito1 == sDigito)
        {
          bRetorno = true;
        }
        else
        {
          bRetorno = false;
        }
      }
      else
      {
        bRetorno = false;
      }
      return bRetorno;
    }
    public static Boolean validaBanrisulContaCorrente(string pConta)
    {
      return false;
    }
#endregion
  }
}
