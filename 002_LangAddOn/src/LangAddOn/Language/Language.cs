/*
 * Abstract base for an editor language add-on, together with its highlight style collection and
 * style type. A Language keeps identifier lists by list key and highlight styles by style key, and
 * the constructor seeds a default style. Type resolution and tooltip text are delegated to events.
 * The Raise methods start from a null result and swallow any exception a handler throws, so
 * callers must treat null as unknown. Derived languages supply the parsing flags, the known-type
 * checks and the loading into the editor.
 */
using System;
using System.Collections;
using System.Drawing;
using ActiproSoftware.ComponentModel;
using ActiproSoftware.SyntaxEditor;


namespace LangAddOn.Language
{
	public abstract class Language
	{
		public const string LanguageDefaultHighlightKey = @"DefaultStyle";

		public abstract bool LexicalParsingNecessary { get; }
		public abstract bool SemanticParsingNecessary { get; }

		public delegate void ResolveIdentifierTypeHandler(SyntaxEditor syntaxEditor, string sgObjIdent, out TokenDefinition oTokenDef);
		public event ResolveIdentifierTypeHandler OnResolveIdentifierType;
		/// <summary>
		/// With several subscribers, each handler writes the same out variable, so the last one to
		/// run decides the result. A handler that throws stops the ones after it.
		/// </summary>
		public void RaiseResolveIdentifierType(SyntaxEditor syntaxEditor, string sgObjIdent, out TokenDefinition oTokenDef)
		{
			oTokenDef = null;
			try
			{
				if (OnResolveIdentifierType != null)
				{
					OnResolveIdentifierType(syntaxEditor, sgObjIdent, out oTokenDef);
				}
			}
			catch
			{

			}
		}
		public abstract bool IsKnownIdentifierType(SyntaxEditor syntaxEditor, string sgObjIdent, out TokenDefinition oTokenDef);
		public delegate void ResolveFunctionArgumentTypeHandler(SyntaxEditor syntaxEditor, string funcName, int nParamIndex, out TokenDefinition oTokenDef);
		public event ResolveFunctionArgumentTypeHandler OnResolveFunctionArgumentType;
		public void RaiseResolveFunctionArgumentType(SyntaxEditor syntaxEditor, string funcName, int nParamIndex, out TokenDefinition oTokenDef)
		{
			oTokenDef = null;
			try
			{
				if (OnResolveFunctionArgumentType != null)
				{
					OnResolveFunctionArgumentType(syntaxEditor, funcName, nParamIndex, out oTokenDef);
				}
			}
			catch
			{

			}
		}
		internal abstract bool IsKnownFunctionParamIdentifierType(SyntaxEditor syntaxEditor, string funcName, int nParamIndex, out TokenDefinition tokenDefinition);
		public abstract bool IsKnownComObject(string sgProgId, out TokenDefinition rootTokenDefinition);
		public abstract bool SetTypeLibsForIntelliSense(string[] TlbPathOrRegKeyArr);

		public delegate string GetToolTipTextForTokenHandler(SyntaxEditor syntaxEditor, TokenContext forToken, bool bCoursorHoversSelection);
		public event GetToolTipTextForTokenHandler OnGetToolTipTextForToken;
		/// <summary>
		/// Handler text longer than 1000 characters is cut to 997 characters plus "...", so 1200
		/// characters become exactly 1000. The text is then escaped, so any markup a handler
		/// returns appears as literal text.
		/// </summary>
		public string RaiseGetToolTipTextForToken(SyntaxEditor syntaxEditor, TokenContext forToken, bool bCoursorHoversSelection)
		{
			string tooltipText = null;
			try
			{
				if (OnGetToolTipTextForToken != null)
				{
					tooltipText = OnGetToolTipTextForToken(syntaxEditor, forToken, bCoursorHoversSelection);

					if (!string.IsNullOrEmpty(tooltipText))
					{
						int MaxCompletionHelpCharacter = 1000;
						if (tooltipText.Length > MaxCompletionHelpCharacter)
						{
							tooltipText = tooltipText.Remove(MaxCompletionHelpCharacter - 3) + "...";
						}

						tooltipText = IntelliPrompt.EscapeMarkupText(tooltipText);
					}
				}
			}
			catch
			{

			}
			return tooltipText;
		}
		public abstract string GetToolTipTextForToken(SyntaxEditor syntaxEditor, TokenContext forToken, bool bCoursorHoversSelection);

		public abstract void LoadLangAddOnInEditor(SyntaxEditor syntaxEditor);

		/// <summary>
		/// Maps each list key to its LanguageIdentifierList. Hashtable gives no defined iteration
		/// order.
		/// </summary>
		protected Hashtable m_IdentifierListMap = new Hashtable();

		private LanguageHighlightStyles highlightingStyles = new LanguageHighlightStyles();
		private string m_sgLanguageKey;
		private int maxTimeToWaitForParse = 750;
		/// <summary>
		/// Any existing DefaultStyle entry is captured before the collection is emptied. A new
		/// DefaultStyle with an empty fore color is then added, taking the captured entry's
		/// settings through CopyTo when there was one.
		/// </summary>
		public Language(string sgLanguageKey)
		{
			m_sgLanguageKey = sgLanguageKey;
			HighlightingStyle oldLangHighlightStyle;
			oldLangHighlightStyle = highlightingStyles[LanguageDefaultHighlightKey];
			highlightingStyles.RemoveAll();

			LanguageHighlightStyle newDefaultStyle = new LanguageHighlightStyle(LanguageDefaultHighlightKey, Color.Empty);
			if (oldLangHighlightStyle != null)
			{
				oldLangHighlightStyle.CopyTo(newDefaultStyle);
			}

			AddLanguageHighlight(newDefaultStyle);
		}

		public string Key
		{
			get { return m_sgLanguageKey; }
		}

		/// <summary>
		/// Returns null and leaves the map unchanged when KeyWordId is already a key.
		/// </summary>
		public LanguageIdentifierList AddIdentifierList(string KeyWordId, string HighlightKey, IntelliHelper.eStyle style, string Comment, string sgDocInfoFilePath, string sgInterfaceName)
		{
			if (!m_IdentifierListMap.Contains(KeyWordId))
			{
				LanguageIdentifierList languageIdentifierList = new LanguageIdentifierList(KeyWordId, HighlightKey, style, Comment, sgDocInfoFilePath, sgInterfaceName);
				return AddIdentifierList(languageIdentifierList);
			}
			return null;
		}

		/// <summary>
		/// Unlike the string overload, this replaces any existing list stored under the same key.
		/// </summary>
		public LanguageIdentifierList AddIdentifierList(LanguageIdentifierList languageIdentifierList)
		{
			m_IdentifierListMap[languageIdentifierList.IdentifierListKey] = languageIdentifierList;
			return (m_IdentifierListMap[languageIdentifierList.IdentifierListKey] as LanguageIdentifierList);
		}

		public LanguageIdentifierList GetIdentifierList(string IdentifierListKey)
		{
			return m_IdentifierListMap[IdentifierListKey] as LanguageIdentifierList;
		}

		/// <summary>
		/// Base-language identifiers take precedence. Otherwise the first list that reports the
		/// identifier wins, in Hashtable order, so an identifier found in several lists may resolve
		/// to any of them.
		/// </summary>
		public LanguageIdentifierList IsKnownIdentifier(string sgIdentifierer)
		{
			LanguageIdentifierList knownBaseLanguageIdentifierer = IsKnownBaseLanguageIdentifier(sgIdentifierer);
			if (knownBaseLanguageIdentifierer != null)
			{
				return knownBaseLanguageIdentifierer;
			}
			foreach (LanguageIdentifierList keywordList in m_IdentifierListMap.Values)
			{
				if (keywordList.IsKnownIdentifier(sgIdentifierer))
				{
					return keywordList;
				}
			}
			return null;
		}

		public virtual LanguageIdentifierList IsKnownBaseLanguageIdentifier(string sgIdentifierer)
		{
			return null;
		}

		/// <summary>
		/// Null entries are skipped, but the array is sized to the full map count, so skipped
		/// entries leave null slots at the end.
		/// </summary>
		public string[] GetIdentifierListNames()
		{
			string[] names = new string[m_IdentifierListMap.Count];
			int j = 0;
			foreach (DictionaryEntry de in m_IdentifierListMap)
			{
				LanguageIdentifierList keywords = (LanguageIdentifierList)de.Value;
				if (keywords != null)
				{
					names[j] = keywords.IdentifierListKey;
					j++;
				}
			}
			return names;
		}

		/// <summary>
		/// Returns null when the key already exists instead of returning the existing style.
		/// </summary>
		public LanguageHighlightStyle AddLanguageHighlight(string Key, Color foreColor)
		{
			if (!highlightingStyles.Contains(Key))
			{
				LanguageHighlightStyle newLanguageHighlightStyle = new LanguageHighlightStyle(Key, foreColor);
				return AddLanguageHighlight(newLanguageHighlightStyle);
			}
			return null;
		}

		public LanguageHighlightStyle AddLanguageHighlight(LanguageHighlightStyle highlightingStyle)
		{
			if (!highlightingStyles.Contains(highlightingStyle.Key))
			{
				highlightingStyles.Add(highlightingStyle);
				return (highlightingStyles[highlightingStyle.Key] as LanguageHighlightStyle);
			}
			return null;
		}

		/// <summary>
		/// Returns null for an unknown key instead of throwing.
		/// </summary>
		public LanguageHighlightStyle GetLanguageHighlight(string Key)
		{
			if (highlightingStyles.Contains(Key))
			{
				return highlightingStyles[Key] as LanguageHighlightStyle;
			}
			return null;
		}

		public LanguageHighlightStyle DefaultHighlightingStyle
		{
			get { return GetLanguageHighlight(LanguageDefaultHighlightKey); }
		}

		/// <summary>
		/// The setter replaces the whole collection, including the default style seeded by the
		/// constructor, so DefaultHighlightingStyle then reads from the new collection.
		/// </summary>
		public virtual LanguageHighlightStyles HighlightingStyles
		{
			get { return highlightingStyles; }
			set { highlightingStyles = value; }
		}

		public int MaxTimeToWaitForParse
		{
			get { return maxTimeToWaitForParse; }
			set { maxTimeToWaitForParse = value; }
		}
	}

	public class LanguageHighlightStyles : HighlightingStyleCollection
	{
		public LanguageHighlightStyles()
			: base()
		{
			;
		}
		/// <summary>
		/// Exposes the base ClearCore under the name RemoveAll, which the Language constructor uses
		/// to empty the collection.
		/// </summary>
		public void RemoveAll()
		{
			base.ClearCore();
		}
	}

	public class LanguageHighlightStyle : HighlightingStyle
	{
		/// <summary>
		/// This form has no display name and uses an empty back color.
		/// </summary>
		public LanguageHighlightStyle(string key, Color foreColor)
			: this(key, null, foreColor, Color.Empty)
		{

		}
		public LanguageHighlightStyle(string key, string name, Color foreColor, Color backColor)
			: base(key, name, foreColor, backColor)
		{
		}

		public LanguageHighlightStyle(string key, string name, Color foreColor, Color backColor, DefaultableBoolean bold, DefaultableBoolean italic, HighlightingStyleLineStyle underlineStyle)
			: base(key, name, foreColor, backColor, bold, italic, underlineStyle)
		{
		}
	}
}
