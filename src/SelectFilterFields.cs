/*
 * Modal dialog that lists the FilterField items given to its constructor in a multi-select list
 * box and exposes the user's choices through SelectedFields. OK and Cancel close it with their
 * DialogResult. A double-click closes it with OK only when at least one field is selected. Button
 * and title text go through GUIIntercept translation, and the title gets
 * FilterField.ToStringFormat() appended in parentheses.
 */
using Velneto.RISr2.r2Common.ControlIntercept;
using Velneto.RISr2.r2Common.Controls;
using Velneto.RISr2.r2Common.Utils;
using r2DynamicSearch.Filters;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Qualerex.MassScheduling.Filters
{
    public partial class SelectFilterFields : Form
    {
        private UltraToolTipR2 toolTipper;

        /// <summary>
        /// Items are added in list order and shown by their ToString. Translation and tooltips run
        /// after InitializeComponent because they modify the controls it creates.
        /// </summary>
        public SelectFilterFields(List<FilterField> filterFields)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("SelectFilterFields SelectFilterFields"));

            InitializeComponent();

            foreach (FilterField filterField in filterFields)
            {
                fieldsListBox.Items.Add(filterField);
            }
            TranslateStrings();
            SetToolTips();

            this.BackColor = ColourManager.getInstance().BackColour;
        }

        private void TranslateStrings()
        {
            okButton.Text = GUIIntercept.ApplyTranslation(okButton.Text);
            cancelButton.Text = GUIIntercept.ApplyTranslation(cancelButton.Text);
            this.Text = GUIIntercept.ApplyTranslation(this.Text) + "("+ FilterField.ToStringFormat()+")";
        }

        public IEnumerable<FilterField> SelectedFields
        {
            // Evaluated lazily, so each enumeration reads the list box's selection at that moment
            // and casts each item back to FilterField.
            get { return fieldsListBox.SelectedItems.Cast<FilterField>(); }
        }

        private void SetToolTips()
        {
            toolTipper = new UltraToolTipR2(ultraToolTipManager);
            toolTipper.AddToolTip(okButton, "Add", "Add the selected filter fields and close.");
            toolTipper.AddToolTip(cancelButton, "Cancel", "Close without adding a filter.");
        }

        private void fieldsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void fieldsListBox_DoubleClick(object sender, EventArgs e)
        {
            if (FiltersWorkItem.Logger.IsDebugEnabled)
                FiltersWorkItem.Logger.Debug(string.Format("SelectFilterFields fieldsListBox_DoubleClick"));

            // Resetting to None first keeps the form open when the double-click leaves nothing
            // selected. Setting DialogResult to OK closes a modal form, just as the OK button
            // does.
            this.DialogResult = DialogResult.None;

            if (SelectedFields.ToList().Count > 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

  
    }
}
