/*
 * Stores one import field's name, ID, start, length and raw text, exposing it processed through
 * Value or raw through ToString.
 */
using SydaVan.LL;
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Import
{
    public class Field
    {
        private string value;

        public int Length { get; set; }

        public int Start { get; set; } = 0;

        public string Name { get; set; } = null;

        public string ID { get; set; } = null;

        public string Value
        {
            // Returns null whenever StringChecks.qno accepts the raw text; otherwise returns
            // FieldValueReader.qqa's result for it.
            get { return StringChecks.qno(value) ? null : FieldValueReader.qqa(value); }
            set { this.value = value; }
        }

        public override string ToString()
        {
            return value;
        }
    }
}
