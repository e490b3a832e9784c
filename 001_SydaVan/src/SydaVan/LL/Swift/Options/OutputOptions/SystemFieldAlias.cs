/*
 * Holds one string for each of 31 sft_ names, plus two flags. Each property stores or returns its
 * field with no checks, so a value may be null, empty or repeated across names. UseDefaults can be
 * edited in a property grid. Browsable(false) hides AliasesLoaded from the grid, so code alone
 * sets it. The type appears as an expandable node in a property grid.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.OutputOptions
{
    [TypeConverter(typeof(SystemFieldAlias))]
    [Serializable()]
    public class SystemFieldAlias : ExpandableObjectConverter
    {
        /// <summary>
        /// Both flags are false on a new instance. Setting either one changes none of the strings,
        /// so any link between the flags and the strings lies in the code that reads them.
        /// </summary>
        private bool _useDefaults;
        private bool _aliasesLoaded;

        /// <summary>
        /// Each string starts as null. No DisplayName is given, so a property grid lists them by
        /// their sft_ names as they stand.
        /// </summary>
        private string _sft_Mailsort;
        private string _sft_CBC;
        private string _sft_DPS;
        private string _sft_DPS_Hash;
        private string _sft_DPSCheckSum;
        private string _sft_BagNo;
        private string _sft_BagID;
        private string _sft_BagBreak;
        private string _sft_MBreak;
        private string _sft_BagStart;
        private string _sft_Sequence;
        private string _sft_InSeq;
        private string _sft_Flags;

        /// <summary>
        /// A second group, declared apart from the first but handled the same way: plain storage
        /// with no default text.
        /// </summary>
        private string _sft_TNTZonalCode;
        private string _sft_ZonalCode;
        private string _sft_TNT_E2E;
        private string _sft_2D;
        private string _sft_2Dx1;
        /// <summary>
        /// The numbered series runs from sft_2Dx1 to sft_2Dx11 with no zero entry. No array or
        /// indexer sits behind the series, so adding an entry needs both a new backing field and a
        /// new property.
        /// </summary>
        private string _sft_2Dx2;
        private string _sft_2Dx3;
        private string _sft_2Dx4;
        private string _sft_2Dx5;
        private string _sft_2Dx6;
        private string _sft_2Dx7;
        private string _sft_2Dx8;
        private string _sft_2Dx9;
        private string _sft_2Dx10;
        private string _sft_2Dx11;
        private string _sft_4S;
        private string _sft_4S_Raw;
        private string _sft_2D_EncodedFields;

        /// <summary>
        /// Only stored; setting it to true neither clears nor fills any string here.
        /// </summary>
        public bool UseDefaults
        {
            set
            {
                _useDefaults = value;
            }
            get
            {
                return _useDefaults;
            }
        }

        /// <summary>
        /// Hidden from the property grid so it can't be edited there, but it is still public, so
        /// code can read and set it.
        /// </summary>
        [Browsable(false)]
        public bool AliasesLoaded
        {
            set
            {
                _aliasesLoaded = value;
            }
            get
            {
                return _aliasesLoaded;
            }
        }

        /// <summary>
        /// Every property below follows one pattern: the setter keeps the value as given and the
        /// getter returns it. No trimming, case change or uniqueness check happens here.
        /// </summary>
        public string sft_Mailsort
        {
            set
            {
                _sft_Mailsort = value;
            }
            get
            {
                return _sft_Mailsort;
            }
        }
        public string sft_CBC
        {
            set
            {
                _sft_CBC = value;
            }
            get
            {
                return _sft_CBC;
            }
        }
        /// <summary>
        /// sft_DPS, sft_DPS_Hash and sft_DPSCheckSum are three separate strings; setting one never
        /// sets the others.
        /// </summary>
        public string sft_DPS
        {
            set
            {
                _sft_DPS = value;
            }
            get
            {
                return _sft_DPS;
            }
        }
        public string sft_DPS_Hash
        {
            set
            {
                _sft_DPS_Hash = value;
            }
            get
            {
                return _sft_DPS_Hash;
            }
        }
        public string sft_DPSCheckSum
        {
            set
            {
                _sft_DPSCheckSum = value;
            }
            get
            {
                return _sft_DPSCheckSum;
            }
        }
        /// <summary>
        /// The sft_Bag names are independent strings too, and nothing here ties one to another.
        /// </summary>
        public string sft_BagNo
        {
            set
            {
                _sft_BagNo = value;
            }
            get
            {
                return _sft_BagNo;
            }
        }
        public string sft_BagID
        {
            set
            {
                _sft_BagID = value;
            }
            get
            {
                return _sft_BagID;
            }
        }
        public string sft_BagBreak
        {
            set
            {
                _sft_BagBreak = value;
            }
            get
            {
                return _sft_BagBreak;
            }
        }
        public string sft_MBreak
        {
            set
            {
                _sft_MBreak = value;
            }
            get
            {
                return _sft_MBreak;
            }
        }
        public string sft_BagStart
        {
            set
            {
                _sft_BagStart = value;
            }
            get
            {
                return _sft_BagStart;
            }
        }
        /// <summary>
        /// sft_Sequence and sft_InSeq are two distinct strings, each set on its own.
        /// </summary>
        public string sft_Sequence
        {
            set
            {
                _sft_Sequence = value;
            }
            get
            {
                return _sft_Sequence;
            }
        }
        public string sft_InSeq
        {
            set
            {
                _sft_InSeq = value;
            }
            get
            {
                return _sft_InSeq;
            }
        }
        public string sft_Flags
        {
            set
            {
                _sft_Flags = value;
            }
            get
            {
                return _sft_Flags;
            }
        }

        /// <summary>
        /// sft_TNTZonalCode and sft_ZonalCode are separate values; a caller that needs both must
        /// set both.
        /// </summary>
        public string sft_TNTZonalCode
        {
            set
            {
                _sft_TNTZonalCode = value;
            }
            get
            {
                return _sft_TNTZonalCode;
            }
        }
        public string sft_ZonalCode
        {
            set
            {
                _sft_ZonalCode = value;
            }
            get
            {
                return _sft_ZonalCode;
            }
        }
        public string sft_TNT_E2E
        {
            set
            {
                _sft_TNT_E2E = value;
            }
            get
            {
                return _sft_TNT_E2E;
            }
        }
        /// <summary>
        /// sft_2D is separate from the numbered sft_2Dx entries and from sft_2D_EncodedFields, and
        /// each holds its own string.
        /// </summary>
        public string sft_2D
        {
            set
            {
                _sft_2D = value;
            }
            get
            {
                return _sft_2D;
            }
        }
        public string sft_2Dx1
        {
            set
            {
                _sft_2Dx1 = value;
            }
            get
            {
                return _sft_2Dx1;
            }
        }
        public string sft_2Dx2
        {
            set
            {
                _sft_2Dx2 = value;
            }
            get
            {
                return _sft_2Dx2;
            }
        }
        public string sft_2Dx3
        {
            set
            {
                _sft_2Dx3 = value;
            }
            get
            {
                return _sft_2Dx3;
            }
        }
        public string sft_2Dx4
        {
            set
            {
                _sft_2Dx4 = value;
            }
            get
            {
                return _sft_2Dx4;
            }
        }
        public string sft_2Dx5
        {
            set
            {
                _sft_2Dx5 = value;
            }
            get
            {
                return _sft_2Dx5;
            }
        }
        public string sft_2Dx6
        {
            set
            {
                _sft_2Dx6 = value;
            }
            get
            {
                return _sft_2Dx6;
            }
        }
        public string sft_2Dx7
        {
            set
            {
                _sft_2Dx7 = value;
            }
            get
            {
                return _sft_2Dx7;
            }
        }
        public string sft_2Dx8
        {
            set
            {
                _sft_2Dx8 = value;
            }
            get
            {
                return _sft_2Dx8;
            }
        }
        public string sft_2Dx9
        {
            set
            {
                _sft_2Dx9 = value;
            }
            get
            {
                return _sft_2Dx9;
            }
        }
        public string sft_2Dx10
        {
            set
            {
                _sft_2Dx10 = value;
            }
            get
            {
                return _sft_2Dx10;
            }
        }
        public string sft_2Dx11
        {
            set
            {
                _sft_2Dx11 = value;
            }
            get
            {
                return _sft_2Dx11;
            }
        }
        /// <summary>
        /// sft_4S and sft_4S_Raw are also kept apart, one string each.
        /// </summary>
        public string sft_4S
        {
            set
            {
                _sft_4S = value;
            }
            get
            {
                return _sft_4S;
            }
        }
        public string sft_4S_Raw
        {
            set
            {
                _sft_4S_Raw = value;
            }
            get
            {
                return _sft_4S_Raw;
            }
        }
        /// <summary>
        /// The last of the 31 string properties; any new one would follow the same backing-field
        /// pattern.
        /// </summary>
        public string sft_2D_EncodedFields
        {
            set
            {
                _sft_2D_EncodedFields = value;
            }
            get
            {
                return _sft_2D_EncodedFields;
            }
        }
    }
}
