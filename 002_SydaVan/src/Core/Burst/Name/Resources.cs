/*
 * Loads the name-parsing lookup sets and resource dictionaries once, in the static constructor,
 * and exposes them through read-only static properties. The sets are fetched first through
 * SQL.GetSet. A single SQLite connection to the indexes file is then opened and every dictionary
 * is read over it before the connection is disposed. Last, two title-principle records are taken
 * from the already loaded titles dictionary. An exception thrown in the constructor surfaces as a
 * TypeInitializationException on first use of any member of the class.
 */
using System.Data.SQLite;

using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Name
	{
	public static class Resources
		{
		//---------------------------------------------
		//		Fields
		//---------------------------------------------
		static Core.Burst.Resources.ResourceDictionary forename;
		static Core.Burst.Resources.ResourceDictionary affix;
		static Core.Burst.Resources.ResourceDictionary missSpell;
		static Core.Burst.Resources.ResourceDictionary noise;
		static Core.Burst.Resources.ResourceDictionary and;
		static Core.Burst.Resources.ResourceDictionary preposition;
		static Core.Burst.Resources.ResourceDictionary contentious;
		static Core.Burst.Resources.ResourceDictionary territory;
		static Core.Burst.Resources.ResourceDictionary surname;
		static Core.Burst.Resources.ResourceDictionary nameBase;

		/// <summary>
		/// These are internal, assignable fields set by the constructor. SalutRulesDictionary is
		/// also returned by the SalutRules property, so a reassignment here changes what that
		/// property returns.
		/// </summary>
		internal static Core.Burst.Resources.ResourceDictionary SocialStatusDictionary, StylingDictionary, SalutRulesDictionary;
		static Core.Burst.Resources.TitlesDictionary titles;
		/// <summary>
		/// Set at the end of the constructor from two fixed title keys, after the titles dictionary
		/// has been loaded.
		/// </summary>
		internal static Core.Burst.Resources.TitleInformationItem PrimaryTitleInformation, SecondaryTitleInformation;

		static Set vowels;
		static Set punctuations;
		static Set removePunctuations;
		static Set smallRomanNumerals;
		static Set phoneticVowels;
		static Set split;
		static Set splitKeep;
		static Set splitAttached;
		static Set noSpaceWordBoundaries;

		//---------------------------------------------
		//		Properties
		//---------------------------------------------
		public static Core.Burst.Resources.ResourceDictionary Forename
			{
			get
				{
				return forename;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Affix
			{
			get
				{
				return affix;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary MissSpell
			{
			get
				{
				return missSpell;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Noise
			{
			get
				{
				return noise;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary And
			{
			get
				{
				return and;
				}
			}

		public static Core.Burst.Resources.TitlesDictionary Title
			{
			get
				{
				return titles;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Preposition
			{
			get
				{
				return preposition;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Contentious
			{
			get
				{
				return contentious;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Terrirory
			{
			get
				{
				return territory;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary Surname
			{
			get
				{
				return surname;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary NameBase
			{
			get
				{
				return nameBase;
				}
			}

		public static Core.Burst.Resources.ResourceDictionary SalutRules
			{
			get
				{
				return SalutRulesDictionary;
				}
			}

		public static Set Vowels
			{
			get
				{
				return vowels;
				}
			}

		/// <summary>
		/// This is built from the same database set as Vowels (CANONICAL_VOWELS), so both
		/// properties reflect the same source data.
		/// </summary>
		public static Set PhoneticVowels
			{
			get
				{
				return phoneticVowels;
				}
			}

		public static Set Punctuations
			{
			get
				{
				return punctuations;
				}
			}

		public static Set RemovePunctuations
			{
			get
				{
				return removePunctuations;
				}
			}

		public static Set SmallRomanNumerals
			{
			get
				{
				return smallRomanNumerals;
				}
			}

		public static Set Split
			{
			get
				{
				return split;
				}
			}

		public static Set SplitKeep
			{
			get
				{
				return splitKeep;
				}
			}

		public static Set SplitAttached
			{
			get
				{
				return splitAttached;
				}
			}

		public static Set NoSpaceWordBoundaries
			{
			get
				{
				return noSpaceWordBoundaries;
				}
			}

		//---------------------------------------------
		//		Constructors
		//---------------------------------------------
		static Resources()
			{
#pragma warning disable IDE0017 // Simplify object initialization
			// This local is kept only for the forename dictionary load below and is not stored
			// once the constructor finishes.
			Set notWordBoundaries = null;
#pragma warning restore IDE0017 // Simplify object initialization
			vowels = SQL.GetSet(DB.CANONICAL_VOWELS);
			phoneticVowels = SQL.GetSet(DB.CANONICAL_VOWELS);
			punctuations = SQL.GetSet(DB.CANONICAL_PUNCTUATIONS);
			removePunctuations = SQL.GetSet(DB.CANONICAL_REMOVE_PUNCTUATIONS);
			smallRomanNumerals = SQL.GetSet(DB.CANONICAL_SMALL_ROMAN_NUMERALS);
			split = SQL.GetSet(DB.SPLITTERS);
			// This must be loaded before the connection block because the forename dictionary
			// needs it, together with splitKeep from the next line.
			notWordBoundaries = SQL.GetSet(DB.CANONICAL_NOT_WORD_BOUNDARIES);
			splitKeep = SQL.GetSet(DB.SPLITTERS_KEEP);
			splitAttached = SQL.GetSet(DB.SPLITTERS_ATTACHED);
			noSpaceWordBoundaries = SQL.GetSet(DB.CANONICAL_NO_SPACE_WORD_BOUNDARIES);

			// This runs after the sets are read and before the indexes database is opened, so it
			// comes before every dictionary read.
			SQL.FilesExist(DB.ALL_FILES_EXIST_WITH_DB);

			// Resource Dictionaries

			string dbase = DB.IndexesFilePath();
			// The using block disposes the connection once all dictionaries below have been read.
			// No dictionary read happens after the block closes.
			using (SQLiteConnection connection = new SQLiteConnection(dbase, true))
				{
				try
					{
					// The password is applied only when one is configured, and it has to be set
					// before Open.
					if (DB.DatabasePassword != null)
						{
						connection.SetPassword(DB.DatabasePassword);
						}
					connection.Open();
					}
				catch (System.Exception e)
					{
					// The original exception is kept as the inner exception, and the database path
					// is added to the message for diagnosis.
					throw new System.Exception($"SQL connection failed\n{dbase}", e);
					}

				StylingDictionary = SQL.GetDictionary(connection, DB.TABLE_TITLE_STYLING_DICTIONARIES, DictionaryType.Styling);
				SocialStatusDictionary = SQL.GetDictionary(connection, DB.TABLE_SOCIAL_TYPES, DictionaryType.SocStat);
				// Forename is the only dictionary given extra sets: the word-boundary exclusions
				// and the keep-splitters. This is why those sets are fetched before the connection
				// is opened.
				forename = SQL.GetDictionary(connection, DB.TABLE_FORENAME, DictionaryType.Forename, notWordBoundaries, splitKeep);
				affix = SQL.GetDictionary(connection, DB.TABLE_AFFIX_PREFIX_IRISH_SCOTTISH, DictionaryType.Affix);
				missSpell = SQL.GetDictionary(connection, DB.TABLE_MISSPELL, DictionaryType.MissSpell);
				noise = SQL.GetDictionary(connection, DB.TABLE_NOISE_W_TITLES, DictionaryType.Noise);
				and = SQL.GetDictionary(connection, DB.TABLE_AND, DictionaryType.And);
				preposition = SQL.GetDictionary(connection, DB.TABLE_TITLE_PREPOSITION_OR_DETERMINANT, DictionaryType.Preposition);
				contentious = SQL.GetDictionary(connection, DB.TABLE_CONTENTIOUS, DictionaryType.Contentious);
				// Titles use a separate loader that takes an explicit key column and returns a
				// TitlesDictionary rather than a ResourceDictionary.
				titles = SQL.GetTitlesDictionary(connection, DB.XTITLE_ISO_TITLES, DB.XTITLE_ISO_TITLES_KEY);
				territory = SQL.GetDictionary(connection, DB.TABLE_TERRITORY, DictionaryType.Territory);
				surname = SQL.GetDictionary(connection, DB.TABLE_SURNAME, DictionaryType.Surname);
				nameBase = SQL.GetDictionary(connection, DB.TABLE_NAME_BASE, DictionaryType.NameBase);
				SalutRulesDictionary = SQL.GetDictionary(connection, DB.TABLE_SALUTATION_RULES, DictionaryType.SalutRules);
				}

			// This runs after the connection is closed, using only the in-memory titles
			// dictionary. Both keys must resolve to entries whose DBItem is a TitleItem.
			try
				{
				PrimaryTitleInformation = ((TitleItem)titles[DB.TITLE_MYSPLIT_PRINCIPLES].DBItem).Information;
				SecondaryTitleInformation = ((TitleItem)titles[DB.TITLE_CX_PRINCIPLES].DBItem).Information;
				}
			catch (System.Exception e)
				{
				// Any failure in the lookups or casts is rethrown here with the cause kept, so the
				// type initializer fails instead of leaving either information field null.
				throw new System.Exception("Failed to load title principles information", e);
				}
			}
		}
	}
