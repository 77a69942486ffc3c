/*
 * Shows the stored PDF for one SPS in a dialog and lets the user send it to distribution or ask
 * for a new document. InitData must run before the form loads, because it creates the presenter
 * and tooltip helper that the Load handler uses. On load the form docks a viewer control from
 * PDFViewerFactory into pnlPdf and opens the presenter's temp file. When there is no file, it
 * offers to distribute without a preview. Every distribute path goes through distributeDocument,
 * which runs a shared command and writes the outcome back into the opening event args.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Qualerex.CompositeUI.Common;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;
using Infragistics.Win.UltraWinToolTip;
using Velneto.RISr2.Datastore;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.r2Common.Controls;
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.r2Common.Reporting;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using DataSet = System.Data.DataSet;

namespace Qualerex.MassScheduling.Filters
{
    [SmartPart]
    public partial class PdfPreview : Form
    {
        private PdfPreviewPresenter presenter;
        private UltraToolTipR2 tooltipper;
        private IPDFViewer pdfViewer;
        bool pdfIsShow = false;
        /// <summary>
        /// Kept so distributeDocument can pass Distributed and SGTypeKey back to the code that
        /// opened the form with these args.
        /// </summary>
        private OpenPdfPreviewEventArgs m_OpenPdfPreviewEventArgs;
        /// <summary>
        /// Set through the ServiceDependency property; distributeDocument reads the root work
        /// item's command table through it.
        /// </summary>
        private WorkItem parentWorkItem;

        
        #region Controller / View

        public PdfPreview()
        {
            InitializeComponent();

            
        }

        /// <summary>
        /// Call this before the form is shown, since PdfViewer_Load dereferences presenter and
        /// tooltipper through setToolTips and preview.
        /// </summary>
        public void InitData(OpenPdfPreviewEventArgs openPdfPreviewEventArgs)
        {
            m_OpenPdfPreviewEventArgs = openPdfPreviewEventArgs;

            presenter = new PdfPreviewPresenter();
            presenter.InitData(m_OpenPdfPreviewEventArgs);
            tooltipper = new UltraToolTipR2(ultraToolTipManager);

        }
        #endregion

        
        #region Service Properties

        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            get { return parentWorkItem; }
            set { parentWorkItem = value; }
        }
        #endregion
        #region Form Events
        private void PdfViewer_Load(object sender, EventArgs e)
        {
            pdfViewer = PDFViewerFactory.GetPDFViewer();
            Control ctrl = pdfViewer.GetControl();
            pnlPdf.Controls.Add(ctrl);
            ctrl.Dock = DockStyle.Fill;
            setToolTips();
            preview();
        }
        
        private void preview()
        {
            string pdfPath = presenter.GetPDFPath();
            // An empty path is the presenter's signal that no archived document was found or that
            // fetching it failed.
            if (pdfPath != string.Empty)
            {
                pdfViewer.Open(pdfPath);
                pdfViewer.GetControl().Focus();
            }
            else //ask if sure to create the document
            {
                if (MessageBoxCS.Show("The document does not exist. Would you like to create it and distribute it at a later stage? (No preview is availible).",
                            "Document Does Not Exist", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Distributes without regenerating; if the command reports nothing was
                    // distributed the form stays open.
                    if (distributeDocument(false))
                    {
                        Close();
                    }
                }
                else
                {
                    Close();
                }

            }
                   
        }
        #endregion
        
        #region Button_Handlers
        private void btnClose_Click(object sender, EventArgs e)
        {
            if (pdfIsShow == true) //if pdf is shown close it
                pdfViewer.Close();
            Close();
        }
        private void btnPrintCurrent_Click(object sender, EventArgs e)
        {
            if (distributeDocument(false))
            {
                Close();
            }
        }
        /// <summary>
        /// Builds a non-batch request for the single current SPS and runs
        /// DistributeMassReportsCommand; reGenerate is true only from the Regenerate button, and
        /// the Distributed flag set by the command decides whether callers close the form.
        /// </summary>
        private bool distributeDocument(bool reGenerate)
        {
            DistributeMassCallInLettersEventArgs distributeEvent = new DistributeMassCallInLettersEventArgs();
            distributeEvent.SGTypeKey = presenter.SGTypeKey;
            distributeEvent.SPSIDs = new decimal[] { presenter.SPS };
            distributeEvent.isBatch = false;
            distributeEvent.showForm = true;
            distributeEvent.reGenerate = reGenerate;
            CustomCommandHelper.Execute(parentWorkItem.RootWorkItem.Commands["DistributeMassReportsCommand"], distributeEvent);

            // Copying the result back lets the opener read whether distribution happened and the
            // SG type key as the command left it.
            m_OpenPdfPreviewEventArgs.Distributed = distributeEvent.Distributed;
            m_OpenPdfPreviewEventArgs.SGTypeKey = distributeEvent.SGTypeKey;


            return distributeEvent.Distributed;
        }
        #endregion

        
        #region Methods

        private void setToolTips()
        {
            tooltipper.AddToolTip(btnClose, "Close Window", "Closes the window.");
            tooltipper.AddToolTip(btnDistributeCurrent, "Distribute", "Sends the document to the Distribution process.");
            tooltipper.AddToolTip(btnRegenerate, "Regenerate", "Creates a new document for the Distribution process.");
        }

        #endregion

        /// <summary>
        /// After confirmation a new document is requested through distributeDocument(true), and the
        /// form closes only if the command reports it distributed.
        /// </summary>
        private void btnRegenerate_Click(object sender, EventArgs e)
        {
            if (MessageBoxCS.Show("Would you like to generate a new document and distribute it at a later stage?\n(The preview of the new document will be available only when the document is created).",
                            "Regenerate Document", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {

                if (distributeDocument(true))
                {
                    Close();
                }
            }
        }
    }
}
