/*
 * Settings for the continuous improvement program: whether it is active, an identifier, and
 * whether to ask. The three values are plain fields shown as an expandable node under their own
 * category in a property grid.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options
{
    [Serializable]
    [TypeConverter(typeof(CIP))]
    [Category("Continuous Improvement Program")]
    [Description("Expand to set continuous improvement program on/off.")]
    public class CIP:ExpandableObjectConverter
    {
        private bool _active;
        private Guid _id;
        private bool _ask;

        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        public Guid Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public bool Ask
        {
            get { return _ask; }
            set { _ask = value; }
        }
    }
}
