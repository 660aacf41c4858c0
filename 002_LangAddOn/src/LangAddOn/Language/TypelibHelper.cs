/*
 * Builds IntelliPrompt member lists for an editor from COM type libraries read through TlbReader.
 * GetTypeLibInfoObj first makes a reader hold the library that a token chain refers to. It loads
 * that library from a file path, or from the file registered for the class named in the registry.
 * RunThroughTlbTreeStart then finds the type of the first token, and RunThroughTlbTreeRekursiv
 * follows each child token through the member it names to that member's return type; where the
 * typelib hierarchy offers several types, they are gathered as alternative ResultSets.
 * BuildResultSets and FillMemberList turn the members of the final type, and of each alternative,
 * into sorted items with signature text. ResultSet carries the shared state along this path: type
 * name and index, filled items, help text and alternatives.
 */
using System;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Forms;
using System.Collections;
using Microsoft.Win32;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Interfaces;
using Lang_AddOn_VBS;
using TYPEKIND = System.Runtime.InteropServices.ComTypes.TYPEKIND;
using TYPEATTR = System.Runtime.InteropServices.ComTypes.TYPEATTR;
using PARAMFLAG = System.Runtime.InteropServices.ComTypes.PARAMFLAG;
using IMPLTYPEFLAGS = System.Runtime.InteropServices.ComTypes.IMPLTYPEFLAGS;

namespace LangAddOn.Language
{
	internal class TypelibHelper
	{
        /// <summary>
        /// Both codes have the high bit set, so as int they are negative. A ResultSet created with
        /// one of them as its index therefore has a negative TypeInfoIndex, and FillMemberList
        /// takes a negative index as the signal to look up the real index by the type name.
        /// </summary>
        private const int ErrDataNotAvailable = unchecked((int)0x8004020B);
        private const int ErrIncompatibleSearchType = unchecked((int)0x80040207);

        /// <summary>
        /// Lists the members for a token chain whose first token already holds a TlbReader with a
        /// loaded library. FoundAndFillMemberList does the library check, the chain walk and the
        /// fill, and any failure along the way gives false.
        /// </summary>
        internal static bool GetObjectInfos(TokenDefinition oTokenDefTree, SyntaxEditor oEditor, ref ResultSet resultSet, IMPLTYPEFLAGS implTypeFlags)
        {
            oTokenDefTree.GetFirst();

            return FoundAndFillMemberList(oEditor, oTokenDefTree, ref resultSet, implTypeFlags);
        }

        internal static bool GetTypeInfos(TlbReader tlbReader, string sgTypeName, SyntaxEditor oEditor, ref ResultSet resultSet)
        {
            // The result set is created from the name alone, so its index is negative and
            // FillMemberList resolves it by name. It returns false when sgTypeName is not a type
            // in the reader's library. The TokenDefinition built here becomes the context attached
            // to each member item, and implementation flags are passed as 0.
            resultSet = new ResultSet(sgTypeName, ErrDataNotAvailable);
            TokenDefinition oTokenDef = new TokenDefinition(sgTypeName);

            return BuildResultSets(oEditor, oTokenDef, ref resultSet, tlbReader, 0);
        }

        /// <summary>
        /// Parses a registry version key name of the form major.minor. If the whole name contains a
        /// letter, each half is read as hex when it contains a letter and as decimal otherwise:
        /// "2.a" gives major 2 and minor 10, while "1.10" has no letter and gives 1 and 10. In the
        /// hex branch a conversion error returns false and leaves the outputs unchanged. In the
        /// decimal branch conversion errors, or a name without a dot, throw to the caller.
        /// </summary>
        internal static bool GetRegKeyVersionNo(string sgRegKey, ref short nMajorVer, ref short nMinorVer)
        {
            bool bRetVal = false;
            ushort nVerMajor = 0;
            ushort nVerMinor = 0;
            char[] splitArray = new char[]{'.'};
            string[] sgVer = sgRegKey.Split(splitArray, 2);
            // check if hex or decimal
            if (System.Text.RegularExpressions.Regex.IsMatch(sgRegKey, "[a-zA-Z]"))
            {
                try
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(sgVer[0], "[a-zA-Z]"))
                        nVerMajor = Convert.ToUInt16(sgVer[0], 16);
                    else
                        nVerMajor = Convert.ToUInt16(sgVer[0]);

                    if (System.Text.RegularExpressions.Regex.IsMatch(sgVer[1], "[a-zA-Z]"))
                        nVerMinor = Convert.ToUInt16(sgVer[1], 16);
                    else
                        nVerMinor = Convert.ToUInt16(sgVer[1]);

                    bRetVal = true;
                }
                catch (Exception)
                { 
                    return bRetVal; 
                }
            }
            else
            {
                nVerMajor = Convert.ToUInt16(sgVer[0]);
                nVerMinor = Convert.ToUInt16(sgVer[1]);
                bRetVal = true;
            }

            // The halves are read as ushort and cast to short, so a half above 32767 wraps to a
            // negative number; "ffff" becomes -1.
            nMajorVer = (short)nVerMajor;
            nMinorVer = (short)nVerMinor;
            return bRetVal;
        }

        /// <summary>
        /// Makes tlbReader ready for the library that the token chain refers to, creating a reader
        /// when null is passed. A file source is tried as given, then under the executable's
        /// folder, then under its Shared\Typelibs folder. A registry source is followed from the
        /// key named by LibrarySource through CLSID and TypeLib to the highest registered version
        /// and its win64 or win32 file. VBS-class sources, undefined sources and any exception
        /// return false.
        /// </summary>
        internal static bool GetTypeLibInfoObj(TokenDefinition oTokenDefTree, ref TlbReader tlbReader)
		{
            bool bRetVal = false;
            // The new reader reaches the caller through the ref parameter, so callers that passed
            // null get a usable object back even when nothing could be loaded.
            if (tlbReader == null)
                tlbReader = new TlbReader();
            try
            {
                switch (oTokenDefTree.LibrarySourceType)
                {
                    case TokenDefinition.LibSource.eFileBased:
                        if (oTokenDefTree.LibrarySource != null)
                        {
                            if (tlbReader == null || tlbReader.LibraryLoaded == false)
                            {
                                string sgFile = oTokenDefTree.LibrarySource;
                                if (!File.Exists(sgFile))
                                {
                                    // try sgFile relativ to exe                                    
                                    sgFile = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath)) + Path.DirectorySeparatorChar + oTokenDefTree.LibrarySource;
                                    if (!File.Exists(sgFile))
                                    {
                                        // try sgFile in Shared
                                        sgFile = Path.GetFullPath(Path.GetDirectoryName(Application.ExecutablePath)) +
                                                 "\\Shared\\Typelibs\\" +
                                                 oTokenDefTree.LibrarySource;
                                    }
                                }

                                if (File.Exists(sgFile))
                                {
                                    // The resolved absolute path is written back into the token,
                                    // so later calls find the file on the first test.
                                    oTokenDefTree.LibrarySource = sgFile;
                                    if (tlbReader.LoadFileBasedLibrary(sgFile))
                                        bRetVal = true;
                                }
                                else
                                {
                                    // A file source that cannot be found anywhere still returns
                                    // true with nothing loaded, so a true result alone does not
                                    // mean the reader holds a library.
                                    bRetVal = true;
                                }
                            }
                            else
                            {
                                // An already loaded reader is kept as it is, and the source path
                                // is not checked again.
                                bRetVal = true;
                            }
                        }
                        break;
                    case TokenDefinition.LibSource.eRegistryBased:
                        #region initialize varibales for Typelib-Loading
                        RegistryKey RootClasses = Registry.ClassesRoot;
                        string sgTypeLibRegKey = "";
                        string sgCLSID = "";
                        short LibVersMinor = -1;
                        bool bFoundProperVersion = false;
                        string sgFoundFile = null;
                        #endregion

                        // Starts at HKEY_CLASSES_ROOT under the name in LibrarySource. The default
                        // value of its CLSID subkey is the class id, which is also stored on the
                        // token so RunThroughTlbTreeStart can match it against the library's type
                        // GUIDs.
                        RegistryKey typeLibKey = RootClasses.OpenSubKey(oTokenDefTree.LibrarySource);
                        if (typeLibKey != null)
                        {
                            typeLibKey = typeLibKey.OpenSubKey("CLSID");
                            if (typeLibKey != null)
                            {
                                sgCLSID = (string)typeLibKey.GetValue("");
                                if (sgCLSID != null)
                                {
                                    oTokenDefTree.ClassID = sgCLSID;
                                    typeLibKey = RootClasses.OpenSubKey("CLSID");
                                    if (typeLibKey != null)
                                    {
                                        typeLibKey = typeLibKey.OpenSubKey(sgCLSID);
                                        if (typeLibKey != null)
                                        {
                                            RegistryKey tlbTypeKey = typeLibKey.OpenSubKey("TypeLib");
                                            if (tlbTypeKey != null && tlbTypeKey.GetValue("") != null)
                                            {
                                                // The default value of CLSID\<class id>\TypeLib
                                                // names the key under HKEY_CLASSES_ROOT\TypeLib
                                                // whose subkeys are the registered versions.
                                                sgTypeLibRegKey = (string)tlbTypeKey.GetValue("");
                                                if (sgTypeLibRegKey.Length != 0)
                                                {
                                                    typeLibKey = RootClasses.OpenSubKey("TypeLib");
                                                    if (typeLibKey != null)
                                                    {
                                                        RegistryKey typeLibSubKey = typeLibKey.OpenSubKey(sgTypeLibRegKey);
                                                        if (typeLibSubKey != null)
                                                        {
                                                            // Step 1: get inside embedded registry information
                                                            bool foundSomething = false;
                                                            string sgBestVersion = "-1";
                                                            double dBestVersion = -1;
                                                            var regKeys = typeLibSubKey.GetSubKeyNames();
                                                            // Each version key is ranked as major * 1000000 +
                                                            // minor, so "1.10" (1000010) beats "1.9" (1000009)
                                                            // and any 2.x beats every 1.x. Only a version that
                                                            // ranks higher than the best so far has its file
                                                            // entries read. Names that fail to parse are skipped
                                                            // by the catch below.
                                                            foreach (string sgVersion in regKeys)
                                                            {
                                                                try
                                                                {
                                                                    short shortMajorVerion = -1;
                                                                    short shortMinorVersion = -1;
                                                                    // We will try to find file however it is still possible that there is no file or it is registered but doesn't exist to prevent errors in here
                                                                    if (GetRegKeyVersionNo(sgVersion, ref shortMajorVerion, ref shortMinorVersion))
                                                                    {
                                                                        if (shortMajorVerion * 1000000 + shortMinorVersion > dBestVersion)
                                                                        {
                                                                            LibVersMinor = shortMinorVersion;
                                                                            sgBestVersion = sgVersion;
                                                                            dBestVersion = shortMajorVerion * 1000000 + LibVersMinor;
                                                                            foundSomething = true;
                                                                            // Search for sub-key
                                                                            RegistryKey versionKey = typeLibSubKey.OpenSubKey(sgVersion);
                                                                            var subKeyNames = versionKey.GetSubKeyNames();
                                                                            // Only numeric subkeys of the version key are read
                                                                            // as file entries. Each one should hold a win64 or
                                                                            // win32 subkey whose single value is taken as the
                                                                            // library path. When several numeric subkeys exist,
                                                                            // the last one read sets the path.
                                                                            foreach (string sgNo in subKeyNames)
                                                                            {
                                                                                int digit;
                                                                                if (int.TryParse(sgNo, out digit))
                                                                                {
                                                                                    // Found Key for library-Name Information
                                                                                    RegistryKey typeLibNoKey = versionKey.OpenSubKey(sgNo);
                                                                                    bool bFoundWin64 = false;
                                                                                    var sgWinKeys = typeLibNoKey.GetSubKeyNames();
                                                                                    foreach (string sgKeyName in sgWinKeys)
                                                                                    {
                                                                                        // A win64 subkey, matched case-insensitively, is
                                                                                        // preferred, and a key with other than exactly one
                                                                                        // value leaves the path as it was.
                                                                                        if (sgKeyName.ToLower() == "win64")
                                                                                        {
                                                                                            bFoundWin64 = true;
                                                                                            RegistryKey fileNameKey = typeLibNoKey.OpenSubKey(sgKeyName);
                                                                                            int nValueCount = fileNameKey.ValueCount;
                                                                                            string[] sgWin64ValueNames = fileNameKey.GetValueNames();
                                                                                            if (nValueCount == 1)
                                                                                            {
                                                                                                // Bei allen TypeLibs von denen wir wissen das sie existieren wird der Eintrag leer zurückgeliefert,
                                                                                                // darum die prüfung ob was vorhanden ist.
                                                                                                sgFoundFile = fileNameKey.GetValue(sgWin64ValueNames[0]).ToString();
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                    if (!bFoundWin64)
                                                                                    {
                                                                                        // If neither subkey exists, OpenSubKey returns null
                                                                                        // and reading ValueCount throws. The catch below
                                                                                        // then ends work on this version, which still
                                                                                        // remains the best version found.
                                                                                        RegistryKey fileNameKey = typeLibNoKey.OpenSubKey("win32");
                                                                                        int nValueCount = fileNameKey.ValueCount;
                                                                                        string[] sgValueNames = fileNameKey.GetValueNames();
                                                                                        if (nValueCount == 1)
                                                                                        {
                                                                                            // Bei allen TypeLibs von denen wir wissen das sie existieren wird der Eintrag leer zurückgeliefert,
                                                                                            // darum die prüfung ob was vorhanden ist.
                                                                                            sgFoundFile = fileNameKey.GetValue(sgValueNames[0]).ToString();
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                catch (Exception)
                                                                {
                                                                    // just skip invalid entries
                                                                }
                                                            }
                                                            // Step 2: verify if dll-information is valid
                                                            if (foundSomething)
                                                            {
                                                                // Step 2 only checks that the chosen version key has
                                                                // a subkey whose name reads both as a non-negative
                                                                // number and as a 16-bit integer. The file path
                                                                // found in step 1 is not tested for existence here.
                                                                RegistryKey versionKey = typeLibSubKey.OpenSubKey(sgBestVersion);
                                                                if (versionKey != null)
                                                                {
                                                                    var subKeyNames = versionKey.GetSubKeyNames();
                                                                    foreach (string sgzVLibVersionKey in subKeyNames)
                                                                    {
                                                                        try
                                                                        {
                                                                            double dTmp = Convert.ToDouble(sgzVLibVersionKey);
                                                                            if (dTmp >= 0)
                                                                            {
                                                                                Convert.ToInt16(sgzVLibVersionKey);
                                                                                bFoundProperVersion = true;
                                                                                break;
                                                                            }
                                                                        }
                                                                        catch (Exception)
                                                                        {
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Loading needs both the version check and a file path, and bRetVal stays
                        // false otherwise. If loading fails, the token is turned into a file
                        // source with an empty path, so later calls take the file branch instead
                        // of walking the registry again.
                        if (bFoundProperVersion && sgFoundFile != null)
                        {
                            if (tlbReader.LoadFileBasedLibrary(sgFoundFile))
                            {
                                bRetVal = true;
                            }
                            else
                            {
                                oTokenDefTree.LibrarySourceType = TokenDefinition.LibSource.eFileBased;
                                oTokenDefTree.LibrarySource = string.Empty;
                                bRetVal = false;
                            }
                        }
                        break;
                    case TokenDefinition.LibSource.eVBSClassBased:
			            bRetVal = false;
			            break;
		            default://TokenDefinition.LibSource.eUndefined
			            bRetVal = false;
			            break;
                }
            }
            catch // fail gracefully in case of errors
            {
                bRetVal = false;
            }
            return bRetVal;
		}

		/// <summary>
		/// Finds the declared type of one parameter of a function or event member, so that a token
		/// standing for that argument can be typed. The interface is looked up by the simplified
		/// name of containingInterface, and the member name matches case-insensitively. Only
		/// parameters whose type has a TypeInfo count. On success paramDefinition is a copy of
		/// containingInterface with the parameter name as its text and the parameter type name as
		/// its interface.
		/// </summary>
		internal static bool ResolveFunctionParamType(TokenDefinition containingInterface, string FuncName, int ParamIndex, out TokenDefinition paramDefinition)
		{
			paramDefinition=null;
			bool bRetVal = false;
			TlbReader tlbReader = containingInterface.GetFirst().TlbReader;
			// When the first token has no reader, a new one is created and loaded into this local
			// variable; the code here does not assign it to the token.
			if (tlbReader == null)
			{
				GetTypeLibInfoObj(containingInterface, ref tlbReader);
			}

			string simpleInterfaceName = containingInterface.DefinedInInterfaceNameSimplified;
			if (tlbReader != null && !string.IsNullOrEmpty(simpleInterfaceName))
			{
                if (tlbReader.GetTypeInfo(simpleInterfaceName, out ITypeInfo pInterfaceInfo))
                {
                    Dictionary<string, MemberInfo> members = tlbReader.GetMembers(pInterfaceInfo, 0);
                    foreach (var memberInfo in members)
					{
						if (!string.IsNullOrEmpty(memberInfo.Value.Name))
						{
							if (string.Compare(memberInfo.Value.Name, FuncName, true) == 0)
							{
								if (memberInfo.Value.InvokeKind == InvokeKinds.INVOKE_FUNC || memberInfo.Value.InvokeKind == InvokeKinds.INVOKE_EVENTFUNC)
								{
									// Indexes are zero-based against ParamCount: with two
									// parameters, index 1 is accepted and index 2 is not.
									// ParamIndex is then compared with each ParamInfo.Index.
									if (memberInfo.Value.ParamCount > 0 && memberInfo.Value.ParamCount > ParamIndex)
									{
										short paramIdx = (short)ParamIndex;
										ParamInfo param = default(ParamInfo);
										foreach (ParamInfo par in memberInfo.Value.Parameters.Values)
										{
											if (par.Index == paramIdx)
											{
												param = par;
												if (param.ReturnType.TypeInfo != null)
												{
													paramDefinition = containingInterface.CopyDefinition();
													paramDefinition.TokenText = param.Name;
													paramDefinition.DefinedInInterface = param.ReturnType.Name;
													bRetVal = true;
													// This break leaves only the parameter loop. The
													// member loop goes on, so a later member with the
													// same name could set paramDefinition again.
													break;
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
			return bRetVal;
		}

        /// <summary>
        /// Tells whether the typelib file at sgTypeLibFilePath defines the type named by a ProgID.
        /// The file is loaded into the given reader, so the reader changes even when the answer is
        /// false. First the ProgID's registered class GUID is searched among the library's types.
        /// If the ProgID is not registered or its GUID is absent, the part after the first dot is
        /// looked up by name: "Lib.Shape" gives "Shape" and "A.B.C" gives "B.C". A missing file or
        /// any exception gives false.
        /// </summary>
        internal static bool DoesContainInterface(string sgInterfaceProgId, string sgTypeLibFilePath, TlbReader tlbReader)
        {
            bool bRetVal = false;
            try
            {
                if (File.Exists(sgTypeLibFilePath))
                {
                    tlbReader.LoadFileBasedLibrary(sgTypeLibFilePath);
                    // search if file contains interface
                    Type typ = Type.GetTypeFromProgID(sgInterfaceProgId, false);
                    if (null != typ)
                    {
                        string sgGuid = typ.GUID.ToString();
                        if (!string.IsNullOrEmpty(FindProgIDByClassID(tlbReader, sgGuid)))
                        {
                            bRetVal = true;
                        }
                    }

                    // try to find information using TypeInfo information
                    if (!bRetVal)
                    {
                        char[] splitArray = {'.'};
                        string simpleInterfaceName = sgInterfaceProgId;
                        string[] splitRes = sgInterfaceProgId.Split(splitArray, 2);
                        if (splitRes.GetLength(0) == 1)
                        {
                            simpleInterfaceName = splitRes[0];
                        }
                        else if (splitRes.GetLength(0) == 2)
                        {
                            simpleInterfaceName = splitRes[1];
                        }
                        else
                        {
                            return false;
                        }

                        bRetVal = tlbReader.GetTypeInfoProperties(simpleInterfaceName, out TypeInfoProperties tlbTypeInfoProperties);
                    }
                }
            }
            catch (Exception)
            {
                // ignore exception - simply signalize as false
            }
            return bRetVal;
        }

		/// <summary>
		/// Scans every type in the loaded library for one whose GUID equals searchGuid, and returns
		/// "&lt;library name&gt;.&lt;type name&gt;", or null when none matches. Both sides are
		/// brought to the braced form before a case-insensitive compare, because Guid.ToString()
		/// yields no braces. As a result, "0a1b..." and "{0A1B...}" match. searchGuid must not be
		/// null.
		/// </summary>
		internal static string FindProgIDByClassID(TlbReader tlbReader, string searchGuid)
		{
			string retVal = null;
			if (!searchGuid.StartsWith("{"))
			{
				searchGuid = "{" + searchGuid;
			}
			if (!searchGuid.EndsWith("}"))
			{
				searchGuid = searchGuid + "}";
			}
            for (short typeIdx = 0; typeIdx<tlbReader.TypeInfos.Count; typeIdx++)
            {
                ITypeInfo pTypeInfo = null;
                tlbReader.GetTypeInfo(typeIdx, out pTypeInfo);
                TlbReader.GetTypeAttr(pTypeInfo, out TYPEATTR ta);
                if (!string.IsNullOrEmpty(ta.guid.ToString()))
                {
                    string classIdOfType = ta.guid.ToString();
                    if (!classIdOfType.StartsWith("{"))
                    {
                        classIdOfType = "{" + classIdOfType;
                    }
                    if (!classIdOfType.EndsWith("}"))
                    {
                        classIdOfType = classIdOfType + "}";
                    }
                    if (string.Compare(classIdOfType, searchGuid, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        string sgTypeLibName = tlbReader.GetLibName();
                        string sgInterface = TlbReader.GetTypeName(pTypeInfo);
                        retVal = sgTypeLibName + "." + sgInterface;
                        break;
                    }
                }
            }

            return retVal;
		}

		#region BuildResultSet private methods

		/// <summary>
		/// Requires the reader stored on the first token to be loaded already, because this method
		/// does not load one itself. Any exception on the way is turned into false.
		/// </summary>
		private static bool FoundAndFillMemberList(SyntaxEditor oEditor, TokenDefinition oTokenDefTree, ref ResultSet resultSet, IMPLTYPEFLAGS implTypeFlags)
		{
			bool successfullyFound = false;
			try
			{
                TlbReader tlbReader = oTokenDefTree.GetFirst().TlbReader;
                if (tlbReader != null && tlbReader.LibraryLoaded && FindDefinitionRoot(oEditor, oTokenDefTree, tlbReader, ref resultSet, implTypeFlags))
                {
                    successfullyFound = true;
                }
			}
			catch (Exception)
			{
				successfullyFound = false;
			}
			return successfullyFound;
		}

		/// <summary>
		/// Calls GetTypeLibInfoObj again before walking the chain. For a file source with a loaded
		/// reader it returns true at once. For a registry source it repeats the registry lookup and
		/// the load, which also sets the token's ClassID that RunThroughTlbTreeStart uses next.
		/// </summary>
		private static bool FindDefinitionRoot(SyntaxEditor oEditor, TokenDefinition oTokenDefTree, TlbReader tlbReader, ref ResultSet resultSet, IMPLTYPEFLAGS implTypeFlags)
		{
			bool bRetVal = false;
			try
			{
				bRetVal = GetTypeLibInfoObj(oTokenDefTree, ref tlbReader);
				if (bRetVal)
				{
					bRetVal = RunThroughTlbTreeStart(oEditor, oTokenDefTree, tlbReader, ref resultSet, implTypeFlags);
				}
			}
			catch (Exception)
			{
				bRetVal = false;
			}
			return bRetVal;
		}

		/// <summary>
		/// Resolves the type of the first token and then the chain below it. The first token's type
		/// is found by its simplified interface name; failing that, its ClassID is mapped to a
		/// "library.type" name through FindProgIDByClassID. With child tokens the recursive walk
		/// produces the result set, while a lone token gets a result set for its own type.
		/// BuildResultSets then fills the members, and its result is returned.
		/// </summary>
		private static bool RunThroughTlbTreeStart(SyntaxEditor oEditor, TokenDefinition oTokenDefTree, TlbReader tlbReader, ref ResultSet resultSet, IMPLTYPEFLAGS implTypeFlags)
		{
			bool ret = false;
			TokenDefinition oTokenDefTreeCurrItem = oTokenDefTree.GetFirst();
			try
			{
				// For registry sources the class id stored by GetTypeLibInfoObj is mapped to
				// "library.type", and that name replaces the interface recorded on oTokenDefTree.
				if (oTokenDefTree.LibrarySourceType == TokenDefinition.LibSource.eRegistryBased && !string.IsNullOrEmpty(oTokenDefTree.ClassID))
				{
					string sgProgId = FindProgIDByClassID(tlbReader, oTokenDefTree.ClassID);
					if (!string.IsNullOrEmpty(sgProgId))
					{
						oTokenDefTree.DefinedInInterface = sgProgId;
					}
				}

				string sgObjectName = oTokenDefTreeCurrItem.DefinedInInterfaceNameSimplified;
				if (string.IsNullOrEmpty(sgObjectName))
				{
					return false;
				}
                bool hasTypeInfo = false;
                int typeId = -1;
                hasTypeInfo = tlbReader.GetTypeIndex(sgObjectName, out typeId);

                if (!hasTypeInfo && !string.IsNullOrEmpty(oTokenDefTreeCurrItem.ClassID))
				{
					// for Some tlb-Libs the objects are described by class-ids
					string sgProgId = FindProgIDByClassID(tlbReader, oTokenDefTreeCurrItem.ClassID);
					if (!string.IsNullOrEmpty(sgProgId))
					{
						oTokenDefTreeCurrItem.DefinedInInterface = sgProgId;
						hasTypeInfo = tlbReader.GetTypeIndex(oTokenDefTreeCurrItem.DefinedInInterfaceNameSimplified, out typeId);
					}
				}
				if (hasTypeInfo)
				{
					if (oTokenDefTree.HasChild())
					{
						resultSet = RunThroughTlbTreeRekursiv(oEditor, oTokenDefTree.ChildToken, typeId, tlbReader);
					}
					else
					{
						// The index passed here is the negative error code, so FillMemberList will
						// look up the real index by sgObjectName.
						resultSet = new ResultSet(sgObjectName, ErrIncompatibleSearchType);
					}
					// Every ResultSet constructor sets Valid to true and its setter is private, so
					// this test in effect checks for null. The recursive walk returns null when no
					// member resolves.
					if (resultSet != null && resultSet.Valid)
					{
						ret = BuildResultSets(oEditor, oTokenDefTree, ref resultSet, tlbReader, implTypeFlags);
					}
				}
			}
			catch (Exception)
			{
				return false;
			}
			return ret;
		}

		/// <summary>
		/// Resolves one token inside the type at typeId, then recurses into the next token with the
		/// type that member returns. The member is first looked up in the type itself. If that
		/// fails and hierarchy information exists, each entry FindLeaveNodesByBaseType returns for
		/// the parent's interface is tried, and every distinct return type found is kept. Each kept
		/// type yields a result set, either from the deeper recursion or, at the last token, a set
		/// for that type. The method returns null if nothing resolves; an exception ends the walk
		/// and returns what was built so far.
		/// </summary>
		private static ResultSet RunThroughTlbTreeRekursiv(SyntaxEditor oEditor, TokenDefinition oTokenDefTreeCurrItem, int typeId, TlbReader tlbReader)
		{
			ResultSet newResultSet = null;
			try
			{
				// The token is upper-cased once here because FindInterfaceItem compares it with
				// upper-cased member names.
				string sgToken = oTokenDefTreeCurrItem.TokenText.ToUpper();
				ArrayList oInterfaceIdents = new ArrayList(0);

                if (FindInterfaceItem(tlbReader, typeId, sgToken, out string sgCurrentInterfaceIdent, ref oTokenDefTreeCurrItem) && !(string.IsNullOrEmpty(sgCurrentInterfaceIdent)))
                {
                    oInterfaceIdents.Add(sgCurrentInterfaceIdent);
                    // Records on the parent token the name of the type at typeId. First throws
                    // when no entry has that index; the catch below then makes the whole call
                    // return null.
                    KeyValuePair<string, TypeInfoProperties> resultTypeInfo = tlbReader.TypeInfos.First(i => i.Value.TypeLibIndex == typeId);
					oTokenDefTreeCurrItem.ParentToken.DefinedInInterface = resultTypeInfo.Key;
				}

                if (oInterfaceIdents.Count == 0 && oTokenDefTreeCurrItem.GetFirst().TypelibHierachyInfo != null)
                {
                    TypelibHierachyElement curDependenciesItems = oTokenDefTreeCurrItem.GetFirst().TypelibHierachyInfo.HierachyTree;
                    if (curDependenciesItems != null && oTokenDefTreeCurrItem.ParentToken != null)
                    {
                        string BaseTypeName = oTokenDefTreeCurrItem.ParentToken.DefinedInInterface;

                        // Reached only when the member was not found in the parent's own type.
                        // Each hierarchy entry that has the member is also recorded on the parent
                        // token as an alternative interface.
                        foreach (DictionaryEntry entry in curDependenciesItems.FindLeaveNodesByBaseType(BaseTypeName))
                        {
                            TypelibHierachyElement element = entry.Value as TypelibHierachyElement;
                            if (tlbReader.GetTypeInfoProperties(element.Name, out TypeInfoProperties pTypeInfoProperties)
                                && FindInterfaceItem(tlbReader, pTypeInfoProperties.TypeLibIndex, sgToken, out sgCurrentInterfaceIdent, ref oTokenDefTreeCurrItem))
                            {
                                if (string.IsNullOrEmpty(sgCurrentInterfaceIdent))
                                {
                                    // no exact definition found - drop the collected interfaces
                                    oInterfaceIdents.Clear();
                                    if (oTokenDefTreeCurrItem.AlternativeInterfacesAvailable)
                                    {
                                        oTokenDefTreeCurrItem.AlternativeInterfaces.Clear();
                                    }
                                    break;
                                }
                                if (!oInterfaceIdents.Contains(sgCurrentInterfaceIdent))
                                {
                                    oInterfaceIdents.Add(sgCurrentInterfaceIdent);
                                }
                                // add found object to alternative-interface list to reuse later on
                                oTokenDefTreeCurrItem.ParentToken.AddAlternativeInterface(element.Name);
                            }
                        }
                    }
                }

                // Merging works as follows, with idents A then B. A's result becomes newResultSet.
                // At B, A has no alternatives yet, so a fresh set for A and then B are both added
                // as alternatives, giving {A, B}. A third ident C is then added directly. If B had
                // the same name as A, compared case-insensitively, nothing would be added.
                if (oInterfaceIdents.Count > 0)
                {
                    foreach (object item in oInterfaceIdents)
                	{
                        sgCurrentInterfaceIdent = item as string;
                		if (tlbReader.GetTypeInfoProperties(sgCurrentInterfaceIdent, out TypeInfoProperties pTypeInfoProperties))
                		{
                			ResultSet pSubResultSet = null;
                			if (oTokenDefTreeCurrItem.HasChild())
                			{
                                TokenDefinition oTokenDefTreeNext = oTokenDefTreeCurrItem.ChildToken;
                				pSubResultSet = RunThroughTlbTreeRekursiv(oEditor, oTokenDefTreeNext, pTypeInfoProperties.TypeLibIndex, tlbReader);
                			}
                			else
                			{
                				// At the last token the result set carries the real library index,
                				// so FillMemberList uses it directly instead of resolving the
                				// name.
                				pSubResultSet = new ResultSet(sgCurrentInterfaceIdent, pTypeInfoProperties.TypeLibIndex);
                				if (pTypeInfoProperties.TypeKind == TYPEKIND.TKIND_ENUM)
                				{
                                    pSubResultSet.IsEnum = true;
                				}
                			}
                			if (pSubResultSet != null)
                			{
                				if (newResultSet == null)
                				{
                					newResultSet = pSubResultSet;
                				}
                				else
                				{
                					if (newResultSet.AlternativeInterfacesAvailable)
                					{
                						newResultSet.AddAlternativeInterface(pSubResultSet);
                					}
                					else if (string.Compare(newResultSet.TypeInfoName, pSubResultSet.TypeInfoName, true) != 0)
                					{ // do not insert the same item twice
                						newResultSet.AddAlternativeInterface(new ResultSet(newResultSet.TypeInfoName, newResultSet.TypeInfoIndex));
                						newResultSet.AddAlternativeInterface(pSubResultSet);
                					}
                				}
                			}                            
                		}
                	}
                }
            }
            catch (Exception)
			{ }
			return newResultSet;
		}

		/// <summary>
		/// Looks in the type at typeId for a member named sgTokenText, which callers pass
		/// upper-cased, and reports the member's return type name in sgInterfaceIdent. Only the
		/// first match counts. On a match the current token's DefinedInInterface is set to that
		/// name, even when it is empty, and true is returned.
		/// </summary>
		private static bool FindInterfaceItem(TlbReader tlbReader, int typeId, string sgTokenText, out string sgInterfaceIdent, ref TokenDefinition oTokenDefTreeCurrItem)
		{
            ITypeInfo pInterfaceInfo = null;
            tlbReader.GetTypeInfo(typeId, out pInterfaceInfo);
            sgInterfaceIdent = null;
			bool foundObjectItem = false;
			Dictionary<string, MemberInfo> members = tlbReader.GetMembers(pInterfaceInfo, 0);
			foreach (var memberItem in members)
			{
				if (memberItem.Key.ToUpper() == sgTokenText)
				{
					sgInterfaceIdent = memberItem.Value.ReturnType.Name;
					foundObjectItem = true;
					// This branch applies when the current token is a method and the matched
					// member is a parameterless function descriptor with a named return type, and
					// either the token carries arguments or the member is a property get. The
					// return type is then checked for a member under the name ITEM. If one exists
					// and the next token is not already Item, an Item token flagged as
					// automatically added is inserted after the current token. The current token's
					// ParameterCount is set to the member's count, which is 0 here.
					if (memberItem.Value.DescType == DescriptorType.FUNCDESC && foundObjectItem == true
						&& memberItem.Value.ParamCount == 0 && oTokenDefTreeCurrItem.IsMethod && (oTokenDefTreeCurrItem.ParameterCount > 0
						                                                                          || memberItem.Value.InvokeKind == Lang_AddOn_VBS.InvokeKinds.INVOKE_PROPERTYGET)
						&& string.IsNullOrEmpty(sgInterfaceIdent) == false)
					{
						// workaround for missing item-index in wsf file for interface method collection
						tlbReader.GetTypeInfoProperties(sgInterfaceIdent, out TypeInfoProperties pTypeInfoProperties);
						if (pTypeInfoProperties != null)
						{
                            tlbReader.GetTypeInfo(pTypeInfoProperties.TypeLibIndex, out ITypeInfo pTypeInfo);
							bool hasItem = tlbReader.ContainsMember(pTypeInfo, "ITEM", out ReturnType temp);
							if (hasItem)
							{
								if (oTokenDefTreeCurrItem.ChildToken == null || string.Compare(oTokenDefTreeCurrItem.ChildToken.TokenText, "Item", true) != 0)
								{
									TokenDefinition newToken = new TokenDefinition("Item");
									oTokenDefTreeCurrItem.ParameterCount = memberItem.Value.ParamCount;
									newToken.AutomaticAddedItemNode = true;
									oTokenDefTreeCurrItem.InsertAfter(newToken);
								}
							}

						}
					}
					break;
				}
			}
			if (foundObjectItem)
			{
				oTokenDefTreeCurrItem.DefinedInInterface = sgInterfaceIdent;
			}
			return foundObjectItem;
		}

		/// <summary>
		/// Fills resultSet with the members of its type, then handles alternatives. If the set
		/// already has alternatives, the document's last chosen alternative is tried first, and
		/// every alternative still without items is filled. If it has none, alternatives are built
		/// from the entries FindLeaveNodesByBaseType returns for the last token's interface. The
		/// result is false when the main fill fails, and later fills can also turn it to false.
		/// </summary>
		private static bool BuildResultSets(SyntaxEditor oEditor, TokenDefinition oTokenDefTree, ref ResultSet resultSet, TlbReader tlbReader, IMPLTYPEFLAGS implTypeFlage)
		{
			bool bRetVal = false;
			SortedList oMembers = new SortedList();

            // do work for global info
            bRetVal = FillMemberList(oEditor, resultSet, tlbReader, ref oMembers, oTokenDefTree, implTypeFlage);

            if (bRetVal)
			{
				resultSet.InterfaceItems = oMembers;

				if (resultSet.AlternativeInterfacesAvailable)
				{
					// The last choice is kept on the editor's document rather than on the result
					// set. Without a document of that type this step is skipped.
					SyntaxDocument.ToSyntaxEditorDoc oDoc = oEditor.Document as SyntaxDocument.ToSyntaxEditorDoc;
					if ((oDoc != null) && (string.IsNullOrEmpty(oDoc.LastAlternativeInterfaceChoice) == false)
						&& tlbReader.GetTypeInfoProperties(oDoc.LastAlternativeInterfaceChoice, out TypeInfoProperties resultTypeInfoProperties))
					{
						// see if it is possible to resolve last selection or at least find an matching alternative interface
						string itemName = oTokenDefTree.GetLast().TokenText;
                        TokenDefinition item = new TokenDefinition(itemName);

                        // The last token's name is looked up in the remembered interface to get
                        // its return type. That type name is then matched case-sensitively against
                        // the alternatives' TypeInfoName. A match whose items are not yet filled
                        // is filled and replaces resultSet. A match that already has items, or no
                        // match at all, clears the remembered choice. If the name is not found in
                        // the remembered interface, the choice is kept.
                        if (FindInterfaceItem(tlbReader, resultTypeInfoProperties.TypeLibIndex, itemName.ToUpper(), out string sgCurrentInterfaceIdent, ref item))
						{
							bool found = false;
							// this is O(n) ... but to bloody way smarter and easier to read and understand and i don't see any performance bootleneck here
							foreach (DictionaryEntry entry in resultSet.AlternativeInterfaces)
							{
								ResultSet newResultSet = entry.Value as ResultSet;

								if (string.Compare(newResultSet.TypeInfoName, sgCurrentInterfaceIdent, false) == 0)
								{
									if (newResultSet == null || newResultSet.InterfaceItems != null)
									{ // call only if no items have been retrieved so far
										break;
									}
									oMembers = new SortedList();

									if (FillMemberList(oEditor, newResultSet, tlbReader, ref oMembers, oTokenDefTree.GetLast(), 0))
									{
										newResultSet.InterfaceItems = oMembers;
										resultSet = newResultSet;
										oDoc.LastAlternativeInterfaceChoice = sgCurrentInterfaceIdent;
										found = true;
									}
									break;
								}
							}
							if (found == false)
							{
								// clear Last choice to not confuse the routine when the interface has finally been exactly evaluated
								oDoc.LastAlternativeInterfaceChoice = "";
							}
						}
					}

					// but in any case we need at least take care that all alternatives are queued up
					if (resultSet.AlternativeInterfacesAvailable)
					{
						// The check above reads resultSet as it stands now, so if the remembered
						// choice replaced it, this loop runs over that choice's own alternatives,
						// if any. bRetVal is overwritten by each fill here, so it ends up
						// reflecting the last alternative that was filled.
						foreach (DictionaryEntry entry in resultSet.AlternativeInterfaces)
						{
							ResultSet newResultSet = entry.Value as ResultSet;

							if (newResultSet != null && newResultSet.InterfaceItems == null)
							{ // call only if no items have been retrieved so far
								oMembers = new SortedList();
								bRetVal = FillMemberList(oEditor, newResultSet, tlbReader, ref oMembers, oTokenDefTree.GetLast(), 0);
								if (bRetVal)
								{
									newResultSet.InterfaceItems = oMembers;
								}
							}
						}
					}
				}
				else // build alternative Interfaces through interface hierachy if required
				{
					// Without existing alternatives, each entry FindLeaveNodesByBaseType returns
					// for the last token's interface becomes a candidate. A candidate whose
					// members cannot be listed falls back to its parent, unless the parent is
					// IDispatch. The fallback set then takes as HelpString the derived interface's
					// one-word help text, or else the main result's type name, and
					// AddAlternativeInterface uses that as its key.
					TokenDefinition tempToken = oTokenDefTree.GetFirst();
					// Test if TypelibInfo is Available
					if (tempToken.TypelibHierachyInfo != null)
                    {
                        TypelibHierachyManager pTypelibHierachyInfo = tempToken.TypelibHierachyInfo;
						string sgTestInterfaceFirtst = oTokenDefTree.GetLast().DefinedInInterfaceNameSimplified;

						foreach (DictionaryEntry entry in pTypelibHierachyInfo.HierachyTree.FindLeaveNodesByBaseType(sgTestInterfaceFirtst))
						{
							TypelibHierachyElement element = entry.Value as TypelibHierachyElement;
							ResultSet newResultSet = new ResultSet(element.Name);
							SortedList testMembers = new SortedList();
							bool suceed = false;
							// FillMemberList returns false only when the type name is unknown,
							// before it adds anything, so testMembers is still empty when it is
							// reused for the parent.
							suceed = FillMemberList(oEditor, newResultSet, tlbReader, ref testMembers, oTokenDefTree.GetLast(), 0);
                            if (!suceed && element.Parent != null && string.Compare(element.Parent.Name, "IDispatch", true) != 0)
                            {
                                string sgDerivedInterfaceName = newResultSet.TypeInfoName;
                                newResultSet = new ResultSet(element.Parent.Name);
                                suceed = FillMemberList(oEditor, newResultSet, tlbReader, ref testMembers, oTokenDefTree.GetLast(), 0);
                                if (suceed)
                                {
                                    HelpStringForInterface pHelpInfo = GetHelpStringForInterface(tlbReader, sgDerivedInterfaceName);
                                    if (pHelpInfo != null && pHelpInfo.IsOneWord)
                                    {
                                        newResultSet.HelpString = pHelpInfo.HelpString;
                                    }
                                    else
                                    {
                                        newResultSet.HelpString = resultSet.TypeInfoName;
                                    }
                                }
                            }
                            // A candidate that fails even after the fallback makes the call return
                            // false, although resultSet already holds its own members.
                            bRetVal &= suceed;
							
							if (suceed)
							{
								newResultSet.InterfaceItems = testMembers;
								resultSet.AddAlternativeInterface(newResultSet);
							}
						}
					}
				}
			}
			return bRetVal;
		}

		/// <summary>
		/// Turns the members of resultSet's type into IntelliPrompt items in oMemberArray, keyed by
		/// member name. Each item is tagged with a context holding oTokenDef, the type name and a
		/// prototype text. The method returns false only when the type name is not in the library.
		/// Otherwise it returns true, after also setting the result's index, help string and enum
		/// flag. Apart from the return-type lookup, exceptions are not caught here and go to the
		/// caller.
		/// </summary>
		private static bool FillMemberList(SyntaxEditor oEditor, ResultSet resultSet, TlbReader tlbReader, ref SortedList oMemberArray, TokenDefinition oTokenDef, IMPLTYPEFLAGS implTypeFlage)
		{
            int nInfo = resultSet.TypeInfoIndex;
			if (!tlbReader.GetTypeInfoProperties(resultSet.TypeInfoName, out TypeInfoProperties tlbTypeInfoProperties))
			{
				return false;
			}
			// A negative index, as set by the name-only constructors, is replaced by the library
			// index and stored back, so later fills of the same set skip this lookup.
			if (nInfo < 0)
			{
				nInfo = tlbTypeInfoProperties.TypeLibIndex;
				resultSet.TypeInfoIndex = nInfo;
			}
			// Build global HelpInformation
			HelpStringForInterface pHelpInfo = GetHelpStringForInterface(tlbReader, resultSet.TypeInfoName);
			if (pHelpInfo != null && pHelpInfo.IsOneWord)
			{
				resultSet.HelpString = pHelpInfo.HelpString;
			}
			else
			{
				resultSet.HelpString = resultSet.TypeInfoName;
			}

            // treat Enums as simple Const struct
            bool bTreatAsEnum = false;
            // Enums, and aliases that resolve to an enum, are listed as constants with their
            // values rather than as methods or properties.
            ITypeInfo pTypeInfo = tlbReader.GetTypeInfo(nInfo);

            if (pTypeInfo != null)
			{
				if (TlbReader.GetTypeKindForTypeInfo(pTypeInfo) == TYPEKIND.TKIND_ENUM)
				{
					resultSet.IsEnum = true;
					bTreatAsEnum = true;
				}
				else if (TlbReader.GetTypeKindForTypeInfo(pTypeInfo) == TYPEKIND.TKIND_ALIAS)
				{
					if (TlbReader.GetTypeKindForTypeInfo(TlbReader.GetResolvedTypeForAlias(pTypeInfo)) == TYPEKIND.TKIND_ENUM)
					{
						resultSet.IsEnum = true;
						bTreatAsEnum = true;
					}
				}
			}

            // eType is declared outside the loop and is set only for non-enum members. For enums
            // it stays Unknown, and every other member sets it afresh before it is used.
            eItemType eType = eItemType.Unknown;
            Dictionary<string, MemberInfo> resultMembers = tlbReader.GetMembers(pTypeInfo, implTypeFlage);
            if (string.Compare(resultSet.TypeInfoName, "IVbsArgumentCollection", StringComparison.InvariantCultureIgnoreCase) == 0 
                || string.Compare(resultSet.TypeInfoName, "IVbsDataLinksCollection", StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                // special workaround
                if (resultMembers.ContainsKey("GetEnumerator"))
                    resultMembers.Remove("GetEnumerator");
            }
            foreach (var resultMemberItem in resultMembers) 
            {
				int IconId = 0;
				if (string.Empty != resultMemberItem.Value.Name)
				{
					StringBuilder oMethodeHeader = new StringBuilder();

					if (bTreatAsEnum)
					{
						oMethodeHeader.Append("Const ");
						IconId = 22;
					}
					else if (resultMemberItem.Value.InvokeKind == Lang_AddOn_VBS.InvokeKinds.INVOKE_FUNC || resultMemberItem.Value.InvokeKind == Lang_AddOn_VBS.InvokeKinds.INVOKE_EVENTFUNC)
					{
						bool isEvent = resultMemberItem.Value.InvokeKind == Lang_AddOn_VBS.InvokeKinds.INVOKE_EVENTFUNC;
						VarEnum vt = resultMemberItem.Value.ReturnType.VarType;
						// A function returning VT_VOID or VT_HRESULT is listed as a Sub and any
						// other as a Function; event functions are listed as Event either way.
						if ((vt == VarEnum.VT_VOID) || (vt == VarEnum.VT_HRESULT))
						{
							eType = eItemType.Sub;
							IconId = (int)IntelliHelper.eStyle.TypeLibMethod;
						}
						else
						{
							eType = eItemType.Function;
							IconId = (int)IntelliHelper.eStyle.TypeLibMethod;
						}
						if (isEvent)
						{
							eType = eItemType.Event;
							IconId = (int)IntelliHelper.eStyle.TypeLibEvent;
						}
					}
					else
					{
						eType = eItemType.Property;
						IconId = (int)IntelliHelper.eStyle.TypeLibProperty;
					}

					oMethodeHeader.Append(DocuFormatter.BuildMethodHeader(resultMemberItem.Value.Name, eType));

					if (resultMemberItem.Value.ParamCount != 0)
					{
						// The parentheses are added only when the member declares parameters, and
						// the parameters are written in the dictionary's enumeration order,
						// separated by commas.
						bool bFirstRun = true;
						oMethodeHeader.Append("(");
						foreach (var resultParamItem in resultMemberItem.Value.Parameters)
						{
							bool bByVal = true;
							ParamInfo pParamInfo = resultParamItem.Value;
							if (bFirstRun == false)
							{
								oMethodeHeader.Append(", ");
							}
							bFirstRun = false;
							// FHASDEFAULT counts as optional and FOPT counts as default, and both
							// set bIsDefault. Each flag is tested on its own, so a parameter with
							// combined flags such as FIN|FOPT still matches.
							bool bIsOptional = (pParamInfo.Paramflag & PARAMFLAG.PARAMFLAG_FHASDEFAULT) != 0;
							bool bIsDefault = (((pParamInfo.Paramflag & PARAMFLAG.PARAMFLAG_FOPT) != 0) || bIsOptional);
							ITypeInfo pChildInfo = null;
							TYPEKIND itemType = TYPEKIND.TKIND_MAX;
							int varType = (int)pParamInfo.ReturnType.VarType;
							// The test is true only when the base type, without array and vector
							// bits, is VT_EMPTY. Such types are resolved through the library by
							// ReturnType.Name; any other parameter is named from its VARTYPE bits
							// in the else branch below.
							if ((varType & ~(int)(VarEnum.VT_ARRAY | VarEnum.VT_VECTOR)) == 0)
							{
								if (tlbReader.GetTypeInfo(pParamInfo.ReturnType.Name, out pChildInfo))
								{
									itemType = TlbReader.GetTypeKindForTypeInfo(pChildInfo);
									if (itemType == TYPEKIND.TKIND_ALIAS)
									{
										TlbReader.GetResolvedTypeForAlias(pChildInfo);
									}
								}
								// ByVal or ByRef is derived from the pointer level. Interface,
								// dispatch and coclass types are ByVal at one level of indirection
								// and ByRef at two, records are always ByRef, and other types are
								// ByVal only with no pointer. A type not found in the library
								// keeps TKIND_MAX and so takes the default rule.
								switch (itemType)
								{
									case TYPEKIND.TKIND_INTERFACE:
									case TYPEKIND.TKIND_DISPATCH:
									case TYPEKIND.TKIND_COCLASS:
										bByVal = (pParamInfo.ReturnType.PointerLevel == 1);
										break;
									case TYPEKIND.TKIND_RECORD:
										bByVal = false;
										break;
									default:
										bByVal = (pParamInfo.ReturnType.PointerLevel == 0);
										break;
								}
								if (bByVal)
								{
									oMethodeHeader.Append(DocuFormatter.BuildArgumentHeader(bByVal, bIsDefault)); //"ByVal "
								}
								else
								{
									oMethodeHeader.Append(DocuFormatter.BuildArgumentHeader(bByVal, bIsDefault));  //"ByRef "
								}
								oMethodeHeader.Append(DocuFormatter.BuildArgumentBody(pParamInfo.Name));
								bool isArray = false;
								if (0 != (varType & (int)(VarEnum.VT_ARRAY | VarEnum.VT_VECTOR)))
								{
									isArray = true;
								}
                                if (pChildInfo == null)
                                {
                                    oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter("Unknown", isArray, bIsDefault));
                                    continue;
                                }
                                string sgName = TlbReader.GetTypeInfoDocumentation(pChildInfo).Name;
                                if (pParamInfo.ReturnType.IsExternalType)
                                {
                                    oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(sgName, isArray, bIsDefault));
                                    continue;
                                }
                                switch (itemType)
                                {
                                    case TYPEKIND.TKIND_INTERFACE:
                                    case TYPEKIND.TKIND_DISPATCH:
                                    case TYPEKIND.TKIND_COCLASS:
                                        // Resolve forward- reference
                                        HelpStringForInterface pParamHelpInfo = GetHelpStringForInterface(tlbReader, sgName);
                                        if (pParamHelpInfo != null && pParamHelpInfo.IsOneWord)
                                        {
                                            oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(pParamHelpInfo.HelpString, isArray,
                                                bIsDefault));
                                        }
                                        else
                                        {
                                            oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(sgName, isArray, bIsDefault));
                                        }
                                        break;
                                    case TYPEKIND.TKIND_ENUM:
                                        string sgInterfaceIdent = sgName;
                                        // workaorund - mark special return value for recursive search:
                                        if (sgInterfaceIdent.Contains("__MIDL__"))
                                        {
                                            sgInterfaceIdent = ResolveTypeInformation(tlbReader, pChildInfo);
                                        }
                                        oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(sgInterfaceIdent, isArray,
                                            bIsDefault));
                                        break;
                                    case TYPEKIND.TKIND_RECORD:
                                    case TYPEKIND.TKIND_MODULE:
                                    default:
                                    {
                                        string strDefinedin = ResolveTypeInformation(tlbReader, pChildInfo);
                                        oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(strDefinedin, isArray, bIsDefault));
                                    }
                                    break;
                                }
							}
							else
							{
								// Here pointer level 0 means ByVal. GetTypeName maps the whole
								// value, array bits included, so VT_ARRAY|VT_BSTR reads as
								// StringArray while VT_ARRAY|VT_I4 falls to Unknown. The array
								// flag is passed as false for this case.
								bByVal = (0 == pParamInfo.ReturnType.PointerLevel);
								oMethodeHeader.Append(DocuFormatter.BuildArgumentHeader(bByVal, bIsDefault)); //"ByVal "
								oMethodeHeader.Append(DocuFormatter.BuildArgumentBody(pParamInfo.Name));
								string sgTypeName = GetTypeName(varType);
								oMethodeHeader.Append(DocuFormatter.BuildArgumentFooter(sgTypeName, false, bIsDefault));
								continue;
							}
						}
						oMethodeHeader.Append(")");
					}
					if (bTreatAsEnum)
					{
						// Enum members without a ConstValue are listed with the Const prefix and
						// their name only.
						if (resultMemberItem.Value.ConstValue.HasValue)
						{
							object val = resultMemberItem.Value.ConstValue;
							oMethodeHeader.Append(" = " + val);
							VarEnum ownerVarType = resultMemberItem.Value.ReturnType.VarType;
							switch (ownerVarType)
							{
								case VarEnum.VT_I2:
								case VarEnum.VT_I4:
								case VarEnum.VT_I1:
								case VarEnum.VT_UI1:
								case VarEnum.VT_UI2:
								case VarEnum.VT_UI4:
								case VarEnum.VT_I8:
								case VarEnum.VT_UI8:
								case VarEnum.VT_INT:
								case VarEnum.VT_UINT:
									// The hex suffix uses at least two digits. For example, 10
									// becomes " (&amp;H0a)" and 300 becomes " (&amp;H12c)". The
									// ampersand is written as an entity, so the prototype text is
									// read as markup. Convert.ToInt32 throws for 64-bit values
									// outside the int range.
									oMethodeHeader.Append(" (&amp;H" + string.Format("{0:x2}", Convert.ToInt32(val)) + ")");
							     	break;
							}
						}
					}
					else
					{
                        VarEnum varType = resultMemberItem.Value.ReturnType.VarType;
						// The second test already covers VT_EMPTY, and both select return types
						// given by name, possibly with array or vector bits. Such a type is shown
						// only when the library knows its name. External types show that name.
						// Other types show the alias-resolved name, or that type's help string
						// when the help string is one word. When the library does not know the
						// name, nothing is appended.
						if (varType == VarEnum.VT_EMPTY || 0 == ((int)varType & ~(int)(VarEnum.VT_ARRAY | VarEnum.VT_VECTOR)))
						{
							try
							{
								bool bIsArray = false;
								if ((tlbReader.GetTypeInfoProperties(resultMemberItem.Value.ReturnType.Name, out TypeInfoProperties tlbTypeProperties)))
								{
									if (0 != ((int)varType & (int)(VarEnum.VT_ARRAY | VarEnum.VT_VECTOR)))
									{
										bIsArray = true;
									}
									if (resultMemberItem.Value.ReturnType.IsExternalType)
									{
										oMethodeHeader.Append(DocuFormatter.BuildMethodFooter(resultMemberItem.Value.ReturnType.Name, bIsArray, true));
									}
									else
									{
										tlbReader.GetTypeInfo(tlbTypeProperties.TypeLibIndex, out ITypeInfo resultTypeInfo);
										string sgName = ResolveMemberTypeInformation(tlbReader, resultMemberItem.Value);
										HelpStringForInterface pReturnHelpInfo = GetHelpStringForInterface(tlbReader, sgName);
										if (pReturnHelpInfo != null && pReturnHelpInfo.IsOneWord)
										{
											oMethodeHeader.Append(DocuFormatter.BuildMethodFooter(pReturnHelpInfo.HelpString, bIsArray, true));
										}
										else
										{
											oMethodeHeader.Append(DocuFormatter.BuildMethodFooter(sgName, bIsArray, true));
										}
									}
								}
							}
							catch (Exception)
							{
								// Any failure while resolving the return type is shown as Unknown,
								// and the list is still built.
								oMethodeHeader.Append(DocuFormatter.BuildMethodFooter("Unknown", false, true));
							}
						}
						else
						{
							// For VARTYPE return types, a non-property member without parameters
							// gets an empty pair of parentheses. The type is appended unless it is
							// VT_VOID or VT_HRESULT, so a Sub shows no return type.
							string sgType = GetTypeName((int)varType);
							if ((resultMemberItem.Value.ParamCount == 0) && (eType != eItemType.Property))
							{
								oMethodeHeader.Append("()");
							}
							if (varType != VarEnum.VT_VOID && varType != VarEnum.VT_HRESULT)
							{
								oMethodeHeader.Append(DocuFormatter.BuildMethodFooter(sgType, false, true));
							}
						}
					}
					// An editor that implements IQueryItemHelpString can add extra help text per
					// member, asked for by library name, type name, member name and item type.
					// Enum constants never ask for it.
					IQueryItemHelpString pAddon = oEditor as IQueryItemHelpString;
					if (pAddon != null && !bTreatAsEnum)
					{
						// check if there is some helpstring information available
						string sgAdditionalHelpMsg = pAddon.GetHelpString(tlbReader.GetTypeLibName(), resultSet.TypeInfoName, resultMemberItem.Value.Name, eType);
						if (sgAdditionalHelpMsg != null)
						{
							oMethodeHeader.Append(DocuFormatter.BuildGeneralHelpString(sgAdditionalHelpMsg, true));
						}
					}

					// An item already stored under this member name is kept, and this one is
					// dropped.
					if (oMemberArray.Contains(resultMemberItem.Value.Name) == false)
					{
                        IntelliPromptMemberListItem resultItem = new IntelliPromptMemberListItem(resultMemberItem.Value.Name, IconId);
						VBSAddOn.IntelliPromptMemberListItemContext oMemberItemContext = new VBSAddOn.IntelliPromptMemberListItemContext(IntelliHelper.eStyle.TypeLibObject, oTokenDef, resultSet.TypeInfoName);
						oMemberItemContext.ItemPrototype = oMethodeHeader.ToString();
						resultItem.Tag = oMemberItemContext;
						oMemberArray.Add(resultMemberItem.Value.Name, resultItem);
					}
				}
				else
				{
					// Members with an empty name get an item without prototype text and are added
					// without the duplicate check above.
					IntelliPromptMemberListItem resultItem = new IntelliPromptMemberListItem(resultMemberItem.Value.Name, IconId);
					VBSAddOn.IntelliPromptMemberListItemContext oMemberItemContext = new VBSAddOn.IntelliPromptMemberListItemContext(IntelliHelper.eStyle.TypeLibObject, oTokenDef, resultSet.TypeInfoName);
					oMemberItemContext.ItemPrototype = null;
					resultItem.Tag = oMemberItemContext;
					oMemberArray.Add(resultMemberItem.Value.Name, resultItem);
				}
			}
			return true;
		}

		/// <summary>
		/// Returns the member's return type name or, when the library knows that name, the
		/// documentation name produced by ResolveTypeInformation for that type.
		/// </summary>
		private static string ResolveMemberTypeInformation(TlbReader tlbReader, MemberInfo memInfo)
		{
            string sgName = memInfo.ReturnType.Name;
            bool bFound = tlbReader.GetTypeInfoProperties(sgName, out TypeInfoProperties tlbTypeInfoProperties);

            if (bFound)
			{
				tlbReader.GetTypeInfo(tlbTypeInfoProperties.TypeLibIndex, out ITypeInfo resultTypeInfo);
				sgName = ResolveTypeInformation(tlbReader, resultTypeInfo);
			}
			return sgName;
		}

		private static string ResolveTypeInformation(TlbReader tlbReader, ITypeInfo typeInfo)
		{
			return TlbReader.GetTypeInfoDocumentation(TlbReader.GetResolvedTypeForAlias(typeInfo)).Name;
		}

		/// <summary>
		/// Always returns a new object, so the callers' null checks always pass, and whether the
		/// help text is used depends on IsOneWord alone.
		/// </summary>
		private static HelpStringForInterface GetHelpStringForInterface(TlbReader tlbReader, string sgInterfaceName)
		{
			HelpStringForInterface pHelpString = new HelpStringForInterface();
			pHelpString.HelpString = tlbReader.GetDocForInterface(sgInterfaceName).Documentation;
			return pHelpString;
		}

		/// <summary>
		/// VT_I4 is labelled "Int", the same as the other signed integer types.
		/// </summary>
		private static string GetTypeName(int nVarTyp)
		{
            string sgRetVal = "";
			switch ((VarEnum)nVarTyp)
			{
				case VarEnum.VT_VARIANT:
					sgRetVal = "Variant";
					break;
				case VarEnum.VT_ARRAY:
					sgRetVal = "Array";
					break;
				case VarEnum.VT_BLOB:
					sgRetVal = "Blob";
					break;
				case VarEnum.VT_BLOB_OBJECT:
					sgRetVal = "Blob Object";
					break;
				case VarEnum.VT_BOOL:
					sgRetVal = "Bool";
					break;
				case VarEnum.VT_BSTR:
				case VarEnum.VT_LPSTR:
				case VarEnum.VT_LPWSTR:
					sgRetVal = "String";
					break;
				case VarEnum.VT_DATE:
					sgRetVal = "Date";
					break;
				case VarEnum.VT_DECIMAL:
					sgRetVal = "Decimal";
					break;
				case VarEnum.VT_DISPATCH:
					sgRetVal = "Dispatch";
					break;
				case VarEnum.VT_ERROR:
					sgRetVal = "Error";
					break;
				case VarEnum.VT_HRESULT:
					sgRetVal = "HResult";
					break;
				case VarEnum.VT_I2:
				case VarEnum.VT_I4:
				case VarEnum.VT_I1:
				case VarEnum.VT_I8:
				case VarEnum.VT_INT:
					sgRetVal = "Int";
					break;
				case VarEnum.VT_UI1:
				case VarEnum.VT_UI2:
				case VarEnum.VT_UI4:
				case VarEnum.VT_UI8:
				case VarEnum.VT_UINT:
					sgRetVal = "UInt";
					break;
				case VarEnum.VT_R4:
				case VarEnum.VT_R8:
					sgRetVal = "Double";
					break;
				case VarEnum.VT_VECTOR:
					sgRetVal = "Vector";
					break;
				case VarEnum.VT_CY:
					sgRetVal = "Currency";
					break;
				case VarEnum.VT_VOID:
					sgRetVal = "Void";
					break;
				case VarEnum.VT_UNKNOWN:
					sgRetVal = "Unknown";
					break;
				// The combined cases are needed because FillMemberList passes the full VARTYPE,
				// array bit included; other combinations fall through to Unknown.
				case VarEnum.VT_ARRAY | VarEnum.VT_BSTR:
					sgRetVal = "StringArray";
					break;
				case VarEnum.VT_ARRAY | VarEnum.VT_VARIANT:
					sgRetVal = "VariantArray";
					break;
				default:
					sgRetVal = "Unknown";
					break;
			}
			return sgRetVal;
		}
		#endregion //BuildResultSets

		#region ResultSet
		/// <summary>
		/// Carries one resolved type through the lookup: its name and library index, the filled
		/// member items, help text, an enum flag and alternative result sets. InterfaceItems stays
		/// null until a fill stores a list, and BuildResultSets treats null as not yet filled.
		/// </summary>
		internal class ResultSet
		{
			/// <summary>
			/// The index-less constructors leave the real index to be found by name when the set is
			/// first filled.
			/// </summary>
			internal ResultSet() : this("", ErrDataNotAvailable)
			{
			}
			internal ResultSet(string TypeInfoNameT) : this(TypeInfoNameT, ErrDataNotAvailable)
			{
			}
			internal string TypeInfoName = string.Empty;
			internal int TypeInfoIndex = -1;

			internal ResultSet(string TypeInfoNameT, int typeInfoIndexT)
			{
				TypeInfoName = TypeInfoNameT;
				TypeInfoIndex = typeInfoIndexT;
				Valid = true;
			}

			private string helpString;
			public string HelpString
			{
				get { return helpString; }
				set { helpString = value; }
			}

			public bool IsEnum{ get; set; }

			private bool valid;
			public bool Valid
			{
				get { return valid; }
				private set { valid = value; }
			}

            private SortedList interfaceItems = null;
			public SortedList InterfaceItems
			{
				get { return interfaceItems; }
				set { interfaceItems = value; }
			}

			/// <summary>
			/// True only when a filled list has at least one item, so an empty list counts as
			/// unavailable.
			/// </summary>
			public bool IntelliPromptMemberListAvailable
			{
				get
				{
					if (interfaceItems != null && interfaceItems.Count > 0)
					{
						return true;
					}
					return false;
				}
			}

			/// <summary>
			/// A list that was created but is empty reads as no alternatives;
			/// AddAlternativeInterface creates the list on first use.
			/// </summary>
			public bool AlternativeInterfacesAvailable
			{
				get
				{
					if (alternativeInterfaces != null && alternativeInterfaces.Count > 0)
					{
						return true;
					}
					return false;
				}
			}

			private SortedList alternativeInterfaces = null;
			public SortedList AlternativeInterfaces
			{
				get { return alternativeInterfaces; }
				private set { alternativeInterfaces = value; }
			} 

			/// <summary>
			/// Alternatives are keyed by HelpString when it is set, else by TypeInfoName, and the
			/// first set stored under a key wins. FillMemberList sets HelpString to a one-word help
			/// text or the type name, so two filled types sharing the same one-word help text keep
			/// only the first.
			/// </summary>
			internal void AddAlternativeInterface(ResultSet newItem)
			{
				if (alternativeInterfaces == null)
				{
					alternativeInterfaces = new SortedList();
				}
				string sgKeyName = newItem.TypeInfoName;
				if (!string.IsNullOrEmpty(newItem.HelpString))
				{
					sgKeyName = newItem.HelpString;
				}
				if (!AlternativeInterfaces.ContainsKey(sgKeyName))
				{
					AlternativeInterfaces.Add(sgKeyName, newItem);
				}
			}
		}
		#endregion //ResultSet
	}
}
