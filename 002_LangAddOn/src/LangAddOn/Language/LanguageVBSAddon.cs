/*
 * Gives the editor VBScript support: loading it into a SyntaxEditor installs a VBSSyntaxLanguage
 * and turns on lexical and semantic parsing, while the lookup methods answer the parsers'
 * questions about identifiers. An identifier type is resolved by raising a resolve request and
 * then adding type-library data, with a fallback to a COM ProgID search across the type libraries
 * registered by SetTypeLibsForIntelliSense. Three per-instance collections hold resolved
 * identifiers, resolved COM objects and library paths, the first two keyed by upper-cased names,
 * and all three are emptied whenever the library list is reset. Built-in functions and constants
 * come from two static lists shared by every instance.
 */
using ActiproSoftware.SyntaxEditor;
using Lang_AddOn_VBS;
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;

namespace LangAddOn.Language
{
    public class LanguageVBSAddon : Language
    {
        #region variables
        /// <summary>
        /// Key used by the private constructor and the base of derived keys, e.g. the SUD language
        /// key "VBS" + "-DIADEM-SUD" = "VBS-DIADEM-SUD".
        /// </summary>
        public const string CONST_LANGKEY = "VBS";
        public const string CONST_LANGKEY_NONE = "";

        /// <summary>
        /// Language keyword style key.
        /// </summary>
        public const string LanguageKeywordStyleKey = "KeywordStyle";
        /// <summary>
        /// Language comment style key.
        /// </summary>
        public const string LanguageCommentStyleKey = "CommentStyle";
        /// <summary>
        /// Language string style key.
        /// </summary>
        public const string LanguageStringStyleKey = "StringStyle";
        /// <summary>
        /// Language number style key.
        /// </summary>
        public const string LanguageNumberStyleKey = "NumberStyle";

        /// <summary>
        /// Cache of resolved identifier definitions keyed by the upper-cased identifier, so lookups
        /// ignore letter case; entries are added only when type-library data was found, and "This"
        /// is never stored.
        /// </summary>
        protected Hashtable m_IdentifierMap = new Hashtable();
        /// <summary>
        /// Cache of COM object definitions keyed by the upper-cased ProgID with quotes removed;
        /// failed lookups are not stored, so they are searched again on each call.
        /// </summary>
        protected Hashtable m_IdentifierComObjectsMap = new Hashtable();
        /// <summary>
        /// Type-library file paths searched by IsKnownComObject in insertion order; filled only by
        /// SetTypeLibsForIntelliSense and holding only paths that existed on disk when added,
        /// without exact duplicates.
        /// </summary>
        protected StringCollection m_TypeLibsMap = new StringCollection();

        //liste für die allgemeinen schlüsselwörter
        internal static LanguageCommandListVBS languageCommandListVBS = new LanguageCommandListVBS();
        //liste für die allgemeinen schlüsselwörter
        internal static LanguageConstantListVBS languageConstantListVBS = new LanguageConstantListVBS();
        #endregion

        #region konstruktur
        /// <summary>
        /// Registers the four highlight styles and points both shared keyword lists at the same
        /// documentation file; because the lists are static, each construction calls SetDocInfos on
        /// them again with the same arguments.
        /// </summary>
        protected LanguageVBSAddon(string sgLanguageKey) : base(sgLanguageKey)
        {

            HighlightingStyles.Add(new LanguageHighlightStyle(LanguageKeywordStyleKey, Color.Blue));
            HighlightingStyles.Add(new LanguageHighlightStyle(LanguageCommentStyleKey, Color.Green));
            HighlightingStyles.Add(new LanguageHighlightStyle(LanguageStringStyleKey, Color.Maroon));
            HighlightingStyles.Add(new LanguageHighlightStyle(LanguageNumberStyleKey, Color.Purple));

            languageCommandListVBS.SetDocInfos(AdditionalIntelliInfos.CINFO_DOC_RELATIV_DOCU_FOLDER + "vbscript.xml", "GlobalObj");
            languageConstantListVBS.SetDocInfos(AdditionalIntelliInfos.CINFO_DOC_RELATIV_DOCU_FOLDER + "vbscript.xml", "GlobalObj");
        }

        /// <summary>
        /// Uses the plain VBS key but skips the style and documentation setup done by the protected
        /// constructor.
        /// </summary>
        private LanguageVBSAddon() : base(CONST_LANGKEY) { }

        #endregion

        /// <summary>
        /// Gets a value indicating whether lexical parsing is necessary for the language.
        /// </summary>
        public override bool LexicalParsingNecessary { get { return (true); } }

        /// <summary>
        /// Gets a value indicating whether semantic parsing is necessary for the language.
        /// </summary>
        public override bool SemanticParsingNecessary { get { return (true); } }

        /// <summary>
        /// A new VBSSyntaxLanguage is created for each editor this is loaded into, bound to both
        /// that editor and this instance. The semantic parser service is started only when it is
        /// not already running, so loading into several editors shares one service.
        /// </summary>
        public override void LoadLangAddOnInEditor(SyntaxEditor syntaxEditor)
        {
            LangAddOn.VBSAddOn.VBSSyntaxLanguage vbsLanguage = new LangAddOn.VBSAddOn.VBSSyntaxLanguage(syntaxEditor, this);

            syntaxEditor.Document.LexicalParsingEnabled = this.LexicalParsingNecessary;
            syntaxEditor.Document.SemanticParsingEnabled = this.SemanticParsingNecessary;

            syntaxEditor.Document.Language = vbsLanguage;
            syntaxEditor.Document.LanguageData = this; //diese Info wird später im lexischen Parser benutzt

            // Both properties are true in this class, so the branch is taken unless a subclass
            // overrides them to false.
            if (this.LexicalParsingNecessary || this.SemanticParsingNecessary)
            {
                if (false == SemanticParserService.IsRunning)
                {
                    SemanticParserService.Start();
                }
            }
        }

        /// <summary>
        /// The command list is checked before the constant list, so a name present in both reports
        /// the command list; null is returned when neither knows the word.
        /// </summary>
        public override LanguageIdentifierList IsKnownBaseLanguageIdentifier(string sgIdentifierer)
        {
            LanguageIdentifierList myList = null;
            if (languageCommandListVBS.IsKnownIdentifier(sgIdentifierer))
            {
                myList = languageCommandListVBS;
            }
            else if (languageConstantListVBS.IsKnownIdentifier(sgIdentifierer))
            {
                myList = languageConstantListVBS;
            }
            return myList;
        }

        /// <summary>
        /// ermittelt den Typ eines Function Parameters, der der Identifier 
        /// </summary>
        /// <param name="syntaxEditor"></param>
        /// <param name="funcName"></param>
        /// <param name="nParamIndex"></param>
        /// <param name="tokenDefinition">enhält eine Definition des Tokens..</param>
        /// <returns></returns>
        internal override bool IsKnownFunctionParamIdentifierType(SyntaxEditor syntaxEditor, string funcName, int nParamIndex, out TokenDefinition tokenDefinition)
        {
            // Parameter-typed identifiers are not resolved here: the result is false with a null
            // definition whatever the arguments.
            bool retVal = false;
            tokenDefinition = null;

            return retVal;
        }

        /// <summary>
        /// Determines if a word is an member of the language.
        /// </summary>
        public override bool IsKnownIdentifierType(SyntaxEditor syntaxEditor, string sgObjIdent, out TokenDefinition oTokenDef)
        {
            // Set first so that every path without a match ends with a null definition and a false
            // result.
            oTokenDef = null;

            // Keys are upper-cased, so "fso" and "FSO" share one entry; a hit returns a copy, so
            // callers can change it without altering the cached definition.
            if (m_IdentifierMap.Contains(sgObjIdent.ToUpper()))
            {
                TokenDefinition tempTokenDef = m_IdentifierMap[sgObjIdent.ToUpper()] as TokenDefinition;
                oTokenDef = tempTokenDef.CopyDefinition();
            }
            else
            {
                //Identifier nicht im Cache gefunden - suche nach der IDent Definition
                //und speichere es im Cache.
                RaiseResolveIdentifierType(syntaxEditor, sgObjIdent, out oTokenDef);
                // The resolver may leave the definition null; then nothing is cached and the
                // method returns false.
                if (oTokenDef != null)
                {
                    // The work is done on a copy of the first definition in the chain, and that
                    // copy is what gets cached; oTokenDef itself receives only the library fields
                    // set below.
                    TokenDefinition copiedDef = oTokenDef.GetFirst().CopyDefinition();
                    bool bGotTypeLibObject = copiedDef.GetTypeLibInfoObj();
                    // A definition with no type-library info and an undefined source type has its
                    // LibrarySource treated as a ProgID, e.g. a LibrarySource of "\"App.Object\""
                    // is looked up as App.Object through IsKnownComObject.
                    if (false == bGotTypeLibObject && copiedDef.LibrarySourceType == TokenDefinition.LibSource.eUndefined)
                    {
                        //load ComObjects in internal XML Cache
                        TokenDefinition tempDef = null;
                        if (this.IsKnownComObject(copiedDef.LibrarySource, out tempDef))
                        {
                            // Only the reader, source type, class ID and hierarchy info are taken
                            // from the COM definition; the copy keeps its own name and other
                            // fields.
                            copiedDef.TlbReader = tempDef.TlbReader;
                            copiedDef.LibrarySourceType = tempDef.LibrarySourceType;
                            copiedDef.ClassID = tempDef.ClassID;
                            copiedDef.TypelibHierachyInfo = tempDef.TypelibHierachyInfo;
                            bGotTypeLibObject = true;
                        }
                    }
                    // If neither path found type-library data, oTokenDef is still reported as
                    // resolved but nothing is cached, so the next call raises the resolve request
                    // again.
                    if (bGotTypeLibObject)
                    {
                        oTokenDef.TlbReader = copiedDef.TlbReader;
                        oTokenDef.ClassID = copiedDef.ClassID;
                        oTokenDef.TypelibHierachyInfo = copiedDef.TypelibHierachyInfo;

                        // "This" is compared ignoring case and never cached, so it is resolved
                        // anew on every call; Add throws on an existing key, and the Contains
                        // check above found this key absent.
                        if (null != copiedDef && 0 != string.Compare(sgObjIdent, "This", true))
                        {
                            m_IdentifierMap.Add(sgObjIdent.ToUpper(), copiedDef);
                        }
                    }
                }
            }
            // True whenever the resolver produced a definition, even when no type-library data
            // could be attached.
            return (oTokenDef != null);
        }

        /// <summary>
        /// Determines if a word is as known com object in the language.
        /// </summary>
        public override bool IsKnownComObject(string sgProgId, out TokenDefinition rootTokenDefinition)
        {
            // Precondition: sgProgId must not be null, since Replace is called on it directly.
            rootTokenDefinition = null;
            // Quotes are stripped so that a literal taken from script text, e.g. "\"App.Object\"",
            // and the bare App.Object share one cache key.
            sgProgId = sgProgId.Replace("\"", "");

            if (m_IdentifierComObjectsMap.Contains(sgProgId.ToUpper()))
            {
                TokenDefinition tempTokenDef = m_IdentifierComObjectsMap[sgProgId.ToUpper()] as TokenDefinition;
                // A hit returns a copy of the cached first definition, not the object that was
                // handed out when it was first resolved.
                rootTokenDefinition = tempTokenDef.CopyDefinition();
            }
            else
            {
                // The first attempt treats the ProgID as registry-based, with the ProgID as both
                // library source and defining interface.
                TokenDefinition tokenDef = new TokenDefinition(sgProgId);
                tokenDef.LibrarySourceType = TokenDefinition.LibSource.eRegistryBased;
                tokenDef.LibrarySource = sgProgId;
                tokenDef.DefinedInInterface = sgProgId;

                // The fallback search runs only when the registry lookup failed but still left a
                // TlbReader, which is reused for the interface test against each library file.
                if (false == tokenDef.GetTypeLibInfoObj()
                && null != tokenDef.TlbReader
                    )
                {
                    TlbReader tlbReaderOld = tokenDef.TlbReader;

                    // Libraries are tried in the order SetTypeLibsForIntelliSense added them, and
                    // the first that both contains the interface and yields type-library info ends
                    // the loop; with an empty list nothing is tried.
                    foreach (string tempTlb in m_TypeLibsMap)
                    {
                        // LibrarySource is set for each candidate; after the loop it holds the
                        // last library tried even when none matched.
                        tokenDef.LibrarySource = tempTlb;

                        if (TypelibHelper.DoesContainInterface(sgProgId, tempTlb, tlbReaderOld))
                        {
                            // With throwOnError false, GetTypeFromProgID returns null for an
                            // unregistered ProgID; ClassID is then left unset and the file-based
                            // lookup still runs.
                            Type type = Type.GetTypeFromProgID(sgProgId, false);
                            if (null != type)
                            {
                                Guid guid = type.GUID;
                                string sgClassId = guid.ToString();
                                tokenDef.ClassID = sgClassId;
                            }

                            // LibrarySource is assigned twice here; the value in effect for
                            // GetTypeLibInfoObj is the library path from the later assignment.
                            tokenDef.LibrarySource = sgProgId;
                            tokenDef.DefinedInInterface = sgProgId;
                            tokenDef.LibrarySourceType = TokenDefinition.LibSource.eFileBased;
                            tokenDef.LibrarySource = tempTlb;

                            if (tokenDef.GetTypeLibInfoObj())
                            {
                                //ok es wurde etwas gefunden.
                                break;
                            }
                        }
                    }
                }

                // Success needs both a reader and hierarchy info, whichever path produced them;
                // otherwise the result stays null and nothing is cached, so the same ProgID is
                // searched again next time.
                if (null != tokenDef.TlbReader
                && null != tokenDef.TypelibHierachyInfo)
                {
                    // The cache stores a copy of the first definition, while the caller receives
                    // tokenDef itself.
                    TokenDefinition hierarchyDef = tokenDef.GetFirst().CopyDefinition();
                    if (null != hierarchyDef)
                    {
                        m_IdentifierComObjectsMap.Add(sgProgId.ToUpper(), hierarchyDef);
                    }

                    rootTokenDefinition = tokenDef;
                }
            }
            return (rootTokenDefinition != null);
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
            // Starts false so that a null array yields false; a non-null array starts true, and
            // any entry that cannot be resolved to an existing file turns it false.
            bool bRetVal = false;
            // All caches are emptied before the new list is read, because cached definitions were
            // resolved against the old libraries; this happens even when the array is null or
            // every entry fails.
            m_TypeLibsMap.Clear();
            m_IdentifierComObjectsMap.Clear();
            m_IdentifierMap.Clear();
            if (null != TlbPathOrRegKeyArr)
            {
                bRetVal = true;

                // A failing entry does not stop the loop, so later valid entries are still added;
                // an empty array returns true with an empty list.
                foreach (string tempPathOrRegKey in TlbPathOrRegKeyArr)
                {
                    string sgTempPathOrRegKey = tempPathOrRegKey;

                    // An entry containing HKEY_CLASSES_ROOT\ in any letter case is treated as a
                    // registry key, and any text before that marker is ignored.
                    int nIdxOfClassRootPart = tempPathOrRegKey.IndexOf("HKEY_CLASSES_ROOT\\", StringComparison.OrdinalIgnoreCase);
                    if (-1 != nIdxOfClassRootPart)
                    {
                        // Example: "hkey_classes_root\TypeLib\X\1.0" gives the subkey
                        // TypeLib\X\1.0, which is then opened as TypeLib\X\1.0\0\win32\.
                        string subKeyPathStr = tempPathOrRegKey.Substring(nIdxOfClassRootPart + "HKEY_CLASSES_ROOT\\".Length);

                        using (Microsoft.Win32.RegistryKey regTypeLibPath = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(subKeyPathStr + "\\0\\win32\\"))
                        {
                            if (null != regTypeLibPath)
                            {
                                // The key's default value is taken as the library file path; a
                                // value that is not a string gives null.
                                sgTempPathOrRegKey = regTypeLibPath.GetValue("") as string;
                            }
                            // A missing key or an empty default value makes the whole result false
                            // and skips this entry.
                            if (regTypeLibPath == null || String.IsNullOrEmpty(sgTempPathOrRegKey))
                            {
                                bRetVal = false;
                                continue;
                            }
                        }
                    }

                    // Plain paths and paths read from the registry alike must exist on disk at
                    // this moment to be kept.
                    if (System.IO.File.Exists(sgTempPathOrRegKey))
                    {
                        bRetVal &= true;
                        // StringCollection.IndexOf compares exactly, so the same path written in
                        // different letter case is stored twice.
                        if (-1 == m_TypeLibsMap.IndexOf(sgTempPathOrRegKey))
                        {
                            m_TypeLibsMap.Add(sgTempPathOrRegKey);
                        }
                    }
                    else
                    {
                        bRetVal = false;
                    }
                }
            }
            return (bRetVal);
        }

        public override string GetToolTipTextForToken(SyntaxEditor syntaxEditor, TokenContext forToken, bool bCoursorHoversSelection)
        {
            // Tooltip text comes entirely from whatever handles the raised request; this class
            // adds nothing of its own.
            return RaiseGetToolTipTextForToken(syntaxEditor, forToken, bCoursorHoversSelection);
        }

    }

    /// <summary>
    /// Built-in VBScript functions, highlighted with the keyword style and shown in IntelliSense
    /// with the method style.
    /// </summary>
    public class LanguageCommandListVBS : LanguageIdentifierList
    {

        public LanguageCommandListVBS() : base(LanguageVBSAddon.LanguageKeywordStyleKey,
            LanguageVBSAddon.LanguageKeywordStyleKey,
            IntelliHelper.eStyle.VBSMethod,
            "VBS keyword")
        {
            // The capacity is only an initial size hint; the table grows as Init adds keys.
            m_HashMap = new Hashtable(125);
            // Keys are upper-cased names and values are the display spelling; a key set twice
            // keeps its last value, because the indexer overwrites where Add would throw.
            Init();
        }

        private bool Init()
        {
            m_HashMap["ASCB"] = "Ascb";
            m_HashMap["ASCW"] = "Ascw";
            m_HashMap["CHRB"] = "Chrb";
            m_HashMap["CHRW"] = "Chrw";
            m_HashMap["DATASERIAL"] = "DataSerial";
            m_HashMap["DATAVALUE"] = "DataValue";
            m_HashMap["ERR"] = "Err";
            m_HashMap["EXECUTE"] = "Execute";
            m_HashMap["STRING"] = "String";
            m_HashMap["REGEX"] = "Regex";
            m_HashMap["INSTRB"] = "InStrB";
            m_HashMap["LENB"] = "LenB";
            m_HashMap["UCASE"] = "UCase";
            m_HashMap["LEFTB"] = "Leftb";
            m_HashMap["MIDB"] = "Midb";
            m_HashMap["RIGHTB"] = "RightB";
            m_HashMap["ISOBJECT"] = "IsObject";
            m_HashMap["EXECUTEGLOBAL"] = "ExecuteGlobal";
            m_HashMap["FORMATDAT"] = "FormatDat";
            m_HashMap["GETLOCALE"] = "GetLocale";
            m_HashMap["GETREF"] = "GetRef";
            m_HashMap["RAISE"] = "Raise";
            m_HashMap["SETLOCALE"] = "SetLocale";
            m_HashMap["TIMER"] = "Timer";
            m_HashMap["OBJECT"] = "Object";
            m_HashMap["DATE"] = "Date";
            m_HashMap["MSGBOX"] = "MsgBox";
            m_HashMap["STRING"] = "String";
            m_HashMap["MID"] = "Mid";
            m_HashMap["ABS"] = "Abs";
            m_HashMap["COS"] = "Cos";
            m_HashMap["EXP"] = "Exp";
            m_HashMap["LEN"] = "Len";
            m_HashMap["LOG"] = "Log";
            m_HashMap["LTRIM"] = "LTrim";
            m_HashMap["RND"] = "Rnd";
            m_HashMap["ROUND"] = "Round";
            m_HashMap["RTRIM"] = "RTrim";
            m_HashMap["SIN"] = "Sin";
            m_HashMap["SQR"] = "Sqr";
            m_HashMap["TAN"] = "Tan";
            m_HashMap["TRI"] = "Tri";
            m_HashMap["ARRAY"] = "Array";
            m_HashMap["ASC"] = "Asc";
            m_HashMap["ATN"] = "Atn";
            m_HashMap["CBOOL"] = "CBool";
            m_HashMap["CBYTE"] = "CByte";
            m_HashMap["CCUR"] = "CCur";
            m_HashMap["CDATE"] = "CDate";
            m_HashMap["CDBL"] = "CDbl";
            m_HashMap["CHR"] = "Chr";
            m_HashMap["CINT"] = "CInt";
            m_HashMap["CLNG"] = "CLng";
            m_HashMap["CREATEOBJECT"] = "CreateObject";
            m_HashMap["CSNG"] = "CSng";
            m_HashMap["CSTR"] = "CStr";
            m_HashMap["DATEADD"] = "DateAdd";
            m_HashMap["DATEDIFF"] = "DateDiff";
            m_HashMap["DATEPART"] = "DatePart";
            m_HashMap["DATESERIAL"] = "DateSerial";
            m_HashMap["DATEVALUE"] = "DateValue";
            m_HashMap["DAY"] = "Day";
            m_HashMap["EVAL"] = "Eval";
            m_HashMap["FILTE"] = "Filte";
            m_HashMap["FIX"] = "Fix";
            m_HashMap["FORMATCURRENCY"] = "FormatCurrency";
            m_HashMap["FORMATDATETIME"] = "FormatDateTime";
            m_HashMap["FORMATNUMBER"] = "FormatNumber";
            m_HashMap["FORMATPERCENT"] = "FormatPercent";
            m_HashMap["GETOBJECT"] = "GetObject";
            m_HashMap["HEX"] = "Hex";
            m_HashMap["HOUR"] = "Hour";
            m_HashMap["INPUTBOX"] = "InPutBox";
            m_HashMap["INSTR"] = "InStr";
            m_HashMap["INSTRREV"] = "InStrRev";
            m_HashMap["INT"] = "Int";
            m_HashMap["ISARRAY"] = "IsArray";
            m_HashMap["ISDATE"] = "IsDate";
            m_HashMap["ISEMPTY"] = "IsEmpty";
            m_HashMap["ISNULL"] = "IsNull";
            m_HashMap["ISOBJECT"] = "IsObject";
            m_HashMap["JOIN"] = "Join";
            m_HashMap["LBOUND"] = "LBound";
            m_HashMap["LCASE"] = "LCase";
            m_HashMap["LEFT"] = "Left";
            m_HashMap["LOADPICTURE"] = "LoadPicture";
            m_HashMap["MINUTE"] = "Minute";
            m_HashMap["MONTH"] = "Month";
            m_HashMap["MONTHNAME"] = "MonthName";
            m_HashMap["NOW"] = "Now";
            m_HashMap["OCT"] = "Oct";
            m_HashMap["REPLACE"] = "Replace";
            m_HashMap["RIGHT"] = "Right";
            m_HashMap["RGB"] = "Rgb";
            m_HashMap["SCRIPTENGINE"] = "ScriptEngine";
            m_HashMap["SCRIPTENGINEBUILDVERSION"] = "ScriptEngineBuildVersion";
            m_HashMap["SCRIPTENGINEMAJORVERSION"] = "ScriptEngineMajorVersion";
            m_HashMap["SCRIPTENGINEMINORVERSION"] = "ScriptEngineMinorVersion";
            m_HashMap["SECOND"] = "Second";
            m_HashMap["SGN"] = "Sgn";
            m_HashMap["SPACE"] = "Space";
            m_HashMap["SPLIT"] = "Split";
            m_HashMap["STRCOMP"] = "StrComp";
            m_HashMap["STRREVERSE"] = "StrReverse";
            m_HashMap["TIME"] = "Time";
            m_HashMap["TIMESERIAL"] = "TimeSerial";
            m_HashMap["TIMEVALUE"] = "TimeValue";
            m_HashMap["TYPENAME"] = "TypeName";
            m_HashMap["UBOUND"] = "UBound";
            m_HashMap["UCASE"] = "UCase";
            m_HashMap["VARTYPE"] = "VarType";
            m_HashMap["WEEKDAY"] = "WeekDay";
            m_HashMap["WEEKDAYNAME"] = "WeekDayName";
            m_HashMap["YEAR"] = "Year";
            m_HashMap["FILTER"] = "Filter";
            m_HashMap["ISNUMERIC"] = "Isnumeric";
            m_HashMap["TRIM"] = "Trim";
            m_HashMap["FORMATDATE"] = "FormatDate";
            m_HashMap["REGEXP"] = "RegExp";
            m_HashMap["RANDOMIZE"] = "Randomize";
            m_HashMap["ESCAPE"] = "Escape";
            m_HashMap["UNESCAPE"] = "UnEscape";
            return true;
        }
    }


    /// <summary>
    /// Built-in VBScript constants, using the same keyword highlight style as the functions but the
    /// constant IntelliSense style.
    /// </summary>
    public class LanguageConstantListVBS : LanguageIdentifierList
    {
        public LanguageConstantListVBS() : base(LanguageVBSAddon.LanguageKeywordStyleKey,
            LanguageVBSAddon.LanguageKeywordStyleKey,
            IntelliHelper.eStyle.VBSConst,
            "VBS keyword constant")
        {
            // Same layout as the function list: upper-cased key, display spelling as the value.
            m_HashMap = new Hashtable(90);
            Init();
        }

        private bool Init()
        {
            m_HashMap["VBABORT"] = "VBAbort";
            m_HashMap["VBABORTRETRYIGNORE"] = "VBAbortRetryIgnore";
            m_HashMap["VBAPPLICATIONMODAL"] = "VBApplicationModal";
            m_HashMap["VBARRAY"] = "VBArray";
            m_HashMap["VBBINARYCOMPARE"] = "VBBinaryCompare";
            m_HashMap["VBBLACK"] = "VBBlack";
            m_HashMap["VBBLUE"] = "VBBlue";
            m_HashMap["VBBOOLEAN"] = "VBBoolean";
            m_HashMap["VBBYTE"] = "VBByte";
            m_HashMap["VBCANCEL"] = "VBCancel";
            m_HashMap["VBCR"] = "VBCr";
            m_HashMap["VBCRITICAL"] = "VBCritical";
            m_HashMap["VBCRLF"] = "VBCrLf";
            m_HashMap["VBCURRENCY"] = "VBCurrency";
            m_HashMap["VBCYAN"] = "VBCyan";
            m_HashMap["VBDATABASECOMPARE"] = "VBDatabaseCompare";
            m_HashMap["VBDATAOBJECT"] = "VBDataObject";
            m_HashMap["VBDATE"] = "VBDate";
            m_HashMap["VBDECIMAL"] = "VBDecimal";
            m_HashMap["VBDEFAULTBUTTON1"] = "VBDefaultButton1";
            m_HashMap["VBDEFAULTBUTTON2"] = "VBDefaultButton2";
            m_HashMap["VBDEFAULTBUTTON3"] = "VBDefaultButton3";
            m_HashMap["VBDEFAULTBUTTON4"] = "VBDefaultButton4";
            m_HashMap["VBDOUBLE"] = "VBDouble";
            m_HashMap["VBEMPTY"] = "VBEmpty";
            m_HashMap["VBERROR"] = "VBError";
            m_HashMap["VBEXCLAMATION"] = "VBExclamation";
            m_HashMap["VBFALSE"] = "VBFalse";
            m_HashMap["VBFIRSTFOURDAYS"] = "VBFirstFourDays";
            m_HashMap["VBFIRSTFULLWEEK"] = "VBFirstFullWeek";
            m_HashMap["VBFIRSTJAN1"] = "VBFirstJan1";
            m_HashMap["VBFORMFEED"] = "VBFormFeed";
            m_HashMap["VBFRIDAY"] = "VBFriday";
            m_HashMap["VBGENERALDATE"] = "VBGeneralDate";
            m_HashMap["VBGREEN"] = "VBGreen";
            m_HashMap["VBIGNORE"] = "VBIgnore";
            m_HashMap["VBINFORMATION"] = "VBInformation";
            m_HashMap["VBINTEGER"] = "VBInteger";
            m_HashMap["VBLF"] = "VBLf";
            m_HashMap["VBLONG"] = "VBLong";
            m_HashMap["VBLONGDATE"] = "VBLongDate";
            m_HashMap["VBLONGTIME"] = "VBLongTime";
            m_HashMap["VBMAGENTA"] = "VBMagenta";
            m_HashMap["VBMONDAY"] = "VBMonday";
            m_HashMap["VBMSGBOXHELPBUTTON"] = "VBMsgboxHelpButton";
            m_HashMap["VBMSGBOXRIGHT"] = "VBMsgboxRight";
            m_HashMap["VBMSGBOXRTLREADING"] = "VBMsgboxRtlReading";
            m_HashMap["VBMSGBOXSETFOREGROUND"] = "VBMsgboxSetForeground";
            m_HashMap["VBNEWLINE"] = "VBNewLine";
            m_HashMap["VBNO"] = "VBNo";
            m_HashMap["VBNULL"] = "VBNull";
            m_HashMap["VBNULLCHAR"] = "VBNullChar";
            m_HashMap["VBNULLSTRING"] = "VBNullString";
            m_HashMap["VBOBJECT"] = "VBObject";
            m_HashMap["VBOBJECTERROR"] = "VBObjectError";
            m_HashMap["VBOK"] = "VBOk";
            m_HashMap["VBOKCANCEL"] = "VBOkCancel";
            m_HashMap["VBOKONLY"] = "VBOkOnly";
            m_HashMap["VBQUESTION"] = "VBQuestion";
            m_HashMap["VBRED"] = "VBRed";
            m_HashMap["VBRETRY"] = "VBRetry";
            m_HashMap["VBRETRYCANCEL"] = "VBRetryCancel";
            m_HashMap["VBSATURDAY"] = "VBSaturDay";
            m_HashMap["VBSHORTDATE"] = "VBShortDate";
            m_HashMap["VBSHORTTIME"] = "VBShortTime";
            m_HashMap["VBSINGLE"] = "VBSingle";
            m_HashMap["VBSTRING"] = "VBString";
            m_HashMap["VBSUNDAY"] = "VBSunday";
            m_HashMap["VBSYSTEMMODAL"] = "VBSystemmodal";
            m_HashMap["VBTAB"] = "VBTab";
            m_HashMap["VBTEXTCOMPARE"] = "VBTextCompare";
            m_HashMap["VBTHURSDAY"] = "VBThursday";
            m_HashMap["VBTRUE"] = "VBTrue";
            m_HashMap["VBTUESDAY"] = "VBTuesday";
            m_HashMap["VBUSEDEFAULT"] = "VBUseDefault";
            m_HashMap["VBUSESYSTEM"] = "VBUseSystem";
            m_HashMap["VBUSESYSTEMDAYOFWEEK"] = "VBUseSystemDayOfWeek";
            m_HashMap["VBVARIANT"] = "VBVariant";
            m_HashMap["VBVERTICALTAB"] = "VBVerticalTab";
            m_HashMap["VBWEDNESDAY"] = "VBWednesday";
            m_HashMap["VBWHITE"] = "VBWhite";
            m_HashMap["VBYELLOW"] = "VBYellow";
            m_HashMap["VBYES"] = "VBYes";
            m_HashMap["VBYESNO"] = "VBYesNo";
            m_HashMap["VBYESNOCANCEL"] = "VBYesNoCancel";
            return true;
        }
    }
}
