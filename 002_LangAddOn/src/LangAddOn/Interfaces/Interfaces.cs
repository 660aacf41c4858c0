namespace LangAddOn.Interfaces
{
    /// <summary>
    /// Kind of a documented or type-library member. The names are the texts of &lt;ItemType&gt; in the doc XML files.
    /// </summary>
    public enum eItemType
    {
        Unknown = 0,
        Sub,
        Function,
        Property,
        Event,
        Variable,
        Constant,
    }

    /// <summary>
    /// Data type of a documented member or argument. The names are the texts of &lt;DataType&gt; in the doc XML files
    /// and are shown as the type ("As String"); 0 means not set.
    /// </summary>
    public enum eDataType
    {
        Unknown = 0,
        Void,
        Dispatch,
        Enum,
        Variant,
        Boolean,
        Byte,
        Integer,
        Long,
        Single,
        Double,
        Currency,
        Date,
        String,
        Object,
    }

    /// <summary>How the editor indents a new line.</summary>
    public enum eSmartIndentMode
    {
        eNone,
        eSimple,
        eSmart,
    }

    /// <summary>Settings the host's editor gives the language.</summary>
    public interface ILanguageSettingsInterface
    {
        eSmartIndentMode SmartIndentMode { get; }
    }

    /// <summary>Optional, on the host's editor: extra help text for a type-library member.</summary>
    public interface IQueryItemHelpString
    {
        /// <returns>The text to append, or null.</returns>
        string GetHelpString(string typeLibName, string typeInfoName, string memberName, eItemType type);
    }
}
