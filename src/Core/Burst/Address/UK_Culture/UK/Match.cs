using System.Text;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    using System;
    
    using SydaVan.Core.Burst.Base;
    using SydaVan.Core.Burst.Resources;
    
    public static class Match
    {
        public enum PostCodeStatus 
        {
            Full = 80,
            Outcode = 79,
            None = 88
        }
        
	    /// <summary>
	    /// Passes the word by ref so PatternAdder can change the caller's copy directly.
	    /// </summary>
	    public static void AddPattern(ref Word thisWord, DictionaryType type)
	    {
	    	PatternAdder.Add(ref thisWord, type);
	    }
	    
		/// <summary>
		/// Also takes the word by ref, so the new pattern code lands in the caller's variable.
		/// </summary>
		public static void SetPattern(ref Word thisWord, char pattern) {
	    	((Address.Word)thisWord).PatternTypeCode = pattern;
		}
		public static int Area(Word thisWord) {
			return PunctuationTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, AreaTokens.GetPairs(), Resources.PunctuationsSet );
		}
		public static int AreaWholeLine(Word thisWord) {
			return PunctuationLineExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, AreaTokens.GetPairs(), true, Resources.PunctuationsSet );
		}
		
		public static int BFPOWholeLine(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, BfpoTokens.GetPairs(), FilterAddressWords, true, false );
		}

		public static int BFPO(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, BfpoTokens.GetPairs(), FilterAddressWords, false, false );
		}
		
		public static int Block(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, BlockTokens.GetPairs() );
		}
		
		public static int Building(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, BuildingTokens.GetPairs() );
		}
		
		public static int CareOf(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CareOfTokens.GetPairs() );
		}
		
		public static int Company(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CompanyTokens.GetPairs(), Functions.DoNothing, false, false);
		}
				
		public static int CompanyKnown(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, KnownCompanyTokens.GetPairs(), Functions.DoNothing, false, false);
		}
		
		public static int Compass(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CompassTokens.GetPairs() );
		}
		
		public static int Country(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CountryTokens.GetPairs() );
		}
		
		public static int CountryWholeLine(Word thisWord) {
			return LineTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CountryTokens.GetPairs(), true );
		}

		public static int County(Word thisWord) {
			return PunctuationTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CountyTokens.GetPairs(), Resources.PunctuationsSet );
		}
		
		public static int CountyWholeLine(Word thisWord) {
			return PunctuationLineExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, CountyTokens.GetPairs(), true, Resources.PunctuationsSet );
		}

		public static int Department(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, DepartmentTokens.GetPairs() );
		}
		
		public static int Directional(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, DirectionalTokens.GetPairs() );
		}
		
		public static int Estate(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, EstateTokens.GetPairs() );
		}
		
		public static int Flat(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, FlatTokens.GetPairs() );
		}
		
		public static int Room(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, RoomTokens.GetPairs() );
		}
		
		public static int Floor(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, FloorTokens.GetPairs() );
		}
		
		public static int HouseNumber(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, HouseNumberTokens.GetPairs() );
		}
		
		public static int Industrial(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, IndustrialTokens.GetPairs() );
		}
		
		public static int And(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, AndTokens.GetPairs() );
		}
		
		public static int Institution(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, InstitutionTokens.GetPairs() );
		}
		
		public static int JobTitle(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, JobTitleTokens.GetPairs() );
		}
		
		public static int Lettings(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, LettingsTokens.GetPairs() );
		}
		
		public static int Numerics(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, NumericTokens.GetPairs(), Functions.FilterNumericPatterns, false, false);

		}
		public static int NumericsAddressEnd(Word thisWord) {
			return PreProcessTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, AddressEndNumericTokens.GetPairs(), Functions.FilterNumericPatterns, false, false);

		}
		
		public static int POBox(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, POBoxTokens.GetPairs() );
		}

		public static int Province(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, ProvinceTokens.GetPairs() );
		}
		
		public static int TFareKnown(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, KnownThoroughfareTokens.GetPairs() );
		}
		public static int TFareLeft(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, LeftThoroughfareTokens.GetPairs() );
		}
		
		public static int TFareRight(Word thisWord) {
			return PunctuationTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, ClockSource.GetPairs(), Resources.PunctuationsSet );
		}
		
		public static int TokenClash(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, TokenClashTokens.GetPairs() );
		}

		public static int TokenClashWholeLine(Word thisWord) {
			return LineTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, TokenClashTokens.GetPairs(), true );
		}

		public static int Town(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, ResourceDictionaryLoader.GetPairs() );
		}

		public static int TownWholeLine(Word thisWord) {
			return LineTokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, ResourceDictionaryLoader.GetPairs(), true );
		}
		
		public static int TraceElement(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, TraceElementTokens.GetPairs() );
		}
		
		public static int OrgAlias(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, OrgAliasTokens.GetPairs() );
		}
		
		public static int BuildingAlias(Word thisWord) {
			return TokenExtractor.Extract( WordTextAccessor.Get(thisWord), thisWord, BuildingAliasTokens.GetPairs() );
		}
		
		public static bool Zip(Word thisWord) {
	    	return Zip(thisWord, false, false);
		}
		public static bool ZipWholeLine ( Word thisWord ) {
	    	return Zip(thisWord, true, false);
		}
	    /// <summary>
	    /// Tries four lookups in a fixed order and keeps the first that matches: delta tokens
	    /// filtered by FilterPcode, delta tokens on the raw text, then plain postcode tokens
	    /// filtered, then plain tokens raw. Order matters because the first hit wins and decides
	    /// which extractor runs below.
	    /// </summary>
	    public static bool Zip(Word thisWord, bool wholeLineOnly, bool noTokens = false)
	    {
			bool returnValue = false;
			
			DictionaryDBItem tr = default(DictionaryDBItem);
	    	int mode = 0;
	    	if (MatchLookup.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeDeltaTokens.GetPairs(), ref tr, null, FilterPcode, false) > 0) {
	    		mode = 1;
	    	} else {
	    		if (MatchLookup.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeDeltaTokens.GetPairs(), ref tr, null, PassThroughText, true) > 0) {
	    			mode = 2;
				} else {
	    			// When noTokens is true, only the delta dictionary is consulted, so a word
	    			// found only in PostcodeTokens is not treated as a postcode.
	    			if (!noTokens && MatchLookup.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeTokens.GetPairs(), ref tr, null, FilterPcode, false) > 0) {
	    				mode = 3;
					} else {
		    			if (!noTokens && MatchLookup.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeTokens.GetPairs(), ref tr, null, PassThroughText, true) > 0) {
		    				mode = 4;
						}
					}
				}
	    	}
	    	
	    	// A word that also appears in the postcode list dictionary is rejected even after a
	    	// successful lookup, and no extraction is run for it.
	    	if (mode > 0 && TokenExtractor.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeListTokens.GetPairs()) > 0) {
	    		return false;
	    	}
	    		
		    // Each mode repeats the lookup with the extractor that matches how the text was found:
		    // filtered text goes through PreProcessTokenExtractor with FilterPcode, raw text
		    // through LineTokenExtractor. wholeLineOnly only affects this second pass, not the
		    // detection above.
		    if (mode == 1) {
		    	PreProcessTokenExtractor.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeDeltaTokens.GetPairs(), FilterPcode, wholeLineOnly, false);
			    returnValue = true;
		    } else if (mode == 2) {
		    	LineTokenExtractor.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeDeltaTokens.GetPairs(), wholeLineOnly);
			    returnValue = true;
		    } else if (mode == 3) {
		    	PreProcessTokenExtractor.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeTokens.GetPairs(), FilterPcode, wholeLineOnly, false);
			    returnValue = true;
		    } else if (mode == 4) {
		    	LineTokenExtractor.Extract(WordTextAccessor.Get(thisWord), thisWord, PostcodeTokens.GetPairs(), wholeLineOnly);
			    returnValue = true;
		    }
	    	
			return returnValue;
	    }
	    
		/// <summary>
		/// Rates a string as Full when the delta dictionary matches, Outcode when only the plain
		/// postcode dictionary matches, and None otherwise. A null or empty value returns None
		/// without building a sentence.
		/// </summary>
		public static PostCodeStatus GetPostcodeFormatState ( string pc ) {
			
			PostCodeStatus returnValue = PostCodeStatus.None;
			
			if (pc != null && FieldValueReader.Read(pc).Length != 0) {

				// Only the word returned by SentenceWordAccessor is tested, so the rating depends
				// on that single word from the built sentence.
				var sentence = SentenceFactory.Create(pc, SentenceCulture.Get(), SentenceDictionaries.Get(), SentenceOptions.Get());
				Word word = SentenceWordAccessor.Get(sentence);
				
				// The filtered pattern is tried before the raw text, and the delta check comes
				// first, so a string matching both dictionaries is rated Full.
				if ( PreProcessTokenExtractor.Extract( WordTextAccessor.Get(word), word, PostcodeDeltaTokens.GetPairs(), FilterPcode, false, false ) > 0 || LineTokenExtractor.Extract( WordTextAccessor.Get(word), word, PostcodeDeltaTokens.GetPairs(), false ) > 0) {
				 
			    		returnValue = PostCodeStatus.Full;

				} else if ( PreProcessTokenExtractor.Extract( WordTextAccessor.Get(word), word, PostcodeTokens.GetPairs(), FilterPcode, false, false ) > 0 || LineTokenExtractor.Extract( WordTextAccessor.Get(word), word, PostcodeTokens.GetPairs(), false ) > 0) {
						returnValue = PostCodeStatus.Outcode;
				}
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Maps each character to a class code so postcodes can be matched as shapes rather than
		/// literal text. Input longer than 7 characters, or any character outside the postcode set,
		/// gives the same rejection string.
		/// </summary>
		public static string FilterPcode ( string inStr, int length ) {
			
			if ( inStr.Length > 7 ) {
				return StringTable.Lookup(26079);
			}
			
			StringBuilder result = new StringBuilder(inStr.Length);
			int position = 0, offset = 0;
			string text = inStr;
			char c;

			for ( int index = 0; index < text.Length; index++ ) {
				
				c = text[ index ];
				
				// position + offset indexes the character class table, so that table must have
				// enough entries for the largest index reached, including offset 4 and the +1
				// lookahead below.
				if ( CharSetTester.Contains( PostcodeCharacterClasses.Get()[position + offset], c ) ) {
					result.Append( StringTable.Lookup(26073) );
				} else if ( position > 2 && position != 6 && CharSetTester.Contains( PostcodeCharacterClasses.Get()[position + offset + 1], c ) ) {
					result.Append( StringTable.Lookup(26073) );
				} else if ( CharSetTester.Contains( PostcodeCharacters.Get(), c ) ) {
					result.Append( StringTable.Lookup(26085) );
					// With a three-character input, a first character that falls to the general
					// set moves later lookups four entries further on, to a separate part of the
					// class table.
					if ( position == 0 && inStr.Length == 3 ) {
						offset = 4;
					}
				} else {
					return StringTable.Lookup(26079);
				}
				
				// position counts every accepted character, so an unmatched character never leaves
				// it behind; any rejected character returns at once.
				position++;
			}
			
			return result.ToString();
		}
	
	    /// <summary>
	    /// Used as the filter for raw-text lookups, so the dictionary sees the word unchanged;
	    /// length is ignored.
	    /// </summary>
	    internal static string PassThroughText(string inStr, int length)
	    {
	    	return inStr;
	    }
	    
	    /// <summary>
	    /// Like FilterPcode but without position tracking: every character is tested against the
	    /// first class only, with a limit of 10 characters.
	    /// </summary>
	    internal static string FilterPostcodeCharacters(string inStr, int length)
	    {
			if ( inStr.Length > 10 ) {
				return StringTable.Lookup(26093);
			}
			
	    	StringBuilder result = new StringBuilder(inStr.Length);
			string text = inStr;
			char c;

			for ( int index = 0; index < text.Length; index++ ) {
				
				c = text[ index ];
				
				if ( CharSetTester.Contains( PostcodeCharacterClasses.Get()[0], c ) ) {
					result.Append( StringTable.Lookup(26095) );
				} else if ( CharSetTester.Contains( PostcodeCharacters.Get(), c ) ) {
					result.Append( StringTable.Lookup(26089) );
				} else {
					return StringTable.Lookup(26093);
				}
			}
			
			return result.ToString();
	    }
	    
	    /// <summary>
	    /// Only words of four characters or fewer are rewritten; longer words are returned
	    /// unchanged, so replaceable characters in them stay as they are.
	    /// </summary>
	    internal static string FilterAddressWords ( string inStr, int length )
	    {
			if ( inStr.Length > 4 ) {
				return inStr;
			}
			
	    	StringBuilder result = new StringBuilder(inStr.Length);
			string text = inStr;
			char c;

			for ( int index = 0; index < text.Length; index++ ) {
				
				c = text[ index ];
				
				// Each replaceable character becomes the same replacement string, and every other
				// character is copied as is, so the output has one entry per input character.
				if ( CharSetTester.Contains( ReplaceableCharacters.Get(), c ) ) {
					result.Append( StringTable.Lookup(26101) );
				} else {
					result.Append( c );
				}
			}
			
			return result.ToString();
	    }

	}
}
