/*
 * Holds the SPS id and SG type key for one preview and turns the newest archived document for that
 * SPS into a local temp file. InitData copies both values from the open-event args, and the form
 * reads them back through SPS and SGTypeKey when building a distribution request. GetPDFPath makes
 * two datastore calls, one listing archive rows and one fetching the chosen document's bytes, and
 * returns an empty string rather than throwing.
 */
using System;
using System.Data;
using System.IO;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Qualerex.MassScheduling.Filters
{
    public class PdfPreviewPresenter
    {

        #region Member Variables

        private IFilterData dataService;

        private WorkItem parentWorkItem;
        private decimal m_sps;
        private decimal m_sgTypeKey;
        #endregion
        #region Service Properties
        [ServiceDependency]
        public IFilterData DataService
        {
            set { dataService = value; }
        }

        [ServiceDependency]
        public Microsoft.Practices.CompositeUI.WorkItem ParentWorkItem
        {
            get { return parentWorkItem; }
            set { parentWorkItem = value; }
        }

       
        public decimal SPS
        {
            get { return m_sps; }
        }

        public decimal SGTypeKey
        {
            get
            {
                return m_sgTypeKey;
            }
        }
            #endregion

        #region Init
        /// <summary>
        /// Must run before GetPDFPath, which queries by m_sps; until then m_sps is zero.
        /// </summary>
        public void InitData(OpenPdfPreviewEventArgs openPdfPreviewEventArgs)
        {

            m_sps = openPdfPreviewEventArgs.SPSId;
            m_sgTypeKey = openPdfPreviewEventArgs.SGTypeKey;
            FiltersWorkItem.Logger.DebugFormat("PdfPreviewPresenter Init Data. loading dataset... sps id {0}", m_sps.ToString());

        }

        #endregion

        public string GetPDFPath()
        {
           
            try
            {
                // Fetches the archive rows for this SPS; a failure here is caught below too.
                DocumentArchive DA = ((ServiceWse)RISDataStore.getInstance()).getMassSchedulingDocumentBySps(m_sps);
                if (DA.DOCUMENT_ARCHIVE.Count > 0)
                {
                    // The filter compares the key column with itself, so it matches every row with
                    // a non-null key, and the descending CREATION_DATE sort makes DARows[0] the
                    // newest document.
                    DocumentArchive.DOCUMENT_ARCHIVERow[] DARows = DA.DOCUMENT_ARCHIVE.Select("DOCUMENT_ARCHIVE_KEY = DOCUMENT_ARCHIVE_KEY", "CREATION_DATE DESC") as DocumentArchive.DOCUMENT_ARCHIVERow[];
                    FiltersWorkItem.Logger.DebugFormat("Found last document for order key {0}. Documet_archive_key {1}", DARows[0].ORDER_KEY.ToString(), DARows[0].DOCUMENT_ARCHIVE_KEY.ToString());
                    DocumentArchive document = ((ServiceWse)RISDataStore.getInstance()).getDocument(DARows[0].DOCUMENT_ARCHIVE_KEY);
                    byte[] file = document.DOCUMENT_ARCHIVE[0].DOCUMENT;
                    // GetTempFileName creates an empty, uniquely named file that is then
                    // overwritten with the document bytes; its path is what the viewer opens.
                    string tempFile = Path.GetTempFileName();
                    File.WriteAllBytes(tempFile, file);
                    return tempFile;

                }
                else
                {
                    FiltersWorkItem.Logger.DebugFormat("Could not find document for sps {0} ", m_sps.ToString());
                    return string.Empty;
                }
            }
            catch (Exception ex)
            {
                // A failure in either fetch or in the file write ends here and gives the same
                // empty result as a missing document, so the form offers distribution instead of
                // failing.
                FiltersWorkItem.Logger.Error(string.Format("Error getting path for document for sps {0}", m_sps.ToString()), ex);
                return string.Empty;
            }
           
        }

    }
}
