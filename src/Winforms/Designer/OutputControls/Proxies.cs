// Obfuscator helper the field selector calls: a null check on the list it is handed.
using System;

namespace SydaVan.Winforms.Designer.OutputControls
{
    internal static class CIDoNotUseListHasReturnedNull
    {
        public static void Throw(object list)
        {
            if (list == null)
                throw new ArgumentNullException(nameof(list));
        }
    }
}
