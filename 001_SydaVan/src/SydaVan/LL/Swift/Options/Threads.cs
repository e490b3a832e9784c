/*
 * Threading settings: a priority and a thread count, both plain ints, with descriptions shown
 * under "Threading Behaviour" in a property grid.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options
{
    [TypeConverter(typeof(Threads))]
    [Category("Threading Behaviour")]
    [Description("Expand to set threading behaviour.")]
    [Serializable()]
    public class Threads : ExpandableObjectConverter
    {
        private int _priority;
        private int _number;

        /// <summary>
        /// The description asks for 1 to 4, but the setter stores any int.
        /// </summary>
        [Description("Set priority to 1, 2, 3 or 4.")]
        public int Priority
        {
            set { _priority = value; }
            get { return _priority; }
        }

        /// <summary>
        /// The description gives 0 as one thread per core. The setter stores any value, negatives
        /// included.
        /// </summary>
        [Description("Set to 0 to use same number of threads as there are cores.")]
        public int Number
        {
            set { _number = value; }
            get { return _number; }
        }
    }
}
