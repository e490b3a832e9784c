/*
 * Holds the names used for the system fields, plus a flag saying whether those names should stay
 * at their defaults. Each alias property starts out holding its own property name and can be
 * replaced with any string. UseDefaults and AliasesLoaded share the _aliasesLoaded flag. Until
 * something marks the aliases loaded, UseDefaults reads true whatever its backing field holds, and
 * setting UseDefaults marks them loaded as a side effect. The class names itself as its
 * TypeConverter, so a property grid can expand it.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.OutputOptions
{
    [Serializable]
    [TypeConverter(typeof(SystemFieldAlias))]
    public class SystemFieldAlias : ExpandableObjectConverter
    {
        /// <summary>
        /// Starts false, but it is only reported once _aliasesLoaded is true, so on a fresh
        /// instance UseDefaults reads true.
        /// </summary>
        private bool _useDefaults = false;
        public bool UseDefaults
        {
            get
            {
                // Worked case: on a new instance _aliasesLoaded is false, so this returns true.
                // After UseDefaults = false, the setter has set _aliasesLoaded, so it returns
                // false.
                return (_aliasesLoaded)
                    ? _useDefaults
                    : true;
            }
            set
            {
                // Setting the flag here is what makes the stored value visible to the getter, so
                // any assignment to UseDefaults, even of true, counts as loading the aliases.
                _aliasesLoaded = true;
                _useDefaults = value;
            }
        }

        /// <summary>
        /// Both setters write this field, so the later assignment wins. Setting UseDefaults = false
        /// and then AliasesLoaded = false makes UseDefaults read true again, while the reverse
        /// order leaves it reading false.
        /// </summary>
        private bool _aliasesLoaded = false;
        /// <summary>
        /// Hidden from the property grid, so users only see UseDefaults; code can still set it
        /// directly.
        /// </summary>
        [Browsable(false)]
        public bool AliasesLoaded
        {
            get
            {
                return _aliasesLoaded;
            }
            set
            {
                _aliasesLoaded = value;
            }
        }

        #region Alias field declarations

        /// <summary>
        /// Each alias field defaults to the exact text of its own property name, so an untouched
        /// instance maps every system field to itself. Nothing checks that two aliases stay
        /// different or non-empty.
        /// </summary>
        private string _sft_Mailsort = "sft_Mailsort";
        public string sft_Mailsort
        {
            get
            {
                return _sft_Mailsort;
            }
            set
            {
                _sft_Mailsort = value;
            }
        }

        private string _sft_CBC = "sft_CBC";
        public string sft_CBC
        {
            get
            {
                return _sft_CBC;
            }
            set
            {
                _sft_CBC = value;
            }
        }

        private string _sft_DPS = "sft_DPS";
        public string sft_DPS
        {
            get
            {
                return _sft_DPS;
            }
            set
            {
                _sft_DPS = value;
            }
        }

        private string _sft_DPS_Hash = "sft_DPS_Hash";
        public string sft_DPS_Hash
        {
            get
            {
                return _sft_DPS_Hash;
            }
            set
            {
                _sft_DPS_Hash = value;
            }
        }

        private string _sft_DPSCheckSum = "sft_DPSCheckSum";
        public string sft_DPSCheckSum
        {
            get
            {
                return _sft_DPSCheckSum;
            }
            set
            {
                _sft_DPSCheckSum = value;
            }
        }

        /// <summary>
        /// The bag-related aliases from sft_BagNo to sft_BagStart, with sft_MBreak among them, are
        /// plain pass-through properties, and none derives its value from another.
        /// </summary>
        private string _sft_BagNo = "sft_BagNo";
        public string sft_BagNo
        {
            get
            {
                return _sft_BagNo;
            }
            set
            {
                _sft_BagNo = value;
            }
        }

        private string _sft_BagID = "sft_BagID";
        public string sft_BagID
        {
            get
            {
                return _sft_BagID;
            }
            set
            {
                _sft_BagID = value;
            }
        }

        private string _sft_BagBreak = "sft_BagBreak";
        public string sft_BagBreak
        {
            get
            {
                return _sft_BagBreak;
            }
            set
            {
                _sft_BagBreak = value;
            }
        }

        private string _sft_MBreak = "sft_MBreak";
        public string sft_MBreak
        {
            get
            {
                return _sft_MBreak;
            }
            set
            {
                _sft_MBreak = value;
            }
        }

        private string _sft_BagStart = "sft_BagStart";
        public string sft_BagStart
        {
            get
            {
                return _sft_BagStart;
            }
            set
            {
                _sft_BagStart = value;
            }
        }

        /// <summary>
        /// sft_Sequence and sft_InSeq are distinct aliases with distinct defaults, so renaming one
        /// has no effect on the other.
        /// </summary>
        private string _sft_Sequence = "sft_Sequence";
        public string sft_Sequence
        {
            get
            {
                return _sft_Sequence;
            }
            set
            {
                _sft_Sequence = value;
            }
        }

        private string _sft_InSeq = "sft_InSeq";
        public string sft_InSeq
        {
            get
            {
                return _sft_InSeq;
            }
            set
            {
                _sft_InSeq = value;
            }
        }

        /// <summary>
        /// Stores only the alias name for this field, not any flag values.
        /// </summary>
        private string _sft_Flags = "sft_Flags";
        public string sft_Flags
        {
            get
            {
                return _sft_Flags;
            }
            set
            {
                _sft_Flags = value;
            }
        }

        /// <summary>
        /// sft_TNTZonalCode and sft_ZonalCode keep separate values, so changing one alias does not
        /// rename the other.
        /// </summary>
        private string _sft_TNTZonalCode = "sft_TNTZonalCode";
        public string sft_TNTZonalCode
        {
            get
            {
                return _sft_TNTZonalCode;
            }
            set
            {
                _sft_TNTZonalCode = value;
            }
        }

        private string _sft_ZonalCode = "sft_ZonalCode";
        public string sft_ZonalCode
        {
            get
            {
                return _sft_ZonalCode;
            }
            set
            {
                _sft_ZonalCode = value;
            }
        }

        private string _sft_TNT_E2E = "sft_TNT_E2E";
        public string sft_TNT_E2E
        {
            get
            {
                return _sft_TNT_E2E;
            }
            set
            {
                _sft_TNT_E2E = value;
            }
        }

        /// <summary>
        /// sft_2D is a separate alias from the numbered sft_2Dx1 to sft_2Dx11 series that follows,
        /// and from sft_2D_EncodedFields near the end of the region.
        /// </summary>
        private string _sft_2D = "sft_2D";
        public string sft_2D
        {
            get
            {
                return _sft_2D;
            }
            set
            {
                _sft_2D = value;
            }
        }

        /// <summary>
        /// The numbered series runs from 1 to 11 with no gaps, and each member defaults to its own
        /// name. Adding another member means adding a field and a property in the same form.
        /// </summary>
        private string _sft_2Dx1 = "sft_2Dx1";
        public string sft_2Dx1
        {
            get
            {
                return _sft_2Dx1;
            }
            set
            {
                _sft_2Dx1 = value;
            }
        }

        private string _sft_2Dx2 = "sft_2Dx2";
        public string sft_2Dx2
        {
            get
            {
                return _sft_2Dx2;
            }
            set
            {
                _sft_2Dx2 = value;
            }
        }

        private string _sft_2Dx3 = "sft_2Dx3";
        public string sft_2Dx3
        {
            get
            {
                return _sft_2Dx3;
            }
            set
            {
                _sft_2Dx3 = value;
            }
        }

        private string _sft_2Dx4 = "sft_2Dx4";
        public string sft_2Dx4
        {
            get
            {
                return _sft_2Dx4;
            }
            set
            {
                _sft_2Dx4 = value;
            }
        }

        private string _sft_2Dx5 = "sft_2Dx5";
        public string sft_2Dx5
        {
            get
            {
                return _sft_2Dx5;
            }
            set
            {
                _sft_2Dx5 = value;
            }
        }

        private string _sft_2Dx6 = "sft_2Dx6";
        public string sft_2Dx6
        {
            get
            {
                return _sft_2Dx6;
            }
            set
            {
                _sft_2Dx6 = value;
            }
        }

        private string _sft_2Dx7 = "sft_2Dx7";
        public string sft_2Dx7
        {
            get
            {
                return _sft_2Dx7;
            }
            set
            {
                _sft_2Dx7 = value;
            }
        }

        private string _sft_2Dx8 = "sft_2Dx8";
        public string sft_2Dx8
        {
            get
            {
                return _sft_2Dx8;
            }
            set
            {
                _sft_2Dx8 = value;
            }
        }

        private string _sft_2Dx9 = "sft_2Dx9";
        public string sft_2Dx9
        {
            get
            {
                return _sft_2Dx9;
            }
            set
            {
                _sft_2Dx9 = value;
            }
        }

        private string _sft_2Dx10 = "sft_2Dx10";
        public string sft_2Dx10
        {
            get
            {
                return _sft_2Dx10;
            }
            set
            {
                _sft_2Dx10 = value;
            }
        }

        private string _sft_2Dx11 = "sft_2Dx11";
        public string sft_2Dx11
        {
            get
            {
                return _sft_2Dx11;
            }
            set
            {
                _sft_2Dx11 = value;
            }
        }

        /// <summary>
        /// sft_4S and sft_4S_Raw are independent aliases, so setting one does not change the
        /// other's default.
        /// </summary>
        private string _sft_4S = "sft_4S";
        public string sft_4S
        {
            get
            {
                return _sft_4S;
            }
            set
            {
                _sft_4S = value;
            }
        }

        private string _sft_4S_Raw = "sft_4S_Raw";
        public string sft_4S_Raw
        {
            get
            {
                return _sft_4S_Raw;
            }
            set
            {
                _sft_4S_Raw = value;
            }
        }

        /// <summary>
        /// Last alias in the region. Like the others, its setter stores the value as given, null
        /// included, and the getter returns it unchanged.
        /// </summary>
        private string _sft_2D_EncodedFields = "sft_2D_EncodedFields";
        public string sft_2D_EncodedFields
        {
            get
            {
                return _sft_2D_EncodedFields;
            }
            set
            {
                _sft_2D_EncodedFields = value;
            }
        }


        #endregion Alias field declarations

    }
}
