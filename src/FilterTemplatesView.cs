/*
 * Shows the screening group filter templates in a grid and lets the user add, edit or delete them
 * through a presenter. Setting the injected presenter makes this form its view, and InitData reads
 * the screening group type key and row from the parent work item's State before filling the grid.
 * Add and edit both open one EditFilterTemplate form, which is looked up in or added to the parent
 * work item's Items. After that dialog returns OK the grid is rebuilt and the saved template's row
 * is made active again. Its EditedTemplateKey is then reset to -1.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Velneto.RISr2.Datastore.WebReference;

using Qualerex.MassScheduling.Common;
using Velneto.RISr2.r2Common.Utils;
using Velneto.RISr2.r2Common.Controls;
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.r2Common.Login;

namespace Qualerex.MassScheduling.Filters
{
    /// <summary>
    /// Mass Screening Management - Filter Templates View
    /// </summary>
    [SmartPart]
    public class FilterTemplatesView : Form, ISmartPartInfoProvider,IFilterTemplateView
    {
        /// <summary>
        /// Backing field for Presenter; code in this form uses both the field and the property.
        /// </summary>
        private FilterTemplatesPresenter presenter;
        [CreateNew]
        public FilterTemplatesPresenter Presenter
        {
            get { return presenter; }
            // The setter points the presenter's View back at this form, so the presenter can call
            // UserNotification and UserYesNoQuestion; it expects a non-null value.
            set
            {
                presenter = value;
                presenter.View = this;
            }
        }

        private EditFilterTemplate editTemplateForm;
        /// <summary>
        /// Resolved once and then cached in editTemplateForm. It is first looked up by name in
        /// ParentWorkItem.Items and only created and registered there if absent, so every caller of
        /// that name shares the instance. ParentWorkItem must already be injected before the first
        /// use.
        /// </summary>
        private EditFilterTemplate EditTemplateForm
        {
            get
            {
                if (editTemplateForm == null)
                {
                    editTemplateForm = ParentWorkItem.Items.Get<EditFilterTemplate>(FiltersWorkItem.EditTemplateFormName);
                    if (editTemplateForm == null)
                    {
                        editTemplateForm = ParentWorkItem.Items.AddNew<EditFilterTemplate>(FiltersWorkItem.EditTemplateFormName);
                    }
                }
                return editTemplateForm;
            }
        }
        
        private WorkItem parentWorkItem;
        /// <summary>
        /// Injected work item: its State supplies the screening group type key and row in InitData,
        /// and its Items hold the shared edit form.
        /// </summary>
        [ServiceDependency]
        public WorkItem ParentWorkItem
        {
            get
            {
                return parentWorkItem;
            }
            set
            {
                parentWorkItem = value;
            }
        }
        private UltraToolTipR2 toolTipper;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.BindingSource filterTemplatesBindingSource;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo simpleInfo;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnDelete;
        private Infragistics.Win.UltraWinGrid.UltraGrid ugFilterTemplates;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Infragistics.Win.UltraWinToolTip.UltraToolTipManager ultraToolTipManager;
        private Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider infoProvider;
        private System.Windows.Forms.Button upgradeBtn;
        /// <summary>
        /// Designer container owning the binding source and tooltip manager; it is disposed in
        /// Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// C-tor
        /// </summary>
        public FilterTemplatesView()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView C'tor");
            // Must run first: TranslateStrings and SetToolTips both use controls created here.
            InitializeComponent();
            TranslateStrings();

            SetToolTips();
            BackColor = ColourManager.getInstance().BackColour;
        }

        /// <summary>
        /// Called from presenter When data is ready
        /// </summary>
        public void InitData()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView InitData");
            try
            {
                Presenter.ScreeningGroupTypeKey = (decimal)ParentWorkItem.State["ScreeningGroupTypeKey"];
                Presenter.ScreeningGroupTypeRow = ParentWorkItem.State["ScreeningGroupTypeRow"];
            }
            catch (Exception e)
            {
                FiltersWorkItem.Logger.Error("FilterTemplatesView InitData ScreeningGroupType Type and/or Row missing from State", e);
            }
            if (FiltersWorkItem.Logger.IsDebugEnabled)
            {
                FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView InitData ScreeningGroupTypeKey = {0}",
                    Presenter.ScreeningGroupTypeKey));
            }
            // Filling the grid comes before EnableButtons so the button state reflects the row
            // activated during population.
            PopulateFilterTemplateList();
            EnableButtons();
        }

        /// <summary>
        /// Fill the filter templates grid
        /// </summary>
        private void PopulateFilterTemplateList()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView PopulateFilterTemplateList");
            // GetDataSet reloads the presenter's FilterTemplates, which are then rebound through
            // the binding source.
            Presenter.GetDataSet();
            filterTemplatesBindingSource.DataSource = Presenter.FilterTemplates;
            this.ugFilterTemplates.DataSource = filterTemplatesBindingSource;
            // Selection and active row are cleared so an empty list ends with no active row, which
            // leaves Edit and Delete disabled.
            ugFilterTemplates.Selected.Rows.Clear();
            ugFilterTemplates.ActiveRow = null;
            if (this.ugFilterTemplates.Rows.Count > 0)
            {
                this.ugFilterTemplates.Rows[0].Activate();
            }

            // editTemplateForm is read directly rather than through EditTemplateForm so that
            // refreshing never creates the edit form. When a dialog has just set EditedTemplateKey
            // to something other than -1, the matching data row replaces the first row as active;
            // keys are compared through ToString on both sides.
            if (editTemplateForm != null)
            {
                if (editTemplateForm.EditedTemplateKey != -1)
                {
                    foreach (UltraGridRow row in ugFilterTemplates.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                    {
                        if (row.Cells["MM_SCREEN_GRP_TEMPLATE_KEY"].Value.ToString() == editTemplateForm.EditedTemplateKey.ToString())
                        {
                            ugFilterTemplates.ActiveRow = row;
                            break;
                        }
                    }
                }
            }
            // Columns are sized only from visible rows, and NAME is marked with an ascending sort
            // indicator.
            ugFilterTemplates.DisplayLayout.Bands[0].PerformAutoResizeColumns(false, PerformAutoSizeType.VisibleRows);
            ugFilterTemplates.DisplayLayout.Bands[0].Columns["NAME"].SortIndicator = SortIndicator.Ascending;
        }

        /// <summary>
        /// Runs when the grid lays out its bound band: the name, active and default columns get
        /// translated captions and stay visible, while key, parameter and foreign key columns are
        /// hidden.
        /// </summary>
        private void ugFilterTemplates_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView ugFilterTemplates_InitializeLayout"));
            e.Layout.Bands[0].Columns["Name"].Hidden = false;
            e.Layout.Bands[0].Columns["Name"].Header.Caption = GUIIntercept.ApplyTranslation("Name");
            e.Layout.Bands[0].Columns["Active"].Hidden = false;
            e.Layout.Bands[0].Columns["Active"].Header.Caption = GUIIntercept.ApplyTranslation("Active");

            e.Layout.Bands[0].Columns["MM_SCREEN_GRP_TEMPLATE_KEY"].Hidden = true;
            e.Layout.Bands[0].Columns["default_template"].Hidden = false;
            e.Layout.Bands[0].Columns["default_template"].Header.Caption = GUIIntercept.ApplyTranslation("Default");
            e.Layout.Bands[0].Columns["Parameters"].Hidden = true;
            e.Layout.Bands[0].Columns["MM_MASTER_FILTER_KEY"].Hidden = true;
            e.Layout.Bands[0].Columns["SCREENING_GROUP_TYPE_KEY"].Hidden = true;
            e.Layout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
        }

        #region Translation

        /// <summary>
        /// Translate all strings using RIS translator
        /// </summary>
        private void TranslateStrings()
        {
            btnAdd.Text = GUIIntercept.ApplyTranslation("&Add");
            btnEdit.Text = GUIIntercept.ApplyTranslation("&Edit");
            btnClose.Text = GUIIntercept.ApplyTranslation("&Close");
            btnDelete.Text = GUIIntercept.ApplyTranslation("&Delete");

            // The form title set in InitializeComponent is translated too; the ampersands above
            // mark the access keys.
            Text = GUIIntercept.ApplyTranslation(Text);
        }


        #endregion Translation

        #region Form handling

        /// <summary>
        /// Form is hidden instead of closed
        /// </summary>
        private void FilterTemplatesView_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView FormClosing"));
            // Closing only hides the form, so the same instance and its grid state can be shown
            // again. A modal close is not cancelled: Mono enables the caller's forms again only
            // once a dialog has closed. A close of the form shown without ShowDialog is cancelled,
            // or it would dispose the form.
            Hide();
            e.Cancel = !Modal;
        }

        #endregion Form handling

        /// <summary>
        /// Get an ISmartPartInfo instance that contains descriptive
        /// information about the view and will be used to visualize the view
        /// in the shell.
        /// </summary>
        /// <param name="smartPartInfoType">The ISmartPartInfo to return instance of.</param>
        /// <returns>ISmartPartInfo that contains descriptive information about the view.
        /// </returns>
        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Delegates to the designer's provider, whose only item is simpleInfo.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #region Button Handlers

        /// <summary>
        /// Add a new Filter Template
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView btnAdd_Click"));
            // InitData(null) prepares the shared form for a new template, and the screening group
            // key and row are copied from this presenter so the new template belongs to the same
            // group type.
            EditTemplateForm.InitData(null);
            EditTemplateForm.Presenter.ScreeningGroupTypeKey = Presenter.ScreeningGroupTypeKey;
            EditTemplateForm.Presenter.ScreeningGroupTypeRow = Presenter.ScreeningGroupTypeRow;
            if (EditTemplateForm.ShowDialog() == DialogResult.OK)
            {
                PopulateFilterTemplateList();
            }
            // set editted template key to default
            EditTemplateForm.EditedTemplateKey = -1;
        }

        /// <summary>
        /// The grid's filter row is an input row for filter criteria, not a data row, so edit and
        /// delete treat it like having no row.
        /// </summary>
        private bool IsActiveRowFilterRow()
        {
            return ugFilterTemplates.ActiveRow is UltraGridFilterRow;
        }

        /// <summary>
        /// Edit the selected Filter Template
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView btnEdit_Click"));
            EditTemplate();
        }

        /// <summary>
        /// Edit the selected Filter Template
        /// </summary>
        private void EditTemplate()
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView EditTemplate");
            // Shared by the Edit button and a row double click; returns without action when there
            // is no usable data row.
            if (ugFilterTemplates.ActiveRow == null || IsActiveRowFilterRow()) return;
            // The bound list object is a DataRowView; the `as` cast to the typed template row
            // yields null if the row is of another type, and that null is passed on.
            DataRow dr = (ugFilterTemplates.ActiveRow.ListObject as DataRowView).Row;
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow  templateRow = dr as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow;
            EditTemplateForm.InitData(templateRow);
            EditTemplateForm.Presenter.ScreeningGroupTypeKey = Presenter.ScreeningGroupTypeKey;
            EditTemplateForm.Presenter.ScreeningGroupTypeRow = Presenter.ScreeningGroupTypeRow;
            if (EditTemplateForm.ShowDialog() == DialogResult.OK)
            {
                PopulateFilterTemplateList();
            }
            EditTemplateForm.EditedTemplateKey = -1;
        }

        /// <summary>
        /// Delete the selected Filter Template
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView btnDelete_Click ");
            if (ugFilterTemplates.ActiveRow == null || IsActiveRowFilterRow()) return;
            DataRow dr = (ugFilterTemplates.ActiveRow.ListObject as DataRowView).Row;
            MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow templateRow = dr as MassSchedulingFilterGroups.MM_SCREEN_GRP_TEMPLATERow;
            // The presenter decides whether the delete happens and reports it; the grid is rebuilt
            // only when it returns true.
            if (presenter.DeleteFilterTemplate(templateRow))
            {
                PopulateFilterTemplateList();
            }
        }

        private void EnableButtons()
        {
            // Same condition as the guards in EditTemplate and btnDelete_Click, so the buttons are
            // enabled exactly when those methods would act.
            btnEdit.Enabled = ugFilterTemplates.ActiveRow != null && !IsActiveRowFilterRow();
            btnDelete.Enabled = ugFilterTemplates.ActiveRow != null && !IsActiveRowFilterRow();
        }

        /// <summary>
        /// Both selection and activation changes re-evaluate the buttons, since either can move the
        /// active row.
        /// </summary>
        private void ugFilterTemplates_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            EnableButtons();
        }

        private void ugFilterTemplates_AfterRowActivate(object sender, EventArgs e)
        {
            EnableButtons();
        }

        #endregion Button Handlers

        #region Tooltips

        private void SetToolTips()
        {
            // Wraps the designer's tooltip manager, so this must run after InitializeComponent.
            toolTipper = new UltraToolTipR2(ultraToolTipManager);

            toolTipper.AddToolTip(btnAdd, "Add", "Add a new screening group template.");
            toolTipper.AddToolTip(btnEdit, "Edit", "Edit the selected screening group template.");
            toolTipper.AddToolTip(btnClose, "Close", "Close the Screening Group Filter Templates window.");
        }

        #endregion Tooltips

        /// <summary>
        /// Double clicking a row follows the same path as the Edit button.
        /// </summary>
        private void ugFilterTemplates_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug(string.Format("FilterTemplatesView ugFilterTemplates_DoubleClickRow"));
            EditTemplate();
        }

        #region IFilterTemplateView  Members

        /// <summary>
        /// IFilterTemplateView callback used by the presenter to show a message.
        /// </summary>
        public void UserNotification(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView UserNotification: " + text);
            MessageBoxCS.Show(text, title, true);
        }

        public bool UserYesNoQuestion(string text, string title)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled) FiltersWorkItem.Logger.Debug("FilterTemplatesView UserYesNoQuestion: " + text);
            DialogResult res = MessageBoxCS.Show(text, title, MessageBoxButtons.YesNo);
            // Only a Yes answer returns true; No or any other result counts as false.
            return res == DialogResult.Yes;
        }

        #endregion


        private void FilterTemplatesView_Load(object sender, EventArgs e)
        {
            // Registration happens on Load, after the controls exist and have their AccessibleName
            // values from InitializeComponent.
            AuthorizationManager.Register(this);
        }

        /// <summary>
        /// The button is created with Visible set to false, so this handler runs only if it is made
        /// visible elsewhere.
        /// </summary>
        private void upgradeBtn_Click(object sender, EventArgs e)
        {
            Presenter.UpgradeTemplates();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components in the container are disposed here, and only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("", -1);
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            this.ugFilterTemplates = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.btnClose = new System.Windows.Forms.Button();
            this.filterTemplatesBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.infoProvider = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfoProvider();
            this.simpleInfo = new Microsoft.Practices.CompositeUI.SmartParts.SmartPartInfo();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.ultraToolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
            this.upgradeBtn = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.ugFilterTemplates)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterTemplatesBindingSource)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ugFilterTemplates
            // 
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.ugFilterTemplates.DisplayLayout.Appearance = appearance2;
            this.ugFilterTemplates.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            ultraGridBand3.Override.SelectedAppearancesEnabled = Infragistics.Win.DefaultableBoolean.False;
            ultraGridBand3.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand3.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand3.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            ultraGridBand3.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
            this.ugFilterTemplates.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.ugFilterTemplates.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ugFilterTemplates.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.ugFilterTemplates.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugFilterTemplates.DisplayLayout.GroupByBox.BandLabelAppearance = appearance10;
            this.ugFilterTemplates.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ugFilterTemplates.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this.ugFilterTemplates.DisplayLayout.MaxColScrollRegions = 1;
            this.ugFilterTemplates.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.ugFilterTemplates.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.ugFilterTemplates.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.ugFilterTemplates.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ugFilterTemplates.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.ugFilterTemplates.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.ugFilterTemplates.DisplayLayout.Override.CellAppearance = appearance8;
            this.ugFilterTemplates.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.ugFilterTemplates.DisplayLayout.Override.CellPadding = 0;
            this.ugFilterTemplates.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.Cell;
            this.ugFilterTemplates.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.HeaderIcons;
            appearance12.BackColor = System.Drawing.SystemColors.Control;
            appearance12.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance12.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance12.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance12.BorderColor = System.Drawing.SystemColors.Window;
            this.ugFilterTemplates.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            appearance17.TextHAlignAsString = "Left";
            this.ugFilterTemplates.DisplayLayout.Override.HeaderAppearance = appearance17;
            this.ugFilterTemplates.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ugFilterTemplates.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            appearance16.BorderColor = System.Drawing.Color.Silver;
            this.ugFilterTemplates.DisplayLayout.Override.RowAppearance = appearance16;
            this.ugFilterTemplates.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilterTemplates.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilterTemplates.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilterTemplates.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.ugFilterTemplates.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
            this.ugFilterTemplates.DisplayLayout.Override.TemplateAddRowAppearance.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ugFilterTemplates.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToLastItem;
            this.ugFilterTemplates.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.ugFilterTemplates.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.ugFilterTemplates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ugFilterTemplates.Location = new System.Drawing.Point(0, 0);
            this.ugFilterTemplates.Name = "ugFilterTemplates";
            this.ugFilterTemplates.Size = new System.Drawing.Size(807, 481);
            this.ugFilterTemplates.TabIndex = 22;
            this.ugFilterTemplates.Text = "ultraGrid1";
            this.ugFilterTemplates.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ugFilterTemplates_InitializeLayout);
            this.ugFilterTemplates.AfterRowActivate += new System.EventHandler(this.ugFilterTemplates_AfterRowActivate);
            this.ugFilterTemplates.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ugFilterTemplates_AfterSelectChange);
            this.ugFilterTemplates.DoubleClickRow += new Infragistics.Win.UltraWinGrid.DoubleClickRowEventHandler(this.ugFilterTemplates_DoubleClickRow);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(6, 455);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(94, 23);
            this.btnClose.TabIndex = 21;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            // 
            // simpleInfo
            // 
            this.simpleInfo.Description = "";
            this.simpleInfo.Title = "My View 1";
            this.infoProvider.Items.Add(this.simpleInfo);
            // 
            // btnAdd
            // 
            this.btnAdd.AccessibleName = "UI.MassScheduling.CreateTemplate";
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnAdd.Location = new System.Drawing.Point(6, 5);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(94, 23);
            this.btnAdd.TabIndex = 19;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.AccessibleName = "UI.MassScheduling.EditTemplate";
            this.btnEdit.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnEdit.Location = new System.Drawing.Point(6, 34);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(94, 23);
            this.btnEdit.TabIndex = 20;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.AccessibleName = "UI.MassScheduling.DeleteTemplate";
            this.btnDelete.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnDelete.Location = new System.Drawing.Point(6, 63);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(94, 23);
            this.btnDelete.TabIndex = 23;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ugFilterTemplates);
            this.panel1.Location = new System.Drawing.Point(3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(807, 481);
            this.panel1.TabIndex = 25;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.upgradeBtn);
            this.panel2.Controls.Add(this.btnClose);
            this.panel2.Controls.Add(this.btnAdd);
            this.panel2.Controls.Add(this.btnEdit);
            this.panel2.Controls.Add(this.btnDelete);
            this.panel2.Location = new System.Drawing.Point(816, 4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(106, 481);
            this.panel2.TabIndex = 26;
            // 
            // ultraToolTipManager
            // 
            this.ultraToolTipManager.ContainingControl = this;
            // 
            // upgradeBtn
            // 
            this.upgradeBtn.AccessibleName = "";
            this.upgradeBtn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.upgradeBtn.Location = new System.Drawing.Point(6, 229);
            this.upgradeBtn.Name = "upgradeBtn";
            this.upgradeBtn.Size = new System.Drawing.Size(94, 23);
            this.upgradeBtn.TabIndex = 24;
            this.upgradeBtn.Text = "Upgrade Templates";
            this.upgradeBtn.UseVisualStyleBackColor = true;
            this.upgradeBtn.Visible = false;
            this.upgradeBtn.Click += new System.EventHandler(this.upgradeBtn_Click);
            // 
            // FilterTemplatesView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(925, 489);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 300);
            this.Name = "FilterTemplatesView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Screening Group Filter Templates";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FilterTemplatesView_FormClosing);
            this.Load += new System.EventHandler(this.FilterTemplatesView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ugFilterTemplates)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterTemplatesBindingSource)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
