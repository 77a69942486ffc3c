// Stand-in for r2DynamicSearch, the RIS dynamic search library: filter fields, their value panels and the panel factory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using r2DynamicSearch.Controls;
using Velneto.RISr2.r2Common.ControlIntercept;

namespace r2DynamicSearch.Filters
{
    public enum DisplayState { Add, Edit, View, Delete }

    /// <summary>
    /// One searchable field. In XML it is a FilterField element: the column in DataField, the
    /// label in Caption, Required="true" for a mandatory field, and the value as its text.
    /// </summary>
    public class FilterField
    {
        public string DataField { get; set; }
        public string Caption { get; set; }
        public bool Required { get; set; }
        public string Value { get; set; }

        public static string ToStringFormat()
        {
            return GUIIntercept.ApplyTranslation("Caption - Data Field");
        }

        public override string ToString()
        {
            return Caption + " - " + DataField;
        }

        public override bool Equals(object obj)
        {
            return obj is FilterField other && other.DataField == DataField;
        }

        public override int GetHashCode()
        {
            return DataField.GetHashCode();
        }

        internal static List<FilterField> ListFromXML(string xml)
        {
            return XElement.Parse(xml).Elements("FilterField").Select(element => new FilterField
            {
                DataField = (string)element.Attribute("DataField"),
                Caption = (string)element.Attribute("Caption"),
                Required = (bool?)element.Attribute("Required") ?? false,
                Value = element.Value,
            }).ToList();
        }

        internal XElement ToXML(string value)
        {
            return new XElement("FilterField", new XAttribute("DataField", DataField), new XAttribute("Caption", Caption), new XAttribute("Required", Required), value);
        }
    }

    /// <summary>
    /// Builds a value panel per selected field in a container. View makes the panels read-only,
    /// Delete adds a remove button to each.
    /// </summary>
    public class FilterFieldPanelFactory
    {
        private DisplayState displayState;
        private Control container;

        public event EventHandler PanelRemoved;

        /// <summary>The fields that can be chosen.</summary>
        public List<FilterField> FilterFields { get; private set; } = new List<FilterField>();

        public Dictionary<FilterField, FilterFieldPanel> FilterFieldPanels { get; } = new Dictionary<FilterField, FilterFieldPanel>();

        /// <summary>The fields that have a panel, in the order they were added.</summary>
        public List<FilterField> SelectedFields => FilterFieldPanels.Keys.ToList();

        public void ResetFactory(DisplayState state, Control panelContainer)
        {
            displayState = state;
            container = panelContainer;
            FilterFieldPanels.Clear();
        }

        public void LoadFilterFieldsListFromXML(string xml)
        {
            LoadFilterFieldsListFromXML(xml, true, true);
        }

        /// <summary>Takes the XML's fields as the fields to choose from, and adds a panel for each when asked.</summary>
        public void LoadFilterFieldsListFromXML(string xml, bool loadValues, bool addPanels)
        {
            FilterFields = FilterField.ListFromXML(xml);
            if (addPanels)
            {
                AddPanels(FilterFields, loadValues);
            }
        }

        /// <summary>Takes the fields that the search offers, from FilterFields.xml beside the program.</summary>
        public void LoadFilterFieldsListFromDW()
        {
            FilterFields = FilterField.ListFromXML(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FilterFields.xml")));
        }

        /// <summary>Adds a panel for each field that has none yet, with the field's value when loadValues is set.</summary>
        public void AddPanels(List<FilterField> fields, bool loadValues)
        {
            foreach (FilterField field in fields.Where(field => !FilterFieldPanels.ContainsKey(field)))
            {
                FilterFieldPanel panel = new FilterFieldPanel(field, loadValues ? field.Value : string.Empty, displayState);
                panel.RemoveClicked += (sender, e) =>
                {
                    container.Controls.Remove(panel);
                    FilterFieldPanels.Remove(field);
                    PanelRemoved?.Invoke(this, EventArgs.Empty);
                };
                FilterFieldPanels.Add(field, panel);
                container.Controls.Add(panel);
            }
        }

        /// <summary>True when a required field has no value; the text names those fields.</summary>
        public bool RequiredFieldsMissing(out string missingFields)
        {
            string[] captions = FilterFieldPanels.Where(pair => pair.Key.Required && pair.Value.FieldValue.Trim().Length == 0).Select(pair => pair.Key.Caption).ToArray();
            missingFields = captions.Length == 0 ? string.Empty : GUIIntercept.ApplyTranslation("Fill in the required fields: ") + string.Join(", ", captions);
            return captions.Length > 0;
        }

        /// <summary>
        /// Upgrades parameters saved in the old format, where a field element named its column in
        /// a Name attribute: the attribute becomes DataField. Returns the upgraded XML, or "" when
        /// nothing needs fixing.
        /// </summary>
        public static string FixTemplateParametersXML(string xml)
        {
            XElement root = XElement.Parse(xml);
            List<XAttribute> oldNames = root.Elements("FilterField").Select(element => element.Attribute("Name")).Where(name => name != null).ToList();
            if (oldNames.Count == 0)
            {
                return string.Empty;
            }
            foreach (XAttribute name in oldNames)
            {
                name.Parent.SetAttributeValue("DataField", name.Value);
                name.Remove();
            }
            return root.ToString();
        }
    }
}

namespace r2DynamicSearch.Controls
{
    using r2DynamicSearch.Filters;

    /// <summary>A field's label and value box, with a remove button in the Delete state.</summary>
    public class FilterFieldPanel : Panel
    {
        private readonly FilterField field;
        private readonly TextBox valueBox;

        public FilterFieldPanel(FilterField field, string value, DisplayState displayState)
        {
            this.field = field;
            Size = new System.Drawing.Size(370, 28);
            Controls.Add(new Label { Text = GUIIntercept.ApplyTranslation(field.Caption) + (field.Required ? " *" : string.Empty), Location = new System.Drawing.Point(3, 6), Width = 130 });
            valueBox = new TextBox { Text = value, Location = new System.Drawing.Point(136, 3), Width = 190, ReadOnly = displayState == DisplayState.View };
            Controls.Add(valueBox);
            if (displayState == DisplayState.Delete)
            {
                Button removeButton = new Button { Text = "X", Location = new System.Drawing.Point(332, 2), Size = new System.Drawing.Size(26, 23) };
                removeButton.Click += (sender, e) => RemoveClicked?.Invoke(this, EventArgs.Empty);
                Controls.Add(removeButton);
            }
        }

        public event EventHandler RemoveClicked;

        public string FieldValue => valueBox.Text;

        /// <summary>The field and its current value as one FilterField element.</summary>
        public string SerializePanel()
        {
            return field.ToXML(FieldValue).ToString();
        }
    }
}
