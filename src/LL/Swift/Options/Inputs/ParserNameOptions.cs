/*
 * Holds the ParseNameFrom choice that says where a name is parsed from; Clone returns a new
 * instance carrying the same choice.
 */
namespace SydaVan.LL.Swift.Options.Inputs
{
    public class ParserNameOptions
    {
        private ParseNameFrom _sourceOfName;

        public ParseNameFrom SourceOfName
        {
            get { return _sourceOfName; }
            set { _sourceOfName = value; }
        }

        public ParserNameOptions Clone()
        {
            ParserNameOptions newParserNameOptions = new ParserNameOptions();

            newParserNameOptions.SourceOfName = this.SourceOfName;

            return newParserNameOptions;
        }
    }
}
