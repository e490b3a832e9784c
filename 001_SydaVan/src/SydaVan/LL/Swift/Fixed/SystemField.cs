/*
 * Declares static read-only field-name slots for name and address elements, from title and
 * forename through house, thoroughfare and town to ZIP, province and country. None has an
 * initializer, so values can come only from a static constructor of this class.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class SystemField
    {
        public static readonly string sys_AFFIX;
        public static readonly string sys_RECORDID;
        public static readonly string sys_TITLE;
        public static readonly string sys_FORENAME;
        public static readonly string sys_SURNAME;
        public static readonly string sys_GENDER;
        public static readonly string sys_GENERATION;
        public static readonly string sys_MARITALSTATUS;
        public static readonly string sys_JOBTITLE;
        public static readonly string sys_DEPT;
        public static readonly string sys_CO;
        public static readonly string sys_POBOX;
        public static readonly string sys_BLOCK;
        public static readonly string sys_FLAT;
        public static readonly string sys_BUILDING;
        public static readonly string sys_FLOOR;
        public static readonly string sys_HOUSE;
        public static readonly string sys_HOUSERANGE;
        public static readonly string sys_THOROUGHFARE;
        /// <summary>
        /// TFARETOKEN is a slot separate from THOROUGHFARE just above it.
        /// </summary>
        public static readonly string sys_TFARETOKEN;
        public static readonly string sys_ESTATE;
        public static readonly string sys_INDUSTRIALESTATE;
        public static readonly string sys_INITIALS;
        public static readonly string sys_QUALIFYINGHOUSE;
        public static readonly string sys_QUALIFYINGTHOROUGHFARE;
        public static readonly string sys_DOUBLEDEPLOCALITY;
        public static readonly string sys_DEPENDANTLOCALITY;
        public static readonly string sys_TOWN;
        public static readonly string sys_AREA;
        public static readonly string sys_COUNTY;
        public static readonly string sys_ZIP;
        public static readonly string sys_ZIPIN;
        public static readonly string sys_ZIPOUT;
        public static readonly string sys_PROVINCE;
        public static readonly string sys_COUNTRY;
        public static readonly string sys_DPS;
        /// <summary>
        /// This is the only member without the sys_ prefix and its name is mixed case, so anything
        /// that selects members by the sys_ prefix will not pick it up.
        /// </summary>
        public static readonly string AlphaNumAddress;
    }
}
