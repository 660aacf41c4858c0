/*
 * Works out what the text around a caret offset in a VBScript document refers to, and which object
 * type an expression has, so member lists, parameter info and tooltips can be shown.
 * GetContextBeforeOffset and GetContextAtOffset scan tokens backward with a TextStream and build a
 * context: a type plus a chain of items such as the names in a.b.c. ResolveForCode then walks the
 * parsed compilation unit and turns that chain into a TokenDefinition tree stored in
 * RootNodeDefinition. To type a variable, the resolver follows Set assignments, For Each loops,
 * ByRef parameters, function return values, the callers of a function, CreateObject calls and New
 * expressions. One StackCounter is passed by ref through the recursive helpers, and each wraps its
 * body in a StackCounterHelper built on it. The completion region fills the editor's member list
 * from the add-on's lists, the document's top-level classes and methods, and the variables and
 * parameters of the scopes around the caret.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Context;

using LangAddOn.Interfaces;
using LangAddOn.Language;
using LangAddOn.VBSAddOn.Ast;

namespace LangAddOn.VBSAddOn
{
	/// <summary>
	/// Context for one caret position. The base class holds the target offset, the context type and
	/// the item chain; this class adds the backward token scan that builds them and the AST search
	/// that resolves the chain into RootNodeDefinition.
	/// </summary>
	public class VBSContext : VBSBaseContext
	{
		/// <summary>
		/// Flags passed unchanged into every resolver call, so that a single request sees the same
		/// options at every recursion depth.
		/// </summary>
		public struct ContextParameters
		{
			public bool beforeOffset;
			/// <summary>
			/// When set, GetContextBeforeOffset does not step back over the token at the offset.
			/// While walking back, a comma or an identifier then also marks where the chain to
			/// resolve ends, which fits the caret sitting inside an argument list.
			/// </summary>
			public bool forParameterInfo;
			/// <summary>
			/// When set, ResolveCreateObjectType only resolves CreateObject calls whose literal
			/// argument, upper-cased, appears in sgKnownInterfaceTooltips; any other ProgID yields
			/// no type.
			/// </summary>
			public bool toolTip;
		}

		// Token ids of the VBScript lexer
		private const int DefaultLexicalStateId = VBSLexicalStateID.Default;
		/// <summary>
		/// Token ids compared with TextStream tokens by the backward scans. Keyword ids are tested
		/// in FindTargetTextRange as an open range that lies strictly between
		/// TokenKeywordRangeStart and TokenKeywordRangeEnd.
		/// </summary>
		private const int TokenWhitespace = VBSTokenID.Whitespace;
		private const int TokenLineTerminator = VBSTokenID.LineTerminator;
		private const int TokenCommentStart = VBSTokenID.SingleLineComment;
		private const int TokenCommentText = 5;
		private const int TokenDecimalIntegerLiteral = VBSTokenID.DecimalIntegerLiteral;
		private const int TokenHexadecimalIntegerLiteral = VBSTokenID.HexadecimalIntegerLiteral;
		private const int TokenRealLiteral = 11;
		private const int TokenDateLiteral = 12;
		private const int TokenStringStart = 13;
		private const int TokenStringLiteral = VBSTokenID.StringLiteral;
		private const int TokenStringEnd = 15;
		private const int TokenIdentifier = VBSTokenID.Identifier;
		private const int TokenKeywordRangeStart = VBSTokenID.KeywordStart;
		private const int TokenBlockKeyword = 23;
		private const int TokenMe = 43;
		private const int TokenStatementKeyword = 51;
		private const int TokenNew = VBSTokenID.New;
		private const int TokenScriptInclude = VBSTokenID.ScriptInclude;
		private const int TokenKeywordRangeEnd = VBSTokenID.KeywordEnd;
		private const int TokenComma = 88;
		private const int TokenCloseParenthesis = VBSTokenID.CloseParenthesis;
		private const int TokenDot = VBSTokenID.Dot;
		private const int TokenMinus = VBSTokenID.Subtraction;
		private const int TokenIncludeStart = 105;

		// Values of library enumerations used by the resolver
		private const DotNetContextItemType NumericLiteralItemType = DotNetContextItemType.Number;
		private const DotNetContextItemType StringLiteralItemType = DotNetContextItemType.String;
		/// <summary>
		/// Set statements parse as ObjectAssignment. FindTokenPointerIndirection hands only
		/// assignments with this operator type to ResolveSetExpressionType; it searches any other
		/// assignment recursively for nested ones.
		/// </summary>
		private const OperatorType AssignOperatorType = OperatorType.ObjectAssignment;
		private const ParameterModifiers ByRefParameterModifier = ParameterModifiers.ByRef;
		private const Modifiers PrivateModifier = Modifiers.Private;
		private const DotNetNodeType SimpleNameNodeType = DotNetNodeType.SimpleName;

		// Image indexes of the member list
		private const int ParameterImageIndex = (int)IntelliHelper.eStyle.VBSMethodArgument;
		private const int MethodImageIndex = (int)IntelliHelper.eStyle.VBSMethod;
		private const int ClassImageIndex = (int)IntelliHelper.eStyle.VBSClass;
		private const int GlobalVariableImageIndex = (int)IntelliHelper.eStyle.DDGlobalVariable;

		/// <summary>
		/// Context with no type and no items. It is returned for carets in comments or strings, and
		/// for tokens that start no chain that can be resolved.
		/// </summary>
		internal VBSContext(int targetOffset) : this(targetOffset, VBSContextType.None, null)
		{
		}

		internal VBSContext(int targetOffset, VBSContextType type, ArrayList items) : base(targetOffset, type, items)
		{
		}

		/// <summary>
		/// Builds the context for the text just left of offset, as used for completion after a dot
		/// or for parameter info, and then resolves it. It returns null when the token is not in
		/// the default lexical state. When nothing marks the start of a chain, the result is an
		/// AnyCode context.
		/// </summary>
		internal static VBSContext GetContextBeforeOffset(Document document, int offset, VBSCompilationUnit compilationUnit, VBSContext.ContextParameters CP)
		{
			VBSContext vbsContext = null;
			TextStream textStreamAtOffset = document.GetTextStream(offset);
			// Except for parameter info, the stream is moved onto the token before the caret. If
			// offset sits exactly on a token start, that token lies to the right, so the previous
			// one is read; otherwise the stream rewinds to the start of the token that contains
			// offset.
			if( !CP.forParameterInfo )
			{
				if (offset == textStreamAtOffset.Token.StartOffset)
				{
					textStreamAtOffset.ReadTokenReverse();
				}
				else
				{
					textStreamAtOffset.Offset = textStreamAtOffset.Token.StartOffset;
				}
			}
			int paramStart = -1;

			if (textStreamAtOffset.Token.LexicalStateID == DefaultLexicalStateId)
			{
				switch( textStreamAtOffset.Token.ID )
				{
				// A caret inside a comment or a string gets an empty context, so no member list or
				// type is computed there.
				case TokenCommentStart:
				case TokenCommentText:
				case TokenStringStart:
				case TokenStringLiteral:
				case TokenStringEnd:
					return new VBSContext(offset);
				}


				// Holds the range of the identifier, Me or script-include token under the caret,
				// and stays TextRange.Deleted otherwise. It is later stored as
				// InitializationTextRange, and for parameter info it also gives the fallback end
				// of the chain.
				TextRange invokeExpressionRange = TextRange.Deleted;
				if (textStreamAtOffset.Token.ID == TokenIdentifier || textStreamAtOffset.Token.ID == TokenMe || textStreamAtOffset.Token.ID == TokenScriptInclude)
				{
					invokeExpressionRange = textStreamAtOffset.Token.TextRange;
					textStreamAtOffset.ReadTokenReverse();
				}

				// oldAtStart keeps the state from before each step. The loop therefore makes one
				// more pass after the stream first reaches the document start, so the first token
				// of the document is examined too, and it then stops. A stream that begins at the
				// start makes no pass at all.
				bool oldAtStart = textStreamAtOffset.IsAtDocumentStart;
				while (!oldAtStart || !textStreamAtOffset.IsAtDocumentStart)
				{
					oldAtStart = textStreamAtOffset.IsAtDocumentStart;					
					// A dot means member access. paramStart is set one character before the stream
					// offset, so that GetContextForCode builds the chain for the expression to the
					// left of the dot.
					if (textStreamAtOffset.Token.ID == TokenDot)
					{
						paramStart = textStreamAtOffset.Offset - 1;
						break;
					}
					// New starts a creation expression. Starting GetContextForCode on New's own
					// first character makes it return a NewObjectDeclaration context.
					if (textStreamAtOffset.Token.ID == TokenNew)
					{
						paramStart = textStreamAtOffset.Token.StartOffset;
						break;
					}
					// For parameter info, a comma or an identifier to the left of the caret ends
					// the walk. For an identifier, its end offset starts the chain, so the call
					// target left of an argument list is resolved.
					if (CP.forParameterInfo && textStreamAtOffset.Token.ID == TokenComma)
					{
						paramStart = textStreamAtOffset.Offset - 1;
						break;
					}
					if (CP.forParameterInfo && textStreamAtOffset.Token.ID == TokenIdentifier)
					{
						paramStart = textStreamAtOffset.Token.EndOffset;
						break;
					}
					// Any other token that is not whitespace stops the walk and leaves paramStart
					// at -1, which keeps the AnyCode context.
					if (textStreamAtOffset.Token.ID != TokenWhitespace)
					{
						break;
					}
					textStreamAtOffset.ReadTokenReverse();
				}
				// For parameter info with no marker found, the chain starts at the last character
				// of the identifier under the caret.
				if (paramStart == -1 && CP.forParameterInfo && invokeExpressionRange != TextRange.Deleted)
				{
					paramStart = invokeExpressionRange.EndOffset - 1;
				}
				vbsContext = new VBSContext(offset, VBSContextType.AnyCode, null);
				if (paramStart >= 0)
				{
					vbsContext = VBSContext.GetContextForCode(document, paramStart);
				}
				vbsContext.InitializationTextRange = invokeExpressionRange;
				StackCounter counter = new StackCounter();
				// The context is resolved even when it stayed AnyCode; ResolveForCode then only
				// records the compilation unit and the containing node.
				vbsContext.ResolveForCode(ref counter, document, offset, compilationUnit, CP);
			}
			return vbsContext;
		}

		/// <summary>
		/// Builds and resolves the context for the token that contains offset, for example for a
		/// tooltip over an identifier. Starting at the token's last character makes
		/// GetContextForCode take the whole token together with the chain to its left. It returns
		/// null outside the default lexical state.
		/// </summary>
		internal static VBSContext GetContextAtOffset(Document document, int offset, VBSCompilationUnit compilationUnit, VBSContext.ContextParameters CP)
		{
			VBSContext vbsContext = null;
			IToken tokenAtOffset = document.Tokens.GetTokenAtOffset(offset);
			if (tokenAtOffset.LexicalStateID == DefaultLexicalStateId)
			{
				int offset2 = tokenAtOffset.EndOffset - 1;
				vbsContext = VBSContext.GetContextForCode(document, offset2);
				StackCounter counter = new StackCounter();
				vbsContext.ResolveForCode(ref counter, document, offset2, compilationUnit, CP);
			}
			return vbsContext;
		}

		/// <summary>
		/// Scans backward from offset to find the expression that ends there. It returns a context
		/// whose type depends on the last token of that expression and on the tokens before it, and
		/// whose items are the names of an a.b.c chain ordered left to right.
		/// </summary>
		private static VBSContext GetContextForCode(Document document, int offset)
		{
			VBSContextType contextType = VBSContextType.None;
			TextStream textStreamAtOffset = document.GetTextStream(offset);
			int startOffset = textStreamAtOffset.Token.StartOffset;
			textStreamAtOffset.Offset = startOffset;
	
			bool flag = false;
			int tokenId;
			// Whitespace is skipped, and a closing parenthesis jumps to its matching opening one
			// and then one token further left. So for "foo(1, 2)" the scan stops on foo, and a
			// chain can end in a call.
			while (!textStreamAtOffset.IsAtDocumentStart)
			{
				tokenId = textStreamAtOffset.Token.ID;

				if (tokenId == TokenWhitespace)
				{
					textStreamAtOffset.ReadTokenReverse();
					continue;
				}
				if (tokenId == TokenCloseParenthesis)
				{
					textStreamAtOffset.GoToPreviousMatchingToken(textStreamAtOffset.Token);
					textStreamAtOffset.ReadTokenReverse();
					continue;
				}
				flag = true;
				if (flag)
				{
					break;
				}
			}
			// Item for the token where the scan stopped. Whether it is used depends on that
			// token's kind below.
			VBSContextItem vbsContextItem = new VBSContextItem(textStreamAtOffset.Token.TextRange, textStreamAtOffset.Document.GetTokenText(textStreamAtOffset.Token));

			ArrayList arrayList = new ArrayList();
			tokenId = textStreamAtOffset.Token.ID;

			switch (tokenId)
			{
			// The scan stopped on blank space, so the context has no items. If, after one
			// character is read from offset, the stream is on a dot, the scan back from there sets
			// StartsWithDot: a literal or an identifier to the left means the dot follows an
			// expression, while any other token means the dot starts the expression.
			case TokenWhitespace:
			case TokenLineTerminator:
				VBSContext vbsContext = new VBSContext(startOffset);
				textStreamAtOffset.Offset = offset;
				textStreamAtOffset.ReadCharacter();
				if (textStreamAtOffset.Token.ID == TokenDot)
				{
					while (!textStreamAtOffset.IsAtDocumentStart)
					{
						flag = false;
						textStreamAtOffset.ReadTokenReverse();
						switch (textStreamAtOffset.Token.ID)
						{
						case TokenDecimalIntegerLiteral:
						case TokenHexadecimalIntegerLiteral:
						case TokenRealLiteral:
						case TokenDateLiteral:
						case TokenStringLiteral:
						case TokenIdentifier:
							flag = true;
							break;
						case TokenWhitespace:
							break;
						default:
							vbsContext.StartsWithDot = true;
							flag = true;
							break;
						}
						if (flag)
						{
							break;
						}
					}
				}
				return vbsContext;

			// A number becomes a single Number item. A minus token right before the literal is
			// folded into its text, so "-5" yields the item text "-5". With whitespace in between,
			// the minus is not seen.
			case TokenDecimalIntegerLiteral:
				vbsContextItem.Type = NumericLiteralItemType;
				arrayList.Add(vbsContextItem);
				if (!textStreamAtOffset.IsAtDocumentStart && textStreamAtOffset.PeekTokenReverse().ID == TokenMinus)
				{
					vbsContextItem.Text = "-" + vbsContextItem.Text;
				}
				return new VBSContext(startOffset, VBSContextType.DecimalIntegerLiteral, arrayList);

			case TokenHexadecimalIntegerLiteral:
				vbsContextItem.Type = NumericLiteralItemType;
				arrayList.Add(vbsContextItem);
				if (!textStreamAtOffset.IsAtDocumentStart && textStreamAtOffset.PeekTokenReverse().ID == TokenMinus)
				{
					vbsContextItem.Text = "-" + vbsContextItem.Text;
				}
				return new VBSContext(startOffset, VBSContextType.HexadecimalIntegerLiteral, arrayList);

			// An identifier or Me is the rightmost link of a chain. The context becomes
			// ObjectAccess, and the switch is left so that the loop below can collect the names to
			// its left.
			case TokenIdentifier:
			case TokenMe:
				if (contextType == VBSContextType.None)
				{
					contextType = VBSContextType.ObjectAccess;
				}
				arrayList.Add(vbsContextItem);
				break;

			// A script include or a New keyword immediately gives a typed context with no items;
			// the names after them are not collected.
			case TokenScriptInclude:
				return new VBSContext(startOffset, VBSContextType.ScriptIncludeDeclaration, null);

			case TokenNew:
				return new VBSContext(startOffset, VBSContextType.NewObjectDeclaration, null);

			// A string literal becomes a single String item, so members are resolved as for a
			// string value.
			case TokenStringLiteral:
				vbsContextItem.Type = StringLiteralItemType;
				arrayList.Add(vbsContextItem);
				return new VBSContext(startOffset, VBSContextType.StringLiteral, arrayList);

			default:
				return new VBSContext(startOffset);
			}

			// Collects the names to the left of the rightmost item. Whitespace and comments are
			// skipped, but a line terminator falls to the default case and ends the chain, so a
			// chain never spans lines. startsWithDot records whether a dot was read since the last
			// name, and an identifier joins the chain only in that case.
			flag = false;
			bool startsWithDot = textStreamAtOffset.Token.ID == TokenDot;
			while (!textStreamAtOffset.IsAtDocumentStart)
			{
				IToken token = textStreamAtOffset.ReadTokenReverse();
				if (!token.IsWhitespace && !token.IsComment || token.ID == TokenLineTerminator)
				{
					switch (token.ID)
					{
					// An argument list is stepped over without resetting startsWithDot. For
					// "a.b(1).c", starting at c the scan reads the dot, skips "(1)", inserts b and
					// then a, which gives the items a, b, c.
					case TokenCloseParenthesis:
						textStreamAtOffset.GoToPreviousMatchingToken(textStreamAtOffset.Token);
						continue;
					// A dot with no name between it and the previous dot ends the scan. A first
					// dot only sets startsWithDot and goes on reading leftward.
					case TokenDot:
						if (startsWithDot)
						{
							flag = true;
						}
						else
						{
							startsWithDot = true;
							continue;
						}
						break;
					// After two steps back over tokens that are not whitespace or comments, the
					// type becomes ScriptIncludeDeclaration if the next token is a script include,
					// and the scan ends either way.
					case TokenIncludeStart:
						textStreamAtOffset.GoToPreviousNonWhitespaceOrCommentToken();
						textStreamAtOffset.GoToPreviousNonWhitespaceOrCommentToken();
						if (!textStreamAtOffset.IsAtDocumentEnd && textStreamAtOffset.PeekToken().ID == TokenScriptInclude)
						{
							contextType = VBSContextType.ScriptIncludeDeclaration;
						}
						flag = true;
						break;
					case TokenIdentifier:
						// An identifier without a dot to its right is not part of the chain. It
						// is not added, and the scan then stops.
						if (!startsWithDot)
						{
							flag = true;
							break;
						}
						if (contextType == VBSContextType.None)
						{
							contextType = VBSContextType.ObjectAccess;
						}
						arrayList.Insert(0, new VBSContextItem(token.TextRange, textStreamAtOffset.Document.GetTokenText(token)));
						break;
					// A script include to the left turns the whole chain into an include
					// declaration; the stream goes back to the first token the scan stopped on.
					case TokenScriptInclude:
						textStreamAtOffset.Offset = startOffset;
						contextType = VBSContextType.ScriptIncludeDeclaration;
						flag = true;
						break;
					case TokenNew:
						contextType = VBSContextType.NewObjectDeclaration;
						flag = true;
						break;
					// A block or statement keyword resets the type to None even when names were
					// collected. ResolveForCode acts only on ObjectAccess, so nothing is then
					// resolved.
					case TokenBlockKeyword:
					case TokenStatementKeyword:
						contextType = VBSContextType.None;
						flag = true;
						break;
					// A string literal left of a dot is inserted with the text "System.String", so
					// the chain is typed as a string, and the scan stops.
					case TokenStringLiteral:
						arrayList.Insert(0, new VBSContextItem(StringLiteralItemType, token.TextRange, "System.String"));
						flag = true;
						break;
					case TokenComma:
						flag = true;
						break;
					default:
						flag = true;
						break;
					}
					// Reset after every token that was handled, so a name counts as chained only
					// when a dot was read directly after it.
					startsWithDot = false;
					if (flag)
					{
						break;
					}
				}
			}
			return new VBSContext(startOffset, contextType, arrayList)
			{
				StartsWithDot = startsWithDot
			};
		}

		/// <summary>
		/// Sets CompilationUnit and ContainingNode and, for ObjectAccess contexts,
		/// RootNodeDefinition. It first resolves the AST node just before offset with
		/// ResolveRootToken. If that fails, it resolves the first item's name, in turn through the
		/// add-on's known identifiers, through assignments anywhere in the compilation unit and
		/// then in the containing node, and builds the rest of the chain from the items. Without a
		/// compilation unit, nothing is resolved.
		/// </summary>
		private void ResolveForCode(ref StackCounter counter, Document document, int offset, VBSCompilationUnit compilationUnit, VBSContext.ContextParameters CP)
		{
			using (new StackCounterHelper(ref counter))
			{
				this.CompilationUnit = compilationUnit;
				if (compilationUnit != null)
				{
					this.ContainingNode = compilationUnit.GetContainingNode(this.TargetOffset);
					IAstNode definingNode = null;
					if (this.TargetItem != null)
					{
						// The defining node is searched at offset - 1, so a caret right after a
						// name finds the node of that name rather than the one that follows it.
						definingNode = VBSContext.FindDefiningNode(ref counter, compilationUnit, offset - 1);
					}
					if (base.Type == VBSContextType.ObjectAccess)
					{
						bool flag = false;

						if (this.ContainingNode != null && definingNode != null && this.TargetItem != null)
						{
							TokenDefinition rootTokenDefinition = null;
							if (document.LanguageData is LanguageVBSAddon)
							{
								flag = VBSContext.ResolveRootToken(ref counter, document, definingNode, this.TargetItem, out rootTokenDefinition, CP);
								if (flag && rootTokenDefinition != null)
								{
									// Remove all definitions behind the cursor
									TokenDefinition td2 = rootTokenDefinition.GetLast();
									// Walks up from the deepest definition through ParentToken,
									// removing each one whose TokenPos is at or after offset on
									// the caret's line, so members written right of the caret do
									// not count. The walk stops at the first such definition on
									// another line; a TokenPos of -1 means no source position and
									// is kept. For "x.a.b" with the caret after "x.a.", b is
									// removed.
									while( td2 != null )
									{
										if( td2.TokenPos != -1 && td2.TokenPos >= offset )
										{
											DocumentPosition docPos = document.OffsetToPosition(offset);
											DocumentPosition tmpPos = document.OffsetToPosition(td2.TokenPos);
											if( tmpPos.Line != docPos.Line )
												break;
											TokenDefinition tmp = td2;
											td2 = td2.ParentToken;
											tmp.RemoveMeFromTree();
										}
										else
										{
											td2 = td2.ParentToken;
										}
									}

									if (flag)
									{
										this.RootNodeDefinition = rootTokenDefinition;
										// When the resolved node sits in a MemberAccess as the
										// child at index 1 and the child at index 0 is an
										// invocation, the last definition is marked as a method
										// carrying the invocation's argument count. A
										// QualifiedIdentifier whose text is not a single dot ends
										// the check.
										if (definingNode.ParentNode is MemberAccess)
										{
											MemberAccess mAccess = definingNode.ParentNode as MemberAccess;                                    
											for (int currentChildNode = mAccess.ChildNodeCount - 1; currentChildNode >= 0; currentChildNode--)
											{
												if (mAccess.ChildNodes[currentChildNode] == definingNode)
												{
													QualifiedIdentifier qid = definingNode as QualifiedIdentifier;
													if( qid != null && string.Compare(qid.Text, ".") != 0 )
													{
														break;
													}

													if (currentChildNode == 1)
													{
														IAstNode currentVBSExpression = mAccess.ChildNodes[currentChildNode - 1];
														if (currentVBSExpression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression)
														{
															ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression invocationExpression = currentVBSExpression as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression;
															int paramCount = 0;
															if( invocationExpression.Arguments != null )
																paramCount = invocationExpression.Arguments.Count;															
															RootNodeDefinition.GetLast().ParameterCount = paramCount;
															RootNodeDefinition.GetLast().IsMethod = true;
														}
													}

												}
											}
										}
									}
								}
							}
						}

						if (!flag)
						{
							string simpleAccessName = null;
							VBSContextItem contextItem = this.Items[0];
							if (contextItem != null && contextItem.Text != null)
							{
								TokenDefinition rootToken = null;
								// Known identifiers are looked up by the upper-cased name, so
								// "fso" and "FSO" resolve alike.
								simpleAccessName = contextItem.Text.ToUpper();
								LanguageVBSAddon languageAddon = document.LanguageData as LanguageVBSAddon;
								VBSSyntaxLanguage syntaxLanguage = document.Language as VBSSyntaxLanguage;
								flag = languageAddon.IsKnownIdentifierType(syntaxLanguage.Editor, simpleAccessName, out rootToken);
								if (!flag)
								{
									SimpleName searchName = new SimpleName(simpleAccessName, default(TextRange));
									// The compilation unit is searched before the containing node.
									// A Set found at the document level therefore wins over a
									// local one with the same name.
									flag = VBSContext.FindTokenPointerIndirection(ref counter, document, compilationUnit, searchName, out rootToken, CP);
								}
								if (!flag && this.ContainingNode != null)
								{
									SimpleName searchName2 = new SimpleName(simpleAccessName, default(TextRange));
									flag = VBSContext.FindTokenPointerIndirection(ref counter, document, this.ContainingNode, searchName2, out rootToken, CP);
								}
								if (flag)
								{
									// Each item becomes a TokenDefinition that is flagged as a
									// method when an opening parenthesis follows its text,
									// directly or after whitespace, before the caret. Item 0 only
									// passes its method flag to the last definition of the
									// resolved root; later items are added as children of the
									// current last definition. So x.Open(1).Name becomes root,
									// then Open as a method, then Name.
									for (int n = 0; n < this.Items.Length; n++)
									{
										contextItem = this.Items[n];
										if (contextItem != null)
										{
											TokenDefinition tk = new TokenDefinition(contextItem.Text);
											TokenDefinition tdChild = tk;

											int nSearchOffset = contextItem.TextRange.EndOffset;
											TextStream ts = document.GetTextStream(nSearchOffset);
											if (ts.Character == '(' || ts.GoToNextNonWhitespaceToken())
											{
												if (ts.Character == '(' && ts.Offset < offset)
												{
													tdChild.IsMethod = true;
												}
											}
											if (n == 0)
											{
												rootToken.GetLast().IsMethod = rootToken.GetLast().IsMethod || tdChild.IsMethod;
											}
											else
											{
												rootToken.GetLast().AddChild(tdChild);
											}
										}
									}
									this.RootNodeDefinition = rootToken;
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// Depth-first search for the deepest node that contains offset. At each level the first
        /// child containing it is taken and searched further. The result is null when no child of
        /// startAstNode contains offset, and that child itself when its own children do not contain
        /// it.
        /// </summary>
        private static IAstNode FindDefiningNode(ref StackCounter counter, IAstNode startAstNode, int offset)
        {
            using( new StackCounterHelper(ref counter) )
            {
			    IAstNode definingNode = null;
			    foreach (IAstNode iAstNode in startAstNode.ChildNodes)
			    {
				    if (iAstNode.Contains(offset))
				    {
					    definingNode = iAstNode;
					    if (iAstNode.ChildNodeCount <= 0)
					    {
						    break;
					    }
					    IAstNode astNode = VBSContext.FindDefiningNode(ref counter, iAstNode, offset);
					    if (astNode == null)
					    {
						    break;
					    }
					    definingNode = astNode;
					    break;
				    }
			    }
			    return definingNode;
            }
		}

		/// <summary>
		/// Resolves the chain that searchNode belongs to, starting at the enclosing MemberAccess,
		/// or at searchNode itself when it is one. FindFirstNode gives the leftmost SimpleName plus
		/// the member names to its right. The leftmost name is typed by ResolveRightExpression, the
		/// member names are added under it, and ResolveChildTokenType then types members that
		/// belong to script classes. It fails when the leftmost name cannot be typed.
		/// </summary>
		private static bool ResolveRootToken(ref StackCounter counter, Document document, IAstNode searchNode, DotNetContextItem TargetItem, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = false;
				rootTokenDefinition = null;
				SimpleName simpleNameAtRoot = searchNode as SimpleName;
				TokenDefinition completeTokenDef = null;
				IAstNode maybeMemberAccess = searchNode;
				if (!(maybeMemberAccess is MemberAccess))
				{
					maybeMemberAccess = searchNode.ParentNode;
				}
				simpleNameAtRoot = VBSContext.FindFirstNode(ref counter, maybeMemberAccess, out completeTokenDef);
				bool methodFound = false;
				// The leftmost name is a method when its parent is the invocation that calls it,
				// as in GetObj().Name.
				if (simpleNameAtRoot != null && simpleNameAtRoot.ParentNode != null && simpleNameAtRoot.ParentNode is InvocationExpression)
				{
					methodFound = true;
				}
				
				if (simpleNameAtRoot != null)
				{
					flag = VBSContext.ResolveRightExpression(ref counter, document, simpleNameAtRoot, out rootTokenDefinition, CP);
					if (flag && rootTokenDefinition != null)
					{
						rootTokenDefinition.GetLast().IsMethod |= methodFound;
						if (completeTokenDef != null)
						{
							rootTokenDefinition.GetLast().AddChild(completeTokenDef);
						}
						VBSCompilationUnit vbsCompilationUnit = simpleNameAtRoot.RootNode as VBSCompilationUnit;
						VBSContext.ResolveChildTokenType(ref counter, document, vbsCompilationUnit, rootTokenDefinition, CP);
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Types the child of a definition that comes from a class declared in the script. It finds
		/// the class by ClassID, finds the child's name among the class members that can return a
		/// value, and copies that member's resolved return type onto the child. It then recurses on
		/// the child, so for a.b.c it types b and then c within b's class. It returns false as soon
		/// as the class, the member or its return type is not found.
		/// </summary>
		private static bool ResolveChildTokenType(ref StackCounter counter, Document document, VBSCompilationUnit compilationUnit, TokenDefinition currentTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = false;
				if (currentTokenDefinition.LibrarySourceType == TokenDefinition.LibSource.eVBSClassBased && currentTokenDefinition.HasChild())
				{
					string className = currentTokenDefinition.ClassID;
					VBSClassDeclaration definingClass = null;
					if (VBSContext.FindClassDefinition(ref counter, compilationUnit, className, out definingClass))
					{
						VBSMethodeBaseType vbsFunction = null;
						SimpleName searchName = new SimpleName(currentTokenDefinition.ChildToken.TokenText, TextRange.Deleted);
						if (VBSContext.FindFunctionInContext(ref counter, searchName, true, definingClass, out vbsFunction))
						{
							TokenDefinition typeDefinition = null;
							if (VBSContext.ResolveFunctionReturnType(ref counter, document, vbsFunction, out typeDefinition, CP))
							{
								currentTokenDefinition.ChildToken.LibrarySource = typeDefinition.LibrarySource;
								currentTokenDefinition.ChildToken.LibrarySourceType = typeDefinition.LibrarySourceType;
								currentTokenDefinition.ChildToken.DefinedInInterface = typeDefinition.DefinedInInterface;
								currentTokenDefinition.ChildToken.ClassID = typeDefinition.ClassID;
								currentTokenDefinition.ChildToken.TlbReader = typeDefinition.TlbReader;
								currentTokenDefinition.ChildToken.TypelibHierachyInfo = typeDefinition.TypelibHierachyInfo;
								currentTokenDefinition.ChildToken.VtType = typeDefinition.VtType;
								
								// A return type that is itself a chain, such as a property
								// returning x.Items, has its remaining links inserted after the
								// child, so they are resolved in turn.
								TokenDefinition childTd = typeDefinition.ChildToken;
								if( childTd != null )
								{
									currentTokenDefinition.ChildToken.InsertTreeAfter(childTd);
								}
								flag = true;
								flag |= VBSContext.ResolveChildTokenType(ref counter, document, compilationUnit, currentTokenDefinition.ChildToken, CP);
							}
						}
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Returns the leftmost SimpleName of a chain by following the first child of MemberAccess
		/// nodes and the callee of InvocationExpression nodes. On the way back, each MemberAccess
		/// adds a definition for its member name, skipping ".", so for a.b(1).c the extra chain is
		/// b then c. b keeps its source position and the call's argument count, and it is flagged
		/// as a method when that count is above zero.
		/// </summary>
		internal static SimpleName FindFirstNode(ref StackCounter counter, IAstNode searchNode, out TokenDefinition additionalTokenDefinition)
		{
			using( new StackCounterHelper(ref counter) )
			{
				SimpleName firstNode = null;
				additionalTokenDefinition = null;
				if (searchNode != null)
				{
					if (searchNode is MemberAccess)
					{
						if (searchNode.ChildNodeCount > 0)
						{
							IAstNode currentNode = searchNode.ChildNodes[0];
							firstNode = VBSContext.FindFirstNode(ref counter, currentNode, out additionalTokenDefinition);
						}
					}
					else if (searchNode is InvocationExpression)
					{
						firstNode = VBSContext.FindFirstNode(ref counter, ((InvocationExpression)searchNode).Expression, out additionalTokenDefinition);
					}
				}
				if (searchNode is SimpleName)
				{
					firstNode = (searchNode as SimpleName);
				}
				else if (searchNode is MemberAccess)
				{
					MemberAccess mAccess = searchNode as MemberAccess;
					string strName = mAccess.MemberName.Text;
					if( strName != "." )
					{
						TokenDefinition td2 = new TokenDefinition(strName);
						td2.TokenPos = mAccess.MemberName.StartOffset;
						InvocationExpression invExp = mAccess.ParentNode as InvocationExpression;
						if (mAccess.ParentNode != null && invExp != null)
						{
							td2.ParameterCount = 0;
							if( invExp.Arguments != null )
							{
								td2.ParameterCount = invExp.Arguments.Count;
								if (invExp.Arguments.Count > 0)
								{
									td2.IsMethod = true;
								}
							}
						}
						if (additionalTokenDefinition == null)
						{
							additionalTokenDefinition = td2;
						}
						else
						{
							additionalTokenDefinition.GetLast().AddChild(td2);
						}

					}
				}
				return firstNode;
			}
		}

		/// <summary>
		/// Searches the children of containingNode in document order for where the variable
		/// SearchNode gets its object, and returns on the first success. Set assignments to it are
		/// resolved directly; passing it to a ByRef parameter of a script function is followed into
		/// that function under the parameter's name; a For Each over it resolves the collection.
		/// Other nodes are searched recursively, except declarations, member accesses, qualified
		/// identifiers, comments and type references, so nested function and class bodies are not
		/// entered.
		/// </summary>
		private static bool FindTokenPointerIndirection(ref StackCounter counter, Document document, IAstNode containingNode, SimpleName SearchNode, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = false;
				rootTokenDefinition = null;
				if (containingNode == null)
				{
					return false;
				}
				if (SearchNode == null)
				{
					return false;
				}
				foreach (AstNodeBase astNodeBase in containingNode.ChildNodes)
				{
					if (astNodeBase is AssignmentExpression)
					{
						AssignmentExpression ae = astNodeBase as AssignmentExpression;
						// A Set to another variable ends nothing: the search moves on to later
						// siblings. A non-Set assignment is searched inside, so that nested
						// expressions are examined.
						if (ae.OperatorType == AssignOperatorType)
						{
							flag = VBSContext.ResolveSetExpressionType(ref counter, document, ae, SearchNode, out rootTokenDefinition, CP);
							if (!flag)
							{
								continue;
							}
							break;
						}
						flag = VBSContext.FindTokenPointerIndirection(ref counter, document, astNodeBase, SearchNode, out rootTokenDefinition, CP);
						if (!flag)
						{
							continue;
						}
						break;
					}
					else if (astNodeBase is InvocationExpression)
					{
						InvocationExpression ie = astNodeBase as InvocationExpression;
						
						if( ie.Arguments == null )
						{
							continue;
						}

						// Only arguments that are a bare name equal to SearchNode, ignoring case,
						// are followed. The callee has to be a simple name, and it is looked up
						// among the top-level declarations of the root node.
						for( int i=0; i<ie.Arguments.Count; i++ )
						{
							ArgumentExpression currArg = ie.Arguments[i] as ArgumentExpression;
							if( currArg != null && currArg.Expression != null && currArg.Expression.NodeType == SimpleNameNodeType )
							{
								SimpleName sn = currArg.Expression as SimpleName;
								if( sn != null && string.Compare( sn.Name, SearchNode.Name, true ) == 0 )
								{
									// Current InvocationExpression has a single SimpleName nothing else inside it!
									// Lets search for the corresponding function containing this simple name as parameter
									VBSMethodeBaseType declMthd = null;
									SimpleName exprSimpleName = ie.Expression as SimpleName;
									bool hasMemberAccess = false;
									if( exprSimpleName == null && ie.Expression is MemberAccess )
									{
										hasMemberAccess = true;
									}

									if( !hasMemberAccess && exprSimpleName != null && VBSContext.FindFunctionInContext( ref counter, exprSimpleName, hasMemberAccess, ie.RootNode, out declMthd ) )
									{
										// Lets check if the VBSMethodBaseType context Parameter at index 'i' is a byRef parameter
										// and if so use its name instead on the document root node to resolve the type of the source
										if( declMthd.Parameters != null && declMthd.Parameters[i] != null )
										{
											ParameterDeclaration pd = declMthd.Parameters[i] as ParameterDeclaration;
											if( pd != null && pd.Modifiers == ByRefParameterModifier && !string.IsNullOrEmpty( pd.Name ) )
											{
												SimpleName simpleMethodPameter = new SimpleName(pd.Name, TextRange.Deleted);
												// The parameter name is searched inside the called
												// function, so a Set to the ByRef parameter there
												// gives the caller's variable its type.
												flag = VBSContext.FindTokenPointerIndirection(ref counter, document, declMthd, simpleMethodPameter, out rootTokenDefinition, CP);
												if( flag )
												{
													break;
												}
											}
										}
									}
								}
							}
						}

						if (!flag)
						{
							continue;
						}
						break;
					}
					else if (astNodeBase is ForEachStatement)
					{
						ForEachStatement feStatement = astNodeBase as ForEachStatement;
						if (!(feStatement.VariableDeclaration is LocalVariableDeclaration))
						{
							continue;
						}
						LocalVariableDeclaration varDecl = feStatement.VariableDeclaration as LocalVariableDeclaration;
						// Only loops with exactly one variable whose name matches SearchNode,
						// ignoring case, are used, and only when they have a collection
						// expression.
						if (varDecl.Variables.Count != 1)
						{
							continue;
						}
						IAstNode[] childArray = varDecl.Variables.ToArray();
						if (!(childArray[0] is VariableDeclarator))
						{
							continue;
						}
						VariableDeclarator varDeclarator = childArray[0] as VariableDeclarator;
						if (string.Compare(varDeclarator.Name.Text, SearchNode.Name, true) != 0)
						{
							continue;
						}
						if (feStatement.Expression == null)
						{
							continue;
						}
						Expression collectionToSearch = feStatement.Expression;
						flag = VBSContext.ResolveRightExpression(ref counter, document, collectionToSearch, out rootTokenDefinition, CP);
						if (!flag)
						{
							continue;
						}
						// The loop variable stands for one element of the collection, so an Item
						// member is added under the collection's type. For "For Each k In d.Keys"
						// the chain becomes d, Keys, Item.
						TokenDefinition itemTokenDef = new TokenDefinition("Item");
						if (rootTokenDefinition != null)
						{
							rootTokenDefinition.GetLast().AddChild(itemTokenDef);
						}
						break;
					}
					else if ((!(astNodeBase is VBSMethodeBaseType)) && (!(astNodeBase is VBSClassDeclaration)) && (!(astNodeBase is MemberAccess)) && (!(astNodeBase is LocalVariableDeclaration)) && (!(astNodeBase is QualifiedIdentifier)) && (!(astNodeBase is Comment)) && !(astNodeBase is TypeReference))
					{					
						flag = VBSContext.FindTokenPointerIndirection(ref counter, document, astNodeBase, SearchNode, out rootTokenDefinition, CP);
						if (flag)
						{
							break;
						}
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Node kinds that open their own variable scope. ResolveSimpleNameType searches for
		/// assignments at such nodes while it climbs toward the root.
		/// </summary>
		internal static bool IsNodeAbletoDefineOwnMemberVars(ref StackCounter counter, IAstNode node)
		{
			using( new StackCounterHelper(ref counter) )
			{
				return node is VBSPropertyDeclaration || node is VBSMethodDeclaration || node is VBSClassDeclaration || node is VBSConstructorDeclaration || node is VBSDestructorDeclaration || node is ForEachStatement;
			}
		}

		/// <summary>
		/// Climbs the parents to the nearest method, class or compilation unit and returns it. It
		/// returns false with a null scope when the root is passed without finding one.
		/// </summary>
		internal static bool FindValidScopeForVariableDeclaration(ref StackCounter counter, IAstNode node, out IAstNode nodeValidContext)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = false;
				if (node is VBSMethodeBaseType || node is VBSCompilationUnit || node is VBSClassDeclaration)
				{
					flag = true;
					nodeValidContext = node;
				}
				else if (node == null)
				{
					flag = false;
					nodeValidContext = null;
				}
				else
				{
					flag = VBSContext.FindValidScopeForVariableDeclaration(ref counter, node.ParentNode, out nodeValidContext);
				}
				return flag;
			}
		}

		/// <summary>
		/// Treats expressionName as a call of a function declared directly in the root node and
		/// types it by that function's return value. Only declarations that can return a value are
		/// matched.
		/// </summary>
		private static bool ResolveGlobalFunctionRetVal(ref StackCounter counter, Document document, SimpleName expressionName, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
				bool flag = false;
				VBSMethodeBaseType vbsMethod;
				if (VBSContext.FindFunctionInContext(ref counter, expressionName, true, expressionName.RootNode, out vbsMethod) && string.Compare(expressionName.Name, vbsMethod.Name.Text, true) == 0)
				{
					flag = VBSContext.ResolveFunctionReturnType(ref counter, document, vbsMethod, out rootTokenDefinition, CP);
				}
				return flag;
			}
		}

		/// <summary>
		/// In VBScript a function returns by assigning to its own name, so its return type is found
		/// by searching its body for Set statements on the method's name. For a property, the Get
		/// accessor is searched, falling back to Let and then Set. It fails when no accessor exists
		/// or the name is empty.
		/// </summary>
		private static bool ResolveFunctionReturnType(ref StackCounter counter, Document document, VBSMethodeBaseType vbsMethod, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
				bool result = false;
				string methodName = vbsMethod.Name.Text;

				VBSMethodeBaseType VBSPartToCheck = vbsMethod;
				if (VBSPartToCheck.NodeType == VBSNodeType.VBSPropertyDeclaration)
				{
					VBSPropertyDeclaration prop = VBSPartToCheck as VBSPropertyDeclaration;
					VBSPartToCheck = prop.GetAccessor;
					if (VBSPartToCheck == null)
					{
						VBSPartToCheck = prop.LetAccessor;
						if (VBSPartToCheck == null)
						{
							VBSPartToCheck = prop.SetAccessor;
						}
					}
				}
				if (VBSPartToCheck != null && !string.IsNullOrEmpty(methodName))
				{
					SimpleName searchName = new SimpleName(methodName, TextRange.Deleted);
					result = VBSContext.FindTokenPointerIndirection(ref counter, document, VBSPartToCheck, searchName, out rootTokenDefinition, CP);
				}
				return result;
			}
		}

		/// <summary>
		/// Looks for a method or property named like expressionName, ignoring case, among the
		/// direct children of searchContext only. When a value must be returned, properties without
		/// a Get accessor and method declarations without a return type are skipped, so a later
		/// declaration with the same name can still match.
		/// </summary>
		internal static bool FindFunctionInContext(ref StackCounter counter, SimpleName expressionName, bool bShouldbeAbleToReturnValue, IAstNode searchContext, out VBSMethodeBaseType searchedMethod)
		{
			using( new StackCounterHelper(ref counter) )
			{
				searchedMethod = null;
				bool flag = false;
				foreach (IAstNode iAstNode in searchContext.ChildNodes)
				{
					VBSMethodeBaseType vbsMethodeBaseType = iAstNode as VBSMethodeBaseType;
					if (vbsMethodeBaseType != null && vbsMethodeBaseType.Name != null && string.Compare(expressionName.Name, vbsMethodeBaseType.Name.Text, true) == 0)
					{
						if (bShouldbeAbleToReturnValue)
						{
							if (vbsMethodeBaseType.NodeType == VBSNodeType.VBSPropertyDeclaration)
							{
								VBSPropertyDeclaration vbsProp = vbsMethodeBaseType as VBSPropertyDeclaration;
								if (vbsProp.GetAccessor == null)
								{
									continue;
								}
							}
							if (vbsMethodeBaseType.NodeType == VBSNodeType.VBSMethodDeclaration && vbsMethodeBaseType.ReturnType == null)
							{
								continue;
							}
						}
						searchedMethod = vbsMethodeBaseType;
						flag = true;
						break;
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Resolves the right side only when the left side is a plain name equal to SearchNode,
		/// ignoring case. CreateObject(...) types by ProgID; another call by name takes that name's
		/// known type as a method, otherwise the return type of a script function with that name; a
		/// call on a member chain and a member chain type the chain; New types a script class; a
		/// plain name takes its own type, otherwise a function's return type.
		/// </summary>
		private static bool ResolveSetExpressionType(ref StackCounter counter, Document document, AssignmentExpression assignmentExpression, SimpleName SearchNode, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
				bool foundElement = false;
				if (assignmentExpression != null && assignmentExpression.LeftExpression != null)
				{
					SimpleName leftSideName = assignmentExpression.LeftExpression as SimpleName;
					string variableNameToSearch = SearchNode.Name;
					if (leftSideName != null && leftSideName.Name.ToUpper() == variableNameToSearch.ToUpper() && assignmentExpression.RightExpression != null)
					{
						Expression rightSide = assignmentExpression.RightExpression;

						// Test if its something like CreateObject( .. ) function
						ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression invociationRight = rightSide as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression;
						if( invociationRight != null )
						{
							if( rightSide is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression && invociationRight.Expression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.SimpleName )
							{
								// Its a function like declaration
								SimpleName invokeName = invociationRight.Expression as SimpleName;
								if( invokeName.Name.ToUpper() == "CREATEOBJECT" )
								{
									foundElement = VBSContext.ResolveCreateObjectType( ref counter, document, invociationRight, out rootTokenDefinition, CP );
								}
								else
								{
									foundElement = VBSContext.ResolveSimpleNameType( ref counter, document, invokeName, out rootTokenDefinition, CP );
									if( foundElement && rootTokenDefinition != null && rootTokenDefinition.GetLast() != null )
									{
										rootTokenDefinition.GetLast().IsMethod = true;
									}
									else
									{
										foundElement = VBSContext.ResolveGlobalFunctionRetVal(ref counter, document, invokeName, out rootTokenDefinition, CP);
									}
								}
							}
							else if( rightSide is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression && invociationRight.Expression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.MemberAccess )
							{
								foundElement = VBSContext.ResolveRightExpression( ref counter, document, invociationRight.Expression, out rootTokenDefinition, CP );                                
							}
						}
						else if (assignmentExpression.RightExpression is ObjectCreationExpression)
						{
							ObjectCreationExpression objCrExpr = assignmentExpression.RightExpression as ObjectCreationExpression;
							foundElement = VBSContext.ResolveVBSClassType(ref counter, document, objCrExpr, out rootTokenDefinition);
						}
						else if( (assignmentExpression.RightExpression is MemberAccess) ||
								( (assignmentExpression.RightExpression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression) &&
								  ((ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression)assignmentExpression.RightExpression).Expression is MemberAccess ) )
						{
							foundElement = VBSContext.ResolveRightExpression(ref counter, document, assignmentExpression.RightExpression, out rootTokenDefinition, CP);
						}
						else if( assignmentExpression.RightExpression is SimpleName )
						{
							SimpleName simpleRightExpression = assignmentExpression.RightExpression as SimpleName;
							foundElement = VBSContext.ResolveRightExpression( ref counter, document, simpleRightExpression, out rootTokenDefinition, CP );
							if( !foundElement )
							{
								// Resolve its return type if we are referring to a simple function call
								foundElement = VBSContext.ResolveGlobalFunctionRetVal( ref counter, document, simpleRightExpression, out rootTokenDefinition, CP );
							}
						}
					}
				}
				return foundElement;
			}
		}

		// Helper function to resolve the right side expression (simple or member based) of the code and describe it in a TK structure.
		// This is the code that turns "Set New_InstanceVar = oClassVar.oChild.oFunction(p).oChild2.oFunction2(oP2)" into a tk we can use for
		// intellisense and so on
		private static bool ResolveRightExpression(
			ref StackCounter  counter, 
			Document document, Expression expression, 
			out TokenDefinition rootTokenDefinition, 
			VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
				bool foundElement = false;
				// Only a name, a member chain, or a call on a member chain can be typed here.
				// Literals and calls by simple name return false and are left to the callers'
				// fallbacks.
				if (expression is SimpleName)
				{
					SimpleName simpleExpression = expression as SimpleName;
					foundElement = VBSContext.ResolveSimpleNameType(ref counter, document, simpleExpression, out rootTokenDefinition, CP);
				}
				else if (expression is MemberAccess)
				{
					MemberAccess memberExpression = expression as MemberAccess;

                    // Lets start resolving the elements from the left one
                    foundElement = VBSContext.ResolveMemberAccessRootType(ref counter, document, memberExpression, out rootTokenDefinition, CP);
				}
				else if (expression is InvocationExpression && ((InvocationExpression)expression).Expression is MemberAccess)
				{
					MemberAccess memberExpression = ((expression as InvocationExpression).Expression) as MemberAccess;
					foundElement = VBSContext.ResolveMemberAccessRootType(ref counter, document, memberExpression, out rootTokenDefinition, CP);
				}
				return foundElement;
			}
		}

		/// <summary>
		/// Types a variable name. Known identifiers of the add-on come first. Next comes the case
		/// where the name is itself the callee of CreateObject. Last, the search climbs from the
		/// name through each enclosing scope and looks for assignments there. It returns false
		/// without a language add-on.
		/// </summary>
		internal static bool ResolveSimpleNameType(ref StackCounter counter, Document document, SimpleName simpleName, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool foundElement = false;
				rootTokenDefinition = null;
				string searchedElement = simpleName.Name.ToUpper();
				LanguageVBSAddon langAddon = document.LanguageData as LanguageVBSAddon;
				if (langAddon != null)
				{
					VBSSyntaxLanguage vbsLang = document.Language as VBSSyntaxLanguage;

					if (langAddon.IsKnownIdentifierType(vbsLang.Editor, searchedElement, out rootTokenDefinition))
					{
						foundElement = true;
					}
					else
					{
						if( string.Compare(simpleName.Name, "CreateObject", true) == 0 && simpleName.ParentNode is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression )
						{
							ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression invocExpr = simpleName.ParentNode as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression;
							foundElement = VBSContext.ResolveCreateObjectType( ref counter, document, invocExpr, out rootTokenDefinition, CP );
						}

						if( !foundElement ) // Still no success..., lets search for vars anywhere in the document
						{
							IAstNode resultContextNode = null;

							IAstNode IterationNode = simpleName;
                            // Climbs from the name toward the root. At each parent that is the
                            // compilation unit or a scope node, the child on the path is checked
                            // first: a method with a parameter of that name decides through
                            // parameter hints or callers' arguments and returns at once, and a
                            // class field with that name is traced in the class's constructor.
                            // After that the whole parent is searched, and the climb continues on
                            // failure.
                            while( (resultContextNode == null) && IterationNode.ParentNode != null )
							{
								if( ( IterationNode.ParentNode is VBSCompilationUnit || VBSContext.IsNodeAbletoDefineOwnMemberVars( ref counter, IterationNode.ParentNode ) ) )
								{									
									//First check if the parent is a valid member-container:
									// variable declaration might be a function element
									if (IterationNode is VBSMethodDeclaration)
									{
										// If the MethodDeclartion contains the declared variable as argument, search in this context first!
										VBSMethodDeclaration funcDecl = IterationNode as VBSMethodDeclaration;
										if (funcDecl.Parameters != null)
										{
											for (int i = 0; i < funcDecl.Parameters.Count; i++)
											{
												ParameterDeclaration paramDeclr = funcDecl.Parameters[i] as ParameterDeclaration;
												if (paramDeclr != null && paramDeclr.Name != null && string.Compare(paramDeclr.Name, simpleName.Name, true) == 0)
												{
													// A parameter hint is looked up by the upper-cased
													// function name and the parameter's index. Whether
													// the hint or the callers' arguments decide, the
													// search ends here and outer scopes are not tried.
													if( langAddon.IsKnownFunctionParamIdentifierType(vbsLang.Editor, funcDecl.Name.Text.ToUpper(), i, out rootTokenDefinition ) )
													{
														resultContextNode = IterationNode;
														return true;
													}
													else
													{
														resultContextNode = IterationNode;
														return VBSContext.ResolveFunctionArgumentTypeStart(ref counter, document, paramDeclr, i, out rootTokenDefinition, CP) && rootTokenDefinition != null;
													}
												}
											}
										}
									}
									else if (IterationNode is VBSClassDeclaration)
									{
										// If the class declares the variable as a field, search in its constructor first!
										VBSClassDeclaration classDecl = IterationNode as VBSClassDeclaration;
										// The first field declarator with a matching name,
										// ignoring case, is kept, and the class's last constructor
										// is taken. Both have to exist before the constructor is
										// searched.
										IAstNode initOfVar = null;
										IAstNode objectConstructor = null;
										foreach( IAstNode iNode in classDecl.ChildNodes )
										{
											if( iNode is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.FieldDeclaration )
											{
												// lets test if this is the simple name
												if( initOfVar == null )
												{
													foreach( IAstNode iFieldData in (iNode as FieldDeclaration).ChildNodes )
													{
														VariableDeclarator varDecl = iFieldData as VariableDeclarator;
														if( varDecl != null && varDecl.Name != null && !string.IsNullOrEmpty(varDecl.Name.Text) )
														{
															if( string.Compare( varDecl.Name.Text, simpleName.Name, true ) == 0 )
															{
																initOfVar = varDecl;
															}
														}
													}
												}
											}
											if( iNode is VBSConstructorDeclaration )
											{
												objectConstructor = iNode;
											}
										}

										if( objectConstructor != null && initOfVar != null )
										{											
											// Resolve where the InstanceVar is created modified?
											foundElement = VBSContext.FindTokenPointerIndirection(ref counter, document, objectConstructor, simpleName, out rootTokenDefinition, CP);
											if( foundElement )
											{
												resultContextNode = objectConstructor;
												break;
											}
										}
									}

									foundElement = VBSContext.FindTokenPointerIndirection(ref counter, document, IterationNode.ParentNode, simpleName, out rootTokenDefinition, CP);
									if (foundElement)
									{
										resultContextNode = IterationNode.ParentNode;
										break;
									}
								}
								IterationNode = IterationNode.ParentNode;
							}							
						}
					}
				}
				return foundElement;
			}
		}

		/// <summary>
		/// Types a parameter from the arguments that callers pass at the same position. For a
		/// method inside a class, callers are also found through object calls such as x.Method, and
		/// the class becomes the definition context. resolvedParameter starts true, so with no
		/// suitable caller the result is true with a null definition; ResolveSimpleNameType checks
		/// for that null.
		/// </summary>
		private static bool ResolveFunctionArgumentTypeStart(ref StackCounter counter, Document document, ParameterDeclaration parameter, int nParameterIndex, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool resolvedParameter = true;
				rootTokenDefinition = null;
				VBSMethodDeclaration vbsMethod = parameter.ParentNode as VBSMethodDeclaration;
				if (vbsMethod != null)
				{
					bool bClassFunc = false;
					IAstNode classOrCodeBlock = vbsMethod;
					if (classOrCodeBlock.ParentNode is VBSClassDeclaration)
					{
						classOrCodeBlock = classOrCodeBlock.ParentNode;
						bClassFunc = true;
					}

					AstNodeList resultList = new AstNodeList(null);
					if (VBSContext.FindFunctionCallers(ref counter, document, vbsMethod, bClassFunc, ref resultList))
					{
						foreach (IAstNode calledNode in resultList)
						{
							if( bClassFunc )
							{
								// Climbs from the caller to see whether it lies inside any class
								// declaration.
								bool bObjExpr = false;
								IAstNode parentIter = calledNode;
								while(!bObjExpr && parentIter != null)
								{
									parentIter = parentIter.ParentNode;
									if(parentIter is VBSClassDeclaration)
									{
										bObjExpr = true;
									}
								}								

								// A caller of a class method is kept when it is a plain call
								// inside the same class, or a member-access call such as
								// obj.Method found outside every class; every other caller is
								// skipped.
								if( (!classOrCodeBlock.Contains(calledNode.StartOffset) || !( calledNode is InvocationExpression ) ) && 
									 (!(calledNode is MemberAccess) || bObjExpr) ) // Only task invocations are valid!
								{
									continue;
								}
							}
							else
							{
								// Outside the class, only look for task invocations..
								if( !( calledNode is InvocationExpression ) )
								{
									continue;
								}
							}
							// After a failed caller the loop continues to later callers, and one
							// of them may fill rootTokenDefinition.
							resolvedParameter = VBSContext.ResolveFunctionArgumentType(ref counter, document, calledNode, classOrCodeBlock, nParameterIndex, bClassFunc, out rootTokenDefinition, CP);
							if( resolvedParameter ) 
							{
								break;
							}
						}
					}
				}
				return resolvedParameter;
			}
		}

		/// <summary>
		/// Finds the call holding the argument and resolves the argument at nParameterIndex. A
		/// member-access caller is not itself an invocation, so for class methods or callers inside
		/// the definition context the nearest enclosing InvocationExpression is used. An invocation
		/// that calls a class method from outside the class is dropped. It fails when the call has
		/// no argument at the index, for example index 2 of a call with two arguments.
		/// </summary>
		private static bool ResolveFunctionArgumentType(ref StackCounter counter, Document document, IAstNode resultNode, IAstNode definitionContext, int nParameterIndex, bool bIsClassContext, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
				bool result = false;

				InvocationExpression dotNetCallObject = resultNode as InvocationExpression;
				bool bIsContextCall = false;
				if( definitionContext.Contains(resultNode.StartOffset) && definitionContext.Contains(resultNode.EndOffset) )
				{
					bIsContextCall = true;
				}
				if( dotNetCallObject == null )
				{
					if( bIsClassContext || bIsContextCall )
					{
						IAstNode parentIterator = resultNode.ParentNode;
						while( dotNetCallObject == null && parentIterator != null )
						{
							dotNetCallObject = parentIterator as InvocationExpression;
							parentIterator = parentIterator.ParentNode;
						}
					}
				}
				else if( bIsClassContext && !bIsContextCall )
				{
					dotNetCallObject = null;
				}

				if( dotNetCallObject != null && dotNetCallObject.Arguments != null && dotNetCallObject.Arguments.Count > nParameterIndex )
				{
					ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ArgumentExpression AE =  dotNetCallObject.Arguments[nParameterIndex] as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ArgumentExpression;
					if( AE != null && AE.Expression != null )
					{
						result = VBSContext.ResolveRightExpression(ref counter, document, AE.Expression, out rootTokenDefinition, CP);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Searches every top-level node of the method's compilation unit for calls to calledMethod
		/// and adds each to resultList. The return value ORs the results per node, so it is false
		/// only when every top-level search met a call whose callee form it could not read, or when
		/// there is no compilation unit or it has no children.
		/// </summary>
		internal static bool FindFunctionCallers(ref StackCounter counter, Document document, VBSMethodeBaseType calledMethod, bool bSearchForObjectExpression, ref AstNodeList resultList)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool result = false;
				VBSCompilationUnit compilationUnit = calledMethod.RootNode as VBSCompilationUnit;
				if (compilationUnit != null)
				{
					for( int iNode=0; iNode<compilationUnit.ChildNodes.Count; iNode++ )
					{
						IAstNode astNode = compilationUnit.ChildNodes[iNode];
						result |= VBSContext.FindFunctionCallersInNode(ref counter, document, calledMethod, astNode, bSearchForObjectExpression, ref resultList);
					}
				}
				return result;
			}
		}

		/// <summary>
		/// Recursive search for calls. The method's own declaration is skipped, so calls inside it
		/// are not collected. The callee name comes from a simple name or, when object expressions
		/// are wanted, from a member access's member name or a type reference's name. A match adds
		/// the invocation, or that member access or type reference, and its arguments are not
		/// searched; otherwise the call's children are searched. An unreadable callee form makes
		/// the result false and its children are not searched.
		/// </summary>
		private static bool FindFunctionCallersInNode(ref StackCounter counter, Document document, VBSMethodeBaseType calledMethod, IAstNode searchNode, bool bSearchForObjectExpression, ref AstNodeList resultList)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = true;
				if (searchNode == calledMethod)
				{
					// Calls inside the method itself are not searched
				}
				else if ((searchNode is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression))
				{
					ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression callObj = searchNode as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression;
					string childElementName = null;
					ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.SimpleName nameCallee = callObj.Expression as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.SimpleName;
					if( nameCallee == null )
					{
						if( (callObj.Expression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.MemberAccess) && bSearchForObjectExpression )
						{
							ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.MemberAccess callMemberAccess = callObj.Expression as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.MemberAccess;
							searchNode = callMemberAccess;
							childElementName = callMemberAccess.MemberName.Text;
						}
						else if( (callObj.Expression is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.TypeReferenceExpression) && bSearchForObjectExpression )
						{
							ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.TypeReferenceExpression typReferExpr = callObj.Expression as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.TypeReferenceExpression;
							searchNode = typReferExpr;
							childElementName = typReferExpr.TypeReference.Name;
						}
						else
						{
							flag = false;
						}
					}
					else
					{
						childElementName = nameCallee.Name;
					}

					if( childElementName != null )
					{
						if( string.Compare(childElementName, calledMethod.Name.Text, true) == 0 )
						{
							resultList.Add( searchNode );
						}
						else
						{
							foreach( IAstNode childNode in callObj.ChildNodes )
							{
								flag &= VBSContext.FindFunctionCallersInNode( ref counter, document, calledMethod, childNode, bSearchForObjectExpression, ref resultList );
							}
						}
					}
				}
				else
				{
					foreach (IAstNode childNode in searchNode.ChildNodes)
					{
						flag &= VBSContext.FindFunctionCallersInNode(ref counter, document, calledMethod, childNode, bSearchForObjectExpression, ref resultList);
					}
				}
				return flag;
			}
		}

		/// <summary>
		/// Types the leftmost name of the chain. When that name is itself called, as in
		/// GetObj(1).Name, it is flagged as a method with the call's argument count. The member
		/// names to its right are added under it, so the result describes the whole chain.
		/// </summary>
		private static bool ResolveMemberAccessRootType(ref StackCounter counter, Document document, MemberAccess memberAccess, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool foundElement = false;
				rootTokenDefinition = null;
				if (memberAccess.ChildNodeCount > 0)
				{
					TokenDefinition additionalTokenDef = null;
					SimpleName currentExpression = VBSContext.FindFirstNode(ref counter, memberAccess, out additionalTokenDef);
					foundElement = currentExpression != null && VBSContext.ResolveSimpleNameType(ref counter, document, currentExpression, out rootTokenDefinition, CP);
					if( foundElement && rootTokenDefinition != null )
					{
						InvocationExpression invExprPossibleParent = ( currentExpression.ParentNode as InvocationExpression );
						if (currentExpression != null && invExprPossibleParent != null)
						{
							rootTokenDefinition.GetLast().IsMethod = true;
							rootTokenDefinition.GetLast().ParameterCount = 0;
							if( invExprPossibleParent.Arguments != null )
								rootTokenDefinition.GetLast().ParameterCount = invExprPossibleParent.Arguments.Count;
						}
						if (additionalTokenDef != null)
						{
							rootTokenDefinition.GetLast().AddChild(additionalTokenDef);
						}
					}
				}
				
				return foundElement;
			}
		}

		/// <summary>
		/// For New ClassName the type is the script class itself. The class name fills the text,
		/// library source, interface and ClassID, and eVBSClassBased lets ResolveChildTokenType and
		/// FillMemberListForVbsClass look the class up by ClassID. It fails only when ObjectType is
		/// null.
		/// </summary>
		private static bool ResolveVBSClassType(ref StackCounter counter, Document document, ObjectCreationExpression objectCreationExpression, out TokenDefinition rootTokenDefinition)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool foundElement = false;
				rootTokenDefinition = null;
				if (objectCreationExpression.ObjectType != null)
				{
					rootTokenDefinition = new TokenDefinition(objectCreationExpression.ObjectType.Name);
					rootTokenDefinition.LibrarySourceType = TokenDefinition.LibSource.eVBSClassBased;
					rootTokenDefinition.LibrarySource = objectCreationExpression.ObjectType.Name;
					rootTokenDefinition.DefinedInInterface = objectCreationExpression.ObjectType.Name;
					rootTokenDefinition.ClassID = objectCreationExpression.ObjectType.Name;
					foundElement = true;
				}
				return foundElement;
			}
		}

		/// <summary>
		/// Upper-cased ProgIDs accepted for tooltips. Each entry includes its quote characters, so
		/// it matches only a LiteralValue that carries its quotes.
		/// </summary>
		private static string[] sgKnownInterfaceTooltips = new string[] { "\"SCRIPTING.DICTIONARY\"", "\"SCRIPTING.FILESYSTEMOBJECT\"", "\"SCRIPTING.TEXTSTREAM\"", "\"VBSCRIPT.REGEXP\"" };

		/// <summary>
		/// Accepts CreateObject calls with one or two arguments whose first argument is a literal,
		/// and asks the add-on's IsKnownComObject for the literal's text. For tooltips the literal,
		/// upper-cased, has to match a listed entry first, so a quoted Scripting.Dictionary matches
		/// while other ProgIDs return false.
		/// </summary>
		private static bool ResolveCreateObjectType(ref StackCounter counter, Document document, ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.InvocationExpression invocationExpression, out TokenDefinition rootTokenDefinition, VBSContext.ContextParameters CP)
		{
			using( new StackCounterHelper(ref counter) )
			{
				rootTokenDefinition = null;
                IAstNodeList pars = invocationExpression.Arguments;
				if (pars != null && pars.Count >= 1 && pars.Count <= 2)
				{
					// first parameter should be a string contining the name or class to convert...
                    ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ArgumentExpression firstExpression = pars[0] as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ArgumentExpression;
                    if (firstExpression != null)
					{
						LiteralExpression interfaceNameLiteral = firstExpression.Expression as LiteralExpression;
						if(interfaceNameLiteral != null )
						{
							string interfaceName = interfaceNameLiteral.LiteralValue;
							if( CP.toolTip ) // We have to know the exact contents for this literal in order to find its tooltip!
							{
								bool isKnList = false;
								for( int i=0; i<sgKnownInterfaceTooltips.Length; i++ )
								{
									if( interfaceName.ToUpper() == sgKnownInterfaceTooltips[i] )
									{
										isKnList = true;
									}
								}
								if(!isKnList)
									return false;
							}
							if (!string.IsNullOrEmpty(interfaceName))
							{
								LanguageVBSAddon vbsLang = document.LanguageData as LanguageVBSAddon;
								if (vbsLang != null)
								{
									return vbsLang.IsKnownComObject(interfaceName, out rootTokenDefinition);
								}
							}
						}
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Fills a member list for an object of a script class, but only when the definition has no
		/// child, meaning the class is the last link, and its ClassID names a class in the editor's
		/// compilation unit. Methods and properties get a prototype, and fields get their name in
		/// HTML; private members appear only with bShowPrivateMember. The SortedList keeps the
		/// first member of each name and orders the items. resultSet is replaced only when a member
		/// was found.
		/// </summary>
		internal static bool FillMemberListForVbsClass(ref StackCounter counter, TokenDefinition oTokenDefition, bool bShowPrivateMember, ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, ref TypelibHelper.ResultSet resultSet)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool flag = false;
				VBSClassDeclaration classDecl = null;
				SortedList sortedMemberList = new SortedList();
				VBSCompilationUnit vbsUnit = syntaxEditor.Document.SemanticParseData as VBSCompilationUnit;
				if (!oTokenDefition.HasChild() && VBSContext.FindClassDefinition(ref counter, vbsUnit, oTokenDefition.ClassID, out classDecl))
				{
					if( classDecl != null )
					{
						foreach( IAstNode node in classDecl.ChildNodes )
						{
							VBSMethodeBaseType vbsMethodOrProp = node as VBSMethodeBaseType;								
							ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem memberItem = null;
							if( vbsMethodOrProp != null && vbsMethodOrProp.Name != null )
							{
								if( bShowPrivateMember || vbsMethodOrProp.Modifiers != PrivateModifier )
								{
									if( !string.IsNullOrEmpty( vbsMethodOrProp.Name.Text ) )
									{
										StringBuilder intelliPromptDescription = new StringBuilder();
										eItemType type = VBSContext.BuildMethodOrPropertyPrototype(vbsMethodOrProp, ref intelliPromptDescription);
										memberItem = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(vbsMethodOrProp.Name.Text, vbsMethodOrProp.ImageIndex);
										IntelliPromptMemberListItemContext itemContext = null;
										if( type == eItemType.Property )
										{
											itemContext = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSClassProperty, oTokenDefition);
										}
										else
										{
											itemContext = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSMethod, oTokenDefition);
										}
										itemContext.ItemPrototype = intelliPromptDescription.ToString();
										memberItem.Tag = itemContext;
										if( !sortedMemberList.Contains(memberItem.Text) )
										{
											sortedMemberList.Add(memberItem.Text, memberItem);
										}
									}
								}
							}
							else if( node is FieldDeclaration )
							{
								foreach( IAstNode childNode in node.ChildNodes )
								{
									VariableDeclarator varDecl = childNode as VariableDeclarator;								
									if( varDecl != null && varDecl.Name != null && !string.IsNullOrEmpty(varDecl.Name.Text) )
									{
										if( bShowPrivateMember || varDecl.Modifiers != PrivateModifier )
										{
											StringBuilder intelliPromptDescription = new StringBuilder();
											intelliPromptDescription.Append( "<span style=\"color:Blue; font-weight:bold;\">" + varDecl.Name.Text + "</span>" );										
											memberItem = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(varDecl.Name.Text, varDecl.ImageIndex);
											IntelliPromptMemberListItemContext itemContext = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSClassVariable, oTokenDefition);
											itemContext.ItemPrototype = intelliPromptDescription.ToString();
											memberItem.Tag = itemContext;
											if( !sortedMemberList.Contains(memberItem.Text) )
											{
												sortedMemberList.Add(memberItem.Text, memberItem);
											}
										}
									}
								}
							}
						}
					}
				}
				if (sortedMemberList != null && sortedMemberList.Count > 0)
				{
					resultSet = new TypelibHelper.ResultSet( oTokenDefition.ClassID, -1);
					resultSet.InterfaceItems = sortedMemberList;
					flag = true;
				}
				return flag;
			}
		}

		// Builds up the method prototype for intelliprompt documentation
		internal static eItemType BuildMethodOrPropertyPrototype(VBSMethodeBaseType vbsMethod, ref StringBuilder sgFuncProtType)
		{
			// A method declaration with a return type is a Function and one without is a Sub.
			// Properties get only the header, without an argument list.
			eItemType result = eItemType.Unknown;
			if (vbsMethod.NodeType == VBSNodeType.VBSMethodDeclaration)
			{
				if (vbsMethod.ReturnType != null)
				{
					result = eItemType.Function;
				}
				else
				{
					result = eItemType.Sub;
				}							
			}
			else if (vbsMethod.NodeType == VBSNodeType.VBSPropertyDeclaration)
			{
				result = eItemType.Property;
			}
			sgFuncProtType.Append( DocuFormatter.BuildMethodHeader(vbsMethod.Name.Text, result) );
			if (result != eItemType.Property)
			{
				if (vbsMethod.Parameters != null && vbsMethod.Parameters.Count > 0)
				{
					sgFuncProtType.Append("(");
					int i = 1;
					foreach (IAstNode node in vbsMethod.Parameters)
					{
						ParameterDeclaration tmpPar = node as ParameterDeclaration;
						if( tmpPar != null )
						{
							// ByRef parameters are shown as required and all others as optional.
							// Every argument is shown as Variant, and so is a function's result.
							bool bOptional = true;
							if( tmpPar.Modifiers == ByRefParameterModifier )
								bOptional = false;
							sgFuncProtType.Append( DocuFormatter.BuildArgumentHeader(bOptional, false) );
							string argName = "";
							if( !string.IsNullOrEmpty( tmpPar.Name) )
							{
								argName = tmpPar.Name;
							}
							else
							{
								argName = "???";
							}
							sgFuncProtType.Append(DocuFormatter.BuildArgumentBody(argName));
							string argTypeName = "Variant";
							sgFuncProtType.Append( DocuFormatter.BuildArgumentFooter(argTypeName, false, false) );
						}

						// The comma count follows Parameters.Count, so three parameters give "a,
						// b, c" with commas after the first two.
						if( i < vbsMethod.Parameters.Count)
						{
							sgFuncProtType.Append(", ");
						}
						i++;
					}
					sgFuncProtType.Append(")");
				}
				else
				{
					sgFuncProtType.Append( "()" );
				}
				if (result == eItemType.Function)
				{
					string argName = "Variant";
					sgFuncProtType.Append( DocuFormatter.BuildArgumentFooter(argName, false, false) );
				}
			}
			return result;
		}

		/// <summary>
		/// Finds a class among the top-level nodes only, comparing names while ignoring case, and
		/// returns the first match.
		/// </summary>
		private static bool FindClassDefinition(ref StackCounter counter, VBSCompilationUnit compilationUnit, string searchedClassName, out VBSClassDeclaration classDelaration)
		{
			using( new StackCounterHelper(ref counter) )
			{
				bool foundClass = false;
				classDelaration = null;
				foreach (IAstNode node in compilationUnit.ChildNodes)
				{
					if (node is VBSClassDeclaration)
					{
						VBSClassDeclaration classDecl = node as VBSClassDeclaration;
						if (string.Compare(classDecl.Name.Text, searchedClassName, true) == 0)
						{
							classDelaration = classDecl;
							foundClass = true;
							break;
						}
					}
				}
				return foundClass;
			}
		}

		#region Completion context handling
		// Complete a context
		internal static bool IntelliPromptCompleteWord(ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, LanguageVBSAddon LanguageVBSExtensions, VBSContext context)
		{
			bool result = false;
			IntelliPromptMemberList memberList_Replace = syntaxEditor.IntelliPrompt.MemberList;
			memberList_Replace.Clear();
			memberList_Replace.ImageList = IntelliHelper.ImageList;
			TextRange tr = FindTargetTextRange(ref syntaxEditor, false);           			
			VBSCompilationUnit compilationUnit = syntaxEditor.Document.SemanticParseData as VBSCompilationUnit;
						
			Hashtable sortedMemberListItems = new Hashtable();
			if( LanguageVBSExtensions != null )
			{
				LanguageIdentifierList ilist = LanguageVBSAddon.languageCommandListVBS;
				if( ilist.AutoCompleteStyle != IntelliHelper.eStyle.None )
				{
					ilist.AddItemsForAutoComplete( ref sortedMemberListItems );
				}

				ilist = LanguageVBSAddon.languageConstantListVBS;
				if( ilist.AutoCompleteStyle != IntelliHelper.eStyle.None )
				{
					ilist.AddItemsForAutoComplete( ref sortedMemberListItems );
				}

				List<string> knownIdentifierNames = new List<string>(LanguageVBSExtensions.GetIdentifierListNames());
				foreach( string currIdentifier in knownIdentifierNames )
				{
					LanguageIdentifierList identList = LanguageVBSExtensions.GetIdentifierList(currIdentifier);
					if(identList != null)
					{
						identList.AddItemsForAutoComplete( ref sortedMemberListItems );
					}
				}
			}

			// The List derrived from the context of the document is limited to classes and functions (since all others can occur multiple times
			// and cannot easily put into one list)
			VBSContext.AddVBSAutoCompleteInformation( compilationUnit, context, ref sortedMemberListItems );
			// The Hashtable values are copied into an array because AddRange takes an array of
			// items.
			if( sortedMemberListItems.Count > 0 )
			{
				ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem[] memberListItemArray = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem[sortedMemberListItems.Count];
				sortedMemberListItems.Values.CopyTo(memberListItemArray, 0);
				memberList_Replace.AddRange(memberListItemArray);
			}	
			
			if (memberList_Replace.Count > 0)
			{
				result = true;
				// With no word at the caret the list is shown with the first item selected;
				// otherwise CompleteWord works on the word's range.
				if (tr.IsDeleted)
				{
					memberList_Replace.Show();
					memberList_Replace.SelectedItem = memberList_Replace[0];
				}
				else
				{
					memberList_Replace.CompleteWord(tr.StartOffset, tr.Length);
				}
            }
			return result;
		}

        /// <summary>
        /// Finds the text a completion replaces. At a token start, the previous token counts when
        /// it is an identifier or a keyword; after a dot in an object expression, the identifier
        /// that follows the dot counts, or an empty range where whitespace follows. Inside a token
        /// the whole token is used. If nothing applies, the result stays at its default.
        /// </summary>
        public static TextRange FindTargetTextRange(ref ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor, bool bIsInObjectExpression)
		{
		    TextRange result = TextRange.Deleted;
			if (bIsInObjectExpression)
			{
				// For object expressions the default is an empty range at the caret instead of
				// Deleted.
				result = new TextRange( syntaxEditor.Caret.Offset, syntaxEditor.Caret.Offset );
			}

            TextStream textStreamAtCaretOffset = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
            if( textStreamAtCaretOffset.IsAtTokenStart )
            {                
                if( textStreamAtCaretOffset.Offset > 0 )
                {
                    textStreamAtCaretOffset.GoToPreviousToken();
                    if (textStreamAtCaretOffset.Token.ID == TokenIdentifier || 
						((textStreamAtCaretOffset.Token.ID > TokenKeywordRangeStart) && (textStreamAtCaretOffset.Token.ID < TokenKeywordRangeEnd)))
                    {
                        result = textStreamAtCaretOffset.Token.TextRange;
                    }
					else if( textStreamAtCaretOffset.Token.ID == TokenDot && bIsInObjectExpression )
					{
						textStreamAtCaretOffset.GoToNextToken();
						if( textStreamAtCaretOffset.Token.ID == TokenIdentifier )
						{
							result = textStreamAtCaretOffset.Token.TextRange;
						}
						else if( textStreamAtCaretOffset.Token.ID == TokenWhitespace ||
							textStreamAtCaretOffset.Token.ID == TokenLineTerminator )
						{
							result = new TextRange(textStreamAtCaretOffset.Token.TextRange.StartOffset,textStreamAtCaretOffset.Token.TextRange.StartOffset);
						}
					}
                }                 
            }
			else
			{
				textStreamAtCaretOffset.GoToCurrentTokenStart();
				result = textStreamAtCaretOffset.Token.TextRange;
			}
			return result;			
        }

        /// <summary>
        /// This function adds all known users implemented functions, variables and on to the 
        /// VBSScript intellisense scheme (Keywords, constants etc. are added above)
        /// </summary>
        /// <param name="compilationUnit">The document conatning all items for the current view (document)</param>
        /// <param name="context">The context we are currently in..., e.g. called within a function body etc.</param>
        private static void AddVBSAutoCompleteInformation(VBSCompilationUnit compilationUnit, VBSContext context, ref Hashtable memberListItemHashtable)
        {
            if( compilationUnit != null )
            {
				ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem memberItem = null;
				string strText = "";
				//First add all classes and functions/subs to the system;
				foreach( IAstNode node in compilationUnit.ChildNodes )
				{
					LangAddOn.VBSAddOn.Ast.AstNode astNode = node as LangAddOn.VBSAddOn.Ast.AstNode;
					if( astNode != null)
					{
						switch( astNode.NodeType )
						{
						case VBSNodeType.VBSClassDeclaration:
							strText = (node as VBSClassDeclaration).Name.Text;

							memberItem = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(strText, ClassImageIndex);
							IntelliPromptMemberListItemContext classItemContext = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSClass, null);
							memberItem.Tag = classItemContext;

							memberListItemHashtable[strText] = memberItem;
							break;

						case VBSNodeType.VBSMethodDeclaration:
							VBSMethodDeclaration funcDeclr = node as VBSMethodDeclaration;
							strText = funcDeclr.Name.Text;
							memberItem = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(strText, MethodImageIndex);
							IntelliPromptMemberListItemContext methodItemContext = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSMethod, null);

							StringBuilder sgFuncProtType = new StringBuilder();
                            VBSContext.BuildMethodOrPropertyPrototype(funcDeclr, ref sgFuncProtType);
							methodItemContext.ItemPrototype = sgFuncProtType.ToString();
							memberItem.Tag = methodItemContext;
							memberListItemHashtable[strText] = memberItem;
							break;

						}
					}
				}

                // Walks from the caret's containing node up to the root and adds the variables of
                // each enclosing scope. At the unit or class level methods and classes are not
                // entered, while inside a method or property they are, and that method's
                // parameters and its own name are added too. Inner scopes are visited first, so an
                // outer entry with the same text replaces the inner one.
                if( context != null && compilationUnit != null )
                {
					// The context Prediction is very brute force, based on class declaration and functions/subs...
					IAstNode parentTest = context.ContainingNode;
					if( parentTest == null )
					{
						parentTest = compilationUnit;
					}
					for( IAstNode currentNode = parentTest; currentNode != null; currentNode = currentNode.ParentNode )
					{        
                        VBSAstNode currentVBSNode = currentNode as VBSAstNode;
                        if( currentVBSNode != null )
                        {
							switch( currentVBSNode.NodeType )
							{
								case VBSNodeType.VBSCompilationUnit:
								case VBSNodeType.VBSClassDeclaration:
									VBSContext.SearchForLocalVarDeclarations(currentVBSNode, ref memberListItemHashtable, false);
									break;
								case VBSNodeType.VBSMethodDeclaration:
								case VBSNodeType.VBSPropertyDeclaration:
									VBSContext.SearchForLocalVarDeclarations(currentVBSNode, ref memberListItemHashtable, true);

									// Add all parameter references in new inteli alist item
									VBSContext.AddFunctionPrameters( currentVBSNode, ref memberListItemHashtable );
						
									// Add the own function name to the list...
									VBSContext.AddFunctionName( currentVBSNode, ref memberListItemHashtable );
									break;
							}                        
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Turns the declarations found by GetVariables into member list items. Variables typed
        /// DDVariant become global-variable items, but are skipped when their trimmed name starts
        /// or ends with a quote or contains "&amp;" or "+". Other variables become variable or
        /// constant items, and parameters become argument items.
        /// </summary>
        private static void SearchForLocalVarDeclarations(IAstNode currentNode, ref Hashtable memberListItemHashtable, bool bStepIntoMethodsOrClasses)
        {
            ArrayList foundVariables = new ArrayList();
            VBSBaseContext.GetVariables(currentNode, foundVariables, bStepIntoMethodsOrClasses);
			
            foreach( object variableFoundGen in foundVariables )
            {
                if (variableFoundGen is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.VariableDeclarator)
                {
                    ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.VariableDeclarator variableFound = variableFoundGen as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.VariableDeclarator;
                    ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.TypeReference returnType = variableFound.ReturnType;
                    if (returnType != null && string.Compare(returnType.Name, "DDVariant", true) == 0 )
                    {
                        string simpleName = variableFound.Name.Text.Trim();
                        if (!simpleName.StartsWith("\"") && !simpleName.EndsWith("\"") && -1 == simpleName.IndexOf("&") && -1 == simpleName.IndexOf("+") )
                        {
                            ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem globalVariable = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(simpleName, GlobalVariableImageIndex);
							globalVariable.Tag = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.DDGlobalVariable, null);
                            memberListItemHashtable[simpleName] = globalVariable;
                        }                    
                    }
                    else
                    {
						IntelliHelper.eStyle vbsStyle = IntelliHelper.eStyle.VBSVariable;
						if( variableFound.IsConstant )
						{
							vbsStyle = IntelliHelper.eStyle.VBSConst;
						}
                        ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem globalVariable = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(variableFound.Name.Text, (int)vbsStyle);
                        globalVariable.Tag = new IntelliPromptMemberListItemContext(vbsStyle, null);
                        memberListItemHashtable[variableFound.Name.Text] = globalVariable;
                    }
                } 
                else if( variableFoundGen is ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ParameterDeclaration )
                {
                    ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ParameterDeclaration paramDelcr = variableFoundGen as ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast.ParameterDeclaration;
                    ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem param = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(paramDelcr.Name, ParameterImageIndex);
                    param.Tag = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSMethodArgument, null);
                    memberListItemHashtable[paramDelcr.Name] = param;
                }
            }
        }

        /// <summary>
        /// Adds the method's own name. A property uses its first existing accessor, tried as Get,
        /// then Let, then Set, with the property style; a method uses its name with the method
        /// style.
        /// </summary>
        private static void AddFunctionName(VBSAstNode currentNode, ref Hashtable memberListItemHashtable)
        {
            VBSMethodeBaseType vbsMethod = currentNode as VBSMethodeBaseType;

            if( vbsMethod != null )
            {
				IntelliHelper.eStyle itemStyle = IntelliHelper.eStyle.None;
				string name = "";
				if(vbsMethod.NodeType == VBSNodeType.VBSPropertyDeclaration )
				{
					VBSPropertyDeclaration vbsProp = vbsMethod as VBSPropertyDeclaration;
					vbsMethod = vbsProp.GetAccessor;
					if( vbsMethod == null )
					{
						vbsMethod = vbsProp.LetAccessor;
						if(vbsMethod == null )
						{
							vbsMethod = vbsProp.SetAccessor;
						}
					}
					if( vbsMethod != null && vbsMethod.Name != null)
					{
						name = vbsMethod.Name.Text;
						itemStyle = IntelliHelper.eStyle.VBSClassProperty;
					}
				}
				else if( vbsMethod.Name != null ) // Class Decl has no name
				{
					name = vbsMethod.Name.Text;
					itemStyle = IntelliHelper.eStyle.VBSMethod;
				}

				if( ! string.IsNullOrEmpty(name) && itemStyle != IntelliHelper.eStyle.None )
				{
					ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem function = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(name, (int)itemStyle);
					function.Tag = new IntelliPromptMemberListItemContext(itemStyle,null);
					memberListItemHashtable[name] = function;
				}
            }
        }

        /// <summary>
        /// Adds each parameter that has a name as an argument item, keyed by that name.
        /// </summary>
        private static void AddFunctionPrameters( VBSAstNode currentNode, ref Hashtable memberListItemHashtable )
		{
            VBSMethodeBaseType vbsMethod = currentNode as VBSMethodeBaseType;

            if( vbsMethod != null && vbsMethod.Parameters != null )        
            {        
                for( int i=0; i<vbsMethod.Parameters.Count; i++  )
                {
                    ParameterDeclaration paramDeclr = vbsMethod.Parameters[i] as ParameterDeclaration;
                    if( paramDeclr != null && !string.IsNullOrEmpty(paramDeclr.Name) )
                    {
                        string funcParamName = paramDeclr.Name;
                        ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem ciBuiltInFunc = new ActiproSoftware.SyntaxEditor.IntelliPromptMemberListItem(funcParamName, ParameterImageIndex);
                        ciBuiltInFunc.Tag = new IntelliPromptMemberListItemContext(IntelliHelper.eStyle.VBSMethodArgument, null);
                        memberListItemHashtable[funcParamName] = ciBuiltInFunc;
                    }
                }
            }
        }


		#endregion


	}
}
