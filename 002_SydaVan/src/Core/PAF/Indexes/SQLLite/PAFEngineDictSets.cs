/*
 * Holds four static string-keyed dictionaries of structured sets, named Postcode, Tfares, Towns
 * and Orgs. Each starts null, so a reader gets null until some code assigns it.
 */
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public static class PAFEngineDictSets
    {
        public static System.Collections.Generic.Dictionary<string, IStructuredSet> PostcodeDictSets = null;
        public static System.Collections.Generic.Dictionary<string, IStructuredSet> TfaresDictSets = null;
        public static System.Collections.Generic.Dictionary<string, IStructuredSet> TownsDictSets = null;
        public static System.Collections.Generic.Dictionary<string, IStructuredSet> OrgsDictSets = null;
    }

}
