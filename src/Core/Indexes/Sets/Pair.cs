namespace SydaVan.Core.Indexes.Sets
{
    /// <summary>
    /// Two values held together (NanoStopwatch laps).
    /// </summary>
    public class Pair<T1, T2>
    {
        public T1 First;
        public T2 Second;

        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }
    }

    /// <summary>
    /// Three values held together (the PAF settings' weight cache, sorted by the first value).
    /// </summary>
    public class Triple<T1, T2, T3> : System.IComparable<Triple<T1, T2, T3>>, System.IComparable
    {
        public T1 First;
        public T2 Second;
        public T3 Third;

        public Triple(T1 first, T2 second, T3 third)
        {
            First = first;
            Second = second;
            Third = third;
        }

        public int CompareTo(Triple<T1, T2, T3> other) => other == null ? 1 : System.Collections.Generic.Comparer<T1>.Default.Compare(First, other.First);

        int System.IComparable.CompareTo(object obj) => CompareTo(obj as Triple<T1, T2, T3>);
    }
}
