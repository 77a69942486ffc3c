using System.Collections.Generic;

namespace Qualerex.MassScheduling.Services.Interface
{
    /// <summary>
    /// Screening group administration.
    /// </summary>
    public interface IAdminGroupsService
    {
        /// <summary>The names of the active screening groups of the type.</summary>
        List<string> GetActiveGroupsNames(decimal screeningGroupTypeKey);
    }
}
