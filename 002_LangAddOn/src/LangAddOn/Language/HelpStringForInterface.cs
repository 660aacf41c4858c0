/*
 * Keeps a help string that is never null and records whether its trimmed text is a single word, so
 * callers can read both values even when the interface supplied nothing.
 */
using System;

using System.Linq;

namespace LangAddOn.Language
{
    // Little helper class to maintain HelpString Info, also if we don't get something back from interface

    class HelpStringForInterface
    {
        private String helpString;
        private bool bOneWord;

        public HelpStringForInterface()
        {
            helpString = "";
            bOneWord = false;
        }

        public String HelpString
        {
            get { return helpString; }
            set
            {
                // A null value is stored as an empty string with IsOneWord false.
                if (null == value)
                {
                    helpString = "";
                    bOneWord = false;
                    return;
                }

                helpString = value;
                // Only the space character is checked after trimming, so " Name " counts as one
                // word and "Get Name" does not; an empty non-null string also counts as one word.
                if (helpString.Trim().Contains(" "))
                {
                    IsOneWord = false;
                }
                else
                {
                    IsOneWord = true;
                }
            }
        }

        public bool IsOneWord
        {
            get { return bOneWord; }
            private set { bOneWord = value; }
        }

    }
}
