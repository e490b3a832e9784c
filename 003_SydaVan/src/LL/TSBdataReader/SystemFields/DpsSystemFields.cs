using System.Collections.Generic;
using System.Linq;

/*
 * Class contains the variables needed for the handling of system fields in DPS - which are separate from required DPS fields
 */
namespace SydaVan.LL.TSBdataReader.SystemFields
{
    /// <summary>
    /// Process-wide mutable settings: a change made anywhere is seen by all callers.
    /// </summary>
    public static class DpsSystemFields
    {
       /// <summary>
       /// This prefix marks system fields, as opposed to the input fields DPS needs.
       /// </summary>
       static public string SystemFieldPrefix { get; set; } = "SwiftSort";
        static public List<string> SystemFields {get;set; } = new List<string>{
                                        "Sequence",
                                        "Batch",
                                        "GroupCode"
        };
     
    }
}
