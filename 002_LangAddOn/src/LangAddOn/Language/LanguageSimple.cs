using ActiproSoftware.SyntaxEditor;

namespace LangAddOn.Language
{
    /// <summary>
    /// Plain language: no parsing, no language object, and no identifier, COM or tooltip
    /// resolution.
    /// </summary>
    public class LanguageSimple : Language
    {
        #region konstruktur

        public LanguageSimple(string sgLanguageKey) : base(sgLanguageKey)
        {

        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether lexical parsing is necessary for the language.
        /// </summary>
        public override bool LexicalParsingNecessary { get { return (false); } }

        /// <summary>
        /// Gets a value indicating whether semantic parsing is necessary for the language.
        /// </summary>
        public override bool SemanticParsingNecessary { get { return (false); } }

        public override void LoadLangAddOnInEditor(SyntaxEditor syntaxEditor)
        {
            syntaxEditor.Document.LexicalParsingEnabled = this.LexicalParsingNecessary;
            syntaxEditor.Document.SemanticParsingEnabled = this.SemanticParsingNecessary;

            // A null language leaves the document without any highlighting or parsing;
            // LanguageData still points here so code reading it finds this instance.
            syntaxEditor.Document.Language = null;
            syntaxEditor.Document.LanguageData = this;

            // Both flags are false, so this block never starts the parser service; it only mirrors
            // the VBScript loader.
            if (this.LexicalParsingNecessary || this.SemanticParsingNecessary)
            {
                if (false == SemanticParserService.IsRunning)
                {
                    SemanticParserService.Start();
                }
            }
        }

        /// <summary>
        /// Determines if a word is an member of the language.
        /// </summary>
        public override bool IsKnownIdentifierType(SyntaxEditor syntaxEditor, string sgObjIdent, out TokenDefinition oTokenDef)
        {
            oTokenDef = null;
            return (false);
        }

        internal override bool IsKnownFunctionParamIdentifierType(SyntaxEditor syntaxEditor, string funcName, int nParamIndex, out TokenDefinition tokenDefinition)
        {
            bool retVal = false;
            tokenDefinition = null;

            return retVal;
        }

        /// <summary>
        /// Determines if a word is as known com object in the language.
        /// </summary>
        public override bool IsKnownComObject(string sgProgId, out TokenDefinition rootTokenDefinition)
        {
            rootTokenDefinition = null;
            return (false);
        }

        /// <summary>
        /// Sets the "typelibs" that are used allways to resolve com object types. TypeLibs has to be set, by default we 
        /// loose hierarchy infos
        /// For each IDerivedLanguage, the list of TypeLibs is necessary to resolve com oObjects as DIAdem and others.
        /// It can be considered that this typeLibs are the default, as AutomationObject:="VBACSTM32.DLL"/>
        /// </summary>
        /// <param name="TlbPathOrRegKeyArr"></param>
        public override bool SetTypeLibsForIntelliSense(string[] TlbPathOrRegKeyArr)
        {
            // Always reports failure, since type libraries are not used by this language.
            return (false);
        }

        public override string GetToolTipTextForToken(SyntaxEditor syntaxEditor, TokenContext forToken, bool bCoursorHoversSelection)
        {
            return null;
        }


    }
}
