using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;

namespace Lang_AddOn_VBS
{
    /// <summary>
    /// This class saves the return type of a member.
    /// </summary>
    public class ReturnType
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public ReturnType()
        {
            TypeInfo = null;
            // VT_EMPTY marks a type that has not been filled in yet.
            VarType = VarEnum.VT_EMPTY;
            IsExternalType = false;
            // The level starts at int.MinValue rather than 0, so a real level of zero can be told
            // apart from one never set.
            PointerLevel = int.MinValue;
            Name = String.Empty;
        }

        /// <summary>
        /// TypeInfo of the type.
        /// </summary>
        public ITypeInfo TypeInfo;
        /// <summary>
        /// Type.
        /// </summary>
        public VarEnum VarType;
        /// <summary>
        /// Determines if it is a type declared in the same TypeLib
        /// or in other TypeLib.
        /// </summary>
        public bool IsExternalType;
        /// <summary>
        /// Pointer level.
        /// </summary>
        public int PointerLevel;
        /// <summary>
        /// Name of the type.
        /// </summary>
        public string Name;

    }//END OF CLASS

    /// <summary>
    /// This class saves information about a member.
    /// </summary>
    public class MemberInfo
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public MemberInfo()
        {
            ParamCount = 0;
            Name = String.Empty;
            ReturnType = new ReturnType();
            // Parameters are keyed by name, so each name holds at most one entry.
            Parameters = new Dictionary<string, ParamInfo>();
        }
        public DescriptorType DescType;
        public InvokeKinds InvokeKind;
        public ReturnType ReturnType;

        public string Name;
        public int ParamCount;
        public Dictionary<string, ParamInfo> Parameters;
        public VARKIND VarKind;
        /// <summary>
        /// The value is nullable, so a missing constant value differs from a constant equal to 0.
        /// </summary>
        public int? ConstValue;

    }//END OF CLASS

    /// <summary>
    /// This class contains properties about a type info.
    /// It is used to classify the iformation included in it.
    /// </summary>
    public class TypeInfoProperties
    {
        public int TypeLibIndex;
        public System.Runtime.InteropServices.ComTypes.TYPEKIND TypeKind;
    }
}
