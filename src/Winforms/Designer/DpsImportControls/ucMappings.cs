using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// The file-format wizard's mapping page: one row for each field of the input's definition, with the field the
    /// run reads it as (an address, name or company field). Rows left empty are not mapped.
    /// </summary>
    public class ucMappings : UserControl
    {
        private readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
        };
        private OfficialAddressFields addressFields;

        public ucMappings()
        {
            grid.Columns.Add("SourceField", "Field");
            grid.Columns.Add("AddressField", "Mapped to");
            grid.Columns[0].ReadOnly = true;
            Controls.Add(grid);
        }

        /// <summary>Mappings of other inputs, offered for reuse.</summary>
        public List<MapList> ExistingMappings { get; } = new List<MapList>();

        public string HelpNamespace { get; set; }
        public string NameField { get; set; }
        public string TitleField { get; set; }
        public string ForenameField { get; set; }
        public string SurnameField { get; set; }
        public string AffixField { get; set; }
        public string OrganisationField { get; set; }
        public string AddressFieldPrefix { get; set; }

        public void SetAddressFields(OfficialAddressFields fields)
        {
            addressFields = fields;
        }

        /// <summary>Shows the definition's fields, each with the field the maps give it.</summary>
        public void SetMapping(FileDefinitionInput definition, MapList maps)
        {
            grid.Rows.Clear();
            if (definition?.fields == null)
                return;
            foreach (FileDefinitionField field in definition.fields)
            {
                Map map = maps?.Maps?.FirstOrDefault(m => m.SourceField == field.name);
                grid.Rows.Add(field.name, map?.AddressField ?? "");
            }
        }

        /// <summary>The maps of the rows that name a field.</summary>
        public MapList GetMapping()
        {
            var maps = new List<Map>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                string target = System.Convert.ToString(row.Cells[1].Value);
                if (target != "")
                    maps.Add(new Map { SourceField = System.Convert.ToString(row.Cells[0].Value), AddressField = target });
            }
            return new MapList { Maps = maps };
        }

        /// <summary>False, with the reason, when two fields are mapped to the same field.</summary>
        public bool CheckClearOK(out string message)
        {
            string twice = GetMapping().Maps.GroupBy(m => m.AddressField.ToUpper()).Where(g => g.Count() > 1).Select(g => g.Key).FirstOrDefault();
            message = twice == null ? "" : "More than one field is mapped to " + twice + ".";
            return twice == null;
        }

        /// <summary>Maps the fields named like the name fields to themselves.</summary>
        public void AddNameMaps()
        {
            MapByName(new[] { NameField, TitleField, ForenameField, SurnameField, AffixField, OrganisationField });
        }

        /// <summary>Maps the fields whose names start with the address prefix, or that are official address fields, to themselves.</summary>
        public void AddAddressMaps()
        {
            foreach (DataGridViewRow row in grid.Rows)
            {
                string name = System.Convert.ToString(row.Cells[0].Value);
                bool isAddress = (!string.IsNullOrEmpty(AddressFieldPrefix) && name.StartsWith(AddressFieldPrefix, System.StringComparison.OrdinalIgnoreCase))
                    || (addressFields != null && addressFields.IsAddressField(name));
                if (isAddress && System.Convert.ToString(row.Cells[1].Value) == "")
                    row.Cells[1].Value = name;
            }
        }

        private void MapByName(IEnumerable<string> names)
        {
            var wanted = new HashSet<string>(names.Where(n => !string.IsNullOrEmpty(n)).Select(n => n.ToUpper()));
            foreach (DataGridViewRow row in grid.Rows)
            {
                string name = System.Convert.ToString(row.Cells[0].Value);
                if (wanted.Contains(name.ToUpper()) && System.Convert.ToString(row.Cells[1].Value) == "")
                    row.Cells[1].Value = name;
            }
        }
    }
}
