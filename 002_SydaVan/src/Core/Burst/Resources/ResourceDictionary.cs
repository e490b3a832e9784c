/*
 * Loads rows from a CSV file or an SQLite table into a keyed lookup of WordMatch entries, turning
 * each row into a typed DictionaryDBItem chosen by DictionaryType. AddToHeirachy files each item
 * under its search term. Terms with no split or keep characters, and every term of the two exempt
 * types, go into the flat top-level hashtable. Other terms are broken into words and chained
 * through nested ResourceDictionary levels reached through each WordMatch's NextItems. Lookups
 * either hit the top level directly, probe substrings by length in ContainsEntryAt, or walk the
 * word chain in GetItem. Keys are upper-cased unless the instance is case-sensitive, and a
 * separate ID map lets GetDBItem reach items by ID after loading.
 */
using DevComponents.DotNetBar;
using NLog;
using NLog.LayoutRenderers;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Base.Functions;
using SydaVan.Core.Burst.Base.Functions.Matching;
using SydaVan.Core.Burst.Base.Functions.Styling;
using SydaVan.Core.Burst.Country;
using SydaVan.Core.Burst.Country.UnitedKingdom;
using SydaVan.Core.Burst.Country.UnitedKingdom.Address;
using SydaVan.Core.Burst.Country.UnitedKingdom.Address.SpecialCases;
using SydaVan.Core.Burst.Country.UnitedKingdom.Address.TownSplit;
using SydaVan.Core.Burst.Country.UnitedKingdom.Name;
using SydaVan.Core.Burst.Country.UnitedKingdom.Newspaper;
using SydaVan.Core.Burst.Space;
using SydaVan.Core.Burst.Territories;
using SydaVan.Core.Burst.Time;
using SydaVan.Core.Data;
using SydaVan.Core.File;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Objects;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Represents a new collection class. Allows for: the compiling of dictionaries from file; simple key lookup functionality both from the public interface and iteration.
    /// </summary>
    public partial class ResourceDictionary : DictionaryBase, IEnumerable
    {
        #region --- Propratties ---
        #region Fields

        /// <summary>
        /// Shortest and longest key lengths stored through Add, starting at opposite extremes so
        /// that the first Add sets both. Keys that AddMultipleEntry places straight into a
        /// hashtable are not counted, so ContainsEntryAt only searches within the lengths of keys
        /// added by Add.
        /// </summary>
        public int MinKeyLength = Int32.MaxValue;
        public int MaxKeyLength = Int32.MinValue;

        /// <summary>
        /// Chooses which item class CreateDBItem builds from a row, and is stamped on every
        /// WordMatch this instance creates.
        /// </summary>
        public DictionaryType DictionaryType;

        /// <summary>
        /// Maps item ID to item and is rebuilt empty at the start of each load; the first item seen
        /// with a given ID is kept. While it is null, AddToHeirachy skips recording IDs.
        /// </summary>
        private Dictionary<int, DictionaryDBItem> _dBItemDictionary = null;

        /// <summary>
        /// When false, every key is upper-cased before it reaches the hashtable, on insert and on
        /// lookup alike, so "Road" and "ROAD" share one entry.
        /// </summary>
        private bool caseSensitive = false;

        /// <summary>
        /// Character sets passed to SplitIntoWords and tested by AddToHeirachy to decide whether a
        /// term is stored flat or as a word chain. A load that passes null for either keeps the
        /// current set.
        /// </summary>
        private Set _split = new Set("");
        private Set _keep = new Set("");

        #endregion Fields
        #endregion --- Propratties ---

        #region --- Methods ---
        #region Public Constructors

        /// <summary>
        /// Creates an empty dictionary with DictionaryType at its default value and no ID map, so
        /// GetDBItem cannot succeed until a load creates the map.
        /// </summary>
        public ResourceDictionary()
        {
            // Intentionally left blank
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Builds the item for one row by switching on DictionaryType. Many address types share
        /// CountrySpecificInfomationItem and differ only in the type passed in and the addressToken
        /// character set on it. A type with no case throws ArgumentException, which stops the whole
        /// load.
        /// </summary>
        public DictionaryDBItem CreateDBItem(string[] Fields)
        {
            DictionaryDBItem item;
            switch (DictionaryType)
            {
                case DictionaryType.Affix: item = new AffixItem(Fields); break;
                case DictionaryType.Forename: item = new ForenameItem(Fields); break;
                case DictionaryType.MissSpell: item = new MissSpellItem(Fields); break;
                case DictionaryType.Hazards: item = new HazardsItem(Fields); break;
                case DictionaryType.Noise: item = new NoiseItem(Fields); break;
                case DictionaryType.UKAlias: item = new UKAliasItem(Fields); break;
                case DictionaryType.And: item = new AndItem(Fields); break;

                case DictionaryType.Title: item = new TitleItem(Fields); break;
                case DictionaryType.TitleInformation: item = new TitleInformationItem(Fields); break;
                case DictionaryType.Preposition: item = new PrepositionItem(Fields); break;
                case DictionaryType.Contentious: item = new ContentiousItem(Fields); break;

                case DictionaryType.Territory: item = new TerritoryItem(Fields); break;

                case DictionaryType.Surname: item = new SurnameItem(Fields); break;
                case DictionaryType.NameBase: item = new NameBaseItem(Fields); break;
                case DictionaryType.SocStat: item = new SocStatItem(Fields); break;
                case DictionaryType.Styling: item = new StylingItem(Fields); break;

                case DictionaryType.SalutRules: item = new SalutDictionaryItem(Fields); break;

                    // Country specific Fields
                case DictionaryType.Country: item = new CountryItem(Fields); break;

                    // Type specific splittings
                case DictionaryType.UKJoinLinesDictionary: item = new SplitLineItem(Fields, DictionaryType); break;
                case DictionaryType.UKSplitLinesDictionary: item = new SplitLineItem(Fields, DictionaryType); break;
                // No addressToken is set here, nor for UKZIPExceptionDictionary and
                // UKTokenClashDictionary, so those items keep whatever token their constructor
                // gives.
                case DictionaryType.UKLettingsDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType); break;
                case DictionaryType.UKTown: item = new UKTownItem(Fields); break;
                case DictionaryType.UKCoSign: item = new UKCoSignItem(Fields); break;
                case DictionaryType.UKLevel1: item = new TownSplitItem(Fields, 1, 2, DictionaryType); break;
                // Trace-element and trace-postcode rows are both built as
                // UKCountryTracePostcodeItem.
                case DictionaryType.UKCountryTraceElement: item = new UKCountryTracePostcodeItem(Fields); break;
                case DictionaryType.UKCountryTracePostcode: item = new UKCountryTracePostcodeItem(Fields); break;
                case DictionaryType.UKNumericFormats: item = new UKNumericFormatItem(Fields); break;
                case DictionaryType.UKC4: item = new TownSplitItem(Fields, 1, 3, DictionaryType.UKC4); break;
                case DictionaryType.UKCompanyKnown: item = new UKCompanyKnownItem(Fields); break;
                case DictionaryType.UKTownFinder: item = new UKTownFinderItem(Fields); break;
                case DictionaryType.UKAnd: item = new TownSplitItem(Fields, 1, 3, SydaVan.Core.Burst.Resources.DictionaryType.UKAnd) { addressToken = '⋅' };
                   break;
                case DictionaryType.UKBFPO: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = '¬' };
                    break;
                case DictionaryType.UKCompanyEndingDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = '€' };
                    break;

                case DictionaryType.UKTraceElementDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = '_' };
                    break;
                case DictionaryType.UKZIPExceptionDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType);
                    break;
                case DictionaryType.UKZIPFormatsDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'Z' };
                    break;
                case DictionaryType.UKZIPTokensDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'z' };
                    break;

                case DictionaryType.UKAreaInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'W' };
                    break;
                case DictionaryType.UKBlockInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'k' };
                    break;
                case DictionaryType.UKBuildingInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'b' };
                    break;
                case DictionaryType.UKCareOf: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = ':' };
                    break;
                case DictionaryType.UKCompanyInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'a' };
                    break;
                case DictionaryType.UKCompassInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = '*' };
                    break;
                case DictionaryType.UKCountyInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'S' };
                    break;
                case DictionaryType.UKDepartmentInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'g' };
                    break;
                case DictionaryType.UKDirectionalInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'd' };
                    break;
                case DictionaryType.UKEstateInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'y' };
                    break;
                case DictionaryType.UKFlatInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'f' };
                    break;
                case DictionaryType.UKRoomInformation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = '1' };
                    break;
                case DictionaryType.UKFloorInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'o' };
                    break;
                case DictionaryType.UKHouseNumberInfomation: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'h' };
                    break;
                case DictionaryType.UKIndustrialDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'i' };
                    break;
                case DictionaryType.UKInstitutionalDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'b' };
                    break;
                case DictionaryType.UKJobTitleDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'e' };
                    break;
                case DictionaryType.UKPOBoxDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'p' };
                    break;
                case DictionaryType.UKProvinceDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'V' };
                    break;
                case DictionaryType.UKShireEndingsDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 's' };
                    break;

                case DictionaryType.UKTFareJoinDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'j' };
                    break;
                case DictionaryType.UKTFareKnownDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'T' };
                    break;
                case DictionaryType.UKTFareLeftDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'l' };
                    break;
                case DictionaryType.UKTFareRightDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'r' };
                    break;
                case DictionaryType.UKTokenClashDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType);
                    break;
                case DictionaryType.UKTownEndingJoinDictionary: item = new CountrySpecificInfomationItem(Fields, DictionaryType) { addressToken = 'm' };
                    break;

                case DictionaryType.UKRule: item = new UKRuleItem(Fields); break;
                case DictionaryType.TLD: item = new TLDItem(Fields); break;
                case DictionaryType.Domain: item = new DomainItem(Fields); break;
                case DictionaryType.Test: item = new TestItem(Fields); break;
                default: throw new ArgumentException("You have not defined how the type is to be created from a dictionary file.");
            }
            return item;
        }

        #endregion Private Methods

        #region Public Methods

        /// <summary>
        /// Loads every CSV line into this dictionary, or, when filter is not null, only lines whose
        /// field at fieldNumberToFilter contains filter as a case-sensitive ordinal substring. The
        /// ID map is replaced but existing word entries stay, so a second call merges terms while
        /// GetDBItem sees only the second file's IDs. With a filter, each line needs at least
        /// fieldNumberToFilter + 1 fields or the indexing throws.
        /// </summary>
        public void AddToFromFile(string path, Set split, Set keep, string filter, int fieldNumberToFilter, bool caseSensitive)
        {
            var splittingRequired = split != null;

            _dBItemDictionary = new Dictionary<int, DictionaryDBItem>();

            if (split != null)
            {
                _split = split;

            }

            if(keep != null)
            {
                _keep = keep;
            }

            // Set before any row is stored, because AddToHeirachy applies the case rule on insert.
            // Changing it afterward would miss earlier keys: "ROAD" stored upper-cased is not
            // found by a case-sensitive lookup of "Road".
            this.caseSensitive = caseSensitive;

            try
            {
                // The using block closes the reader even when a row throws partway through the
                // file.
                using (CSVReader csvReader = CSVReader.OpenACSVFileReader(path, true))
                {
                    String[] currentLine;

                    // ReadCSVLine returns null at end of file, which ends the loop; each returned
                    // array holds one row's fields in file order.
                    while ((currentLine = csvReader.ReadCSVLine()) != null)
                    {
                        if ((filter == null) || (currentLine[fieldNumberToFilter].Contains(filter)))
                        {
                            DictionaryDBItem item = null;
                            try
                            {
                                item = CreateDBItem(currentLine);
                            }
                            catch
                            {
                                throw;
                            }
                            // Each item is filed under its own _SearchTerm, so the item class
                            // decides which field becomes the key.
                            AddToHeirachy(item._SearchTerm, item);
                        }
                    }
                }
            }
            catch (ArgumentException ArgEx)
            {
                throw ArgEx;
            }
            catch(Exception ex)
            {
               throw ex;
            }
        }

        /// <summary>
        /// The getter returns null for a missing key, as Hashtable does. The setter adds or
        /// replaces silently, unlike Add, and leaves the key length bounds unchanged.
        /// </summary>
        public WordMatch this[string key]
        {
            get { return (WordMatch)InnerHashtable[caseSensitive ? key : key.ToUpper()]; }
            set { InnerHashtable[caseSensitive ? key : key.ToUpper()] = value; }
        }

 

        /// <summary>
        /// The length bounds are updated before inserting. Hashtable.Add throws ArgumentException
        /// for a key already present under the case rule, so callers check Contains first, as
        /// AddToHeirachy does.
        /// </summary>
        public void Add(string key, WordMatch item)
        {
            if (key.Length > MaxKeyLength)
            {
                MaxKeyLength = key.Length;
            }

            if (key.Length < MinKeyLength)
            {
                MinKeyLength = key.Length;
            }
            InnerHashtable.Add(caseSensitive ? key : key.ToUpper(), item);
        }
        
        /// <summary>
        /// Files one item under key. Keys free of split and keep characters, and any key for
        /// UKSplitLinesDictionary or UKTownFinder, become one top-level entry whose item gets its
        /// set from GetDBSet. Other keys go to AddMultipleEntry. A repeated flat key replaces the
        /// item on the existing WordMatch, so the last row loaded wins, while the ID map keeps the
        /// first item seen for each ID.
        /// </summary>
        public void AddToHeirachy(string key, DictionaryDBItem dbItem)
        {
            var shouldSplit = key.ContainsAny(_split);

            if ((!shouldSplit && !key.ContainsAny(_keep)) || (this.DictionaryType == DictionaryType.UKSplitLinesDictionary) || (this.DictionaryType == DictionaryType.UKTownFinder))
            {
                dbItem.dbSet = dbItem.GetDBSet();

                var isStyling = this.DictionaryType == DictionaryType.Styling;

                if (isStyling)
                {
                    // Styling rows are keyed by the new style identifier followed by the term, so
                    // rows sharing a search term get separate entries as long as their identifiers
                    // differ. Such entries cannot be found by the bare term through Contains or
                    // GetItem.
                    var styleIdentifier = ((StylingItem)dbItem).GetNewStyleIdentifier();

                    Add(styleIdentifier.ToString() + "" + key, new WordMatch(key, dbItem, this.DictionaryType));
                }
                else
                {
                    if (Contains(key))
                    {
                        this[key].DBItem = dbItem;
                    }
                    else
                    {
                        Add(key, new WordMatch(key, dbItem, this.DictionaryType));
                    }
                }

            }
            else
            {
                AddMultipleEntry(key, dbItem, this, 'U');
            }

            if (_dBItemDictionary != null && !_dBItemDictionary.ContainsKey(dbItem.ID))
            {
                _dBItemDictionary.Add(dbItem.ID, dbItem);
            }
            
        }

     

        /// <summary>
        /// A null key gives false instead of throwing, unlike the indexer, Add and Remove.
        /// </summary>
        public bool Contains(string key)
        {
                    return  key != null ? InnerHashtable.Contains(caseSensitive ? key : key.ToUpper()) : false;
        }

        /// <summary>
        /// Removes only a top-level entry; any words nested under it become unreachable, while the
        /// length bounds and ID map are left as they were.
        /// </summary>
        public void Remove(string key)
        {
            InnerHashtable.Remove(caseSensitive ? key : key.ToUpper());
        }
     
        /// <summary>
        /// Adds extra keys for items already loaded, taking comma-separated alternates from the
        /// given field of each item. Top-level entries are copied into a list first because
        /// AddToAlternateIndex inserts into this same hashtable, and changing a Hashtable while
        /// enumerating it throws InvalidOperationException. Alternates added during the pass are
        /// therefore not scanned again at the top level. The SyncRoot lock is held for the whole
        /// pass.
        /// </summary>
        public void AddAlternateIndex(int fieldNumberToSplitAndIndex)
        {
         
            List<WordMatch> t = null;
            lock (InnerHashtable.SyncRoot)
            {
                t = new List<WordMatch>(Count);

                foreach (WordMatch wordMatch in this)
                {
                    t.Add(wordMatch);
                }

                foreach (WordMatch wordMetch in t)
                {
                   

                    AddToAlternateIndex(wordMetch, fieldNumberToSplitAndIndex);
                }
            }

            t = null;
        }

        /// <summary>
        /// Walks the word chain. Key is cut at spaces and hyphens, each non-empty piece is looked
        /// up in the current level with this instance's case rule, and the search moves into that
        /// entry's NextItems. A missing piece gives null. A chain that exists only as a prefix
        /// returns the last entry's DBItem, which may be null. Flat keys containing a space or
        /// hyphen cannot be reached this way.
        /// </summary>
        public DictionaryDBItem GetItem(string Key)
        {
            ResourceDictionary dictonary = this;

            DictionaryDBItem dictionaryDBItem;

            WordMatch phraseWord = null;

            var chunk = Key.Split(new char[2] { ' ', '-' });
            foreach (var phrase in chunk)
            {
                if (phrase.Length > 0)
                {
                    phraseWord = (WordMatch)dictonary.InnerHashtable[caseSensitive ? phrase : phrase.ToUpper()];

                    if (phraseWord == null)
                    {
                        dictionaryDBItem = null;
                        // Stops at the first unknown piece; phraseWord is null here, so the result
                        // is null.
                        break;
                    }
                }

                // Runs after empty pieces too, re-entering the same NextItems. For "ST  JOHNS" the
                // pieces are "ST", "" and "JOHNS", and "JOHNS" is still looked up under "ST".
                if (phraseWord != null)
                {
                    dictonary = phraseWord.NextItems;
                }
            }

            if (phraseWord != null)
            {
                dictionaryDBItem = (DictionaryDBItem)phraseWord.DBItem;
            }
            else
            {
                dictionaryDBItem = null;
            }

            return dictionaryDBItem;
        }

        /// <summary>
        /// Trims outer whitespace before the chain walk and is true only when the full chain exists
        /// and its last entry carries an item; a null Key throws on Trim.
        /// </summary>
        public bool ContainsItem(string Key)
        {


            return (GetItem(Key.Trim()) == null) ? false : true;
        }

        /// <summary>
        /// Tests whether any key stored through Add starts at Index in phrase, trying the longest
        /// possible length first and shortening down to MinKeyLength. For "ST JOHNS ROAD" with
        /// Index 3, MaxKeyLength 5 and MinKeyLength 2, the 10 remaining characters are capped at 5,
        /// so "JOHNS", "JOHN", "JOH" and "JO" are checked in turn.
        /// </summary>
        public bool ContainsEntryAt(string phrase, int Index)
        {
            String comparePhrase;

            bool isAKnownItem = false;

            // On an empty dictionary MaxKeyLength is Int32.MinValue and MinKeyLength is
            // Int32.MaxValue, so the loop never runs and the result is false. It also never runs
            // when fewer than MinKeyLength characters remain.
            int EndStringPos = (MaxKeyLength > (phrase.Length - Index)) ? (phrase.Length - Index) : MaxKeyLength;

            for (; EndStringPos >= this.MinKeyLength; EndStringPos--)
            {
                comparePhrase = phrase.Substring(Index, EndStringPos);

                isAKnownItem = Contains(comparePhrase);

                if (isAKnownItem)
                {
                    break;
                }

            }

            return isAKnownItem;
        }

        /// <summary>
        /// Reads the ID map filled during the last load. An unknown ID throws KeyNotFoundException.
        /// </summary>
        public DictionaryDBItem GetDBItem(int ID)
        {
            return _dBItemDictionary[ID];

        }

        #endregion Public Methods

        #region Interfaces

        /// <summary>
        /// Hides DictionaryBase's enumerator so that foreach over this class yields WordMatch
        /// values rather than DictionaryEntry pairs. Only top-level entries are visited, never the
        /// nested NextItems levels, and the order follows the Hashtable.
        /// </summary>
        public new IEnumerator<WordMatch> GetEnumerator()
        {
            foreach (DictionaryEntry entry in InnerHashtable)
            {
                yield return (WordMatch)entry.Value;
            }
        }

        /// <summary>
        /// The non-generic interface returns the same WordMatch sequence, so an untyped foreach
        /// also sees WordMatch values.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion Interfaces

        /// <summary>
        /// Every path constructor fills omitted arguments with null split and keep sets, a null
        /// filter, field 0 and case-insensitive keys, then reaches the seven-argument path form.
        /// </summary>
        public ResourceDictionary(string path, DictionaryType type) : this(path, type, null, 0)
        {

        }

      

        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep) : this(path, type, split, keep, null, 0)
        {

        }

        public ResourceDictionary(string path, DictionaryType type, string filter, int fieldNumberToFilter) : this(path, type, filter, fieldNumberToFilter, false)

        {

        }

        public ResourceDictionary(string path, DictionaryType type, bool caseSensitive) : this(path, type, null, 0, caseSensitive)
        {

        }

        public ResourceDictionary(string path, DictionaryType type, Set split, bool caseSensitive) : this(path, type, split, null, null, 0, caseSensitive)
        {

        }

    
        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep, bool caseSensitive) : this(path, type, split,  keep, null, 0,  caseSensitive)
        {

        }

        

        public ResourceDictionary(string path, DictionaryType type, Set split, string filter, int fieldNumberToFilter) : this(path, type, split, null, filter, fieldNumberToFilter, false)

        {

        }

        public ResourceDictionary(string path, DictionaryType type, Set split, Set keep, string filter, int fieldNumberToFilter) : this(path, type, split, keep,filter, fieldNumberToFilter, false)

        {

        }

        public ResourceDictionary(string path, DictionaryType type, string filter, int fieldNumberToFilter, bool caseSensitive) : this(path, type, (Set)null, (Set)null, filter, fieldNumberToFilter, caseSensitive)
        {

        }


        /// <summary>
        /// The SQLite constructors likewise fill omitted split, keep, filter and field name with
        /// null, and case sensitivity with false, before calling the eight-argument form.
        /// </summary>
        public ResourceDictionary(SQLiteConnection sqlConnection, string table, DictionaryType type): this(sqlConnection, table, type, null, null, null, null, false)
        {

        }


        public ResourceDictionary(SQLiteConnection sqlConnection, string table, DictionaryType type, bool caseSensitive) : this(sqlConnection, table, type, null, null, null, null, caseSensitive)
        {

        }


        public ResourceDictionary(SQLiteConnection sqlConnection, string table, DictionaryType type, Set split, Set keep) : this(sqlConnection, table, type, split,  keep, null, null, false)
        {

        }


        public ResourceDictionary(SQLiteConnection sqlConnection, string table, DictionaryType type, Set split, string filter, string fieldNameToFilter) : this(sqlConnection, table, type, split, null, filter, fieldNameToFilter, false)
        {

        }


        /// <summary>
        /// Follows the same steps as AddToFromFile, but the rows come from a query on table. With a
        /// filter, only rows whose named column matches LIKE '%filter%' are read. SQLite's LIKE
        /// ignores ASCII case by default, so this filter is looser than the CSV loader's substring
        /// test. The column name is wrapped in double quotes, which SQLite reads as an identifier.
        /// </summary>
        private void LoadDictionaryFromSQLLiteTable(SQLiteConnection sqlConnection, string table, Set split, Set keep, string filter, string fieldNameToFilter, bool caseSensitive)
        {
            _dBItemDictionary = new Dictionary<int, DictionaryDBItem>();

            if (split != null)
            {
                _split = split;

            }


            if (keep != null)
            {
                _keep = keep;
            }

            this.caseSensitive = caseSensitive;

            try
            {
                string q = null;

                if (filter == null)
                {
                    q = "select * from " + table + "";
                }
                else
                {
                    q = "select * from " + table + "  where \"" + fieldNameToFilter + "\" like @filter";
                }

                SQLiteCommand cmd = new SQLiteCommand(q, sqlConnection);

                if (filter != null)
                {
                    // The wildcards on both sides make this a contains test, and any % or _ inside
                    // filter also act as LIKE wildcards.
                    cmd.Parameters.AddWithValue("@filter", "%" + filter + "%");
                }

                using (SQLiteDataReader sqlReader = cmd.ExecuteReader())
                {
                    if (sqlReader != null)
                    {
                        while (sqlReader.Read())
                        {
                            // Read the fields into a string[]
                            string[] currentLine = new String[sqlReader.FieldCount];

                            // Columns are copied in select * order, so the item classes read the
                            // same positions they would read from a CSV line.
                            for (int fieldPos = 0; fieldPos < sqlReader.FieldCount; fieldPos++)
                            {
                                currentLine[fieldPos] = sqlReader.GetValue(fieldPos).ToString();
                            }

                            // Construct a dictionary item from the string[]

                            DictionaryDBItem item = null;

                            try
                            {
                                item = CreateDBItem(currentLine);
                            }
                            catch
                            {
                                throw;
                            }

                            // Add the dictionary item as a WordMatch
                            AddToHeirachy(item._SearchTerm, item);

                        }
                    }
                }
            }
            catch (ArgumentException ArgEx)
            {
                throw ArgEx;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// For one entry, and recursively for every entry nested beneath it, splits the chosen
        /// field on commas and files each piece as another key for the same item through
        /// AddToHeirachy, which inserts starting at this dictionary's top level. A field "ST,SAINT"
        /// adds "ST" and "SAINT"; pieces are not trimmed, so "ST, SAINT" yields " SAINT" with its
        /// leading space.
        /// </summary>
        private void AddToAlternateIndex(WordMatch wordMatch, int fieldNumberToSplitAndIndex)
        {
            if (wordMatch.DBItem != null && wordMatch.DBItem.Fields[fieldNumberToSplitAndIndex].Trim().Length > 0)
            {
                foreach (string alternate in wordMatch.DBItem.Fields[fieldNumberToSplitAndIndex].Split(new char[] { ',' }))
                {
                    AddToHeirachy(alternate, wordMatch.DBItem);
                }
            }

            // Nested entries are copied out before recursing for the same reason as the top-level
            // snapshot: the recursion may insert keys into a level while it is being enumerated.
            lock (wordMatch.NextItems.InnerHashtable.SyncRoot)
            {
                if (wordMatch.NextItems.Count > 0)
                {
                    List<WordMatch> nextItems = new List<WordMatch>(wordMatch.NextItems.Count);

                    foreach (WordMatch nextItem in wordMatch.NextItems)
                    {
                        nextItems.Add(nextItem);
                    }

                    foreach (WordMatch nextItem in nextItems)
                    {
                        AddToAlternateIndex(nextItem, fieldNumberToSplitAndIndex);
                    }
                }
            }
        }

        /// <summary>
        /// Stores a multi-word key as a chain: the first word at the given level, each later word
        /// inside the previous word's NextItems, and the item only on the last word. Existing words
        /// are reused, so keys sharing leading words share nodes. If the whole chain already
        /// exists, the last node's item is replaced without calling DBSetForWordCount. New nodes
        /// point back at the previous word's node through SubMatch. Keys go straight into
        /// InnerHashtable, so Add's length bounds are not updated.
        /// </summary>
        protected void AddMultipleEntry(string Key, DictionaryDBItem dbItem, ResourceDictionary dictonary, char intermediateStatusTag)
        {
            List<SydaVan.Core.Burst.Base.Functions.WordMatch> words = Key.SplitIntoWords(_split, _keep, null);

            ResourceDictionary currentDictionary = dictonary;

            WordMatch previousMatch = null;

            for (int wordPos = 0; wordPos < words.Count; wordPos++)
            {
                WordMatch entry = new WordMatch(words[wordPos].Value, this.DictionaryType);
                string hashKey = caseSensitive ? words[wordPos].Value : words[wordPos].Value.ToUpper();

                if (previousMatch != null)
                {
                    entry.SubMatch = previousMatch;
                }

                // Like Add and the indexer, this path upper-cases the word for the hashtable key
                // unless the dictionary is case-sensitive, so nested levels follow the same rule
                // as GetItem's lookups.
                if (currentDictionary.InnerHashtable.ContainsKey(hashKey))
                {
                    WordMatch existing = (WordMatch)currentDictionary.InnerHashtable[hashKey];

                    // Reaching an existing node on the last word means the whole key is already
                    // present; the new entry built above is discarded.
                    if (wordPos == words.Count - 1)
                    {
                        existing.DBItem = dbItem;
                    }
                    else
                    {
                        currentDictionary = ((WordMatch)currentDictionary.InnerHashtable[hashKey]).NextItems;
                    }

                    previousMatch = existing;
                }
                else if (wordPos == words.Count - 1)
                {
                    entry.DBItem = dbItem;
                    // The set comes from the number of words rather than GetDBSet. For three words
                    // W1 W2 W3 into an empty level, W1 and W2 each get a new nested level, and W3
                    // carries dbItem with the set for a count of 3.
                    entry.DBItem.dbSet = DictionaryDBItem.DBSetForWordCount(words.Count);
                    currentDictionary.InnerHashtable.Add(hashKey, entry);

                    previousMatch = entry;
                }
                else
                {
                    currentDictionary.InnerHashtable.Add(hashKey, entry);

                    ResourceDictionary nextDictionary;
                    // Each new intermediate word gets its own empty level of the same type, which
                    // becomes the target for the next word.
                    entry.NextItems = nextDictionary = new ResourceDictionary(this.DictionaryType);
                    currentDictionary = nextDictionary;

                    previousMatch = entry;
                }
            }
        }

        #endregion --- Methods ---

    }
}
