// Stand-in for the head office, a host that is not rebuilt. It stages an upload for a store in the
// web database as the head office's data exchange leaves one for the store to receive: one package
// of the events it is given, each a DataSet of the rows its handler reads.
//   mono HeadOffice.exe <store CUID> <EVENT>=<table file>[,<table file>...] [<EVENT>=... ...]
// A table file is tab-separated text named after the table the event's handler reads (Reason.txt),
// its first line the column names (ReasonId, Reason, Type, IsExtinct), a row a line. An empty field is
// sent as null, as a head-office package leaves a null column out. A column named @Name (@LayoutData)
// holds bytes: each of its fields names a file whose bytes are sent. The web database is the
// connection WebDB of VeldeBex.config beside the program.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using Ionic.Zip;

namespace HeadOffice
{
    public static class Stager
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: HeadOffice.exe <store CUID> <EVENT>=<table file>[,<table file>...] [<EVENT>=... ...]\n"
                    + "  a table file: tab-separated text named after the table (Reason.txt), its first line the column\n"
                    + "  names, a row a line; an empty field is sent as null; a column named @Name holds bytes, each\n"
                    + "  field naming the file whose bytes it sends");
                return 2;
            }
            List<KeyValuePair<string, DataSet>> events = new List<KeyValuePair<string, DataSet>>();
            for (int i = 1; i < args.Length; i++)
            {
                string[] eventFiles = args[i].Split(new[] { '=' }, 2);
                DataSet rows = new DataSet();
                foreach (string tableFile in eventFiles[1].Split(','))
                {
                    string[] lines = File.ReadAllLines(tableFile);
                    DataTable table = rows.Tables.Add(Path.GetFileNameWithoutExtension(tableFile));
                    foreach (string column in lines[0].Split('\t'))
                        if (column.StartsWith("@"))
                            table.Columns.Add(column.Substring(1), typeof(byte[]));
                        else
                            table.Columns.Add(column);
                    for (int line = 1; line < lines.Length; line++)
                        if (lines[line].Length > 0)
                        {
                            string[] fields = lines[line].Split('\t');
                            object[] values = new object[fields.Length];
                            for (int c = 0; c < fields.Length; c++)
                                if (fields[c].Length > 0)
                                    values[c] = table.Columns[c].DataType == typeof(byte[]) ? File.ReadAllBytes(fields[c]) : (object)fields[c];
                            table.Rows.Add(values);
                        }
                }
                events.Add(new KeyValuePair<string, DataSet>(eventFiles[0], rows));
            }
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "VeldeBex.config") };
            string web = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).ConnectionStrings.ConnectionStrings["WebDB"].ConnectionString;
            int id = Stage(web, args[0], events);
            Console.WriteLine("Upload {0} staged for {1}.", id, args[0]);
            return 0;
        }

        /// <summary>
        /// Stages one upload for the store: the package (per event its DataSet written with its schema
        /// and its EventMetaData, the files zipped), its DataExchange row from the store's parent in
        /// the uploaded state (status 10, signed as the store reads it) and its DataExchangeFile.
        /// Returns the DataExchange row's id.
        /// </summary>
        public static int Stage(string webConnectionString, string storeCUID, IList<KeyValuePair<string, DataSet>> events)
        {
            using (SqlConnection connection = new SqlConnection(webConnectionString))
            {
                connection.Open();
                SqlCommand site = new SqlCommand("SELECT ParentCUID, CP FROM Site WHERE CUID = @CUID", connection);
                site.Parameters.AddWithValue("@CUID", storeCUID);
                string parentCUID, cp;
                using (SqlDataReader reader = site.ExecuteReader())
                {
                    if (!reader.Read())
                        throw new InvalidOperationException("The web database has no site " + storeCUID + ".");
                    parentCUID = reader.GetString(0);
                    cp = reader.GetString(1);
                }
                SqlCommand next = new SqlCommand("SELECT ISNULL(MAX(DXSendId), 0) + 1 FROM DataExchange WHERE SenderCUID = @Sender", connection);
                next.Parameters.AddWithValue("@Sender", parentCUID);
                int dxSendId = Convert.ToInt32(next.ExecuteScalar());

                List<string> names = new List<string>();
                MemoryStream package = new MemoryStream();
                using (ZipFile zip = new ZipFile())
                {
                    for (int i = 0; i < events.Count; i++)
                    {
                        string eventName = events[i].Key;
                        DataSet data = events[i].Value.Copy();
                        DataTable metaData = data.Tables.Add("EventMetaData");
                        metaData.Columns.Add("MetaData");
                        metaData.Columns.Add("Value");
                        metaData.Rows.Add("Sender", parentCUID);
                        metaData.Rows.Add("Receiver", storeCUID);
                        metaData.Rows.Add("EventName", eventName);
                        metaData.Rows.Add("Sequence", i + 1);
                        MemoryStream xml = new MemoryStream();
                        data.WriteXml(xml, XmlWriteMode.WriteSchema);
                        zip.AddEntry(parentCUID + "_" + storeCUID + "_" + (i + 1).ToString().PadLeft(6, '0') + "_" + eventName + ".xml", xml.ToArray());
                        if (!names.Contains(eventName))
                            names.Add(eventName);
                    }
                    zip.Save(package);
                }

                SqlCommand insert = new SqlCommand("INSERT INTO DataExchange (DXSendId, SenderCUID, ReceiverCUID, Status, Signature, CP, DxEvents, CreatedOn)"
                    + " VALUES (@DXSendId, @Sender, @Receiver, 10, HASHBYTES('MD5', @Signature), @CP, @DxEvents, GETDATE()); SELECT MAX(Id) FROM DataExchange WHERE SenderCUID = @Sender AND DXSendId = @DXSendId", connection);
                insert.Parameters.AddWithValue("@DXSendId", dxSendId);
                insert.Parameters.AddWithValue("@Sender", parentCUID);
                insert.Parameters.AddWithValue("@Receiver", storeCUID);
                insert.Parameters.AddWithValue("@Signature", "10" + dxSendId);
                insert.Parameters.AddWithValue("@CP", cp);
                insert.Parameters.AddWithValue("@DxEvents", string.Join(",", names));
                int id = Convert.ToInt32(insert.ExecuteScalar());
                SqlCommand file = new SqlCommand("INSERT INTO DataExchangeFile (DataExchangeId, FileData) VALUES (@Id, @FileData)", connection);
                file.Parameters.AddWithValue("@Id", id);
                file.Parameters.Add("@FileData", SqlDbType.VarBinary, -1).Value = package.ToArray();
                file.ExecuteNonQuery();
                return id;
            }
        }
    }
}
