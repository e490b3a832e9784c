/*
 * Holds one choice of where a name is parsed from, as a ParseNameFrom value that starts at that
 * enum's zero value.
 */
namespace SydaVan.LL.Swift.Options.Inputs
{
    public class ParserNameOptions
    {
        private ParseNameFrom _sourceOfName;

        public ParseNameFrom SourceOfName
        {
            get
            {
                return _sourceOfName;
            }
            set
            {
                _sourceOfName = value;
            }
        }
    }
}
