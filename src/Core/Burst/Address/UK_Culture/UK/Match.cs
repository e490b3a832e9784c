/*
 * Tags address words by looking them up in UK dictionaries. Almost every matcher is a single call
 * to TokenExtractor.MarkMatches and returns its int result. The calls differ only in the
 * dictionary, an optional punctuation set, the filter delegate that reshapes text before lookup,
 * and a final bool. Zip is the exception: it tries four Sentence.GetMatch lookups in order, gives
 * up if the exception dictionary matches, then repeats the winning lookup through MarkMatches.
 * GetPostcodeFormatState rates a raw string the same way. The Filter methods turn text into
 * pattern strings, built from StringTable entries, that the format dictionaries are keyed on.
 */
using System.Text;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    using System;
    
    using SydaVan.Core.Burst.Base;
    using SydaVan.Core.Burst.Resources;
    
    /// <summary>
    /// Stateless static class, so these matchers can be called in any order and from any word
    /// without setup.
    /// </summary>
    public static class Match
    {
        /// <summary>
        /// The values are set explicitly, so reordering the members does not change what a cast or
        /// stored value means.
        /// </summary>
        public enum PostCodeStatus 
        {
            Full = 80,
            Outcode = 79,
            None = 88
        }
        
	    /// <summary>
	    /// Passes the word on by ref, so PatternAdder.Add can replace the caller's Word reference
	    /// and not just change its fields.
	    /// </summary>
	    public static void AddPattern(ref Word thisWord, DictionaryType type)
	    {
	    	PatternAdder.Add(ref thisWord, type);
	    }
	    
		/// <summary>
		/// The cast throws InvalidCastException when the word is not an Address.Word, so only call
		/// this with words of that type.
		/// </summary>
		public static void SetPattern(ref Word thisWord, char pattern) {
	    	((Address.Word)thisWord).PatternTypeCode = pattern;
		}
		/// <summary>
		/// Area and AreaWholeLine differ only in the last flag: true here, false in the WholeLine
		/// form. Both pass PunctuationsSet, which most other matchers leave null.
		/// </summary>
		public static int Area(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKAreaDictionary, Resources.PunctuationsSet, Base.Functions.DoNothing, true);
		}
		public static int AreaWholeLine(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKAreaDictionary, Resources.PunctuationsSet, Base.Functions.DoNothing, false);
		}
		
		/// <summary>
		/// This call passes exactly the same arguments as BFPO, so the two always give the same
		/// result.
		/// </summary>
		public static int BFPOWholeLine(Word thisWord) {
			// FilterAddressWords reshapes words of four characters or fewer before lookup, so
			// short BFPO tokens are matched with their punctuation substituted.
			return TokenExtractor.MarkMatches(thisWord, Resources.UKBFPOFormatsDictionary, null, FilterAddressWords, false);
		}

		public static int BFPO(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKBFPOFormatsDictionary, null, FilterAddressWords, false);
		}
		
		public static int Block(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKBlockDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Building(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKBuildingDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int CareOf(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCareOfDictionary, null, Base.Functions.DoNothing, true);
		}
		
		/// <summary>
		/// Company and CompanyKnown pass false as the last flag, as the WholeLine matchers do,
		/// while most single-word matchers pass true.
		/// </summary>
		public static int Company(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCompanyDictionary, null, Functions.DoNothing, false);
		}
				
		public static int CompanyKnown(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCompanyKnownDictionary, null, Functions.DoNothing, false);
		}
		
		public static int Compass(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCompassDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Country(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Address.Resources.Country, null, Base.Functions.DoNothing, true);
		}
		
		public static int CountryWholeLine(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Address.Resources.Country, null, Base.Functions.DoNothing, false);
		}

		public static int County(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCountyDictionary, Resources.PunctuationsSet, Base.Functions.DoNothing, true);
		}
		
		public static int CountyWholeLine(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKCountyDictionary, Resources.PunctuationsSet, Base.Functions.DoNothing, false);
		}

		public static int Department(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKDepartmentDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Directional(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKDirectionalDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Estate(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKEstateDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Flat(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKFlatDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Room(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKRoomDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Floor(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKFloorDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int HouseNumber(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKHouseNumberDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Industrial(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKIndustrialDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int And(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKAndDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Institution(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKInstitutionalDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int JobTitle(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKJobTitleDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int Lettings(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKLettingsDictionary, null, Base.Functions.DoNothing, true);
		}
		
		/// <summary>
		/// FilterNumericPatterns converts the text before lookup, so UKNumericFormats is matched
		/// against the converted form and not the raw characters.
		/// </summary>
		public static int Numerics(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKNumericFormats, null, Functions.FilterNumericPatterns, false);

		}
		public static int NumericsAddressEnd(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKNumericFormatsAddressEnd, null, Functions.FilterNumericPatterns, false);

		}
		
		public static int POBox(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKPOBoxDictionary, null, Base.Functions.DoNothing, true);
		}

		public static int Province(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKProvinceDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int TFareKnown(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTFareKnownDictionary, null, Base.Functions.DoNothing, true);
		}
		public static int TFareLeft(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTFareLeftDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int TFareRight(Word thisWord) {
			// Of the three TFare matchers, only this one passes PunctuationsSet.
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTFareRightDictionary, Resources.PunctuationsSet, Base.Functions.DoNothing, true);
		}
		
		public static int TokenClash(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTokenClashDictionary, null, Base.Functions.DoNothing, true);
		}

		public static int TokenClashWholeLine(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTokenClashDictionary, null, Base.Functions.DoNothing, false);
		}

		public static int Town(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTownDictionary, null, Base.Functions.DoNothing, true);
		}

		public static int TownWholeLine(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTownDictionary, null, Base.Functions.DoNothing, false);
		}
		
		public static int TraceElement(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKTraceElementDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int OrgAlias(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKOrgAliasDictionary, null, Base.Functions.DoNothing, true);
		}
		
		public static int BuildingAlias(Word thisWord) {
			return TokenExtractor.MarkMatches(thisWord, Resources.UKBuildingAliasDictionary, null, Base.Functions.DoNothing, true);
		}
		
		/// <summary>
		/// Default form: detection with wholeLineOnly false, with both token and format
		/// dictionaries consulted.
		/// </summary>
		public static bool Zip(Word thisWord) {
	    	return Zip(thisWord, false, false);
		}
		public static bool ZipWholeLine ( Word thisWord ) {
	    	return Zip(thisWord, true, false);
		}
	    /// <summary>
	    /// Tries four lookups in a fixed priority, and the first that finds a match sets mode. The
	    /// order is: tokens with FilterPcode, tokens as raw text, formats with FilterPcode, then
	    /// formats as raw text. Filtered lookups pass false as GetMatch's last argument, and raw
	    /// ones pass true. A word found in the token dictionary therefore never falls through to
	    /// the format dictionary.
	    /// </summary>
	    public static bool Zip(Word thisWord, bool wholeLineOnly, bool noTokens = false)
	    {
			bool returnValue = false;
			
			DictionaryDBItem tr = default(DictionaryDBItem);
	    	int mode = 0;
	    	if (thisWord.Sentence.GetMatch(thisWord, Resources.UKZIPTokensDictionary, ref tr, null, FilterPcode, 0, false) > 0) {
	    		mode = 1;
	    	} else {
	    		if (thisWord.Sentence.GetMatch(thisWord, Resources.UKZIPTokensDictionary, ref tr, null, PassThroughText, 0, true) > 0) {
	    			mode = 2;
				} else {
	    			// When noTokens is true, only UKZIPTokensDictionary is consulted, so a word
	    			// found only in UKZIPFormatsDictionary is not treated as a postcode.
	    			if (!noTokens && thisWord.Sentence.GetMatch(thisWord, Resources.UKZIPFormatsDictionary, ref tr, null, FilterPcode, 0, false) > 0) {
	    				mode = 3;
					} else {
		    			if (!noTokens && thisWord.Sentence.GetMatch(thisWord, Resources.UKZIPFormatsDictionary, ref tr, null, PassThroughText, 0, true) > 0) {
		    				mode = 4;
						}
					}
				}
	    	}
	    	
	    	// This check runs only after some lookup has matched and before any postcode marking.
	    	// A word found in UKZIPExceptionDictionary therefore makes Zip return false without
	    	// the second pass running.
	    	if (mode > 0 && TokenExtractor.MarkMatches(thisWord, Resources.UKZIPExceptionDictionary, null, Base.Functions.DoNothing, true) > 0) {
	    		return false;
	    	}
	    		
		    // Each mode repeats the lookup with the extractor that matches how the text was found:
		    // filtered text goes through MarkMatches with FilterPcode, raw text through
		    // MarkMatches with DoNothing. wholeLineOnly only affects this second pass, not the
		    // detection above.
		    if (mode == 1) {
		    	TokenExtractor.MarkMatches(thisWord, Resources.UKZIPTokensDictionary, null, FilterPcode, false);
			    returnValue = true;
		    } else if (mode == 2) {
		    	TokenExtractor.MarkMatches(thisWord, Resources.UKZIPTokensDictionary, null, Base.Functions.DoNothing, !wholeLineOnly);
			    returnValue = true;
		    } else if (mode == 3) {
		    	TokenExtractor.MarkMatches(thisWord, Resources.UKZIPFormatsDictionary, null, FilterPcode, false);
			    returnValue = true;
		    } else if (mode == 4) {
		    	TokenExtractor.MarkMatches(thisWord, Resources.UKZIPFormatsDictionary, null, Base.Functions.DoNothing, !wholeLineOnly);
			    returnValue = true;
		    }
	    	
			// Set to true only when mode is 1 to 4 and the exception check did not return early.
			return returnValue;
	    }
	    
		/// <summary>
		/// A null, empty or all-whitespace string returns None without building a sentence. The
		/// token dictionary is tested first, so a word found there rates Full even if the format
		/// dictionary would also match.
		/// </summary>
		public static PostCodeStatus GetPostcodeFormatState ( string pc ) {
			
			PostCodeStatus returnValue = PostCodeStatus.None;
			
			if (pc != null && pc.Trim().Length != 0) {

				// Only the sentence's first word is tested, so the rating depends
				// on that single word from the built sentence.
				var sentence = new Address.Sentence(pc, Address.Resources.Split, Address.Resources.SplitKeep, Address.Resources.SplitAttached);
				Word word = sentence.FirstWord;
				
				// The || short-circuits, so the raw-text lookup runs only when the FilterPcode
				// lookup finds nothing.
				if ( TokenExtractor.MarkMatches(word, Resources.UKZIPTokensDictionary, null, FilterPcode, false) > 0 || TokenExtractor.MarkMatches(word, Resources.UKZIPTokensDictionary, null, Base.Functions.DoNothing, true) > 0) {
				 
			    		returnValue = PostCodeStatus.Full;

				} else if ( TokenExtractor.MarkMatches(word, Resources.UKZIPFormatsDictionary, null, FilterPcode, false) > 0 || TokenExtractor.MarkMatches(word, Resources.UKZIPFormatsDictionary, null, Base.Functions.DoNothing, true) > 0) {
						returnValue = PostCodeStatus.Outcode;
				}
			}
			
			return returnValue;
		}
		
		/// <summary>
		/// Builds one pattern symbol per character, choosing the PostCodeAlpha entry from the
		/// character's position. Input longer than seven characters is rejected at once. With at
		/// most seven characters the highest slot read is 6, so PostCodeAlpha needs at least seven
		/// entries.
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
				
				// Each character is first tested against the alpha set for its own slot, position
				// plus offset.
				if ( Resources.PostCodeAlpha[position + offset] & c ) {
					result.Append( StringTable.Lookup(26073) );
				} else if ( position > 2 && position != 6 && Resources.PostCodeAlpha[position + offset + 1] & c ) {
					result.Append( StringTable.Lookup(26073) );
				} else if ( Resources.PostCodeNumeric & c ) {
					result.Append( StringTable.Lookup(26085) );
					// The offset is set only when the first character of a three-character input
					// is numeric. It moves the later alpha tests four slots on: position 1 reads
					// slot 5 and position 2 reads slot 6.
					if ( position == 0 && inStr.Length == 3 ) {
						offset = 4;
					}
				} else {
					// A character in no set discards the partial result and returns the same
					// string as the over-length case.
					return StringTable.Lookup(26079);
				}
				
				position++;
			}
			
			return result.ToString();
		}
	
	    /// <summary>
	    /// Identity filter, used by Zip's raw-text lookups so that the dictionary sees the word
	    /// exactly as written.
	    /// </summary>
	    internal static string PassThroughText(string inStr, int length)
	    {
	    	return inStr;
	    }
	    
	    /// <summary>
	    /// Like FilterPcode, but position-free. Every character is tested against PostCodeAlpha[0]
	    /// or the numeric set, and inputs of up to ten characters are accepted. For example, a
	    /// four-character input gives four symbols, or the rejection string if any character fits
	    /// neither set.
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
				
				if ( Resources.PostCodeAlpha[0] & c ) {
					result.Append( StringTable.Lookup(26095) );
				} else if ( Resources.PostCodeNumeric & c ) {
					result.Append( StringTable.Lookup(26089) );
				} else {
					return StringTable.Lookup(26093);
				}
			}
			
			return result.ToString();
	    }
	    
	    /// <summary>
	    /// Never rejects its input. Text longer than four characters comes back unchanged. In
	    /// shorter text each punctuation character is replaced by one table string, and every other
	    /// character is copied as is.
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
				
				if ( Address.Resources.Punctuations & c ) {
					result.Append( StringTable.Lookup(26101) );
				} else {
					result.Append( c );
				}
			}
			
			return result.ToString();
	    }

	}
}
