/*
 * Extends the VBS language with identifiers taken from one file-based COM type library.
 * SetDefaultTypeLib loads the library through a TokenDefinition and TypelibHelper, sorts its
 * members into command, variable and event lists, and registers them with their highlighting
 * styles. The two lookup overrides consult those lists first and fall back to the base class only
 * when AskHostForIdentifierTypeAllowed is set. StackCounter and StackCounterHelper limit nesting
 * depth: each helper raises a shared counter when it is created and lowers it when it is disposed,
 * and the counter throws once the maximum is passed.
 */
using System;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Language;
using System.Drawing;
using System.Diagnostics;

namespace LangAddOn.Language
{
    public class LanguageVBSAddonFreeCom : LanguageVBSAddon
    {
        public const String CONST_LANGKEY_FREECOM = "VBS-OPTIONAL-TYPELIB";
        public const String LanguageFreeComCommandsKey = "COMMANDS_";
        /// <summary>
        /// Each key is its prefix joined to the language Key. The same key names an identifier list
        /// and its highlight style, which is how the two are paired.
        /// </summary>
        public String CommandsKey { get { return LanguageFreeComCommandsKey + Key; } }
        public const String LanguageFreeComVariablesKey = "VARIABLES_";
        public String VariablesKey { get { return LanguageFreeComVariablesKey + Key; } }
        public const String LanguageFreeComEventsKey = "EVENTS_";
        public String EventsKey { get { return LanguageFreeComEventsKey + Key; } }

        /// <summary>
        /// These lists are created only inside InitDefaultTypeLib and stay null until then, which
        /// is why the lookups test them for null.
        /// </summary>
        LanguageIdentifierList m_defLibDefIntCommands;
        LanguageIdentifierList m_defLibDefIntVariables;
        LanguageIdentifierList m_defLibDefIntEvents;

        /// <summary>
        /// When true, any identifier the type library cannot resolve is passed on to the base class
        /// lookup.
        /// </summary>
        private bool m_bAskHostForIdentifierTypeAllowed = true;


         /// <summary>
         /// The path and co-class are stored only after a successful load. Together with
         /// m_defaultTypeLibObj they decide IsDefaultTypeLibAvailable.
         /// </summary>
         String m_sgDefaultTypeLibPath ="";
         String m_sgDefaultCoClass = "";
         TokenDefinition m_defaultTypeLibObj;

        // CTOR
        public LanguageVBSAddonFreeCom(String sgLanguageKey)
            : base(sgLanguageKey)
        {
            Init();
        }

        // needed for COM conform class
        internal LanguageVBSAddonFreeCom()
            : base(LanguageVBSAddonFreeCom.CONST_LANGKEY_FREECOM)
        {
            Init();
        }

        internal void Init()
        {
           
        }

        public bool AskHostForIdentifierTypeAllowed
        {
            get { return m_bAskHostForIdentifierTypeAllowed; }
            set { m_bAskHostForIdentifierTypeAllowed = value; }
        }


        // only available if details are given
        bool IsDefaultTypeLibAvailable()
        {
            // All three must be present: a path, a co-class name and the loaded definition object.
            bool bReturn = false;
            if (false == String.IsNullOrEmpty(m_sgDefaultTypeLibPath) && (false == String.IsNullOrEmpty(m_sgDefaultCoClass)) && (null != m_defaultTypeLibObj))
                bReturn = true;
            return bReturn;
        }


        // Interface AND ClassName must be the same
        public virtual bool SetDefaultTypeLib(String typeLibFilePath, String defaultCoClass)
        {
            bool bReturn = false;

            // A null or empty co-class skips loading entirely. The stored path and class are
            // replaced only when loading succeeds.
            if ((false == String.IsNullOrEmpty(defaultCoClass)) && InitDefaultTypeLib(typeLibFilePath, defaultCoClass))
            {
                m_sgDefaultTypeLibPath = typeLibFilePath;
                m_sgDefaultCoClass = defaultCoClass;
                bReturn = true;
            }

            return bReturn;
        }


        bool InitDefaultTypeLib(String typeLibFilePath, String defaultCoClass)
        {
            bool bReturn = false;
            try
            {
                // do some preparation inside object
                TokenDefinition oDefObj = new TokenDefinition(defaultCoClass);

                oDefObj.LibrarySourceType = TokenDefinition.LibSource.eFileBased;
                oDefObj.TokenText = defaultCoClass;
                oDefObj.LibrarySource = typeLibFilePath;
                oDefObj.DefinedInInterface = defaultCoClass;

                // load the source
                if (true == oDefObj.GetTypeLibInfoObj())
                {
                    // The three lists are created fresh before enumeration starts, so each load
                    // begins with empty lists.
                    m_defLibDefIntCommands = new LanguageIdentifierList(CommandsKey, CommandsKey, IntelliHelper.eStyle.VBSAddonMethod, "Extension method");
                    m_defLibDefIntEvents = new LanguageIdentifierList(EventsKey, EventsKey, IntelliHelper.eStyle.VBSAddonEvent, "Extension event");
                    m_defLibDefIntVariables = new LanguageIdentifierList(VariablesKey, VariablesKey, IntelliHelper.eStyle.VBSAddonObject, "Extension object");

                    TypelibHelper.ResultSet memLst = null;
                    // all interfacesitems are resolved but has the framework SOURCE flag
                    if (true == TypelibHelper.GetObjectInfos(oDefObj, null, ref memLst, System.Runtime.InteropServices.ComTypes.IMPLTYPEFLAGS.IMPLTYPEFLAG_FSOURCE))
                    {
                        // copy identifiers with correct type into our context
                        foreach (Object oIdentInfo in memLst.InterfaceItems.GetValueList())
                        {
                            IntelliPromptMemberListItem itemMenu = oIdentInfo as IntelliPromptMemberListItem;
                            if ((null != itemMenu) && (null != (itemMenu.Text)))
                            {
                                // ImageIndex carries the IntelliHelper style. Methods go to
                                // commands, properties to variables and events to events; items
                                // with any other style are ignored.
                                switch ((IntelliHelper.eStyle)itemMenu.ImageIndex)
                                {
                                    case IntelliHelper.eStyle.TypeLibMethod:
                                        {
                                            m_defLibDefIntCommands.AddKeyWord(itemMenu.Text);
                                            break;
                                        }
                                    case IntelliHelper.eStyle.TypeLibProperty:
                                        {
                                            m_defLibDefIntVariables.AddKeyWord(itemMenu.Text);
                                            break;
                                        }
                                    case IntelliHelper.eStyle.TypeLibEvent:
                                        {
                                            m_defLibDefIntEvents.AddKeyWord(itemMenu.Text);
                                            break;
                                        }
                                }

                            } // if
                        } // foreach

                        // The lists are registered with the language only after every item has
                        // been sorted into them.
                        AddIdentifierList(m_defLibDefIntCommands);
                        AddIdentifierList(m_defLibDefIntVariables);
                        AddIdentifierList(m_defLibDefIntEvents);

                        HighlightingStyles.Add(new LanguageHighlightStyle(CommandsKey, Color.Red));
                        HighlightingStyles.Add(new LanguageHighlightStyle(EventsKey, Color.Sienna));
                        HighlightingStyles.Add(new LanguageHighlightStyle(VariablesKey, Color.Green));

                        // The definition is stored last, so IsDefaultTypeLibAvailable turns true
                        // only after the whole load has succeeded.
                        m_defaultTypeLibObj = oDefObj;

                        bReturn = true;
                    } // if


                } // if


            }
            catch
            {
            }

            // Any exception during loading or enumeration is swallowed and reported as false.
            return bReturn;
        }


                // first entry into lookup
        public override bool IsKnownIdentifierType(SyntaxEditor syntaxEditor, String sgObjIdent, out TokenDefinition oTokenDef)
        {
            oTokenDef = null;
            bool bIsKnown = false;

            if (true == IsDefaultTypeLibAvailable())
            {
                // The lists are queried in upper case, so "myObj" is looked up as "MYOBJ".
                // sgObjIdent must be non-null here because ToUpper is called on it.
                String sgObjIdentUpper = sgObjIdent.ToUpper();
               

                // we checked if the identifier comes from COM OCX
                // we only comme in here if the identifier is not known as constant or rendered variable
                // so we have a new class declaration which should be used completely
                if (((null != m_defLibDefIntVariables) && m_defLibDefIntVariables.IsKnownIdentifier(sgObjIdentUpper)) || ((null != m_defLibDefIntCommands) && m_defLibDefIntCommands.IsKnownIdentifier(sgObjIdentUpper)))
                {
                    // A known variable or command yields a copy of the library definition with a
                    // new child token for the identifier. The result is a two-token chain,
                    // co-class followed by identifier, that shares the library's TlbReader.
                    oTokenDef = m_defaultTypeLibObj.CopyDefinition();
                    TokenDefinition newDef = new TokenDefinition(sgObjIdent);

                    // no parent, because we copy just the info from one object
                    oTokenDef.AddChild(newDef);

                    bIsKnown = true;
                }
            }

            // If the lookup misses and asking the host is not allowed, the method returns false
            // with oTokenDef null.
            if ((false == bIsKnown) && AskHostForIdentifierTypeAllowed)
            {
                bIsKnown = base.IsKnownIdentifierType(syntaxEditor, sgObjIdent, out oTokenDef);
            }

            return bIsKnown;
        }

        // entry into lookup from handleEventHandlerParsing
        internal override bool IsKnownFunctionParamIdentifierType(SyntaxEditor syntaxEditor, String funcName, Int32 nParamIndex, out TokenDefinition tokenDefinition)
        {
            bool bIsKnown = false;
            tokenDefinition = null;

            if (true == IsDefaultTypeLibAvailable())
            {
                String funcNameUpper = funcName.ToUpper();

                // we checked if the identifier comes from COM OCX
                // we only comme in here if the identifier is not known as constant or rendered variable
                // so we have a new class declaration which should be used completely
                if ((null != m_defLibDefIntEvents) && m_defLibDefIntEvents.IsKnownIdentifier(funcNameUpper))
                {
                    // The parameter type is resolved from the library using the original-case
                    // function name and the zero-based or one-based index the caller passes.
                    if (TypelibHelper.ResolveFunctionParamType(m_defaultTypeLibObj, funcName, nParamIndex, out tokenDefinition))
                        bIsKnown = true;
                }
            }

            if ((false == bIsKnown) && AskHostForIdentifierTypeAllowed)
            {
                bIsKnown = base.IsKnownFunctionParamIdentifierType(syntaxEditor, funcName, nParamIndex, out tokenDefinition);
            }

            return bIsKnown;
        }


    }


    // Trace-Class to check stackdepth
    // VERY IMPORTANT
    class StackCounter
    {
        /// <summary>
        /// m_Counter holds the current depth and m_CounterMax the highest depth allowed.
        /// </summary>
        int m_Counter;
        int m_CounterMax;
        internal StackCounter(int maxCounter)
        {
            m_CounterMax = maxCounter;
            Counter = 0;
        }
        internal StackCounter()
        {
            m_CounterMax = 250; // default
            Counter = 0;
        }
        internal int Increase()
        {
            // The check runs after the increment, so with the default maximum of 250 the 251st
            // nested Increase without a matching Decrease throws.
            m_Counter++;
            if (m_Counter > m_CounterMax)
            {
                throw (new Exception("Maximum nesting level reached. Process canceled!!"));
            }
            return m_Counter;
        }
        internal int Decrease()
        {
            // Decrease has no lower bound and must be paired with a prior Increase.
            m_Counter--;
            return m_Counter;
        }

        internal int Counter
        {
            get { return m_Counter; }
            private set { m_Counter = value; }
        }

        public override string ToString()
        {
            return "StackCounter curr=" + m_Counter + " max= " + m_CounterMax;
        }
    }

    // Little helper class to automatically count up and down the stack depth
    // using IDisposable to be sure about the timepoint of destruction
    class StackCounterHelper : IDisposable
    {
        /// <summary>
        /// The helper keeps a reference to the shared counter object. The ref parameter is only
        /// read, never reassigned.
        /// </summary>
        private StackCounter m_CounterRef;
        internal StackCounterHelper(ref StackCounter counter)
        {
            m_CounterRef = counter;
            // Create the helper in a using statement: depth rises on entry and Dispose lowers it
            // on exit, including when an exception leaves the block.
            m_CounterRef.Increase();
        }

        //IDisposable
        void IDisposable.Dispose()
        {
            // Clearing the reference makes a second Dispose do nothing, so each helper lowers the
            // depth exactly once.
            if (null != m_CounterRef)
            {
                m_CounterRef.Decrease();
                m_CounterRef = null;
            }
        }
    }

}
