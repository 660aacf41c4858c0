namespace LangAddOn.Language
{
    using System;
    using ActiproSoftware.SyntaxEditor;
    using Lang_AddOn_VBS;

    /// <summary>
    /// DIAdem specific VBS Language Addon features
    /// </summary>
    public class LanguageVBSAddonDIAdem : LanguageVBSAddonFreeCom
    {
        /// <summary>
        /// Language Addon Key
        /// </summary>
        public const string CONST_LANGKEY_DIADEM = "VBS-DIADEM";
        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Commands
        /// </summary>
        public const string LanguageDIAdemCommandsKey = "DIAdemCommands";

        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Variables
        /// </summary>
        public const string LanguageDIAdemVariablesKey = "DIAdemVariables";

        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Constants
        /// </summary>
        public const string LanguageDIAdemConstantKey = "DIAdemConstant";

        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Constants (for AUTO Complete usage)
        /// </summary>
        public const string LanguageDIAdemConstantAutoCompleteKey = "DIAdemConstantAutoComp";

        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Variables as members (for AUTO Complete usage)
        /// </summary>
        public const string LanguageDIAdemVariablesAutoCompleteKey = "DIAdemVariablesAutoComp";

        /// <summary>
        /// Constant Language Addon SubKey for DIAdem Objects
        /// </summary>
        public const string LanguageDIAdemObjectsKey = "DIAdemObjects";

        /// <summary>
        /// These lists are static, so every instance of this addon and of derived addons adds the
        /// same list objects and shares their contents.
        /// </summary>
        private static LanguageCommandListDIAdem languageCommandListDIAdem = new LanguageCommandListDIAdem();
        private static LanguageVariableListDIAdem languageVariableListDIAdem = new LanguageVariableListDIAdem();
        private static LanguageConstantListDIAdem languageConstantListDIAdem = new LanguageConstantListDIAdem();
        private static LanguageConstantListDIAdemAutoCompl languageConstantListDIAdemAutoCompl = new LanguageConstantListDIAdemAutoCompl();
        private static LanguageObjectListDIAdem languageObjectListDIAdem = new LanguageObjectListDIAdem();
        private static LanguageVariableListDIAdemAutoComplete languageVariableListDIAdemAutoComplete = new LanguageVariableListDIAdemAutoComplete();

        /// <summary>
        /// Special Language Initialization
        /// </summary>
        protected virtual void InitSpecial()
        {
            this.AddIdentifierList(languageCommandListDIAdem);
            this.AddIdentifierList(languageVariableListDIAdem);
            this.AddIdentifierList(languageConstantListDIAdem);
            this.AddIdentifierList(languageConstantListDIAdemAutoCompl);
            this.AddIdentifierList(languageObjectListDIAdem);
            this.AddIdentifierList(languageVariableListDIAdemAutoComplete);

            // Doc infos are set after the lists are added; if the file is not found on disk,
            // SetDocInfos leaves the list without doc support instead of failing.
            languageCommandListDIAdem.SetDocInfos(AdditionalIntelliInfos.CINFO_DOC_RELATIV_DOCU_FOLDER + "DIAdem Command.xml", "IDIAdem");
            // The variable auto-complete list and the object list both point at the variable
            // documentation file under the same interface name.
            languageVariableListDIAdemAutoComplete.SetDocInfos(AdditionalIntelliInfos.CINFO_DOC_RELATIV_DOCU_FOLDER + "DIAdem Variable.xml", "IDIAdem");
            languageObjectListDIAdem.SetDocInfos(AdditionalIntelliInfos.CINFO_DOC_RELATIV_DOCU_FOLDER + "DIAdem Variable.xml", "IDIAdem");

            // Each style key matches a sub key used by the identifier lists, so renaming one side
            // without the other leaves those identifiers uncoloured.
            this.HighlightingStyles.Add(new LanguageHighlightStyle(LanguageDIAdemCommandsKey, System.Drawing.Color.Red));
            this.HighlightingStyles.Add(new LanguageHighlightStyle(LanguageDIAdemVariablesKey, System.Drawing.Color.Green));
            this.HighlightingStyles.Add(new LanguageHighlightStyle(LanguageDIAdemObjectsKey, System.Drawing.Color.FromArgb(136, 0, 0)));
            this.HighlightingStyles.Add(new LanguageHighlightStyle(LanguageDIAdemConstantKey, System.Drawing.Color.Olive));
            this.HighlightingStyles.Add(new LanguageHighlightStyle(LanguageDIAdemConstantAutoCompleteKey, System.Drawing.Color.Olive));
        }

        /// <summary>
        /// Constructor for Derived class overloading
        /// </summary>
        /// <param name="sgLanguageKey">A distinct language key to identify this specific addon</param>
        protected LanguageVBSAddonDIAdem(string sgLanguageKey) : base(sgLanguageKey) { }

        /// <summary>
        /// Default Constructor with built in Language Identifier Key (used by DIAdem PlugIn DDE usage e.g)
        /// </summary>
        public LanguageVBSAddonDIAdem() : base(CONST_LANGKEY_DIADEM)
        {
            // Only the default constructor calls InitSpecial; a derived class using the protected
            // constructor must call it itself to get the lists and styles.
            this.InitSpecial();
        }

        /// <summary>
        /// Resolves the type of a function argument, asking the host through an event only when the
        /// base class does not know it.
        /// </summary>
        internal override bool IsKnownFunctionParamIdentifierType(SyntaxEditor syntaxEditor,
            string funcName, int nParamIndex, out TokenDefinition tokenDefinition)
        {
            // remember: the given funcName should have been cleaned before!

            bool res = base.IsKnownFunctionParamIdentifierType(syntaxEditor, funcName, nParamIndex, out tokenDefinition);

            if (res == false) // not known type from baseclass
            {
                // Reset before raising the event so a handler that sets nothing cannot leave the
                // value from the base class behind.
                tokenDefinition = null;
                this.RaiseResolveFunctionArgumentType(syntaxEditor, funcName, nParamIndex, out tokenDefinition);

                // A definition from the event only counts as known when it refers to a type
                // library object; anything else is ignored and false is returned.
                if ((null != tokenDefinition) && tokenDefinition.GetTypeLibInfoObj())  // if true then identifierType specifed using event -> TypeLib Object
                {
                    res = true;
                }
            }

            return res;
        }
    }
}
