/*
 * Holds the threading settings, a priority and a thread count, as an expandable property grid node
 * whose TypeConverter is the class itself.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options
{
    [Serializable]
    [TypeConverter(typeof(Threads))]
    [Category("Threading Behaviour")]
    [Description("Expand to set threading behaviour.")]
    public class Threads : ExpandableObjectConverter
    {
        /// <summary>
        /// Starts at 1. The description asks for 1 to 4, but the setter stores any int as given.
        /// </summary>
        private int _priority = 1;

        [Description("Set priority to 1, 2, 3 or 4.")]
        public int Priority
        {
            get
            {
                return _priority;
            }
            set
            {
                _priority = value;
            }
        }

        /// <summary>
        /// Starts at 0, which the description says means one thread per core. The setter stores any
        /// int as given, negatives included.
        /// </summary>
        private int _number = 0;

        [Description("Set to 0 to use same number of threads as there are cores.")]
        public int Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }
    }
}
