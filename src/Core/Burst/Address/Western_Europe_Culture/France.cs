/*
 * Country subclass for France. The constructor tags the inherited country field, credential checks
 * always fail, and address matching is passed to the base class's France-specific search. The
 * one-argument and two-argument matching forms differ only in whether a forced rule is supplied.
 */
using System.Linq;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes;
using SydaVan.Core.Burst


.Base;
using SydaVan.Core.PAF.Resources;
using System.Resources;
using System.Windows.Forms;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.Western_Europe_Culture;

namespace SydaVan.Core.Burst.Address.Western_Europe_Culture
{
    public class France : Country
    {
        public France()
        {
            // Set at construction so the inherited country field holds France before any matching
            // method runs.
            base.m_country = Countrys.France;
        }

        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            // Always false, regardless of level or paragraph.
            return false;
        }

        public override string Name
        {
            get { return StringTable.Lookup(25803); }
        }

        public override void FindDBMatches(Paragraph address)
        {
            // Passes a null rule and false, so this is the two-argument form with no forced rule.
            base.FindSimpleFrance_MAX(address, null, false);
        }

        public override void FindDBMatches(Paragraph address, string forcedRule)
        {
            base.FindSimpleFrance_MAX(address, forcedRule, false);
        }

        public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean)
        {
            // Stores the paragraph as the base address and sets the bottom start line to -1 and
            // the top block start line to 0, without calling the search.
            m_baseAddress = address;
            m_addressBottomStartLine = -1;
            m_addressTopBlockStartLine = 0;
        }

        public override string GetTopPattern(Paragraph address)
        {
            return "";
        }

        public override string GetBottomPattern(Paragraph address)
        {
            return "";
        }
    }
}
