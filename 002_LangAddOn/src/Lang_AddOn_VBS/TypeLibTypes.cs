using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Lang_AddOn_VBS
{
    /// <summary>How LoadTypeLibEx registers a loaded library (REGKIND).</summary>
    public enum RegKind
    {
        Default = 0,
        Register = 1,
        None = 2,
    }

    /// <summary>Documentation of a type library or type info (out arguments of GetDocumentation).</summary>
    public class Doc
    {
        public string Name;
        public string Documentation;
        public int HelpContext;
        public string HelpFile;
    }

    /// <summary>An interface a coclass implements.</summary>
    public class ImplTypes
    {
        public bool IsEvent { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Whether a member was read from a function or a variable description.</summary>
    public enum DescriptorType
    {
        FUNCDESC = 0,
        Vars,
    }

    /// <summary>Invoke kind of a member (INVOKEKIND values), plus a function of an event interface.</summary>
    public enum InvokeKinds
    {
        INVOKE_FUNC = 1,
        INVOKE_PROPERTYGET = 2,
        INVOKE_PROPERTYPUT = 4,
        INVOKE_PROPERTYPUTREF = 8,
        INVOKE_EVENTFUNC = 16,
    }

    /// <summary>A parameter of a type-library function.</summary>
    public class ParamInfo
    {
        public ReturnType ReturnType;
        public string Name;
        public System.Runtime.InteropServices.ComTypes.PARAMFLAG Paramflag;
        public uint Index;
    }

    /// <summary>The layout of a VARIANT as far as constant values are read.</summary>
    [StructLayout(LayoutKind.Explicit)]
    public struct Variant
    {
        [FieldOffset(0)] public ushort vt;
        [FieldOffset(8)] public short iVal;
        [FieldOffset(8)] public int lVal;
        [FieldOffset(8)] public long llVal;
        [FieldOffset(16)] public long reserved;
    }
}
