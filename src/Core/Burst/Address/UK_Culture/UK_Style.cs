/*
 * Country subclass for UK-style addresses. It answers yes to every credentials query, whatever
 * level and paragraph are passed, and takes its display name from the shared string table.
 */
using System;
using System.Linq;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes;
using SydaVan.Core.Burst


.Base;
using SydaVan.Core.PAF.Resources;
using System.Resources;
using System.Windows.Forms;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture;

namespace SydaVan.Core.Burst.Address.UK_Culture
{
    public class UK_Style : Country
    {
        /// <summary>
        /// Returns true without inspecting Level or Paragrapgh, so any check against this culture
        /// passes.
        /// </summary>
        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            return true;
        }

        public override string Name
        {
            // The name is looked up in the string table by numeric key each time the property is
            // read, not stored in the class.
            get { return StringTable.Lookup(25810); }
        }

        public override void FindDBMatches(Paragraph address)
        {

        }

        public override void FindDBMatches(Paragraph address, string forcedRule)
        {

        }

        public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean)
        {

        }

        public override string GetTopPattern(Paragraph address)
        {
            throw new Exception("Not Implemented");
        }

        public override string GetBottomPattern(Paragraph address)
        {
            throw new Exception("Not Implemented");
        }
    }
}
