/*
 * Converts objects to and from text. Data contract types go to XML through DataContractSerializer,
 * a NameValueCollection goes to SOAP through SoapFormatter, and a JSON text holding several
 * objects is split into one dictionary per object. On the JSON path, RetornarListaPosicoesChaves
 * first finds where each object starts, then each slice between those offsets is read with
 * Newtonsoft.Json. The SOAP and JSON readers report failure by returning an empty string or null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using System.Xml;
using Newtonsoft.Json;

namespace Symelix.CCR.Utilitarios
{
    public static class Serializadores
    {
        public static string Serialize<T>(this T obj)
        {
            // Uses the runtime type rather than T, so a derived object is written with its own
            // contract; a null obj fails here.
            var dsc = new DataContractSerializer(obj.GetType());
            using (var writer = new StringWriter())
            using (var textWriter = new XmlTextWriter(writer))
            {
                dsc.WriteObject(textWriter, obj);
                return writer.ToString();
            }
        }

        public static T Deserialize<T> (this string serialized)
        {
            var dsc = new DataContractSerializer(typeof(T));
            using (var reader = new StringReader(serialized))
            using (var textReader = new XmlTextReader(reader))
            {
                // A DOCTYPE in the input makes the read fail, and with no resolver no external
                // resource is loaded while reading.
                textReader.DtdProcessing = DtdProcessing.Prohibit;
                textReader.XmlResolver = null;
                return (T) dsc.ReadObject(textReader);
            }
        }

        public static string SerializeNameValueCollection(this NameValueCollection nameValueCollection)
        {
            try
            {
                // Null input and any failure both yield an empty string, and
                // DeserializeNameValueCollection turns an empty string into null, so a null
                // collection round-trips to null.
                if (nameValueCollection == null)
                    return string.Empty;

                var objStream = new MemoryStream();

                var objSoapFormatter = new SoapFormatter();

                objSoapFormatter.Serialize(objStream, nameValueCollection);

                objStream.Seek(0, SeekOrigin.Begin);

                var objStreamReader = new StreamReader(objStream);

                var sValue = objStreamReader.ReadToEnd();

                objStream.Close();

                return sValue;
            }
            catch
            {
                return string.Empty;
            }
        }

        public static NameValueCollection DeserializeNameValueCollection (this string serializedNameValueCollection)
        {
            try
            {
                var objMemoryStream = new MemoryStream();

                var objStreamWriter = new StreamWriter(objMemoryStream);

                objStreamWriter.Write(serializedNameValueCollection);

                // Flush pushes the buffered text into the stream before it is rewound; without it
                // the formatter would read an empty stream.
                objStreamWriter.Flush();

                objMemoryStream.Seek(0, SeekOrigin.Begin);

                var objSoapFormatter = new SoapFormatter();

                var col = (NameValueCollection)objSoapFormatter.Deserialize(objMemoryStream);

                objMemoryStream.Close();

                return col;
            }
            catch
            {
                return null;
            }
        }

        public static List<Dictionary<string, object>> DeserializeJsonString(this string JsonString)
        {
            List<Dictionary<string, object>> dados = new List<Dictionary<string, object>>();

            try
            {
                // Example: for [{"a":1},{"b":{"c":2}}] the offsets are 1 and 9. The first piece is
                // Substring(1, 9-1-1) = {"a":1}, with the -1 dropping the comma. The last piece
                // runs to the end, closing bracket included. Text with no brace gives an empty
                // list; a null text or a piece that fails to parse gives null.
                List<int> indices = RetornarListaPosicoesChaves(JsonString);

                for (int i = 0; i < indices.Count; i++)
                {
                    string tmpStr;
                    if (i == indices.Count - 1)
                        tmpStr = JsonString.Substring(indices[i], JsonString.Length - indices[i]);
                    else
                        tmpStr = JsonString.Substring(indices[i], indices[i + 1] - indices[i] - 1);

                    // Reads the object at the start of the piece; a separator or closing bracket after it is left unread.
                    var itemDeserializado = JsonSerializer.CreateDefault().Deserialize<Dictionary<string, object>>(new JsonTextReader(new StringReader(tmpStr)));
                    // Nested objects and arrays stay as Newtonsoft JObject and JArray values
                    // inside each dictionary.
                    dados.Add(itemDeserializado);
                }
            }
            catch
            {
                return null;
            }

            return dados;
        }
        /// <summary>
        /// Returns the offset of each opening brace that begins an object, scanning past that
        /// object's closing brace before searching again.
        /// </summary>
        private static List<int> RetornarListaPosicoesChaves(string Json)
        {
            List<int> indices = new List<int>();
            int startIndex, TextLength, searchIndex, searchTextLength;

            TextLength = Json.Length;
            startIndex = 0;
            searchTextLength = 0;

            // The loop stops when no brace remains. If an object never closes, the inner scan
            // reaches the end and startIndex passes TextLength.
            for (searchIndex = 0; startIndex <= TextLength && searchIndex > -1; startIndex = searchIndex + 1)
            {
                searchTextLength = TextLength - startIndex;
                searchIndex = Json.IndexOf("{", startIndex, searchTextLength);
                if (searchIndex == -1)
                    break;
                indices.Add(searchIndex);

                // The search goes on after the object's closing brace, so braces nested in it or quoted in its text start no item.
                bool entreAspas = false;
                for (int profundidade = 0; searchIndex < TextLength; searchIndex++)
                {
                    char caractere = Json[searchIndex];
                    // Inside a string, a backslash skips the next character, so an escaped quote
                    // does not end the string.
                    if (entreAspas && caractere == '\\')
                        searchIndex++;
                    else if (caractere == '"')
                        entreAspas = !entreAspas;
                    else if (!entreAspas && caractere == '{')
                        profundidade++;
                    else if (!entreAspas && caractere == '}' && --profundidade == 0)
                        break;
                }
            }

            return indices;
        }


         
    }
}
