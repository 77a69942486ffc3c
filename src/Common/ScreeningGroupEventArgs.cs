using System;
using System.Data;

namespace Qualerex.MassScheduling.Common
{
    /// <summary>
    /// Asks for a screening group to be opened in a display state, and carries the outcome back:
    /// the new group's key after a create, and GroupUpdated false when the group was neither
    /// created nor saved. A rename is announced with the group's key and new name.
    /// </summary>
    public class ScreeningGroupEventArgs : EventArgs
    {
        public DisplayState State { get; set; }
        public decimal ScreeningGroupId { get; set; }
        public DataRow ScreeningGroupTypeRow { get; set; }
        public string ScreeningGroupName { get; set; }
        public bool GroupUpdated { get; set; } = true;
    }
}
