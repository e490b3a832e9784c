/*
 * Resource lookup class for the PAF code. It creates one ResourceManager on first use and caches
 * it. It also holds a culture value that callers can set and read back. The base name passed to
 * the manager comes from PayloadLoader.GetString(27623) instead of a literal.
 */
namespace SydaVan.Core.PAF.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal class Resources1
    {
        /// <summary>
        /// Cached manager. It stays null until the ResourceManager getter first runs.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Culture override. It stays null until Culture is set, and the getter returns whatever
        /// was stored last.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources1()
        {
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is built on the first read only. Later reads return the same
                // instance.
                if (ReferenceEquals(resourceMan, null))
                {
                    // Resources are resolved from the assembly that contains Resources1, under the
                    // base name that PayloadLoader supplies.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(PayloadLoader.GetString(27623), typeof(Resources1).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                global::System.Globalization.CultureInfo result = resourceCulture;
                return result;
            }
            set
            {
                resourceCulture = value;
            }
        }
    }
}
