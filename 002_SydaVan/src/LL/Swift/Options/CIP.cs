/*
 * Holds the on/off switch, identifier and ask flag of the continuous improvement program as one
 * options object. Its TypeConverter attribute names the class itself, an
 * ExpandableObjectConverter, so a property grid can show it as an expandable node. Each property
 * is a plain wrapper, with no checks and no links between properties.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.IO.Options;

namespace SydaVan.LL.Swift.Options
{
    [Serializable]
    [TypeConverter(typeof(CIP))]
    [Category("Continuous Improvement Program")]
    [Description("Expand to set continuous improvement program on/off.")]
    public class CIP : ExpandableObjectConverter
    {

        private bool _active;
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                _active = value;
            }
        }

        private Guid _id = Guid.Empty;
        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        /// <summary>
        /// Starts true, unlike Active, which starts false.
        /// </summary>
        private bool _ask = true;
        public bool Ask
        {
            get
            {
                return _ask;
            }
            set
            {
                _ask = value;
            }
        }
    }
}
