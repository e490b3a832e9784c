namespace SydaVan.LL.Swift.Fixed
{
    public class SystemField
    {
            /// <summary>
            /// All keys here lie between 96520 and 97473, but they follow no order tied to the
            /// field list, so a key cannot be inferred from its position.
            /// </summary>
            public static readonly string sys_AFFIX = StringTable.Lookup(96765);
            public static readonly string sys_RECORDID = StringTable.Lookup(96851);
            public static readonly string sys_TITLE = StringTable.Lookup(96868);
            public static readonly string sys_FORENAME = StringTable.Lookup(96796);
            public static readonly string sys_SURNAME = StringTable.Lookup(96800);
            public static readonly string sys_GENDER = StringTable.Lookup(96963);
            public static readonly string sys_GENERATION = StringTable.Lookup(96981);
            public static readonly string sys_MARITALSTATUS = StringTable.Lookup(96811);
            public static readonly string sys_JOBTITLE = StringTable.Lookup(97220);
            public static readonly string sys_DEPT = StringTable.Lookup(96554);
            public static readonly string sys_CO = StringTable.Lookup(96568);
            public static readonly string sys_POBOX = StringTable.Lookup(97088);
            public static readonly string sys_BLOCK = StringTable.Lookup(97473);
            public static readonly string sys_FLAT = StringTable.Lookup(96589);
            public static readonly string sys_BUILDING = StringTable.Lookup(96599);
            public static readonly string sys_FLOOR = StringTable.Lookup(97189);
            public static readonly string sys_HOUSE = StringTable.Lookup(97200);
            public static readonly string sys_HOUSERANGE = StringTable.Lookup(96603);
            public static readonly string sys_THOROUGHFARE = StringTable.Lookup(96520);
            public static readonly string sys_TFARETOKEN = StringTable.Lookup(96877);
            public static readonly string sys_ESTATE = StringTable.Lookup(96778);
            public static readonly string sys_INDUSTRIALESTATE = StringTable.Lookup(96947);
            public static readonly string sys_INITIALS = StringTable.Lookup(96847);
            public static readonly string sys_QUALIFYINGHOUSE = StringTable.Lookup(97264);
            public static readonly string sys_QUALIFYINGTHOROUGHFARE = StringTable.Lookup(97155);
            public static readonly string sys_DOUBLEDEPLOCALITY = StringTable.Lookup(96646);
            public static readonly string sys_DEPENDANTLOCALITY = StringTable.Lookup(96659);
            public static readonly string sys_TOWN = StringTable.Lookup(96908);
            public static readonly string sys_AREA = StringTable.Lookup(96939);
            public static readonly string sys_COUNTY = StringTable.Lookup(97255);
            /// <summary>
            /// sys_ZIP, sys_ZIPIN and sys_ZIPOUT are three separate lookups with unrelated keys;
            /// nothing here builds one from the others.
            /// </summary>
            public static readonly string sys_ZIP = StringTable.Lookup(97257);
            public static readonly string sys_ZIPIN = StringTable.Lookup(96680);
            public static readonly string sys_ZIPOUT = StringTable.Lookup(96702);
            public static readonly string sys_PROVINCE = StringTable.Lookup(96987);
            public static readonly string sys_COUNTRY = StringTable.Lookup(97007);
            public static readonly string sys_DPS = StringTable.Lookup(97224);
            /// <summary>
            /// AlphaNumAddress is the only field without the sys_ prefix, and callers must
            /// reference it by that exact name. It is loaded in the same pass as the rest.
            /// </summary>
            public static readonly string AlphaNumAddress = StringTable.Lookup(97239);
	}
}
