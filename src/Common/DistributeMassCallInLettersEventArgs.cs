using System;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Asks the shell to distribute, or to regenerate and distribute, the call-in letters of the
    /// given SPSs; the shell sets Distributed.
    /// </summary>
    public class DistributeMassCallInLettersEventArgs : EventArgs
    {
        public decimal SGTypeKey { get; set; }
        public decimal[] SPSIDs { get; set; }
        public bool isBatch { get; set; }
        public bool showForm { get; set; }
        public bool reGenerate { get; set; }
        public bool Distributed { get; set; }
    }
}
