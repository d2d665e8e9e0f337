using System;
using System.Xml.Xsl;
using System.IO;

namespace ThemeBuilder.Utilities
{
    internal class CSSRuleInfo: ICloneable
    {
        string _fileURL = string.Empty;
        int _lineNumberInFile = -1;

        const string CONST_CSSFILEINFO_PATTERN  = "{0}(line {1})";

        #region Properties
        internal string FileURL
        {
            get { return _fileURL; }
            set { _fileURL = value; }
        }

        internal int LineNumberInFile
        {
            get { return _lineNumberInFile; }
            set { _lineNumberInFile = value; }
        }

        private string ShortFileName
        {
            get
            {
                // With no path the label is just "(line N)".
                if (FileURL.Equals(string.Empty))
                    return string.Empty;

                string shortName = Path.GetFileName(FileURL);

                // Names over 23 characters keep their first and last 10 characters around "...",
                // which makes them exactly 23.
                if (shortName.Length > 23)
                    shortName = shortName.Substring(0, 10)
                        + "..."
                        + shortName.Substring(shortName.Length - 10, 10);

                return shortName;
            }
        }

        #endregion

        #region Constructor
        public CSSRuleInfo()
        {
        }
        #endregion

        #region Methods

        internal string GetFileInfo()
        {
            return string.Format(CONST_CSSFILEINFO_PATTERN, ShortFileName,  LineNumberInFile); 
        }

        public CSSRuleInfo Clone()
        {
            return new CSSRuleInfo { FileURL = FileURL, LineNumberInFile = LineNumberInFile };
        }

        object System.ICloneable.Clone()
        {
            return Clone();
        }

        #endregion
    }

}
