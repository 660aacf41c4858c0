/*
 * Extends the DIAdem VBScript language with a SUD object identifier list, which InitSpecial
 * creates and registers after the base setup has run.
 */
using ActiproSoftware.SyntaxEditor;

namespace LangAddOn.Language
{
    /// <summary>
    /// Language which depends on DIAdem
    /// </summary>
    public class LanguageVBSAddonDIAdemSUD : LanguageVBSAddonDIAdem
    {

        /// <summary>
        /// Evaluates to "VBS-DIADEM-SUD".
        /// </summary>
        public const string CONST_LANGKEY_DIADEM_SUD = CONST_LANGKEY + "-DIADEM-SUD";

        /// <summary>
        /// Language SUD objects style key.
        /// </summary>
        public const string LanguageDIAdemSUDObjectsKey = "SUDObjects";

        private LanguageIdentifierList languageObjectListSUD;

        public LanguageVBSAddonDIAdemSUD(string sgLanguageKey) : base(sgLanguageKey)
        {
            InitSpecial();
        }

        protected override void InitSpecial()
        {
            base.InitSpecial();

            // Takes its own SUD key and SUD style, but passes the inherited DIAdem objects key as
            // the second argument.
            languageObjectListSUD = new LanguageIdentifierList(LanguageDIAdemSUDObjectsKey, LanguageDIAdemObjectsKey, IntelliHelper.eStyle.SudObject, "Sud Object");
            AddIdentifierList(languageObjectListSUD);
        }

        private LanguageVBSAddonDIAdemSUD()
        {
        }
    }
}
