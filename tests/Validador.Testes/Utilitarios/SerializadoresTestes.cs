/*
 * Round-trips a list through DataContract XML and a NameValueCollection through SOAP formatting.
 * It also parses JSON text into a list of dictionaries.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Symelix.CCR.Utilitarios;
using Xunit;

namespace Validador.Testes.Utilitarios
{
    public class SerializadoresTestes
    {
        [Fact]
        public void DataContractIdaEVolta()
        {
            var lista = new List<string> { "a", "b" };
            string xml = lista.Serialize();
            Assert.Contains("<string>b</string>", xml);
            Assert.Equal(lista, xml.Deserialize<List<string>>());
        }

        [Fact]
        public void NameValueCollectionSoapIdaEVolta()
        {
            var col = new NameValueCollection { { "cfdf", "0712345600123" }, { "uf", "DF" } };
            var volta = col.SerializeNameValueCollection().DeserializeNameValueCollection();
            Assert.Equal("0712345600123", volta["cfdf"]);
            Assert.Equal("DF", volta["uf"]);
            // A null collection serializes to an empty string, and text that is not a serialized
            // collection deserializes to null.
            Assert.Equal(string.Empty, ((NameValueCollection)null).SerializeNameValueCollection());
            Assert.Null("abc".DeserializeNameValueCollection());
        }

        [Fact]
        public void JsonListaDeObjetos()
        {
            // Objects separated by commas without brackets are still read as a list. Whole numbers
            // come back as long, hence 1L.
            var itens = "{\"a\":1},{\"b\":\"x\",\"c\":2}".DeserializeJsonString();
            Assert.Equal(2, itens.Count);
            Assert.Equal(1L, itens[0]["a"]);
            Assert.Equal("x", itens[1]["b"]);
            // Truncated JSON gives null instead of throwing.
            Assert.Null("{\"a\":".DeserializeJsonString());

            // A nested object stays a JObject, and a "}" inside a string value does not end the
            // object early.
            var lista = "[{\"a\":{\"b\":1}}, {\"c\":\"x}\"}]".DeserializeJsonString();
            Assert.Equal(2, lista.Count);
            Assert.Equal(1L, (long)((Newtonsoft.Json.Linq.JObject)lista[0]["a"])["b"]);
            Assert.Equal("x}", lista[1]["c"]);
        }
    }
}
