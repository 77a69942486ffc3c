using System;
using System.Data;
using System.Linq;
using Velneto.RISr2.r2Common.ControlIntercept;
using Microsoft.Practices.CompositeUI;
using log4net;
using Qualerex.MassScheduling.Common;
using Qualerex.MassScheduling.Services.Interface;
using Velneto.RISr2.Datastore.WebReference;

namespace Qualerex.MassScheduling.Filters
{
    /// <summary>
    /// The Presenter of the Master Filter
    /// </summary>
    public class MasterFiltersPresenter : Controller
    {
        /// <summary>
        /// Gets the data set.
        /// </summary>
        public MassSchedulingFilterGroups DataSet => WorkItem.State["DataSet"] as MassSchedulingFilterGroups;

        /// <summary>
        /// Gets the master filters.
        /// </summary>
        /// <value>The master filters.</value>
        public MassSchedulingFilterGroups.MM_MASTER_FILTERDataTable MasterFilters => DataSet.MM_MASTER_FILTER;

        /// <summary>
        /// Gets the screen group templates.
        /// </summary>
        /// <value>The screen group templates.</value>
        public MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATEDataTable ScreenGroupTemplates => DataSet.MM_SCREEN_GRP_TEMPLATE;

        private IFilterData dataService;

        /// <summary>
        /// Gets or sets the data service.
        /// </summary>
        /// <value>The data service.</value>
        [ServiceDependency]
        public IFilterData DataService
        {
            get => this.dataService;
            set => this.dataService = value;
        }

        /// <summary>
        ///  The Master filter View
        /// </summary>
        public IMasterFilterView View { get; set; }

        public void GetMasterFilters()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter GetMasterFilters");
            }
            // This replaces the shared data set that DataSet, MasterFilters and
            // ScreenGroupTemplates all read from.
            WorkItem.State["DataSet"] = DataService.GetFilterGroupTemplates();
        }

        /// <summary>
        /// check if there is any change from the line fetched from database (only line with updated name, sql or status (active?))
        /// </summary>
        /// <param name="name"></param>
        /// <param name="sql"></param>
        /// <param name="active"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool LineChanged(string name, string sql, bool active, MassSchedulingFilterGroups.MM_MASTER_FILTERRow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter FilterNameExist with key = " + (dr == null ? "-1" : dr.MM_MASTER_FILTER_KEY.ToString()));
            }
            if (dr == null) //new line
            {
                //check if is not an empty line
                if ((name == null || name.Trim().Length <= 0) && (sql == null || sql.Trim().Length <= 0))
                    return false;
                else
                    return true;
            }
            else
            {
                // Any ACTIVE value other than "Y", null included, counts as inactive in the
                // comparison.
                bool isDRActive = (dr.ACTIVE == "Y");
                //check if it's name, sql or status (active) has changed
                if (dr.NAME == name && dr.VALUE == sql && isDRActive == active)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Return true if we actually delete the dr
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool DeleteMasterFilter(MassSchedulingFilterGroups.MM_MASTER_FILTERRow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter DeleteMasterFilter with key = " + (dr == null ? "-1" : dr.MM_MASTER_FILTER_KEY.ToString()));
            }
            if (dr == null)
                return false;
            else if (IsMasterFilterAssociatedToFilterTemplates(dr)) //ASSERT: master filter has connections to Filter Templates
            {
                View.UserNotification("Cannot delete this master filter because it is associated with a filter template.", "Cannot Delete Master Filter");
                return false;
            }
            else if (View.UserYesNoQuestion("Are you sure you want to continue?", "Delete Confirmation") == false)
            {
                return false;
            }
            //We have confirmation, lets delete it
            dr.Delete();
            try
            {
                DataService.UpdateMassSchedulingMasterFilters(DataSet);
            }
            catch (Exception exp)
            {
                FiltersWorkItem.Logger.Error("MasterFiltersPresenter DeleteMasterFilter dataService.UpdateMassSchedulingMasterFilters exception", exp);
                View.UserNotification("Failed to delete the master filter. Try again later.", "Error");
            }

            // The list is reloaded even when the update failed, which drops the pending deletion,
            // so the row shows again after a failure.
            GetMasterFilters();
            // True is returned once the user has confirmed, even if the update threw; callers
            // cannot tell a failed delete from a completed one.
            return true;
        }

        /// <summary>
        /// check if the name of the given master filter exists
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool FilterNameExist(string name, MassSchedulingFilterGroups.MM_MASTER_FILTERRow editedRow)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter FilterNameExist with key = " + (editedRow == null ? "-1" : editedRow.MM_MASTER_FILTER_KEY.ToString()));
            }
            EnumerableRowCollection<string> allNames = null;

            // When editing, the row's own key is left out so a row can keep its own name without
            // being reported as a duplicate.
            if (editedRow != null)
            {
                var keyColumnName = MasterFilters.MM_MASTER_FILTER_KEYColumn.ColumnName;
                var filterKey = editedRow.MM_MASTER_FILTER_KEY;

                allNames = from dr in MasterFilters.AsEnumerable()
                    where dr.Field<decimal>(keyColumnName) != filterKey
                    select dr["NAME"].ToString().ToLower();
            }
            else
            {
                allNames = from dr in MasterFilters.AsEnumerable()
                    select dr["NAME"].ToString().ToLower();
            }


            // The match ignores case, so "Adults" and "adults" count as duplicates. Names are not
            // trimmed, so "Adults " is different from "Adults". A null name throws.
            return allNames.ToArray().Contains(name.ToLower());
        }

        /// <summary>
        /// Saves the master filter.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="sql">The SQL.</param>
        /// <param name="active">If set to <c>true</c> [active].</param>
        /// <param name="dr">The dr.</param>
        /// <returns>decimal.</returns>
        public decimal SaveMasterFilter(string name, string sql, bool active, MassSchedulingFilterGroups.MM_MASTER_FILTERRow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter SaveMasterFilter with key = " + (dr == null ? "-1" : dr.MM_MASTER_FILTER_KEY.ToString()));
            }
            // The duplicate name check runs before the SQL check, so a name clash is reported
            // first and the back end is not called.
            if (FilterNameExist(name, dr))//ASSERT: we probably have dr -> we must rename 
            {
                View.UserNotification("Cannot save this master filter because its name is already used for another master filter.", "Cannot Save Master Filter");
                return -1;
            }

            var validationMessage = DataService.ValidateMasterFilterSql(sql);
            // An empty message means the SQL passed. Any other text is shown to the user and
            // nothing is saved.
            if (validationMessage != string.Empty)//SQL is invalid so lets notify the user
            {
                View.UserNotification(validationMessage, GUIIntercept.ApplyTranslation("SQL validation failed"), false);
                return -1;
            }
            if (dr == null)// a new line
            {
                var newRow = MasterFilters.NewMM_MASTER_FILTERRow();
                newRow.NAME = name;
                newRow.VALUE = sql;
                // Active state is stored as "Y" or "N". LineChanged treats only "Y" as active.
                newRow.ACTIVE = active ? "Y" : "N";
                MasterFilters.Rows.Add(newRow);
            }
            else
            {
                dr.NAME = name;
                dr.VALUE = sql;
                dr.ACTIVE = active ? "Y" : "N";
            }

            // The whole data set is sent, so any other pending row changes in it are saved too.
            // The returned key is only used when a row was added here. An exception from this call
            // is not caught and reaches the caller.
            decimal newKey = DataService.UpdateMassSchedulingMasterFilters(DataSet);
            // Reloading replaces the data set in WorkItem state, so MasterFilters and every row
            // fetched before this point belong to the old set.
            GetMasterFilters();
            if (dr == null)
            {
                return newKey;
            }
            else
            {
                // dr comes from the set that was just replaced and still holds its own key, so the
                // edited row's key is returned unchanged.
                return dr.MM_MASTER_FILTER_KEY;
            }
        }

        /// <summary>
        /// check if the given master filter is associated to a filter template
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public bool IsMasterFilterAssociatedToFilterTemplates(MassSchedulingFilterGroups.MM_MASTER_FILTERRow dr)
        {

            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter IsMasterFilterAssociatedToFilterTemplates with key = " + (dr == null ? "-1" : dr.MM_MASTER_FILTER_KEY.ToString()));
            }
            // dr must not be null. The debug line above handles null, but this line throws on it.
            decimal masterFilterKey = dr.MM_MASTER_FILTER_KEY;
            string keyColumn = this.ScreenGroupTemplates.MM_MASTER_FILTER_KEYColumn.ColumnName;
            // The key is formatted into a DataTable filter expression. Only the number of matching
            // template rows is used.
            var rows = ScreenGroupTemplates.Select($"{keyColumn} = {masterFilterKey}");
            if (rows.Length == 0)
                return false;
            return true;
        }

        /// <summary>
        /// return true if it's vaild to deactivate the master filter
        /// </summary>
        /// <param name="dr"></param>
        public bool DeactivateMasterFilter(MassSchedulingFilterGroups.MM_MASTER_FILTERRow dr)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug("MasterFiltersPresenter DeactivateMasterFilter with key = " + (dr == null ? "-1" : dr.MM_MASTER_FILTER_KEY.ToString()));
            }
            // A row that is not saved yet cannot be linked to a template, so no check is needed.
            if (dr == null)//is a new line, deactivatio is always OK
                return true;
            if (IsMasterFilterAssociatedToFilterTemplates(dr))
            {
                View.UserNotification("Cannot deactivate this master filter because it is associated with a filter template.", "Cannot Deactivate Master Filter");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validate Sql clause
        /// </summary>
        public void ValidateSql(string whereClause)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("MasterFiltersPresenter.ValidateSql(), whereClause = {0}", whereClause));
            var validationMessage = DataService.ValidateMasterFilterSql(whereClause);
            // Success is shown only when the service returns exactly an empty string.
            if (validationMessage == string.Empty)
            {
                View.UserNotification("The Master Filter SQL query was validated", "SQL Query Validated");
            }
            else
            {
                View.UserNotification(validationMessage, GUIIntercept.ApplyTranslation("SQL Validation Failed"), false);
            }
        }
    }
}
