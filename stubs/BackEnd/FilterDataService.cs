// Stand-in for the mass scheduling back end (the filter data and group administration services on the database server): tables held in memory, loaded from the data file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore.WebReference;

namespace FiltersBackEnd
{
    /// <summary>
    /// Serves IFilterData and IAdminGroupsService from in-memory tables: the filter groups data
    /// set and the patients. Master filters are where clauses over the PATIENT table.
    /// </summary>
    public class FilterDataService : IFilterData, IAdminGroupsService
    {
        private readonly MassSchedulingFilterGroups store = new MassSchedulingFilterGroups();
        private readonly DataTable patients = new DataTable("PATIENT");

        /// <summary>Loads the data file that ServiceWse.DataFile names.</summary>
        public FilterDataService() : this(ServiceWse.DataFile)
        {
        }

        public FilterDataService(string dataFile)
        {
            patients.Columns.Add("PATIENT_KEY", typeof(decimal));
            patients.Columns.Add("FIRST_NAME");
            patients.Columns.Add("LAST_NAME");
            patients.Columns.Add("GENDER");
            patients.Columns.Add("AGE", typeof(int));
            patients.Columns.Add("CITY");
            patients.Columns.Add("POSTAL_CODE");
            patients.Columns.Add("INSURANCE");
            new DataSet("Patients") { Tables = { patients } }.ReadXml(dataFile, XmlReadMode.IgnoreSchema);
            store.ReadXml(dataFile, XmlReadMode.IgnoreSchema);
            store.AcceptChanges();
        }

        #region IFilterData

        public MassSchedulingFilterGroups GetFilterGroupTemplates()
        {
            MassSchedulingFilterGroups result = new MassSchedulingFilterGroups();
            CopyRows(store.MM_MASTER_FILTER, result.MM_MASTER_FILTER, row => true);
            CopyRows(store.MM_SCREEN_GRP_TEMPLATE, result.MM_SCREEN_GRP_TEMPLATE, row => true);
            return result;
        }

        public MassSchedulingFilterGroups GetFilterGroupsByType(decimal screeningGroupTypeKey)
        {
            Func<DataRow, bool> ofType = row => row.IsNull("SCREENING_GROUP_TYPE_KEY") || (decimal)row["SCREENING_GROUP_TYPE_KEY"] == screeningGroupTypeKey;
            MassSchedulingFilterGroups result = new MassSchedulingFilterGroups();
            CopyRows(store.MM_MASTER_FILTER, result.MM_MASTER_FILTER, row => true);
            CopyRows(store.MM_SCREEN_GRP_TEMPLATE, result.MM_SCREEN_GRP_TEMPLATE, ofType);
            CopyRows(store.MM_SCREEN_GROUP, result.MM_SCREEN_GROUP, ofType);
            return result;
        }

        public decimal UpdateMassSchedulingMasterFilters(MassSchedulingFilterGroups dataSet)
        {
            return ApplyChanges(dataSet.MM_MASTER_FILTER, store.MM_MASTER_FILTER);
        }

        public decimal UpdateMassSchedulingScreenGroupTemplates(MassSchedulingFilterGroups dataSet)
        {
            return ApplyChanges(dataSet.MM_SCREEN_GRP_TEMPLATE, store.MM_SCREEN_GRP_TEMPLATE);
        }

        public decimal UpdateMassSchedulingFiltersData(MassSchedulingFilterGroups dataSet, string updateCommand)
        {
            if (updateCommand != "UpdateMMScreenGroupTable")
            {
                throw new NotSupportedException(updateCommand);
            }
            return ApplyChanges(dataSet.MM_SCREEN_GROUP, store.MM_SCREEN_GROUP);
        }

        public string ValidateMasterFilterSql(string whereClause)
        {
            try
            {
                patients.Select(whereClause);
                return string.Empty;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public int GetNumberOfPatientsMatchFilter(string filterXml, decimal templateKey, decimal screeningGroupTypeKey, out int duplicatesCount)
        {
            try
            {
                List<decimal> patientKeys = MatchingPatients(filterXml, templateKey);
                HashSet<decimal> grouped = PatientsInActiveGroups(screeningGroupTypeKey);
                duplicatesCount = patientKeys.Count(grouped.Contains);
                return patientKeys.Count;
            }
            catch (Exception)
            {
                duplicatesCount = 0;
                return -1;
            }
        }

        public DataSet RunGroupFilter(string filterXml, decimal templateKey, bool excludeDuplicates, decimal screeningGroupTypeKey)
        {
            HashSet<decimal> grouped = excludeDuplicates ? PatientsInActiveGroups(screeningGroupTypeKey) : new HashSet<decimal>();
            DataTable keys = new DataTable("PATIENT");
            keys.Columns.Add("PATIENT_KEY", typeof(decimal));
            foreach (decimal patientKey in MatchingPatients(filterXml, templateKey).Where(key => !grouped.Contains(key)))
            {
                keys.Rows.Add(patientKey);
            }
            return new DataSet { Tables = { keys } };
        }

        public void UpdateScreenGroupXPatientTable(decimal screeningGroupKey, DataSet patientKeys)
        {
            foreach (DataRow patient in patientKeys.Tables[0].Rows)
            {
                store.MM_SCREEN_GRP_X_PATIENT.Rows.Add(NextKey(store.MM_SCREEN_GRP_X_PATIENT), screeningGroupKey, patient["PATIENT_KEY"]);
            }
            store.AcceptChanges();
        }

        #endregion

        #region IAdminGroupsService

        public List<string> GetActiveGroupsNames(decimal screeningGroupTypeKey)
        {
            return ActiveGroups(screeningGroupTypeKey).Select(group => group.NAME).ToList();
        }

        #endregion

        private IEnumerable<MassSchedulingFilterGroups.MM_SCREEN_GROUPRow> ActiveGroups(decimal screeningGroupTypeKey)
        {
            return store.MM_SCREEN_GROUP.Where(group => group.ACTIVE == "Y" && !group.IsSCREENING_GROUP_TYPE_KEYNull() && group.SCREENING_GROUP_TYPE_KEY == screeningGroupTypeKey);
        }

        private HashSet<decimal> PatientsInActiveGroups(decimal screeningGroupTypeKey)
        {
            HashSet<decimal> groupKeys = new HashSet<decimal>(ActiveGroups(screeningGroupTypeKey).Select(group => group.MM_SCREEN_GROUP_KEY));
            return new HashSet<decimal>(store.MM_SCREEN_GRP_X_PATIENT.AsEnumerable()
                .Where(member => groupKeys.Contains(member.Field<decimal>("MM_SCREEN_GROUP_KEY")))
                .Select(member => member.Field<decimal>("PATIENT_KEY")));
        }

        /// <summary>
        /// The keys of the patients that pass the template's master filter and equal, ignoring
        /// case, every filled field of the filter XML.
        /// </summary>
        private List<decimal> MatchingPatients(string filterXml, decimal templateKey)
        {
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow template = (MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow)store.MM_SCREEN_GRP_TEMPLATE.Rows.Find(templateKey);
            DataRow masterFilter = template.IsNull("MM_MASTER_FILTER_KEY") ? null : store.MM_MASTER_FILTER.Rows.Find(template.MM_MASTER_FILTER_KEY);
            IEnumerable<DataRow> matches = masterFilter == null ? patients.Select() : patients.Select((string)masterFilter["VALUE"]);
            foreach (XElement field in XElement.Parse(filterXml).Elements("FilterField").Where(field => field.Value.Trim().Length > 0))
            {
                string column = (string)field.Attribute("DataField");
                string value = field.Value.Trim();
                matches = matches.Where(patient => string.Equals(Convert.ToString(patient[column]), value, StringComparison.OrdinalIgnoreCase));
            }
            return matches.Select(patient => (decimal)patient["PATIENT_KEY"]).ToList();
        }

        /// <summary>
        /// Applies the rows' added, changed and deleted states to the stored table; an added row
        /// gets the next key, which is returned (0 when no row was added).
        /// </summary>
        private static decimal ApplyChanges(DataTable changes, DataTable stored)
        {
            string keyColumn = stored.PrimaryKey[0].ColumnName;
            decimal addedKey = 0;
            foreach (DataRow row in changes.Rows)
            {
                if (row.RowState == DataRowState.Deleted)
                {
                    stored.Rows.Find(row[keyColumn, DataRowVersion.Original]).Delete();
                }
                else if (row.RowState == DataRowState.Modified)
                {
                    stored.LoadDataRow(row.ItemArray, true);
                }
                else if (row.RowState == DataRowState.Added)
                {
                    object[] values = row.ItemArray;
                    values[stored.Columns[keyColumn].Ordinal] = addedKey = NextKey(stored);
                    stored.LoadDataRow(values, true);
                }
            }
            stored.AcceptChanges();
            return addedKey;
        }

        private static decimal NextKey(DataTable table)
        {
            return table.Select().Select(row => (decimal)row[table.PrimaryKey[0]]).DefaultIfEmpty(0).Max() + 1;
        }

        private static void CopyRows(DataTable from, DataTable to, Func<DataRow, bool> where)
        {
            foreach (DataRow row in from.Rows.Cast<DataRow>().Where(where))
            {
                to.ImportRow(row);
            }
        }
    }
}
