/*
 * Reads the item service's address from the "ItemService" policy setting and wraps it in a private
 * proxy that calls the service over raw HTTP. Each of the three operations goes through the
 * generic Call, which builds a SOAP envelope holding barcode, cuid and accessKey, posts it, finds
 * the operation's Result element in the reply and reads a data set from it. GetItemMaster then
 * copies that data set's tables onto ItemMaster by property name. The address is read once per
 * proxy, so a changed setting reaches only proxies made later.
 */
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using VeldeBex.Security.Business;

namespace IXLEDEX.ServiceClient
{
    /// <summary>
    /// Client of the head office's item service. The service's address is the "ItemService"
    /// policy setting; each call is a SOAP request to that address.
    /// </summary>
    public class ItemServiceClient
    {
        /// <summary>
        /// Namespace of the request elements, of the SOAPAction header and of the Result element
        /// searched for in the reply; all three must match the service's namespace.
        /// </summary>
        private const string ServiceNamespace = "http://tempuri.org/";

        /// <summary>
        /// A proxy that sends its calls to the address of the "ItemService" policy setting.
        /// </summary>
        public IItemService GetItemServiceProxy()
        {
            // The cast fails with InvalidCastException for a setting that is not a string, while a
            // null setting passes here and is refused only at the first call.
            return new ItemServiceProxy((string)PolicySettingReader.Read("ItemService"));
        }

        /// <summary>
        /// Its only state is the address, so one proxy can serve any number of calls in turn.
        /// </summary>
        private class ItemServiceProxy : IItemService
        {
            private readonly string _address;

            public ItemServiceProxy(string address)
            {
                _address = address;
            }

            public ItemStock GetItemStock(string barcode, string cuid, string accessKey)
            {
                return Call("GetItemStock", barcode, cuid, accessKey);
            }

            public ItemStock GetItemStockInSameCity(string barcode, string cuid, string accessKey)
            {
                return Call("GetItemStockInSameCity", barcode, cuid, accessKey);
            }

            /// <summary>
            /// The answer's tables by their names; a table the answer lacks is left empty.
            /// </summary>
            public IXLEDEX.POS.Invoice.ItemMaster GetItemMaster(string barcode, string cuid, string accessKey)
            {
                // A plain DataSet is filled here because ItemMaster's tables are taken out by name
                // afterwards.
                DataSet data = Call("GetItemMaster", barcode, cuid, accessKey, new DataSet());
                IXLEDEX.POS.Invoice.ItemMaster master = new IXLEDEX.POS.Invoice.ItemMaster();
                // For each writable property P, the table named P is assigned as it stands in the
                // reply's data set; when the reply has no such table, a new empty table named P is
                // assigned.
                foreach (System.Reflection.PropertyInfo table in typeof(IXLEDEX.POS.Invoice.ItemMaster).GetProperties())
                {
                    // Read-only properties are skipped because SetValue would throw on them; every
                    // writable property must accept a DataTable.
                    if (table.CanWrite)
                        table.SetValue(master, data.Tables.Contains(table.Name) ? data.Tables[table.Name] : new DataTable(table.Name), null);
                }
                return master;
            }

            /// <summary>
            /// Posts the operation to the service and reads the returned data set; a service that
            /// does not answer throws a WebException to the caller.
            /// </summary>
            private ItemStock Call(string operation, string barcode, string cuid, string accessKey)
            {
                // A new ItemStock on each call keeps the rows of separate replies apart.
                return Call(operation, barcode, cuid, accessKey, new ItemStock());
            }

            /// <summary>
            /// Fills the given data set and returns that same object.
            /// </summary>
            private T Call<T>(string operation, string barcode, string cuid, string accessKey, T stock) where T : DataSet
            {
                // This check runs before any network work, so a missing setting fails here and not
                // as a URI error.
                if (string.IsNullOrEmpty(_address))
                    throw new InvalidOperationException("The item service address (policy setting 'ItemService') is not set.");

                string body = BuildEnvelope(operation, barcode, cuid, accessKey);
                // The cast assumes an http or https address; any other scheme makes a request that
                // is not an HttpWebRequest.
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(_address);
                request.Method = "POST";
                request.ContentType = "text/xml; charset=utf-8";
                // The header value is quoted: for "GetItemStock" it is the namespace followed by
                // "IItemService/GetItemStock", inside double quotes.
                request.Headers.Add("SOAPAction", "\"" + ServiceNamespace + "IItemService/" + operation + "\"");
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                // The length is the UTF-8 byte count, which is larger than the character count
                // when a value holds non-ASCII text.
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }

                XmlDocument response = new XmlDocument();
                // GetResponse throws WebException on an HTTP error status, such as a SOAP fault
                // sent with status 500, so the fault's body is never read here.
                using (WebResponse webResponse = request.GetResponse())
                using (Stream stream = webResponse.GetResponseStream())
                {
                    response.Load(stream);
                }

                // The match is by local name and namespace anywhere in the reply; the XmlNodeList
                // indexer gives null when nothing matches.
                XmlNode result = response.GetElementsByTagName(operation + "Result", ServiceNamespace)[0];
                if (result == null)
                    throw new InvalidOperationException("The item service answered without " + operation + "Result.");
                XmlNode diffgram = null;
                // If there are several children named diffgram, the last one is kept, whatever its
                // namespace.
                foreach (XmlNode child in result.ChildNodes)
                {
                    if (child.LocalName == "diffgram")
                        diffgram = child;
                }
                // A diffgram is read together with its row states. Without one, the Result element
                // is read with any inline schema ignored, so data lands only in tables and columns
                // the data set already defines.
                if (diffgram != null)
                    stock.ReadXml(new XmlNodeReader(diffgram), XmlReadMode.DiffGram);
                else
                    stock.ReadXml(new XmlNodeReader(result), XmlReadMode.IgnoreSchema);
                return stock;
            }

            private static string BuildEnvelope(string operation, string barcode, string cuid, string accessKey)
            {
                StringBuilder text = new StringBuilder();
                // The declaration is left out because a writer over a StringBuilder would declare
                // utf-16, which clashes with the utf-8 content type.
                using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("s", "Envelope", "http://schemas.xmlsoap.org/soap/envelope/");
                    writer.WriteStartElement("s", "Body", "http://schemas.xmlsoap.org/soap/envelope/");
                    writer.WriteStartElement(operation, ServiceNamespace);
                    // XmlWriter escapes the values, so markup characters in a barcode or key
                    // cannot break the envelope.
                    writer.WriteElementString("barcode", ServiceNamespace, barcode);
                    writer.WriteElementString("cuid", ServiceNamespace, cuid);
                    writer.WriteElementString("accessKey", ServiceNamespace, accessKey);
                    // These close the operation element, then Body, then Envelope.
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                // The text is read only after the writer is disposed, so all of it has been
                // flushed.
                return text.ToString();
            }
        }
    }
}
