/*
 * Process-wide static prefix and field-name list; every reader shares the same values, and the
 * list starts empty rather than null.
 */
using System.Collections.Generic;

namespace SydaVan.LL.TSBdataReader.SystemFields
{
    public static class DpsSystemFields
    {
        private static string systemFieldPrefix = "[CYSALIN_FIELD_";
        private static List<string> systemFields = new List<string>();

        public static string SystemFieldPrefix { get => systemFieldPrefix; set => systemFieldPrefix = value; }

        public static List<string> SystemFields { get => systemFields; set => systemFields = value; }
    }
}
