// Obfuscator helpers the Name folder calls: each member forwards to the framework or to an existing
// member, worked out from the call site and its parallel line in the 002 copy.
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    internal static class TitleCriteriaFactory { public static ResourceDictionary Create() => Resources.Affix; }
    internal static class DelProportionalTokens { public static Set ShallowCopy() => Resources.Split; }
    internal static class EFlags { public static Set ShallowCopy() => Resources.SplitAttached; }
}
