/*
 * Builds an in-memory lookup of dictionary entries from a CSV file or an SQLite table, where each
 * row that passes an optional filter becomes a typed DictionaryDBItem chosen by DictionaryType in
 * CreateDBItem. AddToHeirachy files each item either under its whole key or, through
 * AddMultipleEntry, as a chain of WordMatch nodes in which each word's NextItems is a nested
 * ResourceDictionary holding the following words. GetItem, ContainsItem and ContainsEntryAt walk
 * that chain word by word to find the item for a phrase, while the Array table maps item IDs back
 * to items for GetDBItem. Keys are upper-cased unless CaseSensitive is set, and both loaders store
 * the split and keep sets and the case setting before adding any row. AddAlternateIndex can later
 * file existing items under more keys taken from one of their fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;


using SydaVan.Core.Burst.Base;
using static SydaVan.Core.Burst.Base.Functions;
using SydaVan.Core.Burst.Resources;

using SydaVan.Core.File;
using System.Data.SQLite;
using System.Data;

namespace SydaVan.Core.Burst.Resources
{
    public partial class ResourceDictionary : DictionaryBase, IEnumerable
    {
        /// <summary>
        /// Selects the item factory in CreateDBItem and decides in AddToHeirachy whether keys are
        /// filed whole or split into chains; nested levels are created with the same type.
        /// </summary>
        public DictionaryType DictionaryType;
        /// <summary>
        /// Maps each item's ID to the item for GetDBItem. Only the file and table loaders create
        /// it, so dictionaries made by the other constructors, nested levels included, have none
        /// and AddToHeirachy then skips it.
        /// </summary>
        private Dictionary<int, DictionaryDBItem> Array;
        /// <summary>
        /// When false, every key is passed through ToUpperInvariant before it is stored or looked
        /// up, so "cork" and "CORK" reach the same entry.
        /// </summary>
        bool CaseSensitive = false;

        // These sets describe how the dictionary behaves. The SplitSet is a dynamic list
        // of things such as fullstops that we could encounter as a single character word.
        // however we must do to our utmost to keep counties and towns e.g County Cork as
        // single word even though "Cork" could appear on its own. Such words are stored
        // in the KeepSet dynamic list
        Set SplitSet = new Set("[{.,-:()\"'/\\'’~&*}]");
        /// <summary>
        /// Both loaders replace a set only when given a non-null one, so a load without sets keeps
        /// the sets already held.
        /// </summary>
        Set KeepSet = new Set("");
        /// <summary>
        /// These start at int.MaxValue and int.MinValue and are updated by Add and the indexer. Until
        /// something is added, ContainsEntryAt works out a negative length and its loop never runs.
        /// </summary>
        public int MinKeyLength = int.MaxValue;
        /// <summary>
        /// Each level tracks only the keys stored in it: for a chain, this dictionary counts the
        /// first word, and later words are counted by the nested dictionaries that hold them.
        /// </summary>
        public int MaxKeyLength = int.MinValue;

        #region Constructors

        /// <summary>
        /// Leaves the type at its default and Array null; nothing is loaded.
        /// </summary>
        public ResourceDictionary()
        {
        }

        /// <summary>
        /// AddMultipleEntry uses this for each nested level, so a chain's levels share the parent's
        /// type but have no ID table.
        /// </summary>
        public ResourceDictionary(DictionaryType type)
        {
            DictionaryType = type;
        }

        /// <summary>
        /// Main file constructor; the shorter file overloads below all end here, with null sets, no
        /// filter and upper-cased keys unless they pass otherwise.
        /// </summary>
        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep, string filter, int fieldNumberToFilter, bool caseSensitive)
        {
            DictionaryType = type;
            AddToFromFile(path, split, keep, filter, fieldNumberToFilter, caseSensitive);
        }

        /// <summary>
        /// Main table constructor, where the shorter SQLite overloads end; it runs LoadArray at
        /// once.
        /// </summary>
        public ResourceDictionary(System.Data.SQLite.SQLiteConnection sqlConnection, string table, DictionaryType type, Set split, Set keep, string filter, string fieldNameToFilter, bool caseSensitive)
        {
            DictionaryType = type;
            LoadArray(sqlConnection, table, split, keep, filter, fieldNameToFilter, caseSensitive);
        }

        /// <summary>
        /// Resolves to the filter overload with a null filter, then through the case overload to
        /// the main file constructor, so the whole file is read with keys upper-cased.
        /// </summary>
        public ResourceDictionary(string path, DictionaryType type) : this(path, type, null, 0) { }
        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep) : this(path, type, split, keep, null, 0) { }

        public ResourceDictionary(string path, DictionaryType type, bool caseSensitive) : this(path, type, null, 0, caseSensitive) { }
        public ResourceDictionary(string path, DictionaryType type, Set split, bool caseSensitive) : this(path, type, split, null, null, 0, caseSensitive) { }
        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep, bool caseSensitive) : this(path, type, split, keep, null, 0, caseSensitive) { }


        public ResourceDictionary(string path, DictionaryType type, string filter, int fieldNumberToFilter) : this(path, type, filter, fieldNumberToFilter, false) { }
        public ResourceDictionary(string path, DictionaryType type, Set split, string filter, int fieldNumberToFilter) : this(path, type, split, null, filter, fieldNumberToFilter, false) { }
        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep, string filter, int fieldNumberToFilter) : this(path, type, split, keep, filter, fieldNumberToFilter, false) { }


        /// <summary>
        /// A null filter means every row is kept, whatever fieldNumberToFilter holds.
        /// </summary>
        public ResourceDictionary(string path, DictionaryType type, string filter, int fieldNumberToFilter, bool caseSensitive) : this(path, type, null, null, filter, fieldNumberToFilter, caseSensitive) {
        }


        /// <summary>
        /// Reads the whole table with the default sets and upper-cased keys.
        /// </summary>
        public ResourceDictionary(System.Data.SQLite.SQLiteConnection sqlConnection, string table, DictionaryType type) : this(sqlConnection, table, type, null, null, null, null, false)
        {

        }

        public ResourceDictionary(System.Data.SQLite.SQLiteConnection sqlConnection, string table, DictionaryType type, bool caseSensitive) : this(sqlConnection, table, type, null, null, null, null, caseSensitive)
        {

        }


        public ResourceDictionary(System.Data.SQLite.SQLiteConnection sqlConnection, string table, DictionaryType type, Set split, Set keep) : this(sqlConnection, table, type, split, keep, null, null, false)
        {
        }

        /// <summary>
        /// The filter value is matched against the column named fieldNameToFilter.
        /// </summary>
        public ResourceDictionary(System.Data.SQLite.SQLiteConnection sqlConnection , string table, DictionaryType type, Set split, string filter, string fieldNameToFilter) : this(sqlConnection, table, type, split, null, filter, fieldNameToFilter, false )
        { 
        }


        /// <summary>
        /// Turns one row's fields into an item whose class matches DictionaryType. Both loaders
        /// call it once per row, so a type with no case here makes a load fail on its first row
        /// with the ArgumentException at the end.
        /// </summary>
        public DictionaryDBItem CreateDBItem(string[] Fields)
        {
            DictionaryDBItem ret;
            // parse
            switch(DictionaryType)
            {
                case DictionaryType.Forename:
                    ret = ForenameItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Affix:
                    ret = AffixItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.MissSpell:
                    ret = MissSpellItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Hazards:
                    ret = HazardItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Noise:
                    ret = NoiseItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.And:
                    ret = AndItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Title:
                    ret = TitleItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.TitleInformation:
                    ret = TitleInformationItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Preposition:
                    ret = PrepositionItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Contentious:
                    ret = ContentiousItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Territory:
                    ret = TerritoryItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Surname:
                    ret = SurnameItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.NameBase:
                    ret = NameBaseItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.SocStat:
                    ret = SocStatItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Styling:
                    ret = StylingItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.SalutRules:
                    ret = SalutRulesItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Country:
                    ret = CountryItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKAreaInfomation:
                    // Area and address-part types share one item class and differ only in the
                    // one-character addressToken set after creation; the factory is also given the
                    // type.
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'W';
                    break;

                case DictionaryType.UKBlockInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'k';
                    break;

                case DictionaryType.UKBuildingInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'b';
                    break;

                case DictionaryType.UKCareOf:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = ':';
                    break;

                case DictionaryType.UKCompanyInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'a';
                    break;

                case DictionaryType.UKCompassInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = '*';
                    break;

                case DictionaryType.UKCountyInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'S';
                    break;

                case DictionaryType.UKDepartmentInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'g';
                    break;

                case DictionaryType.UKDirectionalInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'd';
                    break;

                case DictionaryType.UKEstateInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'y';
                    break;

                case DictionaryType.UKFlatInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'f';
                    break;

                case DictionaryType.UKFloorInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'o';
                    break;

                case DictionaryType.UKHouseNumberInfomation:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'h';
                    break;

                case DictionaryType.UKIndustrialDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'i';
                    break;

                case DictionaryType.UKInstitutionalDictionary:
                    // Same token as UKBuildingInfomation, so entries of both kinds carry 'b'.
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'b';
                    break;

                case DictionaryType.UKJobTitleDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'e';
                    break;

                case DictionaryType.UKLettingsDictionary:
                    // Unlike its neighbours, this case keeps whatever addressToken the factory
                    // gave; UKTokenClashDictionary and UKZIPExceptionDictionary do the same.
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType);
                    break;

                case DictionaryType.UKSplitLinesDictionary:
                // Both line dictionaries are built by one factory, which is told which of the two
                // it is through the type.
                case DictionaryType.UKJoinLinesDictionary:
                    ret = UKSplitJoinLineInformation.CreateFromSQLTable(Fields, DictionaryType);
                    break;

                case DictionaryType.UKPOBoxDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'p';
                    break;

                case DictionaryType.UKProvinceDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'V';
                    break;

                case DictionaryType.UKShireEndingsDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 's';
                    break;

                case DictionaryType.UKTFareJoinDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'j';
                    break;

                case DictionaryType.UKTFareKnownDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'T';
                    break;

                case DictionaryType.UKTFareLeftDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'l';
                    break;

                case DictionaryType.UKTFareRightDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'r';
                    break;

                case DictionaryType.UKTokenClashDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType);
                    break;

                case DictionaryType.UKTownEndingJoinDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'm';
                    break;

                case DictionaryType.UKCompanyEndingDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = '€';
                    break;

                case DictionaryType.UKTraceElementDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = '_';
                    break;

                case DictionaryType.UKZIPExceptionDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType);
                    break;

                case DictionaryType.UKZIPFormatsDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'Z';
                    break;

                case DictionaryType.UKBFPO:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = '¬';
                    break;

                case DictionaryType.UKZIPTokensDictionary:
                    ret = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    ((CountrySpecificInfomationItem)ret).addressToken = 'z';
                    break;

                case DictionaryType.UKAnd:
                    // The two numbers passed in pick the fields the DictionaryDBItem reads. UKAnd
                    // and UKC4 pass 1 and 3, while UKLevel1 passes 1 and 2.
                    ret = new DictionaryDBItem(Fields, 1, 3, DictionaryType);
                    ret.addressToken = '⋅';
                    break;

                case DictionaryType.UKTown:
                    ret = UKTownItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKCoSign:
                    ret = UKCoSignItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKLevel1:
                    // No addressToken is set here, unlike UKAnd, which uses the same constructor.
                    ret = new DictionaryDBItem(Fields, 1, 2, DictionaryType);
                    break;

                case DictionaryType.UKCountryTraceElement:
                // Both trace types yield the same item class.
                case DictionaryType.UKCountryTracePostcode:
                    ret = CountryTraceElementItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKNumericFormats:
                    ret = UKNumericFormatItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKC4:
                    ret = new DictionaryDBItem(Fields, 1, 3, DictionaryType);
                    break;

                case DictionaryType.UKCompanyKnown:
                    ret = UKCompanyKnownItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKTownFinder:
                    ret = UKTownFinderItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKAlias:
                    ret = UKAliasItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.UKRoomInformation:
                    // Sets the token through a local variable, with the same effect as the casts
                    // above.
                    CountrySpecificInfomationItem p = CountrySpecificInfomationItem.CreateFromSQLTable(Fields, DictionaryType) as CountrySpecificInfomationItem;
                    p.addressToken = '1';
                    ret = p;
                    break;

                case DictionaryType.UKRule:
                    ret = UKRuleItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.TLD:
                    ret = TLDItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Test:
                    ret = TestItem.CreateFromSQLTable(Fields);
                    break;

                case DictionaryType.Domain:
                    ret = DomainInfoItem.CreateFromSQLTable(Fields);
                    break;

                default:
                    throw new ArgumentException("There was no Dictionary Type registered for this format.");
            }

            return ret;
        }

        /// <summary>
        /// Reads a CSV file row by row into this dictionary. Array is replaced by an empty table,
        /// so GetDBItem afterwards sees only this file's items while entries already in the
        /// dictionary stay. The case setting and any given sets are stored before reading because
        /// AddToHeirachy and the indexer use them for every row.
        /// </summary>
        public void AddToFromFile(string path, Set split, Set keep, string filter, int fieldNumberToFilter, bool caseSensitive)
        {
            Array = new Dictionary<int, DictionaryDBItem>();
            CaseSensitive = caseSensitive;

            // Reset the split and keep sets for this file
            if (split != null)
                SplitSet = split;

            bool keeping = keep != null;

            if (keeping)
                KeepSet = keep;

            // Now add the items from this file please
            SydaVan.Core.File.CSVReader file = null;

            try
            {
                file = new CSVReader(path, true);

                string[] Fields;

                while ((Fields = file.Next()) != null)
                {
                    // The static string.Equals is ordinal and case-sensitive, so the filter must
                    // match the field exactly; with a null filter the field is never read.
                    // Example: filter "GB" on field 3 keeps a row whose fourth field is "GB" and
                    // drops one with "gb".
                    if ((filter == null) || string.Equals(Fields[fieldNumberToFilter], filter))
                    {
                        DictionaryDBItem dbItem = CreateDBItem(Fields);

                        // The item's Value is the key it is filed under.
                        AddToHeirachy(dbItem.Value, dbItem);
                    }
                }
            }
            catch (ArgumentException err)
            {
                throw err;
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Disposing in finally closes the reader whether the loop ends normally or a row
                // throws.
                if (file != null)
                    file.Dispose();
            }

        }

        #endregion             

        #region Provider Re-implentations

        /// <summary>
        /// Reading a missing key gives null, since DictionaryBase's Hashtable returns null rather
        /// than throwing; GetItem relies on this to stop a walk. Setting replaces any entry under
        /// the key.
        /// </summary>
        public WordMatch this[string key]
        {
            get
            {
                return (WordMatch)Dictionary[CaseSensitive ? key : key.ToUpperInvariant()];
            }

            set
            {
                // The setter widens the length range so ContainsEntryAt tries substrings of every
                // stored length.
                if (key.Length > MaxKeyLength)
                    MaxKeyLength = key.Length;

                if (key.Length < MinKeyLength)
                    MinKeyLength = key.Length;

                Dictionary[CaseSensitive ? key : key.ToUpperInvariant()] = value;
            }
        }

        /// <summary>
        /// Unlike the indexer, Add throws if the key is already there. Both Add and the indexer
        /// update MinKeyLength and MaxKeyLength.
        /// </summary>
        public void Add(string key, WordMatch item)
        {
            if (key.Length > MaxKeyLength)
                MaxKeyLength = key.Length;

            if (key.Length < MinKeyLength)
                MinKeyLength = key.Length;

            // Hashtable.Add throws ArgumentException on a duplicate key, after the length range
            // has already been widened.
            Dictionary.Add(CaseSensitive ? key : key.ToUpperInvariant(), item);
        }

        /// <summary>
        /// Files one item under key. A key that neither SplitSet nor KeepSet reports as contained,
        /// or any key in the five listed types, is stored whole at this level; every other key is
        /// broken into a word chain by AddMultipleEntry. In either case the item is then recorded
        /// in Array by ID.
        /// </summary>
        public void AddToHeirachy(string key, DictionaryDBItem dbItem)
        {
            if (!(SplitSet.Contains(key) || KeepSet.Contains(key))
                || DictionaryType == DictionaryType.Macro
                || DictionaryType == DictionaryType.Undefined
                || DictionaryType == DictionaryType.User
                || DictionaryType == DictionaryType.UKSplitLinesDictionary
                || DictionaryType == DictionaryType.UKTownFinder)
            {
                // A whole-key entry gets a set built from the item itself, whereas a chain's new
                // last node gets one built from the number of pieces.
                dbItem.owningSet = new DictionaryDBSet(dbItem);

                if (DictionaryType == DictionaryType.Styling)
                {
                    char styleCode = ((StylingItem)dbItem).IndicatorCode;

                    // Styling keys are prefixed with the item's IndicatorCode and the text of
                    // StringTable entry 28002, so one word can be stored once per code; a later
                    // item with the same combined key replaces the earlier entry.
                    this[styleCode.ToString() + StringTable.Lookup(28002) + key] = new WordMatch(key, dbItem, DictionaryType);
                }
                else
                {
                    // Contains reads the same key as the indexer, so a key that is already there,
                    // also as a word of a longer chain, keeps its child words and only takes the item.
                    if (!Contains(key))
                        this[key] = new WordMatch(key, dbItem, DictionaryType);
                    else
                        this[key].DBItem = dbItem;
                }
            }
            else
                AddMultipleEntry(key, dbItem, this, 'U');

            // Only the first item seen with an ID is kept, so AddAlternateIndex, which files
            // existing items again under more keys, adds nothing here.
            if (Array != null && !Array.ContainsKey(dbItem.ID))
                Array.Add(dbItem.ID, dbItem);
        }

        /// <summary>
        /// A null key gives false rather than throwing.
        /// </summary>
        public bool Contains(string key)
        {
            return key != null && Dictionary.Contains(CaseSensitive ? key : key.ToUpperInvariant());
        }

        /// <summary>
        /// ContainsKey, Lookup and Find are plain aliases; Lookup and Find return null for a
        /// missing top-level key.
        /// </summary>
        public bool ContainsKey(string key) { return Contains(key); }
        public WordMatch Lookup(string key) { return this[key]; }
        public WordMatch Find(string key) { return this[key]; }
        public static ResourceDictionary Load(System.Data.SQLite.SQLiteConnection sqlConnection, string table, DictionaryType type) { return new ResourceDictionary(sqlConnection, table, type); }
        /// <summary>
        /// Prepare and Gather both do the same work as AddAlternateIndex.
        /// </summary>
        public void Prepare(int fieldNumberToSplitAndIndex) { AddAlternateIndex(fieldNumberToSplitAndIndex); }
        public void Gather(int fieldNumberToSplitAndIndex) { AddAlternateIndex(fieldNumberToSplitAndIndex); }
        /// <summary>
        /// Returns a new AlternateIndexResourceDictionary built over this one and the field number.
        /// </summary>
        public ResourceDictionary Get(int fieldNumberToSplitAndIndex) { return new AlternateIndexResourceDictionary(this, fieldNumberToSplitAndIndex); }

        /// <summary>
        /// The top-level entries in the order of their items' IDs.
        /// </summary>
        public List<WordMatch> Items
        {
            get
            {
                List<WordMatch> items = new List<WordMatch>();
                foreach (WordMatch item in this)
                    items.Add(item);
                // An entry with no item sorts as ID 0. Example: entries with IDs 7 and 3 and one
                // with no item come out as the no-item entry, then 3, then 7.
                items.Sort((a, b) => (a.DBItem == null ? 0 : a.DBItem.ID).CompareTo(b.DBItem == null ? 0 : b.DBItem.ID));
                return items;
            }
        }


        /// <summary>
        /// Removes only a top-level key, taking its whole chain with it; the item stays in Array,
        /// so GetDBItem still finds it by ID.
        /// </summary>
        public void Remove(string key)
        {
            Dictionary.Remove(CaseSensitive ? key : key.ToUpperInvariant());
        }

        /// <summary>        
        /// Add an additonal index based on fieldNumberToSplitAndIndex, the top index is the word in the 0 field
        /// </summary>
        /// <param name="fieldNumberToSplitAndIndex"></param>
        public void AddAlternateIndex(int fieldNumberToSplitAndIndex)
        {
            // Holds the top-level table's lock for the whole pass.
            lock (InnerHashtable.SyncRoot)
            {
                List<WordMatch> SortedList = new List<WordMatch>(Count);

                // Entries are copied to a list first because AddToHeirachy adds to this same table
                // during the pass, and changing a Hashtable while enumerating it throws
                // InvalidOperationException; keys added during the pass are not themselves indexed
                // again.
                foreach (WordMatch wm in this)
                    SortedList.Add(wm);

                foreach (WordMatch wm in SortedList)
                    AddAlternateIndexEntries(wm, fieldNumberToSplitAndIndex);

                SortedList.Clear();
                SortedList = null;
            }
        }

        /// <summary>
        /// Called for each node of a chain, depth first. Keys found in any node's field are filed
        /// in this dictionary through AddToHeirachy, not in the nested level where the node sits.
        /// </summary>
        void AddAlternateIndexEntries(WordMatch wm, int fieldNumberToSplitAndIndex)
        {
            // The field may hold several keys separated by commas. Each one becomes a further
            // entry that points to the same item. An empty field, after Trim, adds
            // nothing.
            if (wm.DBItem != null && wm.DBItem.Fields[fieldNumberToSplitAndIndex].Trim().Length > 0)
            {
                // Example: a field holding "CORK,KERRY" files the item under both CORK and KERRY.
                string[] keys = wm.DBItem.Fields[fieldNumberToSplitAndIndex].Split(new char[] { ',' });

                foreach (string key in keys)
                    AddToHeirachy(key, wm.DBItem);
            }

            // Children are copied before recursing for the same reason as the top-level pass,
            // since filing a key can add to nested levels too.
            lock (wm.NextItems.InnerHashtable.SyncRoot)
            {
                if (wm.NextItems.Count > 0)
                {
                    List<WordMatch> SortedList = new List<WordMatch>(wm.NextItems.Count);

                    foreach (WordMatch child in wm.NextItems)
                        SortedList.Add(child);

                    foreach (WordMatch child in SortedList)
                        AddAlternateIndexEntries(child, fieldNumberToSplitAndIndex);
                }
            }
        }

        #endregion

        #region Protected Version of Public Methods

        /// <summary>
        /// Walks the chain one word at a time: the key is split on spaces and hyphens, each word is
        /// looked up in the current level, and the walk descends into that word's NextItems. A
        /// missing word ends with null. The result is the last matched node's item, which is null
        /// for a node that only leads on to longer keys. Example: with COUNTY then CORK stored,
        /// "County Cork" finds the item on CORK, while "County" alone gives null unless COUNTY
        /// holds an item too.
        /// </summary>
        public DictionaryDBItem GetItem(string Key)
        {
            string[] words = Key.Split(new char[] { ' ', '-' });

            ResourceDictionary Rulez = this;
            WordMatch rule = null;

            for (int i = 0; i < words.Length; i++)
            {
                // Empty pieces from doubled separators, as in "A - B", are skipped without
                // changing level.
                if (words[i].Length > 0)
                {
                    rule = Rulez[(CaseSensitive ? words[i] : words[i].ToUpperInvariant())];

                    if (rule == null)
                        return null;
                }

                if (rule != null)
                    Rulez = rule.NextItems;
            }

            // An empty key or one made only of separators leaves rule null and gives null.
            if (rule != null)
                return rule.DBItem;
            else
                return null;
        }

        public bool ContainsItem(string Key)
        {
            // The key is trimmed first, so outer spaces do not change the result.
            return this.GetItem(Key.Trim()) != null;
        }

        /// <summary>
        /// Tests whether any stored key starts at Index in phrase, trying the longest possible
        /// substring first and shrinking by one down to MinKeyLength. Example: phrase "CO CORK ST"
        /// (10 characters), Index 3, MaxKeyLength 8, MinKeyLength 2: the limit is cut to 10 - 3 =
        /// 7, so "CORK ST" is tried first, then "CORK S", and so on down to "CO".
        /// </summary>
        public bool ContainsEntryAt(string phrase, int Index)
        {
            int MaxLength = this.MaxKeyLength;

            // Caps the length so Substring never reads past the end of the phrase.
            if (MaxLength > phrase.Length - Index)
                MaxLength = phrase.Length - Index;

            for (int j = MaxLength; j >= MinKeyLength; j--)
            {
                string key = phrase.Substring(Index, j);

                if (ContainsItem(key))
                    return true;
            }

            return false;
        }

        public DictionaryDBItem GetDBItem(int ID)
        {

            // A missing ID throws KeyNotFoundException; Array is only present after a file or
            // table load.
            return Array[ID];
        }
        /// <summary>
        /// Yields each top-level entry in the Hashtable's own order, without nested chain words;
        /// Items gives them sorted by ID.
        /// </summary>
        public IEnumerator<WordMatch> GetEnumerator()
        {
            foreach (DictionaryEntry entry in InnerHashtable)
                yield return (WordMatch)entry.Value;
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        #endregion

        /// <summary>
        /// Reads every row of table, or only rows whose fieldNameToFilter column equals filter,
        /// into this dictionary. As in AddToFromFile, Array is started afresh and the sets and case
        /// setting are stored before any row is added.
        /// </summary>
        void LoadArray(System.Data.SQLite.SQLiteConnection sqlConnection, string table, Set split, Set keep, string filter, string fieldNameToFilter, bool caseSensitive)
        {
            Array = new Dictionary<int, DictionaryDBItem>();

            // Reset the split and keep sets for this file
            if (split != null)
            {
                SplitSet = split;
            }

            if (keep != null)
            {
                KeepSet = keep;
            }

            CaseSensitive = caseSensitive;

            try
            {

                string strSQL = null;


                // The table and column names go into the SQL text as they are, so they must be
                // valid identifiers; only the filter value is bound as the @filter parameter.
                if (filter == null)
                    strSQL = "select * from " + table + ";";
                else
                    strSQL = "select * from " + table + " where " + fieldNameToFilter + " = @filter;";

                SQLiteCommand sqlCommand = new SQLiteCommand(strSQL, sqlConnection);

                if (filter != null)
                    sqlCommand.Parameters.AddWithValue("@filter", filter);

                // Now add the items from this file please

                using (SQLiteDataReader sqlReader = sqlCommand.ExecuteReader())
                {
                    if (sqlReader != null)
                    {
                        while (sqlReader.Read())
                        {
                            // Fields follow the column order returned by select *. Each value goes
                            // through ToString, so a NULL column becomes an empty string.
                            string[] Fields = new string[sqlReader.FieldCount];

                            for (int i = 0; i < sqlReader.FieldCount; i++)
                                Fields[i] = sqlReader.GetValue(i).ToString();

                            DictionaryDBItem dbItem = this.CreateDBItem(Fields);

                            AddToHeirachy(dbItem.Value, dbItem);

                        }
                    }
                }

            }
            catch (ArgumentException err)
            {
                throw err;
            }
            catch (Exception err)
            {
                throw err;
            }
        }

        /// <summary>
        /// Files dbItem as a chain of word nodes. StringSplit breaks the key into pieces using the
        /// split and keep sets; for each piece the method either follows an existing node at the
        /// current level or adds a new one, then moves into that node's NextItems. Only the last
        /// piece's node receives the item, and each new node records the node before it in
        /// ChainedMatch. Example: a key that splits into three pieces gives a top-level node for
        /// the first, holding a nested level for the second, which holds the third with the item.
        /// </summary>
        protected void AddMultipleEntry(string Key, DictionaryDBItem dbItem, ResourceDictionary dictonary, char intermediateStatusTag)
        {
            // This builds the Unwrapped fliptop hierachy
            // HOUSE 3 OF

            List<SydaVan.Core.Burst.Base.Functions.WordMatch> rules = StringSplit(Key, SplitSet, KeepSet, null);

            ResourceDictionary Rulez = dictonary;

            WordMatch current = null;
            int count = 0;

            while (count < rules.Count)
            {
                WordMatch item = new WordMatch(rules[count].Value, DictionaryType);

                if (current != null)
                    item.ChainedMatch = current;

                if (!Rulez.Contains(rules[count].Value))
                {
                    // we have to add something

                    if (!(count == rules.Count - 1))
                    {
                        // A middle piece gets a fresh nested dictionary of the same type, so the
                        // next piece is stored one level down.
                        Rulez.Add(item.Value, item);
                        ResourceDictionary next;
                        item.NextItems = next = new ResourceDictionary(this.DictionaryType);
                        Rulez = next;
                    } else
                    {
                        item.DBItem = dbItem;
                        // A new last node gets a set sized by the number of pieces.
                        item.DBItem.owningSet = new DictionaryDBSet(rules.Count);
                        Rulez.Add(item.Value, item);
                    }
                }
                else
                {
                    // An existing node is kept as it is: a last piece only replaces its item, and
                    // a middle piece descends into its NextItems, so keys that share leading words
                    // share those nodes.
                    WordMatch wm = Rulez[rules[count].Value];

                    if (count == rules.Count - 1)
                    {
                        wm.DBItem = dbItem;
                    }
                    else
                        Rulez = Rulez[item.Value].NextItems;

                    // The existing node, not the new one just made, becomes the previous node for
                    // the next piece's ChainedMatch.
                    current = wm;

                    count++;
                    continue;
                }

                current = item;
                count++;
            }
        }
    }
}
