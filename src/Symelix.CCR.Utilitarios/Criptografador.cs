/*
 * Encrypts and decrypts strings with AES, deriving both the key and the IV from a password through
 * Rfc2898DeriveBytes, and carries the ciphertext as Base64. In the URL-friendly form, + and / are
 * swapped for - and _. The extension overloads read the password from the SenhaCriptografia app
 * setting. The explicit overloads take the password as an argument, and both sides of a round trip
 * must use the same password and uriAmigavel flag.
 */
using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Symelix.CCR.Utilitarios {
  public static class Criptografador
  {
    /// <summary>
    /// Read from AppSettings on every access. A missing or empty value throws, which
    /// CriptografarCahve and an enabled Criptografar pass on, while Descriptografar(this string)
    /// swallows it.
    /// </summary>
    private static string senhaCriptografia {
      get {
        string senha = ConfigurationManager.AppSettings["SenhaCriptografia"];
        if (string.IsNullOrEmpty(senha)) {
          throw new Exception("SenhaCriptografia não encontrada no arquivo de configuração!");
        }
        return senha;
      }
    }

    public static string Criptografar(this string input) {
      // When the CriptografarURLs setting is off, the text comes back unencrypted.
      // CriptografarCahve below skips this check.
      if (!Configuracao.CriptografarURLs) {
        return input;
      }

      return Criptografar(input, senhaCriptografia, true);
    }
    public static string CriptografarCahve(this string input) {
      return Criptografar(input, senhaCriptografia, true);
    }
    public static string Criptografar(string input, string senha, bool uriAmigavel) {
      // The password doubles as the salt, and Rfc2898DeriveBytes rejects salts under 8 bytes, so
      // short passwords are padded with 'z'; for example, "abc" becomes "abczzzzz".
      // Descriptografar pads the same way.
      if (senha.Length < 8) {
        senha = (senha + "zzzzzzzz").Substring(0, 8);
      }

      byte[] inputBytes = Encoding.UTF8.GetBytes(input);
      byte[] saltBytes = Encoding.UTF8.GetBytes(senha);

      var resposta = "";

      using (var aes = new AesManaged()) {
        var rfc = new Rfc2898DeriveBytes(
          senha,
          saltBytes
        );

        // AesManaged gives 128-bit blocks and a 256-bit maximum key, so this takes 32 key bytes
        // and then 16 IV bytes from one derivation. Decryption must request them in the same order
        // to get matching values.
        aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
        aes.KeySize = aes.LegalKeySizes[0].MaxSize;

        aes.Key = rfc.GetBytes(aes.KeySize / 8);
        aes.IV = rfc.GetBytes(aes.BlockSize / 8);

        using (var encryptor = aes.CreateEncryptor()) {
          using (MemoryStream ms = new MemoryStream()) {
            using (CryptoStream writer = new CryptoStream(ms, encryptor, CryptoStreamMode.Write)) {
              writer.Write(inputBytes, 0, inputBytes.Length);
              writer.Flush();
              // Closing the CryptoStream writes the final padded block, which would be lost if ms
              // were read earlier. ToArray still works on the closed MemoryStream.
              writer.Close();

              byte[] encryptedBytes = ms.ToArray();
              resposta = Convert.ToBase64String(encryptedBytes);
            }
          }
        }
      }

      if (uriAmigavel) {
        resposta = resposta
          .Replace("+", "-")
          .Replace("/", "_");
      }

      return resposta;
    }

    public static string Descriptografar(this string input) {
      try {
        return Descriptografar(input, senhaCriptografia, true);
      } catch {
        return input;
      }
    }
    public static string Descriptografar(string input, string senha, bool uriAmigavel) {
      if (senha.Length < 8) {
        senha = (senha + "zzzzzzzz").Substring(0, 8);
      }

      if (uriAmigavel) {
        input = input
          .Replace("-", "+")
          .Replace("_", "/");
      }

      byte[] inputBytes = Convert.FromBase64String(input);
      byte[] saltBytes = Encoding.UTF8.GetBytes(senha);

      var resposta = "";
      using (var aes = new AesManaged()) {
        var rfc = new Rfc2898DeriveBytes(
          senha,
          saltBytes
        );

        aes.BlockSize = aes.LegalBlockSizes[0].MaxSize;
        aes.KeySize = aes.LegalKeySizes[0].MaxSize;

        aes.Key = rfc.GetBytes(aes.KeySize / 8);
        aes.IV = rfc.GetBytes(aes.BlockSize / 8);

        using (var decryptor = aes.CreateDecryptor()) {
          using (MemoryStream ms = new MemoryStream()) {
            using (CryptoStream writer = new CryptoStream(ms, decryptor, CryptoStreamMode.Write)) {
              writer.Write(inputBytes, 0, inputBytes.Length);
              writer.Flush();
              writer.Close();

              byte[] decryptedBytes = ms.ToArray();
              resposta = Encoding.UTF8.GetString(decryptedBytes, 0, decryptedBytes.Length);
            }
          }
        }
      }

      return resposta;
    }

    public static bool IsBase64String(this string str) {
      // Base64 length is a multiple of 4. URL-friendly output fails this check unless - and _ are
      // swapped back first, and an empty string passes.
      if ((str.Length % 4) != 0) {
        return false;
      }

      try {
        Convert.FromBase64String(str);
        return true;
      } catch {
        return false;
      }
    }
  }
}
