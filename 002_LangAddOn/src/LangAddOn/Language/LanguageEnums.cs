namespace LangAddOn.Language
{
    /// <summary>What a token context stands for.</summary>
    public enum eExpressionType
    {
        eAnyCode,
        eObject,
    }

    /// <summary>Variant type of an identifier's definition.</summary>
    public enum eVarVTType
    {
        eVoid,
        eVariant,
        eObject,
    }
}
