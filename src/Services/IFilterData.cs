using System.Data;
using Velneto.RISr2.Datastore.WebReference;

namespace Qualerex.MassScheduling.Services.Interface
{
    /// <summary>
    /// The back end of the filters module: master filters, filter templates, screening groups and
    /// the patients that match a group's filters.
    /// </summary>
    public interface IFilterData
    {
        /// <summary>All master filters and filter templates.</summary>
        MassSchedulingFilterGroups GetFilterGroupTemplates();

        /// <summary>All master filters, and the templates and groups of the type or of no type.</summary>
        MassSchedulingFilterGroups GetFilterGroupsByType(decimal screeningGroupTypeKey);

        /// <summary>Stores the master filter rows' changes; returns the key of a row added.</summary>
        decimal UpdateMassSchedulingMasterFilters(MassSchedulingFilterGroups dataSet);

        /// <summary>Stores the template rows' changes; returns the key of a row added.</summary>
        decimal UpdateMassSchedulingScreenGroupTemplates(MassSchedulingFilterGroups dataSet);

        /// <summary>Stores the changes of the table the command names; returns the key of a row added.</summary>
        decimal UpdateMassSchedulingFiltersData(MassSchedulingFilterGroups dataSet, string updateCommand);

        /// <summary>"" when the where clause is valid, else the error text.</summary>
        string ValidateMasterFilterSql(string whereClause);

        /// <summary>The number of patients matching the filters, or -1 on error; duplicatesCount counts those already in active groups.</summary>
        int GetNumberOfPatientsMatchFilter(string filterXml, decimal templateKey, decimal screeningGroupTypeKey, out int duplicatesCount);

        /// <summary>The keys of the patients matching the filters, optionally without those already in active groups.</summary>
        DataSet RunGroupFilter(string filterXml, decimal templateKey, bool excludeDuplicates, decimal screeningGroupTypeKey);

        /// <summary>Adds the patients to the screening group.</summary>
        void UpdateScreenGroupXPatientTable(decimal screeningGroupKey, DataSet patientKeys);
    }
}
