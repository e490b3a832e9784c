/*
 * Holds a fixed-size array of dictionary items in which the last slot is the item that gives the
 * set its text. ToString and the implicit string conversion both read that last item's naturally
 * cased value.
 */
namespace SydaVan.Core.Burst.Resources
{
    public class DictionaryDBSet
    {
        internal DictionaryDBItem[] Items;
        public DictionaryDBItem DefiningItem 
        { 
            get
            { 
                // A size-0 set makes this throw IndexOutOfRangeException. Slots made by the size
                // constructor stay null until filled, so the last slot must be set before ToString
                // is called.
                return Items[Items.Length-1];
            }
        }
        public int Length
        { 
            get
            { 
                return Items.Length;
            }
        }
        public DictionaryDBSet (int size)
        {
            Items=
                new DictionaryDBItem[size];
        }
        public DictionaryDBSet(DictionaryDBItem dbItem)
        {
            Items=
                new DictionaryDBItem[1];
            Items[0]=dbItem;
        }
        public override string ToString()
        {
            return DefiningItem.ValueNaturalCased;
        }
        public static implicit operator string (DictionaryDBSet set)
        {
            // A null set converts to a null string rather than throwing.
            string res=null;
            bool cond=set!=null;
            if(cond)
            {
                res=set.ToString();
            }
            return res;
        }
        protected internal DictionaryDBItem this[int i]
        {
            get 
            { 
                return Items[i];
            }
            set
            { 
                Items[i]=value;
            }
        }
    }
}
