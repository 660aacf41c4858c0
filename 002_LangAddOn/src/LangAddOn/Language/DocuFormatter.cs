/*
 * Builds the markup shown in editor info pop-ups from documentation objects: member signatures,
 * argument details and object headers. A member is assembled as a header (a kind keyword plus the
 * name in bold blue), a body (the argument list in parentheses) and a footer (the " As" type), and
 * the description and help link can follow. Arguments are built the same way from header, body and
 * footer pieces. Optional arguments are wrapped in square brackets unless the Optional keyword is
 * requested. Names and type names pass through IntelliPrompt.EscapeMarkupText before they are
 * embedded, while descriptions are inserted as they are. The class holds no state, and every
 * method is static.
 */
using System;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using LangAddOn.Interfaces;


namespace LangAddOn.Language
{
	public class DocuFormatter
	{
		/// <summary>
		/// Returns null when itemInfo is null or its ItemType is not one of the six listed kinds,
		/// for example Unknown. Otherwise it returns the full signature with description and help
		/// link, and no argument is highlighted (-1).
		/// </summary>
		internal static string FormatInfo(InterfaceMemberDocInfo itemInfo, bool isDefaultObject)
		{
			string formattedText = null;

			if (itemInfo != null)
			{
				switch (itemInfo.ItemType)
				{
					case eItemType.Function:
					case eItemType.Event:
					case eItemType.Property:
					case eItemType.Sub:
					case eItemType.Variable:
					case eItemType.Constant:
						formattedText = FormatMethodInfo(itemInfo, true, -1, isDefaultObject);
						break;
				}
			}

			return formattedText;
		}
		/// <summary>
		/// Produces "Object &lt;name&gt;" and a line break, plus the description and help link when
		/// bAppendDescription is set. A null interfaceDocInfo yields an empty string, not null.
		/// </summary>
		internal static string FormatObjectInfo(InterfaceDocInfo interfaceDocInfo, bool bAppendDescription)
		{
			StringBuilder formattedText = new StringBuilder();

			if (interfaceDocInfo != null)
			{
				formattedText.Append("Object ");
				formattedText.Append(@"<span style=""color:DarkBlue; font-weight:bold;"">");
				formattedText.Append(IntelliPrompt.EscapeMarkupText(interfaceDocInfo.Name));
				formattedText.Append("</span>");
				formattedText.Append("<br/>");
				if (bAppendDescription)
				{
					formattedText.Append(BuildGeneralHelpString(interfaceDocInfo.Description, false));
					formattedText.Append(BuildGeneralHelpLink(interfaceDocInfo.HelpLink));
				}
			}
			return formattedText.ToString();
		}

		/// <summary>
		/// Convenience overloads that default to no highlighted argument (-1) and a non-default
		/// object.
		/// </summary>
		public static string FormatMethodInfo(InterfaceMemberDocInfo methodInfo, bool bAppendDescription)
		{
			return FormatMethodInfo(methodInfo, bAppendDescription, -1);
		}
		public static string FormatMethodInfo(InterfaceMemberDocInfo methodInfo, bool bAppendDescription, int highlightParameter)
		{
			return FormatMethodInfo(methodInfo, bAppendDescription, highlightParameter, false);
		}
		/// <summary>
		/// methodInfo must not be null, because its Name, ItemType, Arguments and DataType are read
		/// directly. highlightParameter is the 1-based argument index to bold; any value outside
		/// 1..Count, such as -1, highlights nothing.
		/// </summary>
		public static string FormatMethodInfo(InterfaceMemberDocInfo methodInfo, bool bAppendDescription, int highlightParameter, bool isDefaultObject)
		{
			StringBuilder formattedText = new StringBuilder();

			formattedText.Append(BuildMethodHeader(methodInfo.Name, methodInfo.ItemType, isDefaultObject));
			formattedText.Append(BuildMethodBody(methodInfo, highlightParameter));
			formattedText.Append(BuildMethodFooter(methodInfo));

			if (bAppendDescription)
			{
				formattedText.Append(BuildGeneralHelpString(methodInfo.Description, false));
				formattedText.Append(BuildGeneralHelpLink(methodInfo.HelpLink));
			}

			return formattedText.ToString();
		}
		/// <summary>
		/// argumentIndex is 1-based, matching the keys of Arguments. A value of 0, a negative or
		/// one above Count skips the argument section and leaves only the optional method
		/// signature. When the signature is included, the same index is bolded inside it and two
		/// line breaks separate it from the argument detail.
		/// </summary>
		public static string FormatMethodArgumentInfo(InterfaceMemberDocInfo methodInfo, int argumentIndex, bool bAppendDescription, bool bAppendMethodDescription, bool bUseKeywordOptional)
		{
			StringBuilder formattedText = new StringBuilder();

			if (bAppendMethodDescription)
			{
				formattedText.Append(FormatMethodInfo(methodInfo, false, argumentIndex));
				formattedText.Append(@"<br/><br/>");
			}

			if (argumentIndex > 0 && argumentIndex <= methodInfo.Arguments.Count)
			{
				ArgumentDocInfo argInfo = methodInfo.Arguments[argumentIndex];
				if (argInfo != null)
				{
					// The argument detail honours bUseKeywordOptional, whereas the signature above
					// always uses the bracket form.
					formattedText.Append(BuildArgumentInfo(argInfo, bUseKeywordOptional));
					if (bAppendDescription)
					{
						formattedText.Append(BuildGeneralHelpString(argInfo.Description, false));
						formattedText.Append(BuildGeneralHelpLink(argInfo.HelpLink));
					}
				}
			}

			return formattedText.ToString();
		}

		public static string BuildMethodHeader(string Name, eItemType type)
		{
			return BuildMethodHeader(Name, type, false);
		}
		/// <summary>
		/// Unknown and any unlisted kind add no keyword, so only the name remains. A Property of
		/// the default object is labelled "Object" instead of "Property".
		/// </summary>
		public static string BuildMethodHeader(string Name, eItemType type, bool isDefaultObject)
		{
			string Typestring = "";
			switch (type)
			{
				case eItemType.Sub:
					Typestring += "Sub ";
					break;
				case eItemType.Property:
					if (isDefaultObject)
                    {
						Typestring += "Object ";
					}
					else
	                {
						Typestring += "Property ";
					}
					break;
				case eItemType.Variable:
					Typestring += "Variable ";
					break;
				case eItemType.Event:
					Typestring += "Event ";
					break;
				case eItemType.Function:
					Typestring += "Function ";
					break;
				case eItemType.Constant:
					Typestring += "Constant ";
					break;
				case eItemType.Unknown:
					Typestring += "";
					break;
			}
			Typestring = Typestring + @"<span style=""color:Blue; font-weight:bold;"">" + IntelliPrompt.EscapeMarkupText(Name) + "</span>";
			return Typestring;
		}

		public static string BuildMethodBody(InterfaceMemberDocInfo methodInfo)
		{
			return BuildMethodBody(methodInfo, -1);
		}
		/// <summary>
		/// Every kind other than Property, Variable and Constant gets parentheses, even with no
		/// arguments, as in "Foo()". Variables, constants and properties without arguments get
		/// none, while a property with arguments is shown like a call.
		/// </summary>
		public static string BuildMethodBody(InterfaceMemberDocInfo methodInfo, int highlightParameter)
		{
			StringBuilder formattedText = new StringBuilder();

			bool bIsProperty = false;

			// bIsProperty marks a property that takes arguments, so that it is parenthesised like
			// a call.
			if (methodInfo.ItemType == eItemType.Property &&
				methodInfo.Arguments != null &&
				methodInfo.Arguments.Count > 0)
			{
				bIsProperty = true;
			}

			if (methodInfo.ItemType != eItemType.Property && methodInfo.ItemType != eItemType.Variable && methodInfo.ItemType != eItemType.Constant || bIsProperty)
			{
				formattedText.Append("(");
			}

			if (methodInfo.Arguments.Count > 0)
			{
				// Arguments are walked by key from 1 to Count rather than in dictionary order, so
				// the output follows the Index values, and a missing key shows as a bold "???".
				// Example: keys {1, 3} give Count 2, so argument 1 is printed, then "???" for key
				// 2, and argument 3 is never reached.
				for (int ii = 1; ii <= methodInfo.Arguments.Count; ii++)
				{
					if (methodInfo.Arguments.ContainsKey(ii))
					{
						ArgumentDocInfo argInfo = methodInfo.Arguments[ii];

						if (highlightParameter == ii)
						{
							formattedText.Append("<b>");
						}

						formattedText.Append(BuildArgumentInfo(argInfo));

						if (highlightParameter == ii)
						{
							formattedText.Append("</b>");
						}
					}
					else
					{
						formattedText.Append("<b>???</b>");
					}

					// The separator depends only on position, so placeholders are comma-separated
					// as well.
					if (ii < methodInfo.Arguments.Count)
					{
						formattedText.Append(", ");
					}
				}
			}

			if (methodInfo.ItemType != eItemType.Property && methodInfo.ItemType != eItemType.Variable && methodInfo.ItemType != eItemType.Constant || bIsProperty)
			{
				formattedText.Append(")");
			}
			return formattedText.ToString();
		}

		public static string BuildMethodFooter(InterfaceMemberDocInfo methodInfo)
		{
			// A Void data type means there is no return value, so the footer is empty; otherwise
			// the type text comes from ConvertTypeInfoToString.
			return BuildMethodFooter(ConvertTypeInfoToString(methodInfo), methodInfo.IsArray, methodInfo.DataType != eDataType.Void);
		}
		/// <summary>
		/// For an array return type, "()" follows the type, as in " As T()". For arguments, "()"
		/// comes before " As" instead.
		/// </summary>
		public static string BuildMethodFooter(string TypRetVal, bool IsArrayRetVal, bool bHasRetVal)
		{
			string Typestring = "";

			if (bHasRetVal)
			{
				if (IsArrayRetVal)
				{
					Typestring = @" As " + IntelliPrompt.EscapeMarkupText(TypRetVal) + "()";
				}
				else
				{
					Typestring = @" As " + IntelliPrompt.EscapeMarkupText(TypRetVal);
				}
			}
			return Typestring;
		}

		public static string BuildArgumentInfo(ArgumentDocInfo argInfo)
		{
			return BuildArgumentInfo(argInfo, false);
		}
		/// <summary>
		/// An argument is rendered as header, name and footer. An optional ByRef argument gives
		/// "[ByRef name As T]" in bracket form and "Optional ByRef name As T" in keyword form (the
		/// name's span markup is omitted here).
		/// </summary>
		public static string BuildArgumentInfo(ArgumentDocInfo argInfo, bool bUseKeywordOptional)
		{
			StringBuilder formattedText = new StringBuilder();
			// The header expects a ByVal flag, hence the negated IsByRef.
			formattedText.Append(BuildArgumentHeader(!argInfo.IsByRef, argInfo.IsOptional, bUseKeywordOptional));
			formattedText.Append(BuildArgumentBody(argInfo.Name));
			formattedText.Append(BuildArgumentFooter(argInfo, bUseKeywordOptional));

			return formattedText.ToString();
		}

		public static string BuildArgumentHeader(bool isByVal, bool isOptional)
		{
			return BuildArgumentHeader(isByVal, isOptional, false);
		}

		/// <summary>
		/// The "[" opened here for an optional argument is closed by BuildArgumentFooter, so both
		/// must get the same isOptional and bUseKeywordOptional values. ByVal arguments get no
		/// keyword; only ByRef is spelled out.
		/// </summary>
		public static string BuildArgumentHeader(bool isByVal, bool isOptional, bool bUseKeywordOptional)
		{
			string Typestring = "";
			if (isOptional)
			{
				if (bUseKeywordOptional)
				{
					Typestring = "Optional ";
				}
				else
				{
					Typestring = "[";
				}
			}
			if (isByVal == true)
			{
				Typestring += "";
			}
			else
			{
				Typestring += @"ByRef ";
			}
			return Typestring;
		}
		public static string BuildArgumentBody(string Name)
		{
			return @"<span style="" color: green; font-weight: italic;"">" + IntelliPrompt.EscapeMarkupText(Name) + "</span>";
		}

		public static string BuildArgumentFooter(ArgumentDocInfo argInfo)
		{
			return BuildArgumentFooter(ConvertTypeInfoToString(argInfo), argInfo.IsArray, argInfo.IsOptional, false);
		}
		public static string BuildArgumentFooter(ArgumentDocInfo argInfo, bool bUseKeywordOptional)
		{
			return BuildArgumentFooter(ConvertTypeInfoToString(argInfo), argInfo.IsArray, argInfo.IsOptional, bUseKeywordOptional);
		}
		public static string BuildArgumentFooter(string Typ, bool IsArray, bool isOptional)
		{
			return BuildArgumentFooter(Typ, IsArray, isOptional, false);
		}
		/// <summary>
		/// Here "()" follows the argument name, giving "name() As T", which differs from the method
		/// footer.
		/// </summary>
		public static string BuildArgumentFooter(string Typ, bool IsArray, bool isOptional, bool bUseKeywordOptional)
		{
			string Typestring = "";
			if (IsArray)
			{
				Typestring = "() As " + IntelliPrompt.EscapeMarkupText(Typ);
			}
			else
			{
				Typestring = " As " + IntelliPrompt.EscapeMarkupText(Typ);
			}

			if (isOptional && !bUseKeywordOptional)
			{
				Typestring += @"]";
			}
			return Typestring;
		}

		/// <summary>
		/// Null or empty text yields an empty string, so callers can append the result
		/// unconditionally. Every call site in this class passes false, so the text is embedded as
		/// raw markup and the &lt;BR/&gt; breaks inserted by FormatDescription remain line breaks.
		/// </summary>
		public static string BuildGeneralHelpString(string text, bool escapeMarkupText)
		{
			if (String.IsNullOrEmpty(text))
			{
				return "";
			}
			if (escapeMarkupText)
			{
				return "<br/>" + @"<span style="" color: gray; font-weight: bold;"">" + EscapeMarkupText(text) + "</span>";
			}
			return "<br/>" + @"<span style="" color: gray; font-weight: bold;"">" + text + "</span>";
		}

		/// <summary>
		/// The link text comes from the InfoPopUpMoreLink resource and is escaped, while HelpLink
		/// is placed into the href as given. A null or empty HelpLink yields an empty string.
		/// </summary>
		public static string BuildGeneralHelpLink(string HelpLink)
		{
			StringBuilder strTxt = new StringBuilder();
			if (!String.IsNullOrEmpty(HelpLink))
			{
				strTxt.Append("<br/>");
				strTxt.Append(@"<A href=""");
				strTxt.Append(HelpLink);
				strTxt.Append(@""">");
				strTxt.Append(IntelliPrompt.EscapeMarkupText(Lang_AddOn_VBS.Resource.InfoPopUpMoreLink));
				strTxt.Append("</A>");
			}
			return strTxt.ToString();
		}

		/// <summary>
		/// For Dispatch, the resolved interface's friendly Name is used when PostResolveTypeInfo
		/// found one, otherwise the raw DataTypeTypeName. Void maps to an empty string, and any
		/// other value becomes the enum member name through ToString.
		/// </summary>
		public static String ConvertTypeInfoToString(TypDocInfo typInfo)
		{
			string retvalTyp = null;

			switch (typInfo.DataType)
			{
				case eDataType.Dispatch:
					{
						if (typInfo.InterfaceInfo != null)
						{
							retvalTyp = typInfo.InterfaceInfo.Name;
						}
						else
						{
							retvalTyp = typInfo.DataTypeTypeName;
						}
						break;
					}
				case eDataType.Void:
					retvalTyp = "";
					break;
				default:
					retvalTyp = typInfo.DataType.ToString();
					break;

			}
			return retvalTyp;
		}

		public static string EscapeMarkupText(string text)
		{
			return IntelliPrompt.EscapeMarkupText(text);
		}
	}
}
