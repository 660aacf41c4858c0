/*
 * Describes one token of a dotted expression and links it to at most one parent and one child, so
 * a set of tokens forms a chain such as object.member. Each token records where its type comes
 * from (source kind plus class name or library path), its interface, VT type and position. It can
 * also hold a TlbReader and hierarchy manager loaded by GetTypeLibInfoObj. The methods walk the
 * chain, insert or unlink tokens while keeping both directions of each link consistent, copy a
 * definition without its links, and find the last token whose source is known.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Lang_AddOn_VBS;

namespace LangAddOn.Language
{
    public class TokenDefinition
    {
        public enum LibSource
        {
            eRegistryBased,
            eFileBased,
            eVBSClassBased,
            eUndefined,
            // Not resolved further, but documented by a doc XML file like a file-based library.
            eUndefinedIsFileBased,
        }

        String m_sgTokenText = "";
        /// <summary>
        /// This holds the COM or VBS class name, or a library path for file-based sources, and is
        /// exposed as LibrarySource. GetTokenTreeAsString joins these values along the chain.
        /// </summary>
        String m_sgTokenDefinitoin = ""; // COM class or VBS class
        String m_sgDefinedInInterface = "";

        LibSource m_LibSource = LibSource.eUndefined;
        /// <summary>
        /// -1 means no position has been set.
        /// </summary>
        int m_nTokenPos = -1;

        /// <summary>
        /// Each token has one parent and one child slot, so the structure is a linear chain rather
        /// than a branching tree.
        /// </summary>
        TokenDefinition m_poChildToken;
        TokenDefinition m_poParentToken;

        bool m_bIsMethod;

        eVarVTType vtType = eVarVTType.eVoid;
        TlbReader tlbReader;
        TypelibHierachyManager typelibHierachyInfo;
        String m_sgClassID;

        /// <summary>
        /// Only this token's own links are set; neither the parent nor the child is updated to
        /// point back.
        /// </summary>
        public TokenDefinition(TokenDefinition poParentToken, TokenDefinition poChildToken)
        {
            m_poChildToken = poChildToken;
            m_poParentToken = poParentToken;
            Init();
        }
        public TokenDefinition(TokenDefinition poParentToken)
        {
            m_poChildToken = null;
            m_poParentToken = poParentToken;
            // This links both directions and replaces any child the parent already had.
            m_poParentToken.ChildToken = this;
            Init();
        }
        public TokenDefinition()
        {
            m_poChildToken = null;
            m_poParentToken = null;
            Init();
        }

        public TokenDefinition(String tokenText)
        {
            m_poChildToken = null;
            m_poParentToken = null;
            TokenText = tokenText;
            Init();
        }

        /// <summary>
        /// The list stays null until the first AddAlternativeInterface call;
        /// AlternativeInterfacesAvailable treats null and empty alike.
        /// </summary>
        internal List<String> AlternativeInterfaces;
        internal int ParameterCount {get; set;}
        internal bool AutomaticAddedItemNode { get; set; }

        void Init()
        {
            ParameterCount = 0;
            AutomaticAddedItemNode = false;
        }

        // Some functions to extend Typelib interface to get first information easier
        // setter must be available for real "create" because of com interface
        public TlbReader TlbReader
        {
            get { return tlbReader; }
            set { tlbReader = value; }
        }


        // tries to create a type lib reader for LibrarySource
        internal bool GetTypeLibInfoObj()
        {
            bool bReturn = false;
            try
            {
                // A reader is created when none exists or when the current one has no library
                // loaded; an already loaded reader is reused.
                if (null == tlbReader)
                {
                    bReturn = TypelibHelper.GetTypeLibInfoObj(this, ref tlbReader);
                }
                else if (false == tlbReader.LibraryLoaded)
                {
                    bReturn = TypelibHelper.GetTypeLibInfoObj(this, ref tlbReader);
                }
                else
                {
                    bReturn = true;
                }

                // create containment hierachy if object succedded
                if (bReturn)
                {
                    // The hierarchy manager is rebuilt on every success, even when the reader was
                    // reused.
                    TypelibHierachyInfo = new TypelibHierachyManager(tlbReader);
                }
            }
            catch
            {
               // finally there will be a "not loaded" reader, don't use the reader > results are inconsistent !!!
                tlbReader = null;
            }
            return bReturn;
        }
               
        public TypelibHierachyManager TypelibHierachyInfo
        {
            get { return typelibHierachyInfo;  }
            set { typelibHierachyInfo = value;  }
        }
            
               
        public override string ToString()
        {
            return "Token: Name<" + m_sgTokenText + "> Type <" + m_LibSource.ToString() + "> Pos <" + m_nTokenPos+">";
        }

        public string GetTokenTreeAsString()
        {
           
            // The method recurses down the children, joining LibrarySource values with dots, so a
            // chain "Lib" then "Obj" gives "Lib.Obj".
            if (HasChild())
                return m_sgTokenDefinitoin + "." + m_poChildToken.GetTokenTreeAsString();

            return m_sgTokenDefinitoin;
        }

        public bool IsRoot() { return (null == m_poParentToken); }
        public bool HasChild() { return (null != m_poChildToken); }
        public bool HasParent() { return (null != m_poParentToken); }

        public String TokenText
        {
            get { return m_sgTokenText; }
            set { m_sgTokenText = value; }
        }

        public String DefinedInInterface
        {
            get { return m_sgDefinedInInterface; }
            set { m_sgDefinedInInterface = value; }
        }
        
        public String DefinedInInterfaceNameSimplified
        {
            get {
                if (String.IsNullOrEmpty(DefinedInInterface))
                    return null;
 
                // The string is split into at most five parts and the second part is returned, so
                // "MyLib.IMyIface" gives "IMyIface" and "A.B.C" gives "B". A null or empty
                // interface returns null.
                String[] sgItems = DefinedInInterface.Split(new Char[] { '.' }, 5);

                // very simple, no "."
                if (sgItems.GetLength(0) == 1)
                    return DefinedInInterface;
 
                 return sgItems[1];
            }
        }

        public String LibrarySource
        {
            get { return m_sgTokenDefinitoin; }
            set { m_sgTokenDefinitoin = value; }
        }

        internal void AddAlternativeInterface(String InterfaceSimpleName)
       {
 
           // The list is created lazily, and duplicate names are not filtered out.
           if (null == AlternativeInterfaces)
           {
               AlternativeInterfaces = new List<String>();
           }

           AlternativeInterfaces.Add(InterfaceSimpleName);
       }

        internal bool AlternativeInterfacesAvailable
        {
            get
            {
                if (null == AlternativeInterfaces)
                    return false;

                if (0 == AlternativeInterfaces.Count)
                    return false;

                return true;

            }
        }

     
         public String ClassID
        {
            get { return m_sgClassID; }
            set { m_sgClassID = value; }
        }


        public LibSource LibrarySourceType
        {
            get
            {
                return m_LibSource;
            }

            set
            {
                m_LibSource = value;

            }
        }
        

        public eVarVTType VtType
        {
            get { return vtType; }
            set { vtType = value; }
        }


        public bool IsMethod
        {
            get { return m_bIsMethod; }
            set { m_bIsMethod = value; }
        }

        public int TokenPos
        {
            get { return m_nTokenPos; }
            set { m_nTokenPos = value; }
        }

        public TokenDefinition ParentToken
        {
            get { return m_poParentToken; }
            private set { m_poParentToken = value; }
        }

        // go upstairs till all is set correctly
        public TokenDefinition RootToken
        {
            get
            {
                // Each step up is one recursive call, so a long chain means deep recursion.
                // GetFirst below reaches the same token.
                if (!IsRoot())
                    return ParentToken.RootToken;

                return this;
            }

        }

        // go downstairs till all is set correctly
        public TokenDefinition LastChildToken
        {
            get
            {
                // This recurses down to the token with no child. GetLast below returns the same
                // token.
                if (HasChild())
                    return ChildToken.LastChildToken;

                return this;
            }

        }

        public TokenDefinition ChildToken
        {
            get { return m_poChildToken; }
            private set { m_poChildToken = value; }
        }

        public TokenDefinition GetFirst()
        {
            if ( HasParent())
            {
                return m_poParentToken.GetFirst();
            }
            return this;
        }

        public TokenDefinition GetLast()
        {
            if (HasChild())
            {
                return m_poChildToken.GetLast();
            }
            return this;
        }

        public void RemoveMeFromTree()
        {
            // The neighbours are linked directly to each other, so removing B from A-B-C leaves
            // A-C and B with no links.
            if (null != ParentToken)
                ParentToken.ChildToken = ChildToken;

            if (null != ChildToken)
                ChildToken.ParentToken = ParentToken;

            ParentToken = null;
            ChildToken = null;      // clear references
        }

        public String TokenTreeInfo
        {
            get
            {
                // Only this token and its immediate child are included, not deeper descendants.
                if (HasChild())
                    return ToString() + "\n" + m_poChildToken.ToString();

                return ToString();
            }
        }

      

        // creates a complete deep copy
        // except:
        // - parent & childs
        // - Typelib reader
        public TokenDefinition CopyDefinition()
        {
            // Parent and child links stay empty. The TlbReader and hierarchy manager objects are
            // shared with the source, while AlternativeInterfaces gets its own list.
            TokenDefinition oDef = new TokenDefinition();
            oDef.TokenText = this.TokenText;
            oDef.DefinedInInterface = this.DefinedInInterface;
            oDef.LibrarySource = this.LibrarySource;
            oDef.LibrarySourceType = this.LibrarySourceType;
            oDef.tlbReader = this.tlbReader;
            oDef.TypelibHierachyInfo = this.TypelibHierachyInfo;
            oDef.TokenPos = this.TokenPos;
            oDef.VtType = this.VtType;
            oDef.ClassID = this.ClassID;
            oDef.ParameterCount = this.ParameterCount;
            oDef.AutomaticAddedItemNode = this.AutomaticAddedItemNode;

            if (null != AlternativeInterfaces)
                oDef.AlternativeInterfaces = new List<String>(AlternativeInterfaces);

            return oDef;
        }


        // assumption must be done that the input is just a single, separated TOKEN
        internal void InsertAfter(TokenDefinition oInsertToken)
        {
            // Inserting B after A in A-C gives A-B-C. Any child of oInsertToken is overwritten
            // when this token has a child, so oInsertToken must be a single token.
            if (ChildToken != null)
            {
                oInsertToken.ChildToken = ChildToken;
                ChildToken.ParentToken  = oInsertToken;
            }

            // insert it after current 
            ChildToken = oInsertToken;
            oInsertToken.ParentToken = this;
        }

        // inserts a token tree wihtin current position.
        internal void InsertTreeAfter(TokenDefinition newChildTokens)
        {
            // link last element with current childs
            if (ChildToken != null)
            {
                // The inserted chain's last token takes over the old child, so inserting X-Y after
                // A in A-C gives A-X-Y-C. newChildTokens must be the head of its chain because its
                // ParentToken is overwritten.
                TokenDefinition lastToken = newChildTokens.GetLast();
                lastToken.ChildToken = ChildToken;
                ChildToken.ParentToken = lastToken;
            }

            ChildToken = newChildTokens;
            newChildTokens.ParentToken = this;
        }

        internal void AddChild(TokenDefinition newToken)
        {
            // When a child already exists, the new token goes directly after this token rather
            // than at the end of the chain.
            if (ChildToken == null)
            {
                ChildToken = newToken;
                newToken.ParentToken = this;
            }
            else
            {
                InsertAfter(newToken);
            }
        }


        internal static TokenDefinition GetLastDefinedToken(TokenDefinition oTokenDefition, bool bCutPreviousToken)
        {
            // scan for last node on tree, crucial to access last token
            TokenDefinition oToken = oTokenDefition.GetLast();

            // scan one step before if node is not defined
            while (LibSource.eUndefined == oToken.LibrarySourceType)
            {
                TokenDefinition prevToken = oToken.ParentToken;
                // A token that is its own parent stops the walk instead of looping forever.
                if ((null == prevToken) || (prevToken == oToken))
                    break;

                oToken = prevToken;
            }
            // optionally cut the reference to the prev. tokens
            if (bCutPreviousToken)
                oToken.ParentToken = null;

            return oToken;
           
        }

    } // class


}
