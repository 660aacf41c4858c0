/*
 * Pairs a token's text with its expression type for COM callers; a new context starts as eAnyCode,
 * and both values can be changed later through the properties.
 */
using System;

using System.Runtime.InteropServices;

namespace LangAddOn.Language
{
    [ComVisible(true)]
    public class TokenContext
    {
        string tokenText;
        eExpressionType expType;
        public TokenContext(string tokenTextT)
        {
             tokenText = tokenTextT;
             expType = eExpressionType.eAnyCode;
        }

        public String TokenText
        {
            get { return tokenText; }
            set { tokenText = value; }
        }

        public eExpressionType ExpressionType
        {
            get { return expType; }
            set { expType = value; }
        }

    }
}
