/*
 * Turns a split-lines or join-lines dictionary row into the string that ReplaceValue returns,
 * taken from ValueRaw by tilde rules.
 */
using System;
using System.Linq;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Resources
{
    public class UKSplitJoinLineInformation : CountrySpecificInfomationItem
    {
        private string keyWordSeperationCharacter;

        public string ReplaceValue 
        {
            get 
            {
                return keyWordSeperationCharacter;
            } 
        }

        /// <summary>
        /// The base constructor runs first, so a row with a rejected type or tilde count is already
        /// loaded into the base before the throw.
        /// </summary>
        public UKSplitJoinLineInformation(string[] fields, DictionaryType type) : base(fields, type)
        {
            if(type == DictionaryType.UKSplitLinesDictionary )
            {
                // Every tilde is stripped, so "~,~" yields ",".
                keyWordSeperationCharacter = ValueRaw.Replace("~", "");
            }
            else if (type == DictionaryType.UKJoinLinesDictionary)
            {
                // Exactly two tildes are required, and the text between the first and last is
                // kept: "~ / ~" gives " / " and "a~b~c" gives "b".
                if(ValueRaw.Count( x => x == '~') == 2)
                {
                    keyWordSeperationCharacter = ValueRaw.Substring(ValueRaw.IndexOf('~') + 1, ValueRaw.LastIndexOf('~') - ValueRaw.IndexOf('~') - 1);
                }
                else
                {
                    throw new ArgumentOutOfRangeException("UK Split Join Line Information type join lines requires ~X~ where X is the character string to join the delimited lines by");
                }
            }
            else
            {
                // Any other dictionary type is rejected, so every instance that constructs has
                // passed through one of the two branches above.
                throw new ArgumentException("UK Split Join Items can only be split or join types");
            }
        }

    }
}
