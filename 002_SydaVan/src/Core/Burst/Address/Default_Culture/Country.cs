/*
 * A fallback country handler that never claims an address and returns empty patterns. Matching
 * only stores the paragraph and resets the block start lines.
 */
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Address.Default_Culture
{
    public class Country : SydaVan.Core.Burst.Address.Country
    {
        public Country()
        {
            // Set to Countrys.Unknown, and nothing in this class changes it.
            m_country = Countrys.Unknown;
        }

        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            // Stays false for every level and paragraph.
            bool Result = false;

            return Result;
        }
        public override string Name
        {
            get
            {
                return "SydaVan.Core.Burst.Address.Default_Culture";
            }
        }
        public override void FindDBMatches(Paragraph address)
        {
            // Delegates with no forced rule. The two-argument overload then adds assumeClean as
            // false.
            FindDBMatches(address, null);
        }
        public override void FindDBMatches(Paragraph address, string forcedRule)
        {
            FindDBMatches(address, forcedRule, false);
        }
        public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean)
        {
            // forcedRule and assumeClean are ignored, and no database lookup is made.
            m_baseAddress = address;
            // The bottom start becomes -1 and the top start 0 on every call, replacing earlier
            // values.
            m_addressBottomStartLine = -1;
            m_addressTopBlockStartLine = 0;
        }
        public override string GetTopPattern(Paragraph address)
        {
            // Empty for any input, as is the bottom pattern.
            string result = "";
            return result;
        }
        public override string GetBottomPattern(Paragraph address)
        {
            string result = "";
            return result;
        }
    }
}
