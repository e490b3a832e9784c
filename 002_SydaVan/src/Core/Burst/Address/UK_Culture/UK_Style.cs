/*
 * A Country variant named UK_Style whose HasCredentials returns true for any level and paragraph.
 * Both pattern getters throw NotSupportedException, so any caller asking this style for a top or
 * bottom pattern must handle that exception.
 */
using System;
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Address.UK_Culture
{
    public class UK_Style : Country
    {

        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            // Neither argument is read, so the result is true even when the paragraph is null.
            bool match = true;
            return match;
        }
        public override string Name
        {
            get
            {
                return "UK_Style";
            }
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
            throw new NotSupportedException();
        }

        public override string GetBottomPattern(Paragraph address)
        {
            throw new NotSupportedException();
        }
    }
}
