// Stand-in for the RIS data store and its web service (Velneto.RISr2.Datastore): rounds, group types and archived documents, read from the back end's data file.
using System;
using System.Data;
using System.IO;
using System.Linq;
using Velneto.RISr2.Datastore.WebReference;

namespace Velneto.RISr2.Datastore
{
    public static class RISDataStore
    {
        private static ServiceWse instance;

        public static ServiceWse getInstance()
        {
            return instance ?? (instance = new ServiceWse(ServiceWse.DataFile));
        }
    }
}

namespace Velneto.RISr2.Datastore.WebReference
{
    public class ServiceWse
    {
        private readonly DataSet[] lookupTables = { new MMRound(), new MassScreeningType() };
        private readonly DocumentArchive documents = new DocumentArchive();

        public ServiceWse(string dataFile)
        {
            foreach (DataSet dataSet in lookupTables.Append(documents))
            {
                dataSet.ReadXml(dataFile, XmlReadMode.IgnoreSchema);
            }
        }

        /// <summary>The data file: the FILTERS_DATA_FILE environment variable, else SeedData.xml beside the program.</summary>
        public static string DataFile => Environment.GetEnvironmentVariable("FILTERS_DATA_FILE") ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedData.xml");

        /// <summary>
        /// Merges the lookup rows of the same name into each table of the data set, by key, so
        /// rows loaded before stay in their table.
        /// </summary>
        public void loadLookupTable(DataSet dataSet)
        {
            foreach (DataTable table in dataSet.Tables)
            {
                foreach (DataSet lookup in lookupTables.Where(lookup => lookup.Tables.Contains(table.TableName)))
                {
                    table.Merge(lookup.Tables[table.TableName]);
                }
            }
        }

        public DocumentArchive getMassSchedulingDocumentBySps(decimal spsKey)
        {
            DocumentArchive result = new DocumentArchive();
            foreach (DocumentArchive.DOCUMENT_ARCHIVERow row in documents.DOCUMENT_ARCHIVE.Where(row => row.SPS_KEY == spsKey))
            {
                result.DOCUMENT_ARCHIVE.ImportRow(row);
            }
            return result;
        }

        public DocumentArchive getDocument(decimal documentArchiveKey)
        {
            DocumentArchive result = new DocumentArchive();
            DataRow row = documents.DOCUMENT_ARCHIVE.Rows.Find(documentArchiveKey);
            if (row != null)
            {
                result.DOCUMENT_ARCHIVE.ImportRow(row);
            }
            return result;
        }
    }
}
