using System.Collections.Generic;
using System.Linq;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.TSBdataReader.SystemFields;

namespace SydaVan.Winforms.Designer.DPSOutputControls
{
    /// <summary>
    /// The fields a DPS run adds to its output: the program's system fields.
    /// </summary>
    public static class DPSOutputFieldNames
    {
        public static List<string> FieldNames() => new List<string>(DpsSystemFields.SystemFields);
    }

    /// <summary>
    /// The input fields the map lists map (their source fields), upper-cased, each once.
    /// </summary>
    public static class MasterInputExportDesignerInputFieldNames
    {
        public static List<string> MasterNames(List<MapList> mapLists) =>
            mapLists.Where(l => l.Maps != null).SelectMany(l => l.Maps).Where(m => m.SourceField != null)
                .Select(m => m.SourceField.ToUpper()).Distinct().ToList();
    }
}
