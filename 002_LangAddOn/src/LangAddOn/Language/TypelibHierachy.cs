/*
 * Builds a tree of type inheritance from the types a TlbReader has loaded, rooted at a node named
 * "IDispatch". On construction the manager walks every entry in TlbReader.TypeInfos, skips the
 * excluded type kinds, asks the reader for each type's base name and inserts the type under the
 * node of that name. When the base is not yet in the tree, it first climbs the base chain
 * recursively so that ancestors are inserted before the type itself. Nodes keep their children in
 * a Hashtable keyed by name; lookups are depth-first searches from the root, and missing bases
 * fall back to the root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices.ComTypes;
using Lang_AddOn_VBS;

namespace LangAddOn.Language
{
    public class TypelibHierachyManager
    {
        /// <summary>
        /// Stays null when no reader is given or no library is loaded, so callers of HierachyTree
        /// must check for null.
        /// </summary>
        private TypelibHierachyElement hierachyTree;
        /// <summary>
        /// Of the TYPEKIND values, only enum, interface and dispatch kinds are left to be placed in
        /// the tree.
        /// </summary>
        private HashSet<TYPEKIND> excludedTypeKinds
            = new HashSet<TYPEKIND>()
                  {TYPEKIND.TKIND_COCLASS, TYPEKIND.TKIND_MAX, TYPEKIND.TKIND_MODULE, TYPEKIND.TKIND_RECORD, TYPEKIND.TKIND_UNION, 
                   TYPEKIND.TKIND_ALIAS};

        public TypelibHierachyManager( TlbReader tlbReader )
        {
            TlbReader = tlbReader;
            // The tree is built once here; later changes to the reader are not reflected.
            BuildHierachyInformation();
        }

        public TlbReader TlbReader { get; private set; }

        public TypelibHierachyElement HierachyTree
        {
            get
            {
                return hierachyTree;
            }
            private set
            {
                hierachyTree = value;
            }
        }

        private void BuildHierachyInformation()
        {
            if( TlbReader == null
             || TlbReader.LibraryLoaded == false )
            {
                return;
            }

            // Every type whose base is IDispatch, or whose base cannot be found in the tree, ends
            // up as a direct child of this root.
            HierachyTree = new TypelibHierachyElement( "IDispatch", null );

            foreach( KeyValuePair<string, TypeInfoProperties> item in TlbReader.TypeInfos )
            {
                ResolverInterfaceItem( item );
            }
        }

        private void ResolverInterfaceItem( KeyValuePair<string, TypeInfoProperties> item )
        {
            ITypeInfo typeInfo = null;
            TlbReader.GetTypeInfo( item.Value.TypeLibIndex, out typeInfo );

            if( excludedTypeKinds.Contains( item.Value.TypeKind ) == false )
            {
                string baseTypeName = string.Empty;
                // An empty base name means the type gets no node at all.
                TlbReader.GetImplType( typeInfo, item.Value.TypeKind, out baseTypeName );

                if( string.IsNullOrEmpty( baseTypeName ) == false )
                {
                    TypelibHierachyElement node = HierachyTree.FindNode( baseTypeName );
                    
                    // A base already in the tree lets the type be attached directly; otherwise its
                    // ancestor chain must be inserted first.
                    if( node != null )
                    {
                        HierachyTree.AddHierachyItem( item.Key, baseTypeName );
                    }
                    else
                    {
                        // Example: with B deriving from A and A from IDispatch, if B is visited
                        // before A, A is missing, so the recursion adds A under IDispatch and then
                        // B under A.
                        ResolverInterfaceItemRecursive( item );
                    }
                }
            }
        }

        private void ResolverInterfaceItemRecursive( KeyValuePair<string, TypeInfoProperties> item )
        {
            ITypeInfo typeInfo = null;
            TlbReader.GetTypeInfo( item.Value.TypeLibIndex, out typeInfo );

            if( excludedTypeKinds.Contains( item.Value.TypeKind ) == false )
            {
                string baseTypeName = string.Empty;
                TlbReader.GetImplType( typeInfo, item.Value.TypeKind, out baseTypeName );

                if( string.IsNullOrEmpty( baseTypeName ) == false )
                {
                    // Recursion stops at IDispatch or IUnknown, matched case-insensitively. No
                    // IUnknown node is ever created, so types based on IUnknown fall back to the
                    // root in AddHierachyItem.
                    if( string.Compare( baseTypeName, "IDispatch", StringComparison.OrdinalIgnoreCase ) != 0
                     && string.Compare( baseTypeName, "IUnknown", StringComparison.OrdinalIgnoreCase ) != 0 )
                    {
                        TypeInfoProperties baseTypeInformation;
                        // A base the reader does not know is not followed; the item is then placed
                        // under the root because FindNode finds no base node.
                        if( TlbReader.GetTypeInfoProperties( baseTypeName, out baseTypeInformation ) )
                        {
                            KeyValuePair<string, TypeInfoProperties> baseItem
                                = new KeyValuePair<string, TypeInfoProperties>( baseTypeName, baseTypeInformation );
                            ResolverInterfaceItemRecursive( baseItem );
                        }
                    }
                    // Runs after the ancestors were added, so the base node exists unless the
                    // chain was cut off above.
                    HierachyTree.AddHierachyItem( item.Key, baseTypeName );
                }
            }
        }
    }

    public class TypelibHierachyElement
    {
        private TypelibHierachyElement parent;
        private string name = "";
        /// <summary>
        /// Children are keyed by type name, so a node holds each name at most once.
        /// </summary>
        private Hashtable childNodes = new Hashtable( 1 );

        public TypelibHierachyElement( string nameT, TypelibHierachyElement parentT )
        {
            Name = nameT;
            Parent = parentT;
        }

        public TypelibHierachyElement Parent
        {
            get
            {
                return parent;
            }
            private set
            {
                parent = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            private set
            {
                name = value;
            }
        }

        public bool IsRoot
        {
            get
            {
                return ( Parent == null );
            }
        }

        public Hashtable ChildNodes
        {
            get
            {
                return childNodes;
            }
            private set
            {
                childNodes = value;
            }
        }

        public void TraceTree( string spacer )
        {
            foreach( DictionaryEntry child in ChildNodes )
            {
                ( child.Value as TypelibHierachyElement ).TraceTree( spacer + "  |--" );
            }
        }

        /// <summary>
        /// Writes the subtree pre-order, one name per line, with the prefix growing by "  |--" at
        /// each level.
        /// </summary>
        public void TraceTree( string spacer, StreamWriter writetext )
        {
            writetext.WriteLine( spacer + "  " + Name );
            foreach( DictionaryEntry child in ChildNodes )
            {
                ( child.Value as TypelibHierachyElement ).TraceTree( spacer + "  |--", writetext );
            }
        }

        /// <summary>
        /// The search always starts from the root, whichever node this is called on. Only childless
        /// descendants are returned, keyed by name. The result is empty if the base is not found or
        /// has no children.
        /// </summary>
        public Hashtable FindLeaveNodesByBaseType( string baseTypeName )
        {
            Hashtable result = new Hashtable();
            TypelibHierachyElement currentNode = GetRootNode().FindNode( baseTypeName );

            if( currentNode != null )
            {
                currentNode.GetLeaveNodes( ref result );
            }
            return result;
        }

        /// <summary>
        /// Leaves are added on first sight; a name reached again through another branch keeps its
        /// first node.
        /// </summary>
        private void GetLeaveNodes( ref Hashtable oResList )
        {
            foreach( DictionaryEntry child in ChildNodes )
            {
                TypelibHierachyElement node = child.Value as TypelibHierachyElement;

                if( node.HasChild() )
                {
                    node.GetLeaveNodes( ref oResList );
                }
                else
                {
                    if( oResList.Contains( node.Name ) == false )
                    {
                        oResList.Add( node.Name, node );
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first search with case-sensitive equality. The first match in Hashtable
        /// enumeration order wins, and that order is not defined.
        /// </summary>
        public TypelibHierachyElement FindNode( string baseTypeName )
        {
            TypelibHierachyElement result = null;

            if( Name == baseTypeName )
            {
                result = this;
            }
            else
            {
                if( HasChild() )
                {
                    foreach( DictionaryEntry child in ChildNodes )
                    {
                        TypelibHierachyElement myChild = child.Value as TypelibHierachyElement;

                        if( myChild != null )
                        {
                            result = myChild.FindNode( baseTypeName );

                            if( result != null )
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        }

        private TypelibHierachyElement GetRootNode()
        {
            if( Parent != null )
            {
                return Parent.GetRootNode();
            }
            return this;
        }

        private bool HasChild()
        {
            if( ChildNodes.Count == 0 )
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A base that is not in this subtree makes the type a child of the root.
        /// </summary>
        internal void AddHierachyItem( string typeName, string baseTypeName )
        {
            TypelibHierachyElement parent = FindNode( baseTypeName );

            if( parent == null )
            {
                parent = GetRootNode();
            }

            parent.AddChild( typeName );
        }

        /// <summary>
        /// Adding a name already present under this node does nothing. The new child's parent is
        /// this node.
        /// </summary>
        public void AddChild( string nameT )
        {
            if( ChildNodes.Contains( nameT ) == false )
            {
                TypelibHierachyElement newChild = new TypelibHierachyElement( nameT, this );
                ChildNodes.Add( nameT, newChild );
            }
        }
    }
}
