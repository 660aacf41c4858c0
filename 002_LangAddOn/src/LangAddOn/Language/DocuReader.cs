/*
 * Reads member and interface documentation from an XML description file into plain objects that
 * the formatter consumes. DocuReader loads the file once and finds Interface and InterfaceMember
 * elements by case-insensitive name. Each child element of a match is handed, one at a time, to
 * ReadNode on a new info object. ReadNode is virtual: each subclass handles its own element names
 * and passes the rest to its base, down to ItemDocInfo for Description and HelpLink.
 * Dispatch-typed items resolve their interface by calling back into the same reader, so reading a
 * member can trigger further interface lookups.
 */
using System;
using System.Xml.XPath;
using LangAddOn.Interfaces;

namespace LangAddOn.Language
{
	/// <summary>
	/// Common base holding a name, description and help link, all starting as empty strings. Name
	/// is filled by the reader from an attribute or, for interfaces, from a FriendlyName element,
	/// never by this ReadNode.
	/// </summary>
	public class ItemDocInfo
	{
		public VBSAddOn.VBSContext Context
		{
			get;
			set;
		}
		public string Name = "";
		public string Description = "";
		public string HelpLink = "";

		public override string ToString()
		{
			return "<li>Name=" + Name + "</li>" +
				"<li>Description=" + Description + "</li>" +
				"</li>";
		}
		/// <summary>
		/// Element names are matched case-insensitively by upper-casing them; unrecognised elements
		/// are ignored at this level.
		/// </summary>
		internal virtual void ReadNode(XPathNavigator xPathNavigator, DocuReader reader)
		{
			switch (xPathNavigator.Name.ToUpper())
			{
				case "DESCRIPTION":
					this.Description = FormatDescription(xPathNavigator.Value);
					break;
				case "HELPLINK":
					this.HelpLink = xPathNavigator.Value;
					break;
			}
		}
		/// <summary>
		/// Inserts &lt;BR/&gt; after the first space found at or beyond each 65-character step, but
		/// only in the text before the first existing &lt;BR/&gt;, which is matched
		/// case-insensitively; text from that tag on is appended unchanged. Example: a
		/// 150-character text with spaces at 70 and 140 breaks after 70, then searches from
		/// 71+65=136 and breaks after 140, then appends the rest.
		/// </summary>
		internal virtual String FormatDescription(string descriptionRaw)
		{
			const int WordWrapDefaultDescription = 65;
			System.Text.StringBuilder description = new System.Text.StringBuilder(descriptionRaw.Length);

			if (!string.IsNullOrEmpty(descriptionRaw))
			{
				int posHTMLStart;
				posHTMLStart = descriptionRaw.IndexOf(@"<BR/>", 0, StringComparison.CurrentCultureIgnoreCase);

				if (-1 == posHTMLStart)
				{
					posHTMLStart = descriptionRaw.Length;
				}

				int searchStartIndex = 0;
				while (searchStartIndex + WordWrapDefaultDescription < posHTMLStart)
				{
					// When no further space exists, the loop stops and the remainder is appended
					// whole.
					int SpaceSearch = descriptionRaw.IndexOf(" ", searchStartIndex + WordWrapDefaultDescription);

					// Änderung 14.01.2013 da ansonten Exception
					if (-1 == SpaceSearch)
					{
						// Kein Leerzeichen gefunden
						break;
					}

					// A space beyond the first <BR/> would place the break inside the
					// pre-formatted part, so the segment is cut just before the tag instead, and
					// the tag then starts the remaining text.
					if (SpaceSearch > posHTMLStart)
					{
						// Vor dem HTML Zeichen sind keine Leerzeichen mehr
						SpaceSearch = posHTMLStart - 1;
					}
					description.Append(descriptionRaw.Substring(searchStartIndex, (SpaceSearch - searchStartIndex) + 1));
					description.Append("<BR/>");

					searchStartIndex = SpaceSearch + 1;
				}

				if (searchStartIndex < descriptionRaw.Length)
				{
					description.Append(descriptionRaw.Substring(searchStartIndex));
				}
			}
			else
			{
				description.Append(descriptionRaw);
			}
			return description.ToString();
		}
	}
	/// <summary>
	/// Adds data-type details. DATATYPE and DATATYPETYPENAME both call PostResolveTypeInfo, so the
	/// interface lookup runs whichever of the two elements comes first.
	/// </summary>
	public class TypDocInfo : ItemDocInfo
	{
		public eDataType DataType;
		public bool IsByRef;
		public bool IsArray;
		public string DataTypeTypeName = "";
		public InterfaceDocInfo InterfaceInfo
		{
			get { return m_InterfaceInfo; }
		}

		/// <summary>
		/// Set here by PostResolveTypeInfo. It stays null for non-Dispatch types, for an empty type
		/// name, for IDispatch, and when no Interface element matches.
		/// </summary>
		public InterfaceDocInfo m_InterfaceInfo;
		internal override void ReadNode(XPathNavigator xPathNavigator, DocuReader reader)
		{
			switch (xPathNavigator.Name.ToUpper())
			{
				case "ISBYREF":
					this.IsByRef = xPathNavigator.ValueAsBoolean;
					break;
				case "ISARRAY":
					this.IsArray = xPathNavigator.ValueAsBoolean;
					break;
				case "DATATYPE":
					// The value must match an eDataType member name, or Enum.Parse throws.
					eDataType dataType = (eDataType)Enum.Parse(typeof(eDataType), xPathNavigator.Value);
					this.DataType = dataType;
					this.PostResolveTypeInfo(reader);
					break;
				case "DATATYPETYPENAME":
					// A dotted name keeps only the part after the first dot, so "Lib.Widget"
					// becomes "Widget", and "a.b.c" keeps only "b".
					if (xPathNavigator.Value != null && xPathNavigator.Value.Contains("."))
					{
						String[] splvalue = xPathNavigator.Value.Split('.');
						this.DataTypeTypeName = splvalue[1];
					}
					else
					{
						this.DataTypeTypeName = xPathNavigator.Value;
					}
					this.PostResolveTypeInfo(reader);
					break;
				default:
					base.ReadNode(xPathNavigator, reader);
					break;
			}
		}
		internal void PostResolveTypeInfo(DocuReader reader)
		{
			// The comparison ignores case, so "idispatch" also counts as the generic type and is
			// not looked up.
			if (this.DataType == eDataType.Dispatch &&
					!String.IsNullOrEmpty(this.DataTypeTypeName) &&
					String.Compare(this.DataTypeTypeName, "IDispatch", true) != 0
				)
			{
				this.m_InterfaceInfo = reader.ReadInterfaceInfo(this.DataTypeTypeName);
			}
		}
	}
	/// <summary>
	/// Index is the argument's 1-based position and also its key in
	/// InterfaceMemberDocInfo.Arguments.
	/// </summary>
	public class ArgumentDocInfo : TypDocInfo
	{
		public int Index;
		public bool IsOptional;

		/// <summary>
		/// Requires a non-empty name, a positive Index and a DataType other than the zero enum
		/// value.
		/// </summary>
		public bool IsValid()
		{
			return this.Name.Length > 0 && this.Index > 0 && this.DataType != 0;
		}
		/// <summary>
		/// ISBYREF and ISARRAY are handled here again; data type elements still fall through to
		/// TypDocInfo.
		/// </summary>
		internal override void ReadNode(XPathNavigator xPathNavigator, DocuReader reader)
		{
			switch (xPathNavigator.Name.ToUpper())
			{
				case "INDEX":
					this.Index = xPathNavigator.ValueAsInt;
					break;
				case "ISBYREF":
					this.IsByRef = xPathNavigator.ValueAsBoolean;
					break;
				case "ISARRAY":
					this.IsArray = xPathNavigator.ValueAsBoolean;
					break;
				case "ISOPTIONAL":
					this.IsOptional = xPathNavigator.ValueAsBoolean;
					break;
				default:
					base.ReadNode(xPathNavigator, reader);
					break;
			}
		}
	}
	public class InterfaceMemberDocInfo : TypDocInfo
	{
		public eItemType ItemType;
		internal override void ReadNode(XPathNavigator xPathNavigator, DocuReader reader)
		{
			switch (xPathNavigator.Name.ToUpper())
			{
				case "ARGUMENTLIST":
					ProcessArgumentList(xPathNavigator, reader);
					break;
				case "ITEMTYPE":
					// ITEMTYPE must match an eItemType member name, or Enum.Parse throws.
					eItemType itemType = (eItemType)Enum.Parse(typeof(eItemType), xPathNavigator.Value);
					this.ItemType = itemType;
					break;
				default:
					base.ReadNode(xPathNavigator, reader);
					break;
			}
		}

		public System.Collections.Generic.Dictionary<int, ArgumentDocInfo> Arguments
		{
			get { return m_Arguments; }
		}

		#region private
		internal System.Collections.Generic.Dictionary<int, ArgumentDocInfo> m_Arguments = new System.Collections.Generic.Dictionary<int, ArgumentDocInfo>();
		/// <summary>
		/// Previously read arguments are cleared first, so a second ARGUMENTLIST element replaces
		/// the list rather than extending it. Only child elements named ARGUMENT are read.
		/// </summary>
		private void ProcessArgumentList(XPathNavigator argumentList, DocuReader reader)
		{
			if (argumentList != null)
			{
				if (argumentList.Name.ToUpper() == "ARGUMENTLIST")
				{
					m_Arguments.Clear();
					XPathNodeIterator iterateArguments = argumentList.SelectChildren(XPathNodeType.Element);
					while (iterateArguments.MoveNext())
					{
						string name = iterateArguments.Current.Name.ToUpper();
						if (name == "ARGUMENT")
						{
							ProcessArgument(iterateArguments.Current, reader);
						}
					}
				}
			}
		}
		private void ProcessArgument(XPathNavigator argument, DocuReader reader)
		{
			if (argument != null)
			{
				if (argument.Name.ToUpper() == "ARGUMENT")
				{
					ArgumentDocInfo argumentInfo = new ArgumentDocInfo();
					// The argument name comes from the Name attribute, which is empty when absent;
					// everything else comes from its child elements.
					argumentInfo.Name = argument.GetAttribute("Name", string.Empty);

					XPathNodeIterator iterateArgumentItems = argument.SelectChildren(XPathNodeType.Element);
					while (iterateArgumentItems.MoveNext())
					{
						argumentInfo.ReadNode(iterateArgumentItems.Current, reader);
					}

					this.AddArgumentInfo(argumentInfo);
				}
			}
		}
		/// <summary>
		/// For a duplicate Index, the first argument read is kept and later ones are dropped.
		/// Arguments without an INDEX element all share key 0, which the formatter's 1-based loop
		/// never prints.
		/// </summary>
		internal void AddArgumentInfo(ArgumentDocInfo argumentInfo)
		{
			if (!m_Arguments.ContainsKey(argumentInfo.Index))
			{
				m_Arguments.Add(argumentInfo.Index, argumentInfo);
			}
		}
		#endregion

		public override string ToString()
		{
			System.Text.StringBuilder str = new System.Text.StringBuilder(base.ToString());
			foreach (ArgumentDocInfo argInfo in this.m_Arguments.Values)
			{
				str.Append("<li>ParameterName = " + argInfo.Name + @"</li>");
			}
			return str.ToString();
		}
	}
	public class InterfaceDocInfo : ItemDocInfo
	{
		public string InternalName = "";
		public bool IncludeMemebers;
		/// <summary>
		/// FRIENDLYNAME sets the display Name, while the lookup key is kept separately in
		/// InternalName. MEMBERS is skipped, so members are read only one at a time through
		/// ReadMemberInfo.
		/// </summary>
		internal override void ReadNode(XPathNavigator xPathNavigator, DocuReader reader)
		{
			switch (xPathNavigator.Name.ToUpper())
			{
				case "FRIENDLYNAME":
					this.Name = xPathNavigator.Value;
					break;
				case "MEMBERS":
					break;
				default:
					base.ReadNode(xPathNavigator, reader);
					break;
			}
		}
	}
	public class DocuReader
	{
		#region private
		private XPathDocument m_xpDoc;
		private XPathNavigator m_xpNav;
		#endregion

		private String FileName;
		/// <summary>
		/// Loads the whole file at construction. Any failure while opening or parsing it is
		/// rethrown as NotSupportedException, and the original exception is dropped.
		/// </summary>
		public DocuReader(string fileName)
		{
			try
			{
				FileName = fileName;
				this.m_xpDoc = new XPathDocument(fileName);
				this.m_xpNav = m_xpDoc.CreateNavigator();
			}
			catch
			{
				throw new NotSupportedException("Docu Reader needs Valid description File");
			}
		}
		/// <summary>
		/// Returns null when no Interface element matches; when several match, only the first is
		/// read.
		/// </summary>
		public InterfaceDocInfo ReadInterfaceInfo(string name)
		{
			InterfaceDocInfo interfaceInfo = null;
			if (this.m_xpDoc != null)
			{
				XPathNodeIterator iterateInterface = this.FindInterface(name);

				if ((iterateInterface != null) && (iterateInterface.MoveNext()))
				{
					interfaceInfo = new InterfaceDocInfo();
					interfaceInfo.InternalName = name;
					XPathNodeIterator iterateChilds = iterateInterface.Current.SelectChildren(XPathNodeType.Element);
					while (iterateChilds.MoveNext())
					{
						interfaceInfo.ReadNode(iterateChilds.Current, this);
					}
				}
			}
			return interfaceInfo;
		}
		/// <summary>
		/// Returns null when the interface or member is not found. A miss is detected through the
		/// node type of Current: only an element is read, and the root or any other node type
		/// yields null.
		/// </summary>
		public InterfaceMemberDocInfo ReadMemberInfo(string interfaceName, string memberName)
		{
			InterfaceMemberDocInfo memberInfo = null;
			if (this.m_xpDoc != null)
			{
				XPathNodeIterator iterateMemeber = this.FindInterfaceMember(interfaceName, memberName);
				if (iterateMemeber != null)
				{
					iterateMemeber.MoveNext();
					if (iterateMemeber.Current != null)
					{
						if (iterateMemeber.Current.NodeType != XPathNodeType.Root)
						{
							if (iterateMemeber.Current.NodeType == XPathNodeType.Element)
							{
								memberInfo = new InterfaceMemberDocInfo();
								memberInfo.Name = iterateMemeber.Current.GetAttribute("Name", string.Empty);
								XPathNodeIterator iterateChilds = iterateMemeber.Current.SelectChildren(XPathNodeType.Element);
								while (iterateChilds.MoveNext())
								{
									memberInfo.ReadNode(iterateChilds.Current, this);
								}
							}
						}
					}
				}
			}
			return memberInfo;
		}

		#region private
		/// <summary>
		/// Both names are lower-cased and compared with Name attributes lower-cased through XPath
		/// translate, which makes the match case-insensitive for ASCII letters. The result is null
		/// when either name is null.
		/// </summary>
		XPathNodeIterator FindInterfaceMember(string interfaceName, string memberName)
		{
			XPathNodeIterator iterateInterfaceMember = null;
			if ((this.m_xpDoc != null) && (interfaceName != null) && (memberName != null))
			{
				iterateInterfaceMember = this.m_xpNav.Select("InterfaceList/Interface[translate(@Name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='" + interfaceName.ToLower() +
					"']/Members/InterfaceMember[translate(@Name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='" + memberName.ToLower() + "']");
			}
			return iterateInterfaceMember;
		}
		/// <summary>
		/// Uses the same case-insensitive match, applied to Interface elements only.
		/// </summary>
		XPathNodeIterator FindInterface(string interfaceName)
		{
			XPathNodeIterator iterateInterface = null;
			if (this.m_xpDoc != null)
			{
				iterateInterface = this.m_xpNav.Select("InterfaceList/Interface[translate(@Name,'ABCDEFGHIJKLMNOPQRSTUVWXYZ','abcdefghijklmnopqrstuvwxyz')='" + interfaceName.ToLower() + "']");
			}
			return iterateInterface;
		}
		#endregion
	}
}
