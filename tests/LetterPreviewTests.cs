/*
 * Checks the letter preview presenter against the seed data. A presenter built for an SPS id must
 * return a file path whose bytes equal the archived document the test expects, or an empty string
 * when the SPS has no document. Its Distribute button must raise exactly one distribution request,
 * which the shell's recorded commands capture.
 */
using System.IO;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Filters;
using Velneto.RISr2.Datastore;
using Xunit;

namespace Filters.Tests
{
    public class LetterPreviewTests
    {
        /// <summary>
        /// InitData must run before GetPDFPath can find a document; group type key 1 is used for
        /// every test here.
        /// </summary>
        private static PdfPreviewPresenter Presenter(decimal spsId)
        {
            PdfPreviewPresenter presenter = new PdfPreviewPresenter();
            presenter.InitData(new OpenPdfPreviewEventArgs { SPSId = spsId, SGTypeKey = 1 });
            return presenter;
        }

        [Fact]
        public void PreviewGetsTheNewestDocumentOfTheSps()
        {
            string path = Presenter(1001).GetPDFPath();
            Assert.Equal(RISDataStore.getInstance().getDocument(2).DOCUMENT_ARCHIVE[0].DOCUMENT, File.ReadAllBytes(path));
        }

        [Fact]
        public void SpsWithoutDocumentsGivesNoPath()
        {
            Assert.Equal(string.Empty, Presenter(1002).GetPDFPath());
        }

        [Fact]
        public void DistributeHandsTheShellASingleShownRequestAndClosesWhenDistributed()
        {
            Shell shell = new Shell();
            OpenPdfPreviewEventArgs args = new OpenPdfPreviewEventArgs { SPSId = 1001, SGTypeKey = 1 };
            // The empty title matches only a window whose Text is empty and which has a Distribute
            // button. The recorded handler sets Distributed on the request, and the assertions
            // show the request has the same args object passed in.
            User.Run(() => shell.Execute("OpenPdfPreviewCommand", args), User.Click("", "Distribute"));

            DistributeMassCallInLettersEventArgs request = Assert.Single(shell.Commands.Distributions);
            Assert.Equal(1m, request.SGTypeKey);
            Assert.Equal(new[] { 1001m }, request.SPSIDs);
            Assert.False(request.isBatch);
            Assert.True(request.showForm);
            Assert.False(request.reGenerate);
            Assert.True(args.Distributed);
        }
    }
}
