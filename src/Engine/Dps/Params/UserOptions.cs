using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Has no summary. It holds the run inputs, output and parameters, and is saved by the static
    /// ToXmlFile.
    /// </summary>
    [Serializable]
    public class UserOptions
    {
        public List<InputDataFile> Inputs
        {
            get { return _inputs; }
            set { _inputs = value; }
        }

        public Output Output
        {
            get { return _output; }
            set { _output = value; }
        }

        public ApplicationParams Params
        {
            get { return _params; }
            set { _params = value; }
        }

        /// <summary>
        /// The user's account: the folder and name of the profile files the account document is built from.
        /// </summary>
        public UserAccount Account { get; set; } = new UserAccount();

        /// <summary>
        /// The file these options were read from (not saved with them).
        /// </summary>
        [XmlIgnore]
        public string OptionsFilePath { get; set; }

        /// <summary>
        /// Has the same overwrite and unclosed-writer behaviour as DpsSystemSettings.ToXmlFile.
        /// Passing a null definition writes an element marked nil.
        /// </summary>
        public static void ToXmlFile(UserOptions theDefinition, string filePath)
        {
            var xml = new XmlSerializer(typeof(UserOptions));
            var file = File.CreateText(filePath);
            xml.Serialize(file, theDefinition);
            file.Close();
        }

        /// <summary>
        /// Find and load user options from XML file
        /// </summary>
        /// <param name="filename">file name</param>
        /// <returns>UserOptions</returns>
        public static UserOptions FromXmlFile(string filename)
        {
            var xml = new XmlSerializer(typeof(UserOptions));
            var fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            var ret = (UserOptions)xml.Deserialize(fs);
            fs.Close();
            ret.OptionsFilePath = filename;
            return ret;
        }

        /// <summary>
        /// Keeps a value given by a command-line switch for this run; it is not saved.
        /// </summary>
        public void Set(Key key, int value)
        {
            _switchValues[key] = value;
        }

        private readonly Dictionary<Key, int> _switchValues = new Dictionary<Key, int>();

        /// <summary>
        /// Initialized non-null, so a deserialized object with no Inputs element gives an empty
        /// list and not null.
        /// </summary>
        private List<InputDataFile> _inputs = new List<InputDataFile>();
        private Output _output = new Output();
        private ApplicationParams _params = new ApplicationParams();
    }
}
