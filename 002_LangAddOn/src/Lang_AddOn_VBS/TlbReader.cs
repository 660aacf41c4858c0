/*
 * Reads COM type library metadata through the OLE Automation type interfaces and flattens it into
 * managed dictionaries of type and member descriptions. A library is loaded either from a file or
 * from a registry GUID and version. Each load resets all state, fills the name-to-index dictionary
 * TypeInfos and sets LibraryLoaded, which most instance lookups check first. Callers then look
 * types up by name or index. GetMembers and GetMembersInternal walk a type's functions and
 * variables, follow aliases and base interfaces, and merge in members of a coclass's other
 * implemented interfaces. Native descriptor structures are copied into managed structs and
 * released once read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using TYPEKIND = System.Runtime.InteropServices.ComTypes.TYPEKIND;
using TYPEATTR = System.Runtime.InteropServices.ComTypes.TYPEATTR;
using FUNCDESC = System.Runtime.InteropServices.ComTypes.FUNCDESC;
using VARDESC = System.Runtime.InteropServices.ComTypes.VARDESC;
using TYPEDESC = System.Runtime.InteropServices.ComTypes.TYPEDESC;
using ELEMDESC = System.Runtime.InteropServices.ComTypes.ELEMDESC;
using IMPLTYPEFLAGS = System.Runtime.InteropServices.ComTypes.IMPLTYPEFLAGS;
using PARAMFLAG = System.Runtime.InteropServices.ComTypes.PARAMFLAG;
using INVOKEKIND = System.Runtime.InteropServices.ComTypes.INVOKEKIND;
using VARKIND = System.Runtime.InteropServices.ComTypes.VARKIND;

namespace Lang_AddOn_VBS
{
    //Class to extract type library metadata
    public class TlbReader
    {
        /// <summary>
        /// Set only by the two load paths and null whenever no library is loaded, so methods that
        /// use it directly depend on a successful load first.
        /// </summary>
        private ITypeLib _typeLib = null;
        /// <summary>
        /// Maps each type's name to its kind and index in the library; it is rebuilt empty on every
        /// load or reset, so name lookups see only the current library.
        /// </summary>
        public Dictionary<string, TypeInfoProperties> TypeInfos = null;
        /// <summary>
        /// -1 means no library is loaded; otherwise it holds the library's type info count, which
        /// bounds the loop in BuildTypeInfo.
        /// </summary>
        public int Count = -1;
        /// <summary>
        /// Set true by LoadTypeLibInternal once the native load returns a library; BuildTypeInfo
        /// and the name lookups do nothing or report failure while it is false.
        /// </summary>
        public bool LibraryLoaded = false;

        //Methods to load the library
        //First the method for loading library from the file path
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        private static extern void LoadTypeLibEx(string fileName, [In, MarshalAs(UnmanagedType.I4)] RegKind regKind, out ITypeLib typeLib);

        //Method to load the library from the registry
        [DllImport("oleaut32.dll", CharSet = CharSet.Unicode)]
        private static extern void LoadRegTypeLib(ref Guid refGuid, UInt16 verMajor, UInt16 verMinor, Int32 lcid, out ITypeLib typeLib);

        #region Constructor and Initialize

        /// <summary>
        /// Starts in the unloaded state: empty TypeInfos, Count -1 and LibraryLoaded false.
        /// </summary>
        public TlbReader()
        {
            InitializeMembers();
        }

        #endregion

        #region Loader Methods

        //Loads the library from a file path
        public bool LoadFileBasedLibrary(string typeLibPath)
        {
            // If the native load fails, LoadTypeLibInternal swallows the error and leaves _typeLib
            // null, so the GetTypeInfoCount call below throws and the catch resets the object and
            // returns false.
            try
            {
                //Initialize Members
                InitializeMembers();

                //Load library
                LoadTypeLibInternal(typeLibPath, out _typeLib);

                //Get the number of type info elements in the type library
                Count = _typeLib.GetTypeInfoCount();

                // Must follow the Count assignment, since BuildTypeInfo loops up to Count; a
                // duplicate type name makes its Add throw, which also ends in the reset-and-false
                // path here.
                BuildTypeInfo();

                return true;
            }
            catch (Exception)
            {
                // Resets so that a partly built dictionary from a failed load is never visible.
                InitializeMembers();
                return false;
            }
        }

        //Loads the library from the registry
        public bool LoadRegBasedLibrary(string refGuid, UInt16 verMajor, UInt16 verMinor, Int16 lcid)
        {
            try
            {
                //Initialize Members
                InitializeMembers();

                //Load library
                LoadTypeLibInternal(refGuid, verMajor, verMinor, lcid, out _typeLib);

                // The registry path reports failure through a null library rather than an
                // exception, so this check returns false without touching _typeLib.
                if (_typeLib != null)
                {
                    //Get the number of type info elements in the type library
                    Count = _typeLib.GetTypeInfoCount();

                    BuildTypeInfo();

                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                InitializeMembers();
                return false;
            }
        }

        //Initializes the class members
        void InitializeMembers()
        {
            // All four fields go back to the unloaded values that the loaders and lookups test
            // for.
            LibraryLoaded = false;
            _typeLib = null;
            TypeInfos = new Dictionary<string, TypeInfoProperties>();
            Count = -1;
        }

        //Builds dictionary
        void BuildTypeInfo()
        {
            try
            {
                // Guards against running after a failed load, where _typeLib would be null.
                if (!LibraryLoaded)
                {
                    return;
                }

                // Each index from 0 to Count - 1 gets one entry; the index stored in TypeLibIndex
                // is what the name-based GetTypeInfo later passes back to the library.
                for (Int16 i = 0; i < Count; i++)
                {
                    //Get the kind and index and add an entry to dictionary
                    _typeLib.GetTypeInfoType(i, out TYPEKIND typeKind);
                    // If this fetch fails, ti is null, GetTypeName catches the resulting exception
                    // and returns an empty string, so the entry is keyed by an empty name.
                    GetTypeInfo(i, out ITypeInfo ti);

                    string typeName = GetTypeName(ti);

                    //Create properties
                    TypeInfoProperties childNode = new TypeInfoProperties
                    {
                        TypeKind = typeKind,
                        TypeLibIndex = i,
                    };

                    //Add name as key
                    TypeInfos.Add(key: typeName, value: childNode);

                }
            }

            catch (Exception)
            {
                // Rethrows unchanged so the loader's catch handles the failure and resets the
                // object.
                throw;
            }
        }

        //Overloaded method to load the type library file
        public void LoadTypeLibInternal(string typeLibPath, out ITypeLib typeLib)
        {
            try
            {
                //Call external function
                LoadTypeLibEx(typeLibPath, RegKind.None, out typeLib);
                // Reached only when LoadTypeLibEx did not throw; RegKind.None loads the file
                // without registering it.
                LibraryLoaded = true;
            }
            catch (Exception)
            {
                // Failure is reported through the null out value and LibraryLoaded false instead
                // of an exception.
                typeLib = null;
                LibraryLoaded = false;
            }
        }

        //Overloaded method to load the type library from the registry
        public void LoadTypeLibInternal(String refGuid, UInt16 verMajor, UInt16 verMinor, Int16 lcid, out ITypeLib typeLib)
        {
            // A malformed GUID string makes the Guid constructor throw, which the catch below
            // turns into a null library.
            try
            {
                //Call external function
                Guid libGuid = new Guid(refGuid);
                // The import declares no return value, so the HRESULT is dropped and a failure is
                // seen only through typeLib, which the check below tests.
                LoadRegTypeLib(ref libGuid, verMajor, verMinor, lcid, out typeLib);

                if (typeLib != null)
                {
                    LibraryLoaded = true;
                }
                else
                {
                    LibraryLoaded = false;
                }
            }
            catch (Exception)
            {
                typeLib = null;
                LibraryLoaded = false;
            }
        }

        #endregion

        #region GetTypeInfo
        //Get type info from type lib based on index
        public bool GetTypeInfo(int index, out ITypeInfo typeInfo)
        {
            try
            {
                // The index is passed straight to the library; an out-of-range index or an
                // unloaded library (null _typeLib) throws and is reported as false with a null
                // typeInfo.
                _typeLib.GetTypeInfo(index, out typeInfo);
                return true;
            }
            catch (Exception)
            {
                typeInfo = null;
                return false;
            }
        }

        //Overloaded method to get type info from interface name
        //First get the index from the new Dictionary built
        public bool GetTypeInfo(string typeInfoName, out ITypeInfo typeInfo)
        {
            // found stays false unless the name resolves, so every path other than the early
            // return yields false and a null typeInfo.
            bool found = false;
            try
            {
                if (LibraryLoaded)
                {
                    // Matching is exact first and then case-insensitive, as done in
                    // GetTypeInfoProperties.
                    found = GetTypeInfoProperties(typeInfoName, out TypeInfoProperties prop);

                    if (found)
                    {
                        _typeLib.GetTypeInfo(prop.TypeLibIndex, out typeInfo);

                        return found;
                    }
                }

            }
            catch (Exception)
            {
                typeInfo = null;
            }
            // Reached when the library is not loaded, the name is unknown or the fetch threw; the
            // out value must be assigned on this path too.
            typeInfo = null;
            return found;
        }
        #endregion

        /// <summary>
        /// Gives the name of the first type this one implements or derives from, or empty when
        /// there is none or a call fails. For a dispinterface it asks for implemented type -1,
        /// which for a dual interface yields its vtable interface, then takes that interface's
        /// base: a dual IFoo deriving from IBase gives "IBase". A pure dispinterface has no -1
        /// entry, so the call throws and the result is empty. Other kinds use implemented type 0:
        /// the base of an interface, or the first listed interface of a coclass.
        /// </summary>
        public static void GetImplType(ITypeInfo typeInfo, TYPEKIND tKind, out string implementedTypeName)
        {
            implementedTypeName = string.Empty; //Initialize to empty
            //If this is a dual type library we will find the underlying interface that it comes from
            //This is used to map member functions
            if (tKind == TYPEKIND.TKIND_DISPATCH)
            {
                try
                {
                    typeInfo.GetRefTypeOfImplType(-1, out int hRefType);
                    typeInfo.GetRefTypeInfo(hRefType, out ITypeInfo ti);
                    ti.GetRefTypeOfImplType(0, out hRefType);
                    ti.GetRefTypeInfo(hRefType, out ti);

                    Doc implDoc = GetTypeInfoDocumentation(ti);
                    implementedTypeName = implDoc.Name;
                }
                catch (Exception)
                {
                    implementedTypeName = string.Empty;
                }
            }
            else
            {
                try
                {
                    GetTypeAttr(typeInfo, out TYPEATTR typeAttr);

                    // Checking the count first means a type with no base or implemented interfaces
                    // returns empty without throwing.
                    if (typeAttr.cImplTypes > 0)
                    {
                        typeInfo.GetRefTypeOfImplType(0, out int hRefType);
                        typeInfo.GetRefTypeInfo(hRefType, out ITypeInfo ti);
                        Doc implDoc = GetTypeInfoDocumentation(ti);
                        implementedTypeName = implDoc.Name;
                    }

                }
                catch (Exception)
                {
                    implementedTypeName = string.Empty;
                }
            }

        }

        /// <summary>
        /// Builds a list of implemented type names. The first entry comes from the same lookup as
        /// the single-name overload. For a coclass, entries from index 1 on are added only when
        /// their flags contain every bit of impltypeflags, and a request for exactly
        /// IMPLTYPEFLAG_FSOURCE marks them as events. A failing lookup for one entry is skipped
        /// while the rest still run; with no matches the list is empty, never null.
        /// </summary>
        public static void GetImplType(ITypeInfo typeInfo, TYPEKIND tKind, IMPLTYPEFLAGS impltypeflags, out List<ImplTypes> implementedTypeNames)
        {
            implementedTypeNames = new List<ImplTypes>();
            ITypeInfo ti = null;
            if (tKind == TYPEKIND.TKIND_DISPATCH)
            {
                try
                {
                    typeInfo.GetRefTypeOfImplType(-1, out int hRefType);
                    typeInfo.GetRefTypeInfo(hRefType, out ti);
                    ti.GetRefTypeOfImplType(0, out hRefType);
                    ti.GetRefTypeInfo(hRefType, out ti);

                    Doc implDoc = GetTypeInfoDocumentation(ti);
                    ImplTypes implType = new ImplTypes
                    {
                        IsEvent = false,
                        Name = implDoc.Name
                    };
                    implementedTypeNames.Add(implType);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    // Index 0 is the base for an interface and the first listed interface for a
                    // coclass; when there is none the call throws and nothing is added.
                    typeInfo.GetRefTypeOfImplType(0, out int hRefType);
                    typeInfo.GetRefTypeInfo(hRefType, out ti);
                    Doc implDoc = GetTypeInfoDocumentation(ti);
                    ImplTypes implType = new ImplTypes
                    {
                        IsEvent = false,
                        Name = implDoc.Name
                    };
                    implementedTypeNames.Add(implType);
                }
                catch (Exception)
                {
                }

                if (TYPEKIND.TKIND_COCLASS == tKind)
                {
                    GetTypeAttr(typeInfo, out TYPEATTR typeAttr);
                    short numRefTypes = typeAttr.cImplTypes;
                    // Starts at 1 because index 0 was already added above without any flag check.
                    // Example: a coclass listing [default] IFoo, [source] IFooEvents and IBar,
                    // called with FSOURCE, gives IFoo and then IFooEvents marked as an event,
                    // while IBar fails the flag test.
                    for (Int32 refTypeIndex = 1; refTypeIndex < numRefTypes; refTypeIndex++)
                    {
                        try
                        {
                            typeInfo.GetRefTypeOfImplType(refTypeIndex, out int refType);
                            typeInfo.GetRefTypeInfo(refType, out ti);
                            Doc implDoc = GetTypeInfoDocumentation(ti);
                            typeInfo.GetImplTypeFlags(refTypeIndex, out IMPLTYPEFLAGS implFlags);
                            // A mask of zero passes every entry, since x & 0 equals 0; a combined
                            // mask needs all of its bits set on the entry.
                            if ((implFlags & impltypeflags) == impltypeflags)
                            {
                                ImplTypes implType = new ImplTypes
                                {
                                    IsEvent = false,
                                    Name = implDoc.Name
                                };
                                // Only an exact FSOURCE request sets IsEvent; a mask such as
                                // FSOURCE | FDEFAULT matches source interfaces but leaves IsEvent
                                // false.
                                if (impltypeflags == IMPLTYPEFLAGS.IMPLTYPEFLAG_FSOURCE)
                                {
                                    implType.IsEvent = true;
                                }
                                implementedTypeNames.Add(implType);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Copies the native TYPEATTR into a managed struct and releases the native block straight
        /// away; the copy must come before the release, since the pointer is invalid afterwards. On
        /// any failure the out value is a default struct whose counts are zero and whose typekind
        /// is 0 (TKIND_ENUM), so callers iterating cFuncs or cVars do nothing.
        /// </summary>
        public static void GetTypeAttr(ITypeInfo typeInfo, out TYPEATTR typeAttr)
        {
            typeAttr = new TYPEATTR();
            try
            {
                typeInfo.GetTypeAttr(out IntPtr TypeAttr);
                typeAttr = (TYPEATTR)Marshal.PtrToStructure(TypeAttr, typeof(TYPEATTR));
                typeInfo.ReleaseTypeAttr(TypeAttr);
                TypeAttr = IntPtr.Zero;
            }
            catch (Exception)
            {

                typeAttr = new TYPEATTR();
            }
        }

        /// <summary>
        /// Uses the same copy-then-release pattern for one function descriptor; an index at or
        /// above the type's cFuncs makes the call fail, and a default struct with zero cParams
        /// comes back.
        /// </summary>
        public static void GetFuncDesc(int index, ITypeInfo typeInfo, out FUNCDESC funcDesc)
        {
            funcDesc = new FUNCDESC();
            try
            {
                IntPtr FuncDesc = IntPtr.Zero;
                typeInfo.GetFuncDesc(index, out FuncDesc);
                funcDesc = (FUNCDESC)Marshal.PtrToStructure(FuncDesc, typeof(FUNCDESC));
                typeInfo.ReleaseFuncDesc(FuncDesc);
                FuncDesc = IntPtr.Zero;
            }
            catch (Exception)
            {

                funcDesc = new FUNCDESC();
            }
        }

        /// <summary>
        /// Uses the same pattern for one variable descriptor; an out-of-range index yields a
        /// default VARDESC.
        /// </summary>
        public static void GetVarDesc(int index, ITypeInfo typeInfo, out VARDESC varDesc)
        {
            varDesc = new VARDESC();
            try
            {
                IntPtr VarDesc = IntPtr.Zero;
                typeInfo.GetVarDesc(index, out VarDesc);
                varDesc = (VARDESC)Marshal.PtrToStructure(VarDesc, typeof(VARDESC));
                typeInfo.ReleaseVarDesc(VarDesc);
                VarDesc = IntPtr.Zero;
            }
            catch (Exception)
            {
                varDesc = new VARDESC();
            }
        }

        /// <summary>
        /// Describes the type of a parameter, function result or variable. PointerLevel counts the
        /// VT_PTR wrappers removed: for IFoo** the chain is VT_PTR, VT_PTR, VT_USERDEFINED, giving
        /// PointerLevel 2. A user-defined type is resolved to its ITypeInfo and name, and VarType
        /// is then set to VT_EMPTY, so callers read Name for such types and VarType for built-in
        /// ones.
        /// </summary>
        public ReturnType GetReturnTypeForElement(ITypeInfo typeInfo, TYPEDESC typeDesc)
        {
            ReturnType ReturnType = new ReturnType();
            ReturnType.TypeInfo = null;
            ReturnType.PointerLevel = 0;

            TYPEDESC TempTypeDesc = typeDesc;
            //Unroll the potential multiple levels of indirection represented as successively typed pointers
            try
            {
                while (TempTypeDesc.vt == (int)VarEnum.VT_PTR) //26
                {
                    // For VT_PTR, lpValue points at the TYPEDESC of the pointed-to type.
                    TempTypeDesc = (TYPEDESC)Marshal.PtrToStructure(TempTypeDesc.lpValue, typeof(TYPEDESC));
                    ReturnType.PointerLevel++;
                }
            }
            catch (Exception)
            {
                // A failed pointer walk returns a blank ReturnType instead of a partly filled one.
                return new ReturnType();
            }
            ReturnType.VarType = (VarEnum)TempTypeDesc.vt;

            if (TempTypeDesc.vt == (int)VarEnum.VT_USERDEFINED) //29
            {
                // find the type vt_userdefined
                //Get a reference to the returntype coclass using the int handle from typedesc lpvalue
                Int64 hRefType = (Int64)TempTypeDesc.lpValue;
                // For VT_USERDEFINED, lpValue holds a type reference handle rather than a pointer,
                // so it is narrowed to int and resolved through the element's own type info.
                typeInfo.GetRefTypeInfo((int)hRefType, out ReturnType.TypeInfo);
            }

            if (ReturnType.TypeInfo != null)
            {
                // The two containing libraries are compared by reference; when they differ, the
                // type is flagged as coming from another library.
                ReturnType.TypeInfo.GetContainingTypeLib(out ITypeLib TypeLib1, out int Index1);
                typeInfo.GetContainingTypeLib(out ITypeLib TypeLib2, out int Index2);
                //Check whether the return type is in the same type library
                if (TypeLib1 != TypeLib2)
                {
                    ReturnType.IsExternalType = true;
                }

                Doc MemberNameDoc = GetTypeInfoDocumentation(ReturnType.TypeInfo);
                ReturnType.Name = MemberNameDoc.Name;
                ReturnType.VarType = VarEnum.VT_EMPTY;
            }
            return ReturnType;
        }

        /// <summary>
        /// Starts from the declared result and then scans the parameters; a parameter flagged both
        /// FRETVAL and FOUT replaces that result, and if several are, the last one wins. For
        /// HRESULT GetName([out, retval] BSTR* name) the declared result is VT_HRESULT, while the
        /// retval parameter gives VarType VT_BSTR with PointerLevel 1.
        /// </summary>
        public ReturnType GetReturnTypeForFUNCDESC(ITypeInfo typeInfo, FUNCDESC funcDesc)
        {
            ReturnType ReturnType = GetReturnTypeForElement(typeInfo, funcDesc.elemdescFunc.tdesc);

            //Some functions are marked as vt_void but they actually return a value by marking the
            //last parameter as vt_fret as in the case of some events 
            short NumParams = funcDesc.cParams;
            if (NumParams > 0)
            {
                for (int index = 0; index < NumParams; index++)
                {
                    IntPtr PtrArray = funcDesc.lprgelemdescParam;
                    // Parameters are laid out as a packed array of ELEMDESC, so the one at index i
                    // sits at the base pointer plus i times the struct size.
                    int elemDescSize = Marshal.SizeOf(default(ELEMDESC));
                    ELEMDESC ElemDesc = (ELEMDESC)Marshal.PtrToStructure(PtrArray + (index * elemDescSize), typeof(ELEMDESC));
                    // Both flags are required; a retval flag without the out flag leaves the
                    // result unchanged.
                    if ((ElemDesc.desc.paramdesc.wParamFlags & PARAMFLAG.PARAMFLAG_FRETVAL) == PARAMFLAG.PARAMFLAG_FRETVAL)
                    {
                        if ((ElemDesc.desc.paramdesc.wParamFlags & PARAMFLAG.PARAMFLAG_FOUT) == PARAMFLAG.PARAMFLAG_FOUT)
                        {
                            ReturnType = GetReturnTypeForElement(typeInfo, ElemDesc.tdesc);
                        }
                    }
                }
            }
            return ReturnType;
        }

        /// <summary>
        /// Follows a chain of typedef aliases to the user-defined type they name, stripping pointer
        /// levels on the way. An alias of a built-in type stops the walk at the alias itself. Input
        /// that is not an alias is returned unchanged, and any failure returns the last type
        /// reached.
        /// </summary>
        public static ITypeInfo GetResolvedTypeForAlias(ITypeInfo typeInfo)
        {
            ITypeInfo ResolvedTypeInfo = typeInfo;

            try
            {
                while (GetTypeKindForTypeInfo(ResolvedTypeInfo) == TYPEKIND.TKIND_ALIAS)
                {
                    GetTypeAttr(ResolvedTypeInfo, out TYPEATTR TypeAttr);
                    TYPEDESC tDesc = TypeAttr.tdescAlias;

                    // Pointer levels are dropped without being counted, since only the target type
                    // matters here.
                    while (tDesc.vt == (int)VarEnum.VT_PTR) //26
                    {
                        tDesc = (TYPEDESC)Marshal.PtrToStructure(tDesc.lpValue, typeof(TYPEDESC));
                    }
                    if (tDesc.vt == (int)VarEnum.VT_USERDEFINED) //29
                    {
                        Int64 hRefType = (Int64)tDesc.lpValue;
                        ResolvedTypeInfo.GetRefTypeInfo((int)hRefType, out ITypeInfo refTypeInfo);
                        ResolvedTypeInfo = refTypeInfo;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            return ResolvedTypeInfo;
        }


        /// <summary>
        /// Index -1 asks for the type's own documentation instead of a member's. Exceptions from
        /// the call are not caught here; GetTypeName is the catching wrapper.
        /// </summary>
        public static Doc GetTypeInfoDocumentation(ITypeInfo typeInfo)
        {
            Doc Doc = new Doc();
            typeInfo.GetDocumentation(-1, out Doc.Name, out Doc.Documentation, out Doc.HelpContext, out Doc.HelpFile);
            return Doc;
        }

        /// <summary>
        /// Returns the library's own name, or empty when nothing is loaded or the call throws;
        /// GetTypeLibName does the same without catching.
        /// </summary>
        public string GetLibName()
        {
            string libName = string.Empty;

            Doc Doc = new Doc();
            try
            {
                if (LibraryLoaded)
                {
                    _typeLib.GetDocumentation(-1, out libName, out Doc.Documentation, out Doc.HelpContext, out Doc.HelpFile);
                }
            }
            catch (Exception)
            {
                return libName;
            }

            return libName;
        }

        /// <summary>
        /// Wraps GetTypeInfoDocumentation so that a null or failing type info yields an empty name
        /// instead of an exception.
        /// </summary>
        public static string GetTypeName(ITypeInfo type)
        {
            string name = string.Empty;
            try
            {
                Doc Doc = GetTypeInfoDocumentation(type);
                name = Doc.Name;
            }
            catch (Exception)
            {
                return name;
            }

            return name;
        }

        /// <summary>
        /// When the name is unknown, prop stays null, reading its index throws and the result is
        /// false.
        /// </summary>
        public bool GetTypeIndex(string typeName, out int typeId)
        {
            typeId = -1;
            try
            {
                if (LibraryLoaded)
                {
                    GetTypeInfoProperties(typeName, out TypeInfoProperties prop);
                    typeId = prop.TypeLibIndex;
                }

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Looks up the entry built by BuildTypeInfo. An exact, case-sensitive key match wins;
        /// otherwise the first key that is equal under the current culture ignoring case is used.
        /// With keys "Foo" and "FOO", a query for "foo" gets whichever comes first in the
        /// dictionary's enumeration. Returns false with null props when nothing is loaded or
        /// nothing matches.
        /// </summary>
        public bool GetTypeInfoProperties(string typeName, out TypeInfoProperties props)
        {
            props = null;
            if (!LibraryLoaded)
            {
                return false;
            }

            //First try an exact match of the name
            if (TypeInfos.ContainsKey(typeName))
            {
                TypeInfos.TryGetValue(key: typeName, out props);
                return true;
            }
            else //Then try a case-insensitive match
            {
                List<KeyValuePair<string, TypeInfoProperties>> matches = TypeInfos.Where(i => string.Equals(i.Key, typeName, StringComparison.CurrentCultureIgnoreCase)).ToList();
                if (matches.Count > 0)
                {
                    props = matches[0].Value;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches functions first and then variables, so a function and a variable with the same
        /// name resolve to the function.
        /// </summary>
        public bool ContainsMember(ITypeInfo typeInfo, string memberName, out ReturnType returnType)
        {
            GetTypeAttr(typeInfo, out TYPEATTR typeAttr);

            if (ContainsMemberInFuncs(typeInfo, typeAttr, memberName, out returnType))
            {
                return true;
            }

            return ContainsMemberInVars(typeInfo, typeAttr, memberName, out returnType);
        }

        /// <summary>
        /// Scans the type's functions by index up to cFuncs from the supplied TYPEATTR and returns
        /// the first one whose name matches. The result is the declared result type, without the
        /// retval substitution of GetReturnTypeForFUNCDESC; returnType is blank when nothing
        /// matches.
        /// </summary>
        public bool ContainsMemberInFuncs(ITypeInfo typeInfo, TYPEATTR typeAttr, string memberName, out ReturnType returnType)
        {
            returnType = new ReturnType();
            short funcs = typeAttr.cFuncs;
            for (int i = 0; i < funcs; i++)
            {
                GetFuncDesc(i, typeInfo, out FUNCDESC funcDesc);
                int numNames = funcs + 1;
                string[] Names = new string[numNames];
                typeInfo.GetNames(funcDesc.memid, Names, numNames, out int pcNames);

                // The first name GetNames returns is the member's own; it is upper-cased before
                // comparing, so memberName must already be upper case: "COUNT" matches a member
                // named Count, while "Count" never does.
                if (Names[0].ToUpper().CompareTo(memberName) == 0)
                {
                    returnType = GetReturnTypeForElement(typeInfo, funcDesc.elemdescFunc.tdesc);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs the same scan over variables, with the variable's own type as the result.
        /// </summary>
        public bool ContainsMemberInVars(ITypeInfo typeInfo, TYPEATTR typeAttr, string memberName, out ReturnType returnType)
        {
            returnType = new ReturnType();
            short vars = typeAttr.cVars;
            for (int i = 0; i < vars; i++)
            {
                GetVarDesc(i, typeInfo, out VARDESC varDesc);

                int numNames = vars + 1;
                string[] Names = new string[numNames];
                typeInfo.GetNames(varDesc.memid, Names, numNames, out int pcNames);
                if (Names[0].ToUpper().CompareTo(memberName) == 0)
                {
                    returnType = GetReturnTypeForElement(typeInfo, varDesc.elemdescVar.tdesc);
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Builds the member table for one type: functions first, then variables, then members
        /// inherited through base interfaces. The type is resolved through aliases before reading.
        /// Keys are member names compared case-sensitively, and the first member stored under a
        /// name wins, so a member of this type keeps its place over an inherited one with the same
        /// name. Names that are empty or start with an underscore are left out.
        /// </summary>
        public Dictionary<string, MemberInfo> GetMembersInternal(ITypeInfo typeInfo)
        {
            // These are the IUnknown and IDispatch methods; they are never listed, and seeing any
            // of them sets inher, which skips the base-interface walk at the end.
            HashSet<string> excludedFunctions = new HashSet<string> { "QUERYINTERFACE", "ADDREF", "RELEASE", "GETTYPEINFOCOUNT", "GETTYPEINFO", "GETIDSOFNAMES", "INVOKE" };
            bool inher = false;
            Dictionary<string, MemberInfo> members = new Dictionary<string, MemberInfo>();
            try
            {
                ITypeInfo typeInfoResolved = GetResolvedTypeForAlias(typeInfo);
                GetTypeAttr(typeInfoResolved, out TYPEATTR typeAttr);

                short funcs = typeAttr.cFuncs;

                //Get all the functions
                for (int funcIndex = 0; funcIndex < funcs; funcIndex++)
                {
                    typeInfoResolved.GetFuncDesc(funcIndex, out IntPtr funcDescPtr);
                    FUNCDESC funcDesc = (FUNCDESC)Marshal.PtrToStructure(funcDescPtr, typeof(FUNCDESC));

                    // GetNames returns the member name followed by the parameter names, so the
                    // buffer is one longer than the parameter count; pcNames reports how many were
                    // filled.
                    int numNames = funcDesc.cParams + 1;
                    string[] Names = new string[numNames];
                    typeInfoResolved.GetNames(funcDesc.memid, Names, numNames, out int pcNames);

                    // The name is upper-cased first, so the exclusion list matches regardless of
                    // case.
                    if (excludedFunctions.Contains(Names[0].ToUpper()))
                    {
                        inher = true;
                    }
                    else
                    {
                        ELEMDESC elemDesc = funcDesc.elemdescFunc;
                        ReturnType returnType = GetReturnTypeForFUNCDESC(typeInfoResolved, funcDesc);

                        //Determine if propput, propputref or hidden member, then we want to skip
                        if (funcDesc.invkind != INVOKEKIND.INVOKE_PROPERTYPUT &&
                             funcDesc.invkind != INVOKEKIND.INVOKE_PROPERTYPUTREF &&
                             (funcDesc.wFuncFlags & 64) != 64)
                        {
                            // The nested ReturnType initializer assigns VarType and Name into
                            // MemberInfo's existing ReturnType value rather than replacing it, so
                            // PointerLevel, TypeInfo and IsExternalType are not carried over.
                            MemberInfo memberInfo = new MemberInfo
                            {
                                ReturnType = { VarType = returnType.VarType, Name = returnType.Name },
                                Name = Names[0],
                                ParamCount = funcDesc.cParams,
                                InvokeKind = (InvokeKinds)funcDesc.invkind,
                            };

                            // Counts retval parameters, which are results rather than arguments;
                            // for cParams 2 with one retval, ParamCount ends as 1 and only the
                            // other parameter is listed.
                            int removeParamCount = 0;
                            if (memberInfo.ParamCount > 0)
                            {
                                memberInfo.Parameters = new Dictionary<string, ParamInfo>();
                                for (int parameterIndex = 0; parameterIndex < memberInfo.ParamCount; parameterIndex++)
                                {
                                    // Parameters that GetNames did not name get a positional name;
                                    // with pcNames 2 and three parameters, the first takes
                                    // Names[1] while the second and third become "Param2" and
                                    // "Param3".
                                    string pName = "Param" + (parameterIndex + 1);
                                    if ((parameterIndex + 1) < pcNames)
                                    {
                                        pName = Names[parameterIndex + 1];
                                    }
                                    IntPtr paramElemDescs = funcDesc.lprgelemdescParam;
                                    int elemDescSize = Marshal.SizeOf(default(ELEMDESC));
                                    elemDesc = (ELEMDESC)Marshal.PtrToStructure(paramElemDescs + (parameterIndex * elemDescSize), typeof(ELEMDESC));
                                    if ((elemDesc.desc.paramdesc.wParamFlags & PARAMFLAG.PARAMFLAG_FRETVAL) == PARAMFLAG.PARAMFLAG_FRETVAL)
                                    {
                                        removeParamCount++;
                                    }
                                    else
                                    {
                                        // Index keeps the position in the native list, so it still
                                        // counts a skipped retval parameter.
                                        ParamInfo paramInfo = new ParamInfo
                                        {
                                            ReturnType = GetReturnTypeForElement(typeInfoResolved, elemDesc.tdesc),
                                            Name = pName,
                                            Paramflag = elemDesc.desc.paramdesc.wParamFlags,
                                            Index = Convert.ToUInt32(parameterIndex)
                                        };
                                        // Keyed by parameter name; a repeated name makes Add
                                        // throw, which leaves this method through the rethrow
                                        // below.
                                        memberInfo.Parameters.Add(pName, paramInfo);
                                    }
                                }
                            }
                            // Applied even when the member ends up not being stored below.
                            memberInfo.ParamCount = memberInfo.ParamCount - removeParamCount;

                            // A later member with the same name is dropped, and the first one
                            // stored stays.
                            if (!members.ContainsKey(Names[0]) && ValidateMemberName(Names[0]))
                            {
                                members.Add(key: Names[0], memberInfo);
                            }
                        }
                    }
                    // Released only after the names and parameter descriptors have been read,
                    // since those reads go through the descriptor's pointers.
                    typeInfoResolved.ReleaseFuncDesc(funcDescPtr);
                }

                // Variables are counted from the TYPEATTR of the resolved type, like the functions
                // above.
                short vars = typeAttr.cVars;
                for (int j = 0; j < vars; j++)
                {
                    typeInfoResolved.GetVarDesc(j, out IntPtr varDescPtr);
                    VARDESC varDesc = (VARDESC)Marshal.PtrToStructure(varDescPtr, typeof(VARDESC));

                    int numNames = vars + 1;
                    string[] Names = new string[numNames];
                    typeInfoResolved.GetNames(varDesc.memid, Names, numNames, out int pcNames);

                    // Uses the same flag bit as the function test above, skipping variables that
                    // carry it.
                    if ((varDesc.wVarFlags & 64) != 64)
                    {
                        MemberInfo memberInfo = new MemberInfo
                        {
                            DescType = DescriptorType.Vars,
                            Name = Names[0],
                            ReturnType = GetReturnTypeForElement(typeInfoResolved, varDesc.elemdescVar.tdesc),
                            VarKind = varDesc.varkind
                        };
                        // Only constants keep a value pointer in the desc union; for other kinds
                        // that slot does not hold one.
                        if (varDesc.varkind == VARKIND.VAR_CONST)
                        {
                            try
                            {
                                Variant ConstValue = Marshal.PtrToStructure<Variant>(varDesc.desc.lpvarValue);
                                // 32-bit constants are read from lVal, the others from the 16-bit iVal field.
                                memberInfo.ConstValue = ConstValue.vt == (ushort)VarEnum.VT_I4 || ConstValue.vt == (ushort)VarEnum.VT_INT ? ConstValue.lVal : ConstValue.iVal;
                            }
                            catch (Exception)
                            {
                                //In some cases retrieving the const value will throw
                                memberInfo.ConstValue = null;
                            }
                        }

                        if (!members.ContainsKey(Names[0]) && ValidateMemberName(Names[0]))
                        {
                            members.Add(key: Names[0], memberInfo);
                        }
                    }
                    // Released only after the name and the constant value have been read.
                    typeInfoResolved.ReleaseVarDesc(varDescPtr);
                }

                //If we don't have any inherited members we then check in the parent
                //interface for any members
                if (!inher)
                {
                    // The walk starts from the type as passed, not its alias target, and at each
                    // step takes the single name that GetImplType returns.
                    typeInfoResolved = typeInfo;
                    GetTypeAttr(typeInfoResolved, out TYPEATTR typeAttr2);
                    GetImplType(typeInfoResolved, typeAttr2.typekind, out string typeInfoName);
                    // Stops at IDispatch or IUnknown, at an empty name, or when the name is not
                    // found in this library, so a base defined in another library ends the walk.
                    while (typeInfoName.ToUpper() != "IDISPATCH" && typeInfoName.ToUpper() != "IUNKNOWN" && !string.IsNullOrEmpty(typeInfoName))
                    {
                        if (GetTypeInfo(typeInfoName, out typeInfoResolved))
                        {
                            // The recursive call collects the base's members, including its own
                            // bases, so several levels can return the same names; the ContainsKey
                            // check below keeps only the first.
                            Dictionary<string, MemberInfo> inheritedMembers = GetMembersInternal(typeInfoResolved);
                            GetTypeAttr(typeInfoResolved, out typeAttr2);
                            // Moves up one level before merging, so the loop advances even when
                            // every inherited name was already present.
                            GetImplType(typeInfoResolved, typeAttr2.typekind, out typeInfoName);

                            foreach (KeyValuePair<string, MemberInfo> mItem in inheritedMembers)
                            {
                                if (!members.ContainsKey(mItem.Key) && ValidateMemberName(mItem.Key))
                                {
                                    members.Add(key: mItem.Key, value: mItem.Value);
                                }
                            }
                        }
                        else
                        {
                            break;
                        }
                    }
                }


            }
            catch (Exception)
            {
                throw;
            }

            return members;
        }

        // This will ensure that the member has a valid name
        private bool ValidateMemberName(string memberName)
        {
            if (string.IsNullOrEmpty(memberName))
            {
                return false;
            }
            if (memberName[0] == '_')
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Extends GetMembersInternal with members of the types listed by the flag-filtered
        /// GetImplType. For a coclass these are its first implemented type and each other
        /// implemented type whose flags contain all of implTypeFlags; for other kinds only the
        /// single base is added. Names already present keep their existing entry.
        /// </summary>
        public Dictionary<string, MemberInfo> GetMembers(ITypeInfo typeInfo, IMPLTYPEFLAGS implTypeFlags)
        {
            Dictionary<string, MemberInfo> members = GetMembersInternal(typeInfo);
            try
            {
                List<ImplTypes> implTypes;
                ITypeInfo typeInfoResolved = typeInfo;
                GetTypeAttr(typeInfoResolved, out TYPEATTR typeAttr);
                GetImplType(typeInfoResolved, typeAttr.typekind, implTypeFlags, out implTypes);

                foreach (ImplTypes implType in implTypes)
                {
                    // Names are resolved inside this library only, so an implemented interface
                    // from another library contributes nothing.
                    if (GetTypeInfo(implType.Name, out typeInfoResolved))
                    {
                        foreach (KeyValuePair<string, MemberInfo> values in GetMembersInternal(typeInfoResolved))
                        {
                            if (!members.ContainsKey(values.Key))
                            {
                                MemberInfo member = values.Value;
                                // The relabel applies only when the implemented type came from an
                                // exact FSOURCE request and the member is a plain function;
                                // properties keep their kinds.
                                if (implType.IsEvent && member.InvokeKind == InvokeKinds.INVOKE_FUNC)
                                {
                                    member.InvokeKind = InvokeKinds.INVOKE_EVENTFUNC;
                                }
                                if (ValidateMemberName(values.Key))
                                {
                                    members.Add(key: values.Key, value: values.Value);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return members;
        }

        /// <summary>
        /// Returns true when at least one name in the list is neither IDispatch nor IUnknown, in
        /// any case, and is not empty; an empty list gives false.
        /// </summary>
        private bool ValidateImplTypes(List<string> implTypes)
        {
            bool ret = false;
            foreach (string implType in implTypes)
            {
                if (implType.ToUpper() != "IDISPATCH" && implType.ToUpper() != "IUNKNOWN" && !string.IsNullOrEmpty(implType))
                {
                    ret = true;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the documentation of a type found by name, or an empty Doc when no library is
        /// loaded, the name is unknown or a call throws.
        /// </summary>
        public Doc GetDocForInterface(string interfaceName)
        {
            try
            {
                if (LibraryLoaded && GetTypeIndex(typeName: interfaceName, typeId: out int index))
                {
                    // Calls the single-argument GetTypeInfo overload, which returns the ITypeInfo
                    // directly.
                    return GetTypeInfoDocumentation(GetTypeInfo(index));
                }
            }
            catch (Exception)
            {
                return new Doc();
            }
            return new Doc();
        }

        /// <summary>
        /// Returns null rather than throwing when nothing is loaded or the index is out of range.
        /// </summary>
        public ITypeInfo GetTypeInfo(int id)
        {
            ITypeInfo typeInfo;
            try
            {
                if (LibraryLoaded)
                {
                    _typeLib.GetTypeInfo(id, out typeInfo);

                    return typeInfo;
                }
            }

            catch (Exception)
            {
                return null;
            }
            return null;
        }

        /// <summary>
        /// Unlike GetLibName, a failing documentation call is not caught here.
        /// </summary>
        public string GetTypeLibName()
        {
            Doc Doc = new Doc();
            if (LibraryLoaded)
            {
                _typeLib.GetDocumentation(-1, out Doc.Name, out Doc.Documentation, out Doc.HelpContext, out Doc.HelpFile);
                return Doc.Name;
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads the kind from the library by index without fetching the type info; it needs a
        /// loaded library, since _typeLib is used unchecked.
        /// </summary>
        public TYPEKIND GetTypeKindForTypeInfo(int index)
        {
            _typeLib.GetTypeInfoType(index, out TYPEKIND typeKind);
            return typeKind;
        }

        /// <summary>
        /// Reads the kind through TYPEATTR; if that read fails, the default struct reports
        /// TKIND_ENUM (value 0), which ends the alias loop in GetResolvedTypeForAlias.
        /// </summary>
        public static TYPEKIND GetTypeKindForTypeInfo(ITypeInfo typeInfo)
        {
            GetTypeAttr(typeInfo, out TYPEATTR typeAttr);

            return typeAttr.typekind;
        }

    }
}
