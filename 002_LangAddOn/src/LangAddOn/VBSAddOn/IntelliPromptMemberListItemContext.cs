using LangAddOn.Language;

namespace LangAddOn.VBSAddOn;

    /// <summary>
    /// This is attached to the IntelliPrompt member list so we can do context sensitive help...
    /// Contains the Definition source [SemanticParseData],
    /// As well as the Style - how an item gets inserted in the code window (eg [ and ] are inserted for procedures...)
    /// </summary>
public class IntelliPromptMemberListItemContext
{
    // Will hold the parent level for the tree list item - So we can search up for |INTERFACE| marker in the parent hierarchy chain for tree list items
    private string m_DefiningInterface = null;
    /// <summary>
    /// Null when the item was built without a defining interface.
    /// </summary>
    public string DefiningInterface
    {
        get
        {
            return m_DefiningInterface;
        }

        set
        {
            m_DefiningInterface = value;
        }
    }

    /// <summary>
    /// How the item is to be inserted into the code window... 
    /// i.e. Standard = put in the text as advertised, ProcedureParent =
    /// "InsertAndKeepOpen",
    /// ProcedureParameterClose = "InsertAndCloseSelection"
    /// </summary>
    private IntelliHelper.eStyle style;
    public IntelliHelper.eStyle AutoCompleteStyle
    {
        get
        {
            return style;
        }
        set
        {
            style = value;
        }
    }

    private TokenDefinition m_DefinitionSource;
    public TokenDefinition DefinitionSource
    {
        get
        {
            return m_DefinitionSource;
        }
        set
        {
            m_DefinitionSource = value;
        }
    }

    /// <summary>
    /// Neither constructor sets ItemPrototype, so it stays null until it is assigned.
    /// </summary>
    private string m_ItemPrototype;
    public string ItemPrototype
    {
        get
        {
            return m_ItemPrototype;
        }
        set
        {
            m_ItemPrototype = value;
        }
    }

    /// <summary>
    /// Leaves DefiningInterface null.
    /// </summary>
    public IntelliPromptMemberListItemContext(IntelliHelper.eStyle styleT, TokenDefinition DefinitionSource) : this(styleT, DefinitionSource, null)
    {
    }

    public IntelliPromptMemberListItemContext(IntelliHelper.eStyle styleT, TokenDefinition DefinitionSource, string sgDefiningInterface)
    {
        this.AutoCompleteStyle = styleT;
        // Writes the field directly; the setter does the same thing, so there is no difference.
        this.m_DefinitionSource = DefinitionSource;
        this.DefiningInterface = sgDefiningInterface;
    }
}
