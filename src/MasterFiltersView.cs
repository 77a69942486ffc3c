/*
 * Shows the master filters (name, SQL where clause, active flag) in a grid, with add, edit and
 * delete buttons. The injected presenter loads the data through GetMasterFilters and exposes it as
 * MasterFilters, which the grid binds to. Deletes also go through the presenter, and its result
 * says whether to reload. Adds and edits open one EditMasterFilter dialog kept in the parent work
 * item, and after OK the list reloads with the edited key's row active. Injection must set
 * Presenter and ParentWorkItem before InitData does the first load; the presenter talks back
 * through the IMasterFilterView notification methods.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Velneto.RISr2.Datastore.WebReference;
using Velneto.RISr2.r2Common.Controls;
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.r2Common.Login;
using Velneto.RISr2.r2Common.Utils;

namespace Qualerex.MassScheduling.Filters
{
    /// <summary>
    /// Mass Screening Management - Master Filters View. Closing the dialog only hides it, so the
    /// same instance is shown again.
    /// </summary>
    [SmartPart]
    public class MasterFiltersView : Form, ISmartPartInfoProvider, IMasterFilterView
    {
        private MasterFiltersPresenter presenter;
        /// <summary>
        /// CAB builds a new presenter for this view, and the setter points the presenter back at
        /// this view so it can call the notification methods.
        /// </summary>
        [CreateNew]
        public MasterFiltersPresenter Presenter
        {
            get { return presenter; }
            set
            {
                presenter = value;
                presenter.View = this;
            }
        }

        /// <summary>
        /// Cached after the first lookup, so the work item is searched at most once per view.
        /// </summary>
        private EditMasterFilter editMasterFilterForm;
        /// <summary>
        /// The edit dialog is shared through the parent work item under a fixed name, like the
        /// template dialog of FilterTemplatesView.
        /// </summary>
        private EditMasterFilter EditMasterFilterForm
        {
            get
            {
                if (editMasterFilterForm == null)
                {
                    // Looks up the dialog by name first, so a second view reuses the instance that
                    // an earlier view registered.
                    editMasterFilterForm = ParentWorkItem.Items.Get<EditMasterFilter>(FiltersWorkItem.EditMasterFilterFormName);
                    if (editMasterFilterForm == null)
                    {
                        // AddNew builds the dialog and registers it under the same name, so the
                        // next lookup finds it.
                        editMasterFilterForm = ParentWorkItem.Items.AddNew<EditMasterFilter>(FiltersWorkItem.EditMasterFilterFormName);
                    }
                }
                return editMasterFilterForm;
            }
        }

        /// <summary>
        /// Injected by CAB; EditMasterFilterForm needs it, so it must be set before any add or
        /// edit.
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem { get; set; }

        private UltraToolTipR2 toolTipper;
        private UltraGrid ugMasterFilters;
        private BindingSource masterFiltersBindingSource;
        private Button btnAdd;
        private Button btnEdit;
        private Button btnDelete;
        private Button btnClose;
        private Panel panel1;
        private Panel panel2;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private SmartPartInfo simpleInfo;
        private SmartPartInfoProvider infoProvider;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// C-tor
        /// </summary>
        public MasterFiltersView()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView C'tor");
            // Must run first: the translation, tooltip and colour steps below all use controls
            // this creates.
            InitializeComponent();
            TranslateStrings();
            SetToolTips();
            BackColor = ColourManager.getInstance().BackColour;
        }

        /// <summary>
        /// Loads the master filters and fills the grid
        /// </summary>
        public void InitData()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView InitData");
            // Passes -1 as the key to activate, so the first row stays active unless some row's
            // key prints as "-1".
            PopulateMasterFilterList(-1);
        }

        /// <summary>
        /// Fill the master filters grid and activate the row of the given key, else the first row
        /// </summary>
        private void PopulateMasterFilterList(decimal activeKey)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("MasterFiltersView PopulateMasterFilterList activeKey = {0}", activeKey));
            // Refreshes the presenter's data, which must happen before MasterFilters is read on
            // the next line.
            Presenter.GetMasterFilters();
            masterFiltersBindingSource.DataSource = Presenter.MasterFilters;
            ugMasterFilters.DataSource = masterFiltersBindingSource;
            // Clears the old selection; with no rows ActiveRow stays null, and EnableButtons then
            // disables Edit and Delete.
            ugMasterFilters.Selected.Rows.Clear();
            ugMasterFilters.ActiveRow = null;
            if (ugMasterFilters.Rows.Count > 0)
            {
                ugMasterFilters.Rows[0].Activate();
            }
            // Compares text forms: with activeKey 7, a row whose key cell prints "7" replaces row
            // 0 as the active row.
            foreach (UltraGridRow row in ugMasterFilters.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
            {
                if (row.Cells["MM_MASTER_FILTER_KEY"].Value.ToString() == activeKey.ToString())
                {
                    ugMasterFilters.ActiveRow = row;
                    break;
                }
            }
            // The NAME sort indicator is set again on every reload, because the data source is
            // rebound each time.
            ugMasterFilters.DisplayLayout.Bands[0].Columns["NAME"].SortIndicator = SortIndicator.Ascending;
            EnableButtons();
        }

        private void ugMasterFilters_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView ugMasterFilters_InitializeLayout");
            // The key column is hidden from the user but still read when the active row is chosen
            // after a load.
            e.Layout.Bands[0].Columns["MM_MASTER_FILTER_KEY"].Hidden = true;
            e.Layout.Bands[0].Columns["NAME"].Header.Caption = GUIIntercept.ApplyTranslation("Name");
            e.Layout.Bands[0].Columns["VALUE"].Header.Caption = GUIIntercept.ApplyTranslation("SQL");
            e.Layout.Bands[0].Columns["ACTIVE"].Header.Caption = GUIIntercept.ApplyTranslation("Active");
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        private MassSchedulingFilterGroups.MM_MASTER_FILTERRow ActiveMasterFilterRow()
        {
            // The grid rows wrap DataRowView objects from the bound table; with no active row the
            // result is null.
            return ugMasterFilters.ActiveRow == null ? null : (ugMasterFilters.ActiveRow.ListObject as DataRowView).Row as MassSchedulingFilterGroups.MM_MASTER_FILTERRow;
        }

        private void EnableButtons()
        {
            // Edit and Delete both need an active row, so both follow the same test.
            btnEdit.Enabled = btnDelete.Enabled = ugMasterFilters.ActiveRow != null;
        }

        #region Translation

        private void TranslateStrings()
        {
            btnAdd.Text = GUIIntercept.ApplyTranslation("&Add");
            btnEdit.Text = GUIIntercept.ApplyTranslation("&Edit");
            btnDelete.Text = GUIIntercept.ApplyTranslation("&Delete");
            btnClose.Text = GUIIntercept.ApplyTranslation("&Close");
            // The title set in the designer is translated like the button texts.
            Text = GUIIntercept.ApplyTranslation(Text);
        }

        #endregion Translation

        #region Button Handlers

        /// <summary>
        /// Opens the shared edit dialog for the row, or for a new filter when the row is null, and
        /// reloads the list after a save.
        /// </summary>
        private void EditMasterFilter(MassSchedulingFilterGroups.MM_MASTER_FILTERRow row)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView EditMasterFilter");
            // The dialog must get its row before it is shown; a null row sets it up for a new
            // filter.
            EditMasterFilterForm.InitData(row);
            if (EditMasterFilterForm.ShowDialog() == DialogResult.OK)
            {
                // Reloads and activates the key the dialog reports, so the saved filter is the
                // active row.
                PopulateMasterFilterList(EditMasterFilterForm.EditedFilterKey);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView btnAdd_Click");
            EditMasterFilter(null);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView btnEdit_Click");
            MassSchedulingFilterGroups.MM_MASTER_FILTERRow row = ActiveMasterFilterRow();
            // Double-click also comes here, so the null check covers a click with no active row.
            if (row != null)
            {
                EditMasterFilter(row);
            }
        }

        private void ugMasterFilters_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            btnEdit_Click(sender, e);
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView btnDelete_Click");
            // Reloads only when the presenter reports a deletion, and then the first row becomes
            // active.
            if (Presenter.DeleteMasterFilter(ActiveMasterFilterRow()))
            {
                PopulateMasterFilterList(-1);
            }
        }

        /// <summary>
        /// Keeps Edit and Delete in step with every change of the active row.
        /// </summary>
        private void ugMasterFilters_AfterRowActivate(object sender, EventArgs e)
        {
            EnableButtons();
        }

        #endregion Button Handlers

        #region Form handling

        private void MasterFiltersView_Load(object sender, EventArgs e)
        {
            AuthorizationManager.Register(this);
        }

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Hands CAB the title "Master Filters" held by simpleInfo.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion Form handling

        #region Tooltips

        private void SetToolTips()
        {
            // The tooltip manager is created in InitializeComponent, so this must run after it.
            toolTipper = new UltraToolTipR2(ultraToolTipManager);
            toolTipper.AddToolTip(btnAdd, "Add", "Add a new master filter.");
            toolTipper.AddToolTip(btnEdit, "Edit", "Edit the selected master filter.");
            toolTipper.AddToolTip(btnDelete, "Delete", "Delete the selected master filter.");
            toolTipper.AddToolTip(btnClose, "Close", "Close the Master Filters window.");
        }

        #endregion Tooltips

        #region IMasterFilterView Members

        public void UserNotification(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView UserNotification: " + text);
            // Localizes by default.
            UserNotification(text, title, true);
        }

        public void UserNotification(string text, string title, bool localize)
        {
            MessageBoxCS.Show(text, title, localize);
        }

        public bool UserYesNoQuestion(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("MasterFiltersView UserYesNoQuestion: " + text);
            // True only for Yes; No or closing the box gives false.
            return MessageBoxCS.Show(text, title, MessageBoxButtons.YesNo) == DialogResult.Yes;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the binding source and the tooltip manager, so they are disposed
            // with the form.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// btnClose has no Click handler: its DialogResult of Cancel, and its use as CancelButton,
        /// close the dialog with Cancel on a click or on Esc.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ugMasterFilters = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.masterFiltersBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.simpleInfo = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ugMasterFilters
            // 
            this.ugMasterFilters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugMasterFilters.Name = "ugMasterFilters";
            this.ugMasterFilters.TabIndex = 0;
            this.ugMasterFilters.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugMasterFilters_InitializeLayout);
            this.ugMasterFilters.AfterRowActivate += new System.EventHandler(this.ugMasterFilters_AfterRowActivate);
            this.ugMasterFilters.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ugMasterFilters_DoubleClickRow);
            // 
            // simpleInfo
            // 
            this.simpleInfo.Description = "";
            this.simpleInfo.Title = "Master Filters";
            this.infoProvider.Items.Add(this.simpleInfo);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(6, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(94, 23);
            this.btnAdd.TabIndex = 1;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(6, 34);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(94, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(6, 63);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(94, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(6, 455);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(94, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ugMasterFilters);
            this.panel1.Location = new System.Drawing.Point(3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(807, 481);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.btnEdit);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Location = new System.Drawing.Point(816, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(106, 481);
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // MasterFiltersView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(925, 489);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MasterFiltersView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Master Filters";
            this.Load += new System.EventHandler(this.MasterFiltersView_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
