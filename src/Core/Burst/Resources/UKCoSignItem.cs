/*
 * Wraps a row of string fields as a dictionary item, reading Tidies from the second field;
 * ToString joins the first two.
 */
using System;
namespace SydaVan.Core.Burst.Resources
{
    public class UKCoSignItem : DictionaryDBItem
    {
        public string Tidies
        {
            get
            {
                return Fields[1];
            }
        }

        public static UKCoSignItem CreateFromSQLTable(string[] fields) => new UKCoSignItem(fields);

        public UKCoSignItem(String[] fields)
            : base(fields, 0, 2, DictionaryType.UKCoSign)
        {
            // Each item of this class gets the address token 'a'.
            addressToken = 'a';
        }
        public override string ToString()
        {
            return Fields[0] + ", " + Fields[1];
        }
    }
}
