namespace LangAddOn.Language
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Reflection;
    using ActiproSoftware.SyntaxEditor;
    using LangAddOn.VBSAddOn;

    /// <summary>
    /// A list of identifiers (keywords) of a language addon
    /// </summary>
    public class LanguageIdentifierList
    {
        private string comment;
        private string m_DocInfoInterfaceName;
        private string m_DocInfoFilePath;
        private IntelliHelper.eStyle autoCompleteStyle;
        private string colorKey;
        private string identifierListKey;

        /// <summary>
        /// Identifiers, key is the upper case identifier, value the identifier as given
        /// </summary>
        protected Hashtable m_HashMap = new Hashtable(500);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sgIdentifierListKey">Key of this identifier list</param>
        /// <param name="sgColorKey">Highlighting style key</param>
        /// <param name="style">Auto complete style</param>
        /// <param name="langListComment">Comment of this list</param>
        /// <param name="sgDocInfoFilePath">Path of the documentation file</param>
        /// <param name="sgInterfaceName">Interface name within the documentation file</param>
        public LanguageIdentifierList(string sgIdentifierListKey, string sgColorKey, IntelliHelper.eStyle style,
            string langListComment, string sgDocInfoFilePath, string sgInterfaceName)
        {
            this.colorKey = sgColorKey;
            this.identifierListKey = sgIdentifierListKey;
            this.autoCompleteStyle = style;
            this.Comment = langListComment;
            this.SetDocInfos(sgDocInfoFilePath, sgInterfaceName);
        }

        /// <summary>
        /// Constructor without documentation infos
        /// </summary>
        public LanguageIdentifierList(string sgIdentifierListKey, string sgColorKey, IntelliHelper.eStyle style, string langListComment)
            : this(sgIdentifierListKey, sgColorKey, style, langListComment, null, null) { }

        /// <summary>
        /// Constructor without auto complete support
        /// </summary>
        public LanguageIdentifierList(string sgIdentifierListKey, string sgColorKey)
            : this(sgIdentifierListKey, sgColorKey, IntelliHelper.eStyle.None, null) { }

        /// <summary>
        /// Comment of this list
        /// </summary>
        public string Comment
        {
            get { return this.comment; }
            private set { this.comment = value; }
        }

        /// <summary>
        /// True if documentation file and interface name are set
        /// </summary>
        public bool SupportsDocInfo
        {
            get
            {
                bool res = false;
                if (!string.IsNullOrEmpty(this.m_DocInfoFilePath) && !string.IsNullOrEmpty(this.m_DocInfoInterfaceName))
                {
                    res = true;
                }
                return res;
            }
        }

        /// <summary>
        /// Sets the documentation infos
        /// </summary>
        /// <param name="sgDocInfoFilePath">Path of the documentation file (absolute or relative to the assembly folder)</param>
        /// <param name="sgInterfaceName">Interface name within the documentation file</param>
        /// <returns>true if the documentation file was found</returns>
        public bool SetDocInfos(string sgDocInfoFilePath, string sgInterfaceName)
        {
            bool res = false;
            // Both values are needed; if either is missing, both are cleared so SupportsDocInfo
            // reports false.
            if (string.IsNullOrEmpty(sgDocInfoFilePath) || string.IsNullOrEmpty(sgInterfaceName))
            {
                this.m_DocInfoFilePath = null;
                this.m_DocInfoInterfaceName = null;
            }
            else
            {
                this.DocInfoFilePath = sgDocInfoFilePath;
                // The setter sets the path to null when the file cannot be found, so the interface
                // name is only stored for a path that exists.
                if (this.m_DocInfoFilePath != null)
                {
                    this.DocuInfoInterfaceName = sgInterfaceName;
                    res = true;
                }
            }
            return res;
        }

        /// <summary>
        /// Interface name within the documentation file
        /// </summary>
        public string DocuInfoInterfaceName
        {
            get { return this.m_DocInfoInterfaceName; }
            private set { this.m_DocInfoInterfaceName = value; }
        }

        /// <summary>
        /// Path of the documentation file, null if the file doesn't exist
        /// </summary>
        public string DocInfoFilePath
        {
            get { return this.m_DocInfoFilePath; }
            private set
            {
                // An existing path, or an empty one, is taken as given without a relative lookup.
                if (File.Exists(value) || string.IsNullOrEmpty(value))
                {
                    this.m_DocInfoFilePath = value;
                    return;
                }

                // try relative to the assembly folder
                string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string relativePath = value;
                // A leading backslash is added so plain concatenation with the assembly folder
                // forms a path, e.g. "Docs\a.xml" becomes "<folder>\Docs\a.xml".
                if (!relativePath.StartsWith("\\"))
                {
                    relativePath = "\\" + value;
                }

                if (File.Exists(assemblyFolder + relativePath))
                {
                    this.m_DocInfoFilePath = assemblyFolder + relativePath;
                    return;
                }

                // Null marks a missing file, which SupportsDocInfo treats as no documentation.
                this.m_DocInfoFilePath = null;
            }
        }

        /// <summary>
        /// Auto complete style of this list
        /// </summary>
        public IntelliHelper.eStyle AutoCompleteStyle
        {
            get { return this.autoCompleteStyle; }
            private set { this.autoCompleteStyle = value; }
        }

        /// <summary>
        /// Highlighting style key
        /// </summary>
        public string ColorKey
        {
            get { return this.colorKey; }
            set { this.colorKey = value; }
        }

        /// <summary>
        /// Key of this identifier list
        /// </summary>
        public string IdentifierListKey
        {
            get { return this.identifierListKey; }
        }

        /// <summary>
        /// Removes all identifiers
        /// </summary>
        public void Clear()
        {
            this.m_HashMap.Clear();
        }

        /// <summary>
        /// Adds or replaces the given identifiers
        /// </summary>
        public bool Add(string[] keyWordArr)
        {
            foreach (string keyWord in keyWordArr)
            {
                // A later spelling of the same word, in any case, replaces the earlier one; a null
                // entry in the array throws.
                string key = keyWord.ToUpper();
                this.m_HashMap[key] = keyWord;
            }
            return true;
        }

        /// <summary>
        /// Adds an identifier
        /// </summary>
        /// <returns>true if the identifier was not yet known</returns>
        public bool AddKeyWord(string keyWord)
        {
            bool res = false;
            string key = keyWord.ToUpper();
            // Unlike Add, an existing spelling is kept and false is returned for a duplicate.
            if (!this.m_HashMap.ContainsKey(key))
            {
                this.m_HashMap.Add(key, keyWord);
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Removes an identifier
        /// </summary>
        /// <returns>true if the identifier was known</returns>
        public bool DelKeyWord(string keyWord)
        {
            bool res = false;
            keyWord = keyWord.ToUpper();
            if (this.m_HashMap.ContainsKey(keyWord))
            {
                this.m_HashMap.Remove(keyWord);
                res = true;
            }
            return res;
        }

        /// <summary>
        /// Checks whether the (upper case) token text is a known identifier
        /// </summary>
        public bool IsKnownIdentifier(string sgTokenText)
        {
            // The caller must pass upper case text, because keys are stored upper case and no
            // conversion happens here.
            return this.m_HashMap.ContainsKey(sgTokenText);
        }

        internal void AddItemsForAutoComplete(ref Hashtable memberListItemHashtable)
        {
            // Lists with style None, such as those built without auto complete support, add
            // nothing.
            if (this.AutoCompleteStyle != IntelliHelper.eStyle.None)
            {
                int imageIndex = (int)this.AutoCompleteStyle;
                // One context object is shared by all items of this list.
                IntelliPromptMemberListItemContext context = new IntelliPromptMemberListItemContext(this.AutoCompleteStyle, null);

                foreach (object value in this.m_HashMap.Values)
                {
                    string text = value as string;
                    if (text != null)
                    {
                        IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(text, imageIndex);
                        item.Tag = context;
                        // Items are keyed by their display text, so a word present in several
                        // lists keeps the item of the list added last.
                        memberListItemHashtable[text] = item;
                    }
                }
            }
        }
    }
}
