/*
 * A Country variant for France: the constructor sets its country value, and HasCredentials returns
 * false for any input. The one- and two-argument FindDBMatches overloads pass the address to
 * burst.FindFrance, with a null or given forced rule and assumeClean false. Both pattern getters
 * return an empty string.
 */
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Async;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes.SQLLite;
namespace SydaVan.Core.Burst.Address.Western_Europe_Culture
{
    public class France : Country
    {
        public France()
        {
            m_country = Countrys.France;
        }
        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            bool match = false;
            return match;
        }
        public override string Name
        {
            get
            {
                return "France";
            }
        }

        public override void FindDBMatches(Paragraph address)
        {
            burst.FindFrance(this, address, null, false);
        }

        public override void FindDBMatches(Paragraph address, string forcedRule)
        {
            burst.FindFrance(this, address, forcedRule, false);
        }

        public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean)
        {
            // This overload skips FindFrance and only resets state: the bottom start line becomes
            // -1, the top block start becomes 0, and the address is stored as the base.
            m_addressBottomStartLine = -1;

            m_addressTopBlockStartLine = 0;
            m_baseAddress = address;


        }

        public override string GetTopPattern(Paragraph address)
        {
            string pattern = "";
            return pattern;
        }

        public override string GetBottomPattern(Paragraph address)
        {
            string pattern = "";

            return pattern;
        }
    }
}
