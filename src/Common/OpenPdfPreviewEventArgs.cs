using System;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Asks for the call-in letter of an SPS to be previewed; Distributed tells whether it was sent
    /// on for distribution.
    /// </summary>
    public class OpenPdfPreviewEventArgs : EventArgs
    {
        public decimal SPSId { get; set; }
        public decimal SGTypeKey { get; set; }
        public bool Distributed { get; set; }
    }
}
