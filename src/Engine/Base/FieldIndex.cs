/*
 * Holds one field's mapping settings as plain get/set properties with no checks, pairing an input
 * position with output names and an output index, plus a delimiter character and an offset.
 */
namespace SydaVan.Engine.Base
{
    public class FieldIndex
    {
        //Field Def
        private string _output;
        private string _sqliteOut;
        private int _outIdx;
        private int _input;

        //Delimited Def
        private char _charOffset;
        private int _inOffset;

        /// <summary>
        /// Only the delimiter gets a default, a comma; both names stay null and the indexes and
        /// offset stay zero until set.
        /// </summary>
        public FieldIndex()
        {
            _charOffset = ',';
        }

        public string OutputName
        {
            get { return _output; }
            set { _output = value; }
        }

        public string SqliteOutputName
        {
            get { return _sqliteOut; }
            set { _sqliteOut = value; }
        }

        public int OutputIndex
        {
            get { return _outIdx; }
            set { _outIdx = value; }
        }

        public int InputIndex
        {
            get { return _input; }
            set { _input = value; }
        }

        public char OffsetChar
        {
            get { return _charOffset; }
            set { _charOffset = value; }
        }

        public int InputOffset
        {
            get { return _inOffset; }
            set { _inOffset = value; }
        }
    }
}
