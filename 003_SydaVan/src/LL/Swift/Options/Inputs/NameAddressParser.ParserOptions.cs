/*
 * Holds where a name is parsed from, and Clone copies that single value into a new instance.
 */
using SydaVan.LL.Swift.Options.Inputs;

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
            var clone = new ParserNameOptions();
            clone.SourceOfName = SourceOfName;
            return clone;
        }
    }

    
	
}
