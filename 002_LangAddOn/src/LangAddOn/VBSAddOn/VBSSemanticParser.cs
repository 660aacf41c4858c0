namespace LangAddOn.VBSAddOn
{
	using System;
	using System.Collections;
	using ActiproSoftware.SyntaxEditor;
	using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
	using LangAddOn.Language;
	using LangAddOn.VBSAddOn.Ast;
	using Lang_AddOn_VBS;

	/// <summary>
	/// A recursive-descent parser that turns the tokens of a VBS script into a <see cref="VBSCompilationUnit"/>:
	/// classes with their members, Subs, Functions and Properties with their parameters, declarations, and
	/// the statements and expressions of the bodies. Syntax errors are collected in the unit and the parse
	/// goes on with the next statement.
	/// </summary>
	/// <remarks>
	/// The tokens come from <see cref="VBSRecursiveDescentLexicalParser"/>: no whitespace or comments,
	/// continued lines joined, and line terminators and colons between statements.
	/// </remarks>
	internal class VBSSemanticParser
	{
		/// <summary>
		/// A block that is open while its statements are parsed: its kind (the token id of its opening
		/// keyword) and the range of that keyword, where an error about a missing end is shown.
		/// </summary>
		private class OpenBlock
		{
			public int Kind;
			public TextRange Opener;
		}

		private VBSRecursiveDescentLexicalParser lexicalParser;
		private VBSCompilationUnit compilationUnit;
		private ArrayList openBlocks = new ArrayList();
		private VBSClassDeclaration currentClass;
		private VBSMethodeBaseType currentMethod;
		/// <summary>
		/// The end offset of the last token read; a node read so far ends there.
		/// </summary>
		private int lastEndOffset;
		/// <summary>
		/// True when the last token read ended a statement (a line end or colon).
		/// </summary>
		private bool atStatementStart = true;

		/// <summary>
		/// Initializes a new instance of the VBSSemanticParser class.
		/// </summary>
		/// <param name="lexicalParser">The lexical parser that supplies the tokens.</param>
		public VBSSemanticParser(VBSRecursiveDescentLexicalParser lexicalParser) {
			this.lexicalParser = lexicalParser;
		}

		/// <summary>
		/// Gets the result of <see cref="Parse"/>.
		/// </summary>
		public VBSCompilationUnit CompilationUnit {
			get { return this.compilationUnit; }
		}

		/// <summary>
		/// Parses the whole script.
		/// </summary>
		public void Parse() {
			if (this.lexicalParser.Token == null)
				this.lexicalParser.InitializeTokens();
			this.compilationUnit = new VBSCompilationUnit(new TextRange(0, this.lexicalParser.TextBufferReader.Length));
			this.ParseStatements(this.compilationUnit, null);
			this.AddComments(this.compilationUnit, TextRange.Deleted);
		}

		#region Tokens

		private IToken Token {
			get { return this.lexicalParser.Token; }
		}

		private int TokenID {
			get { return this.lexicalParser.Token.ID; }
		}

		private string TokenText {
			get { return this.GetText(this.Token); }
		}

		private string GetText(IToken token) {
			return this.lexicalParser.TextBufferReader.GetSubstring(token.StartOffset, token.Length);
		}

		private void NextToken() {
			if (this.TokenID != VBSTokenID.DocumentEnd) {
				this.lastEndOffset = this.Token.EndOffset;
				this.atStatementStart = this.IsLineTerminator || (this.TokenID == VBSTokenID.Colon);
			}
			this.lexicalParser.GetNextToken();
		}

		private bool Accept(int tokenID) {
			if (this.TokenID != tokenID)
				return false;
			this.NextToken();
			return true;
		}

		/// <summary>
		/// Reads the token if it is there; else reports a syntax error at the current token.
		/// </summary>
		private bool Expect(int tokenID) {
			if (this.Accept(tokenID))
				return true;
			this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
			return false;
		}

		private bool IsLineTerminator {
			get { return (this.TokenID == VBSTokenID.LineTerminator) || (this.Token.HasFlag(LexicalParseFlags.ContainsEndOfLine)); }
		}

		private bool IsStatementEnd {
			get { return this.IsLineTerminator || (this.TokenID == VBSTokenID.Colon) || (this.TokenID == VBSTokenID.DocumentEnd); }
		}

		private bool IsName(int tokenID) {
			return (tokenID == VBSTokenID.Identifier) || (tokenID == VBSTokenID.ScriptInclude) || (tokenID == VBSTokenID.Class_Initialize) || (tokenID == VBSTokenID.Class_Terminate);
		}

		private bool IsKeyword(int tokenID) {
			return (tokenID > VBSTokenID.KeywordStart) && (tokenID < VBSTokenID.KeywordEnd);
		}

		private void SkipStatementSeparators() {
			while ((this.TokenID != VBSTokenID.DocumentEnd) && (this.IsLineTerminator || (this.TokenID == VBSTokenID.Colon)))
				this.NextToken();
		}

		private void SkipToStatementEnd() {
			while (!this.IsStatementEnd)
				this.NextToken();
		}

		/// <summary>
		/// Ends a statement: anything left before the line end or colon is a syntax error and is skipped.
		/// A block that lacks its end stops at the start of the next statement, which needs no end.
		/// </summary>
		private void ExpectStatementEnd() {
			if (this.IsStatementEnd || this.atStatementStart)
				return;
			this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
			this.SkipToStatementEnd();
		}

		private void ReportError(string message, TextRange textRange) {
			this.compilationUnit.SyntaxErrors.Add(new SyntaxError(textRange, message));
		}

		/// <summary>
		/// Adds the comments that the lexical parser has read before the range end to the node.
		/// </summary>
		private void AddComments(AstNodeBase node, TextRange textRange) {
			Comment[] comments = this.lexicalParser.ReapComments(textRange);
			if (comments != null) {
				foreach (Comment comment in comments)
					node.AddChild(comment);
			}
		}

		#endregion

		#region Blocks

		/// <summary>
		/// Returns the kind of block that a statement starting at the current token ends or continues
		/// (End If, Next, Loop, Wend, Else, Case, ...), or 0.
		/// </summary>
		private int GetClosingKind() {
			switch (this.TokenID) {
				case VBSTokenID.End:
					int next = this.lexicalParser.LookAheadToken.ID;
					switch (next) {
						case VBSTokenID.If:
						case VBSTokenID.Sub:
						case VBSTokenID.Function:
						case VBSTokenID.Property:
						case VBSTokenID.Class:
						case VBSTokenID.Select:
						case VBSTokenID.With:
							return next;
					}
					return 0;
				case VBSTokenID.Next:
					return VBSTokenID.For;
				case VBSTokenID.Loop:
					return VBSTokenID.Do;
				case VBSTokenID.Wend:
					return VBSTokenID.While;
				case VBSTokenID.Else:
				case VBSTokenID.ElseIf:
					return VBSTokenID.If;
				case VBSTokenID.Case:
					return VBSTokenID.Select;
			}
			return 0;
		}

		private bool IsOpen(int kind) {
			foreach (OpenBlock block in this.openBlocks) {
				if (block.Kind == kind)
					return true;
			}
			return false;
		}

		/// <summary>
		/// True when the current token starts a declaration that may not stand inside a method (nor a Class
		/// inside any block).
		/// </summary>
		private bool StartsMemberDeclaration() {
			switch (this.TokenID) {
				case VBSTokenID.Sub:
				case VBSTokenID.Function:
				case VBSTokenID.Property:
				case VBSTokenID.Class:
				case VBSTokenID.Public:
				case VBSTokenID.Private:
					return true;
			}
			return false;
		}

		private void ReportMissingEnd(OpenBlock block) {
			if (block == null)
				return;
			string message;
			switch (block.Kind) {
				case VBSTokenID.If: message = Resource.SyntaxError_ClosingControlStructureExpected_If; break;
				case VBSTokenID.Select: message = Resource.SyntaxError_ClosingControlStructureExpected_Select; break;
				case VBSTokenID.With: message = Resource.SyntaxError_ClosingControlStructureExpected_With; break;
				case VBSTokenID.Sub: message = Resource.SyntaxError_ClosingControlStructureExpected_Sub; break;
				case VBSTokenID.Function: message = Resource.SyntaxError_ClosingControlStructureExpected_Function; break;
				case VBSTokenID.Property: message = Resource.SyntaxError_ClosingControlStructureExpected_Property; break;
				case VBSTokenID.Class: message = Resource.SyntaxError_ClosingControlStructureExpected_Class; break;
				default: message = Resource.SyntaxError_General; break;
			}
			this.ReportError(message, block.Opener);
		}

		private OpenBlock OpenBlockAt(IToken opener) {
			OpenBlock block = new OpenBlock();
			block.Kind = opener.ID;
			block.Opener = opener.TextRange;
			this.openBlocks.Add(block);
			return block;
		}

		private void CloseBlock(OpenBlock block) {
			this.openBlocks.Remove(block);
		}

		/// <summary>
		/// Parses statements into the node until a statement that ends or continues the block
		/// (see <see cref="GetClosingKind"/>), which is left unread.
		/// </summary>
		/// <param name="node">The node that receives the statements.</param>
		/// <param name="block">The open block, or null for the script level.</param>
		/// <returns>True when the block's own end (or continuation) was found.</returns>
		private bool ParseStatements(AstNodeBase node, OpenBlock block) {
			while (true) {
				this.SkipStatementSeparators();
				this.AddComments(node, new TextRange(0, this.Token.StartOffset));
				if (this.TokenID == VBSTokenID.DocumentEnd) {
					if (block != null)
						this.ReportMissingEnd(block);
					return false;
				}
				int closingKind = this.GetClosingKind();
				if (closingKind != 0) {
					if ((block != null) && (closingKind == block.Kind))
						return true;
					if (this.IsOpen(closingKind)) {
						// An outer block ends here, so this one lacks its end.
						this.ReportMissingEnd(block);
						return false;
					}
					this.ReportError(Resource.SyntaxError_BlockStatementExpected, this.Token.TextRange);
					this.NextToken();
					this.SkipToStatementEnd();
					continue;
				}
				if (((this.currentMethod != null) && this.StartsMemberDeclaration()) || ((block != null) && (this.TokenID == VBSTokenID.Class))) {
					this.ReportMissingEnd(block);
					return false;
				}
				this.ParseStatement(node);
				this.ExpectStatementEnd();
			}
		}

		/// <summary>
		/// Reads "End" and the keyword of the block, if the block ends here.
		/// </summary>
		private void ParseBlockEnd(OpenBlock block, bool found) {
			this.CloseBlock(block);
			if (found && this.Accept(VBSTokenID.End))
				this.NextToken();
		}

		#endregion

		#region Statements

		private void ParseStatement(AstNodeBase node) {
			int startOffset = this.Token.StartOffset;
			switch (this.TokenID) {
				case VBSTokenID.Class:
					this.ParseClass(node);
					break;
				case VBSTokenID.Sub:
				case VBSTokenID.Function:
				case VBSTokenID.Property:
					this.ParseMethod(node, Modifiers.None, startOffset);
					break;
				case VBSTokenID.Public:
				case VBSTokenID.Private:
					this.ParseModifiedDeclaration(node, Resource.SyntaxError_NamespaceMemberDeclarationExpected);
					break;
				case VBSTokenID.Dim:
					this.NextToken();
					this.ParseVariableDeclaration(node, Modifiers.None, false, startOffset);
					break;
				case VBSTokenID.Const:
					this.NextToken();
					this.ParseVariableDeclaration(node, Modifiers.None, true, startOffset);
					break;
				case VBSTokenID.GlobalDim:
					this.ParseGlobalDim(node, startOffset);
					break;
				case VBSTokenID.ReDim:
					this.NextToken();
					this.Accept(VBSTokenID.Preserve);
					do {
						node.AddChild(this.ParsePostfixExpression(false));
					} while (this.Accept(VBSTokenID.Comma));
					break;
				case VBSTokenID.Erase:
					this.NextToken();
					node.AddChild(this.ParsePostfixExpression(false));
					break;
				case VBSTokenID.If:
					this.ParseIf(node);
					break;
				case VBSTokenID.For:
					this.ParseFor(node);
					break;
				case VBSTokenID.Do:
					this.ParseDo(node);
					break;
				case VBSTokenID.While:
					this.ParseWhile(node);
					break;
				case VBSTokenID.Select:
					this.ParseSelect(node);
					break;
				case VBSTokenID.With:
					this.ParseWith(node);
					break;
				case VBSTokenID.Set:
				case VBSTokenID.Let:
					OperatorType operatorType = (this.TokenID == VBSTokenID.Set ? OperatorType.ObjectAssignment : OperatorType.Assignment);
					this.NextToken();
					this.ParseAssignment(node, operatorType, startOffset);
					break;
				case VBSTokenID.Call:
					this.NextToken();
					if (this.TokenID == VBSTokenID.GlobalDim) {
						this.ParseGlobalDim(node, startOffset);
						break;
					}
					if (!this.IsName(this.TokenID) && (this.TokenID != VBSTokenID.Dot)) {
						this.ReportError(Resource.SyntaxError_CallOrBracketsExpected, this.Token.TextRange);
						this.SkipToStatementEnd();
						break;
					}
					Expression called = this.ParsePostfixExpression(false);
					if (!(called is InvocationExpression))
						called = new InvocationExpression(called, called.TextRange);
					node.AddChild(called);
					break;
				case VBSTokenID.Exit:
					this.NextToken();
					if ((this.TokenID == VBSTokenID.Sub) || (this.TokenID == VBSTokenID.Function) || (this.TokenID == VBSTokenID.Property) || (this.TokenID == VBSTokenID.Do) || (this.TokenID == VBSTokenID.For))
						this.NextToken();
					else
						this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
					break;
				case VBSTokenID.On:
				case VBSTokenID.Option:
					// On Error Resume Next, On Error GoTo 0, Option Explicit
					this.SkipToStatementEnd();
					break;
				case VBSTokenID.Stop:
					this.NextToken();
					break;
				default:
					if (this.IsName(this.TokenID) || (this.TokenID == VBSTokenID.Dot)) {
						this.ParseExpressionStatement(node, startOffset);
						break;
					}
					this.ReportError(Resource.SyntaxError_CallOrBracketsExpected, this.Token.TextRange);
					this.SkipToStatementEnd();
					break;
			}
		}

		/// <summary>
		/// Parses statements on one line, separated by colons, up to the line end or an Else (single-line If).
		/// </summary>
		private void ParseSingleLineStatements(AstNodeBase node) {
			while (!this.IsLineTerminator && (this.TokenID != VBSTokenID.DocumentEnd) && (this.TokenID != VBSTokenID.Else)) {
				if (!this.Accept(VBSTokenID.Colon)) {
					this.ParseStatement(node);
					if (!this.IsStatementEnd && (this.TokenID != VBSTokenID.Else)) {
						this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
						this.SkipToStatementEnd();
					}
				}
			}
		}

		/// <summary>
		/// A call or an assignment: "x = 1", "o.p(1) = 2", "f", "f(a)", "f a, b", "o.m a", ".m" in a With block.
		/// </summary>
		private void ParseExpressionStatement(AstNodeBase node, int startOffset) {
			Expression head = this.ParsePostfixExpression(true);
			if (this.TokenID == VBSTokenID.Equality) {
				this.NextToken();
				this.ParseAssignmentRest(node, OperatorType.Assignment, head, startOffset);
				return;
			}
			InvocationExpression invocation = head as InvocationExpression;
			if ((this.IsStatementEnd) || (this.TokenID == VBSTokenID.Else)) {
				// A Sub called without arguments, or a call whose arguments are in parentheses.
				node.AddChild(invocation != null ? invocation : new InvocationExpression(head, head.TextRange));
				return;
			}
			// A call whose arguments follow without parentheses.
			invocation = new InvocationExpression(head, head.TextRange);
			this.ParseArgumentList(invocation, false);
			invocation.EndOffset = this.lastEndOffset;
			node.AddChild(invocation);
		}

		private void ParseAssignment(AstNodeBase node, OperatorType operatorType, int startOffset) {
			if (!this.IsName(this.TokenID) && (this.TokenID != VBSTokenID.Dot)) {
				this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
				this.SkipToStatementEnd();
				return;
			}
			Expression left = this.ParsePostfixExpression(false);
			if (!this.Expect(VBSTokenID.Equality)) {
				this.SkipToStatementEnd();
				return;
			}
			this.ParseAssignmentRest(node, operatorType, left, startOffset);
		}

		private void ParseAssignmentRest(AstNodeBase node, OperatorType operatorType, Expression left, int startOffset) {
			Expression right = this.ParseExpression();
			node.AddChild(new AssignmentExpression(operatorType, left, right, new TextRange(startOffset, this.lastEndOffset)));
		}

		/// <summary>
		/// Public/Private [Default] followed by a Sub, Function, Property, Const or variables.
		/// </summary>
		private void ParseModifiedDeclaration(AstNodeBase node, string errorMessage) {
			int startOffset = this.Token.StartOffset;
			Modifiers modifiers = (this.TokenID == VBSTokenID.Private ? Modifiers.Private : Modifiers.Public);
			this.NextToken();
			this.Accept(VBSTokenID.Default);
			switch (this.TokenID) {
				case VBSTokenID.Sub:
				case VBSTokenID.Function:
				case VBSTokenID.Property:
					this.ParseMethod(node, modifiers, startOffset);
					break;
				case VBSTokenID.Const:
					this.NextToken();
					this.ParseVariableDeclaration(node, modifiers, true, startOffset);
					break;
				case VBSTokenID.Identifier:
					this.ParseVariableDeclaration(node, modifiers, false, startOffset);
					break;
				default:
					this.ReportError(errorMessage, this.Token.TextRange);
					this.SkipToStatementEnd();
					break;
			}
		}

		/// <summary>
		/// The variables of Dim, Const, Public or Private: "a, b(10), c()" or "a = 1, b = 2" for constants.
		/// At the script and class level they form a <see cref="FieldDeclaration"/>, in a method a
		/// <see cref="LocalVariableDeclaration"/>.
		/// </summary>
		private void ParseVariableDeclaration(AstNodeBase node, Modifiers modifiers, bool isConstant, int startOffset) {
			FieldDeclaration fieldDeclaration = null;
			LocalVariableDeclaration localDeclaration = null;
			AstNodeBase declaration;
			if (this.currentMethod == null)
				declaration = fieldDeclaration = new FieldDeclaration(new TextRange(startOffset, startOffset));
			else
				declaration = localDeclaration = new LocalVariableDeclaration(new TextRange(startOffset, startOffset));
			IntelliHelper.eStyle style = (isConstant ? IntelliHelper.eStyle.VBSConst : IntelliHelper.eStyle.VBSVariable);
			if ((this.currentClass != null) && (this.currentMethod == null))
				style = IntelliHelper.eStyle.VBSClassVariable;
			do {
				if (!this.IsName(this.TokenID)) {
					this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
					this.SkipToStatementEnd();
					break;
				}
				IToken nameToken = this.Token;
				this.NextToken();
				VariableDeclarator variable = new VariableDeclarator(new QualifiedIdentifier(this.GetText(nameToken), nameToken.TextRange), modifiers, isConstant, nameToken.TextRange);
				variable.ImageIndex = (int)style;
				if (this.Accept(VBSTokenID.OpenParenthesis) && !this.Accept(VBSTokenID.CloseParenthesis)) {
					// Array bounds
					do {
						variable.AddChild(this.ParseExpression());
					} while (this.Accept(VBSTokenID.Comma));
					this.Expect(VBSTokenID.CloseParenthesis);
				}
				if (isConstant && this.Expect(VBSTokenID.Equality))
					variable.AddChild(this.ParseExpression());
				variable.EndOffset = this.lastEndOffset;
				if (fieldDeclaration != null)
					fieldDeclaration.AddVariable(variable);
				else
					localDeclaration.AddVariable(variable);
			} while (this.Accept(VBSTokenID.Comma));
			declaration.EndOffset = this.lastEndOffset;
			node.AddChild(declaration);
		}

		/// <summary>
		/// GlobalDim "a, b" or GlobalDim("a"): declares the named global variables (type DDVariant). A name
		/// that is not a plain string literal is kept as written.
		/// </summary>
		private void ParseGlobalDim(AstNodeBase node, int startOffset) {
			IToken keyword = this.Token;
			this.NextToken();
			InvocationExpression invocation = new InvocationExpression(new SimpleName(this.GetText(keyword), keyword.TextRange), keyword.TextRange);
			if ((this.TokenID == VBSTokenID.OpenParenthesis) && (this.Token.StartOffset == this.lastEndOffset)) {
				this.NextToken();
				this.ParseArgumentList(invocation, true);
				this.Expect(VBSTokenID.CloseParenthesis);
			}
			else if (!this.IsStatementEnd)
				this.ParseArgumentList(invocation, false);

			AstNodeBase declaration;
			if (this.currentMethod == null)
				declaration = new FieldDeclaration(new TextRange(startOffset, this.lastEndOffset));
			else
				declaration = new LocalVariableDeclaration(new TextRange(startOffset, this.lastEndOffset));
			foreach (ArgumentExpression argument in invocation.Arguments) {
				if (argument.Expression == null)
					continue;
				LiteralExpression literal = argument.Expression as LiteralExpression;
				string text = (literal != null ? literal.LiteralValue : null);
				if ((text != null) && (text.Length >= 2) && text.StartsWith("\"") && text.EndsWith("\"") && (text.IndexOf('"', 1) == text.Length - 1)) {
					// Comma-separated names inside the quotes, each with its own range.
					int offset = 1;
					foreach (string part in text.Substring(1, text.Length - 2).Split(',')) {
						string name = part.Trim();
						if (name.Length > 0) {
							int nameOffset = literal.StartOffset + offset + part.IndexOf(name);
							this.AddGlobalVariable(declaration, name, new TextRange(nameOffset, nameOffset + name.Length));
						}
						offset += part.Length + 1;
					}
				}
				else
					this.AddGlobalVariable(declaration, this.lexicalParser.TextBufferReader.GetSubstring(argument.StartOffset, argument.TextRange.Length), argument.TextRange);
			}
			node.AddChild(declaration);
		}

		private void AddGlobalVariable(AstNodeBase declaration, string name, TextRange textRange) {
			VariableDeclarator variable = new VariableDeclarator(new QualifiedIdentifier(name, textRange), Modifiers.Public, false, textRange);
			variable.ReturnType = new TypeReference("DDVariant", textRange);
			variable.ImageIndex = (int)IntelliHelper.eStyle.DDGlobalVariable;
			if (declaration is FieldDeclaration)
				((FieldDeclaration)declaration).AddVariable(variable);
			else
				((LocalVariableDeclaration)declaration).AddVariable(variable);
		}

		#endregion

		#region Declarations

		/// <summary>
		/// Class Name ... End Class, whose members are variables, methods and properties.
		/// </summary>
		private void ParseClass(AstNodeBase node) {
			int startOffset = this.Token.StartOffset;
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			QualifiedIdentifier name = this.ParseDeclaredName();
			VBSClassDeclaration classDeclaration = new VBSClassDeclaration(name, new TextRange(startOffset, startOffset));
			node.AddChild(classDeclaration);
			VBSClassDeclaration outerClass = this.currentClass;
			this.currentClass = classDeclaration;
			this.ExpectStatementEnd();

			bool found = false;
			while (true) {
				this.SkipStatementSeparators();
				this.AddComments(classDeclaration, new TextRange(0, this.Token.StartOffset));
				if (this.TokenID == VBSTokenID.DocumentEnd) {
					this.ReportMissingEnd(block);
					break;
				}
				int closingKind = this.GetClosingKind();
				if (closingKind == VBSTokenID.Class) {
					found = true;
					break;
				}
				if (this.TokenID == VBSTokenID.Class) {
					this.ReportMissingEnd(block);
					break;
				}
				int memberStart = this.Token.StartOffset;
				switch (this.TokenID) {
					case VBSTokenID.Public:
					case VBSTokenID.Private:
						this.ParseModifiedDeclaration(classDeclaration, Resource.SyntaxError_ClassMemberDeclarationExpected);
						break;
					case VBSTokenID.Dim:
						this.NextToken();
						this.ParseVariableDeclaration(classDeclaration, Modifiers.None, false, memberStart);
						break;
					case VBSTokenID.Const:
						this.NextToken();
						this.ParseVariableDeclaration(classDeclaration, Modifiers.None, true, memberStart);
						break;
					case VBSTokenID.Sub:
					case VBSTokenID.Function:
					case VBSTokenID.Property:
						this.ParseMethod(classDeclaration, Modifiers.None, memberStart);
						break;
					default:
						this.ReportError(Resource.SyntaxError_ClassMemberDeclarationExpected, this.Token.TextRange);
						this.NextToken();
						this.SkipToStatementEnd();
						break;
				}
				this.ExpectStatementEnd();
			}
			this.ParseBlockEnd(block, found);
			classDeclaration.EndOffset = this.lastEndOffset;
			this.currentClass = outerClass;
		}

		private QualifiedIdentifier ParseDeclaredName() {
			if (this.IsName(this.TokenID)) {
				IToken nameToken = this.Token;
				this.NextToken();
				return new QualifiedIdentifier(this.GetText(nameToken), nameToken.TextRange);
			}
			this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
			return new QualifiedIdentifier(string.Empty, new TextRange(this.lastEndOffset, this.lastEndOffset));
		}

		/// <summary>
		/// Sub, Function or Property Get/Let/Set with its parameters and body. The accessors of one
		/// property name are joined in one <see cref="VBSPropertyDeclaration"/>.
		/// </summary>
		private void ParseMethod(AstNodeBase node, Modifiers modifiers, int startOffset) {
			IToken keyword = this.Token;
			OpenBlock block = this.OpenBlockAt(keyword);
			this.NextToken();
			int accessor = 0;
			if (keyword.ID == VBSTokenID.Property) {
				accessor = this.TokenID;
				if ((accessor == VBSTokenID.Get) || (accessor == VBSTokenID.Let) || (accessor == VBSTokenID.Set))
					this.NextToken();
				else
					this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
			}
			int nameID = this.TokenID;
			QualifiedIdentifier name = this.ParseDeclaredName();

			VBSMethodeBaseType method;
			if ((keyword.ID == VBSTokenID.Sub) && (nameID == VBSTokenID.Class_Initialize))
				method = new VBSConstructorDeclaration(modifiers, name);
			else if ((keyword.ID == VBSTokenID.Sub) && (nameID == VBSTokenID.Class_Terminate))
				method = new VBSDestructorDeclaration(modifiers, name);
			else
				method = new VBSMethodDeclaration(modifiers, name);
			method.StartOffset = startOffset;
			method.AddChild(name);
			if ((keyword.ID == VBSTokenID.Function) || (accessor == VBSTokenID.Get))
				method.ReturnType = new TypeReference("Variant", name.TextRange);

			if (keyword.ID == VBSTokenID.Property)
				this.AddPropertyAccessor(node, method, accessor, modifiers, startOffset);
			else
				node.AddChild(method);

			if (this.Accept(VBSTokenID.OpenParenthesis)) {
				while ((this.TokenID != VBSTokenID.CloseParenthesis) && !this.IsStatementEnd) {
					if (!this.ParseParameter(method))
						break;
					if (!this.Accept(VBSTokenID.Comma))
						break;
				}
				this.Expect(VBSTokenID.CloseParenthesis);
			}
			this.ExpectStatementEnd();
			if (this.IsLineTerminator || (this.TokenID == VBSTokenID.Colon))
				this.NextToken();
			method.BodyStartOffset = this.lastEndOffset;

			VBSMethodeBaseType outerMethod = this.currentMethod;
			this.currentMethod = method;
			bool found = this.ParseStatements(method, block);
			method.BodyEndOffset = this.lastEndOffset;
			this.currentMethod = outerMethod;
			this.ParseBlockEnd(block, found);
			method.EndOffset = this.lastEndOffset;
			if (method.ParentNode is VBSPropertyDeclaration) {
				VBSPropertyDeclaration property = (VBSPropertyDeclaration)method.ParentNode;
				property.EndOffset = Math.Max(property.EndOffset, method.EndOffset);
			}
		}

		private void AddPropertyAccessor(AstNodeBase node, VBSMethodeBaseType method, int accessor, Modifiers modifiers, int startOffset) {
			VBSPropertyDeclaration property = null;
			foreach (IAstNode child in node.ChildNodes) {
				VBSPropertyDeclaration candidate = child as VBSPropertyDeclaration;
				if ((candidate != null) && (string.Compare(candidate.Name.Text, method.Name.Text, true) == 0))
					property = candidate;
			}
			if (property == null) {
				property = new VBSPropertyDeclaration(modifiers, method.Name);
				property.StartOffset = startOffset;
				node.AddChild(property);
			}
			property.AddChild(method);
			if (accessor == VBSTokenID.Get)
				property.GetAccessor = method;
			else if (accessor == VBSTokenID.Let)
				property.LetAccessor = method;
			else if (accessor == VBSTokenID.Set)
				property.SetAccessor = method;
		}

		/// <summary>
		/// [ByVal | ByRef] name [()]; without ByVal a parameter is passed by reference.
		/// </summary>
		private bool ParseParameter(VBSMethodeBaseType method) {
			int startOffset = this.Token.StartOffset;
			ParameterModifiers modifiers = ParameterModifiers.ByRef;
			if (this.Accept(VBSTokenID.ByVal))
				modifiers = ParameterModifiers.None;
			else
				this.Accept(VBSTokenID.ByRef);
			if (!this.IsName(this.TokenID)) {
				this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
				return false;
			}
			string name = this.TokenText;
			this.NextToken();
			if (this.Accept(VBSTokenID.OpenParenthesis))
				this.Expect(VBSTokenID.CloseParenthesis);
			method.AddParameter(new ParameterDeclaration(name, modifiers, new TextRange(startOffset, this.lastEndOffset)));
			return true;
		}

		#endregion

		#region Control structures

		/// <summary>
		/// A block If with its ElseIf and Else branches (nested <see cref="BlockStatement"/>s), or a
		/// single-line If ... Then ... [Else ...].
		/// </summary>
		private void ParseIf(AstNodeBase node) {
			int startOffset = this.Token.StartOffset;
			IToken keyword = this.Token;
			this.NextToken();
			BlockStatement statement = new BlockStatement(new TextRange(startOffset, startOffset));
			node.AddChild(statement);
			statement.AddChild(this.ParseExpression());
			if (!this.Expect(VBSTokenID.Then))
				this.SkipToStatementEnd();

			if (!this.IsLineTerminator && (this.TokenID != VBSTokenID.DocumentEnd)) {
				this.ParseSingleLineStatements(statement);
				if (this.TokenID == VBSTokenID.Else) {
					BlockStatement elseBranch = new BlockStatement(this.Token.TextRange);
					this.NextToken();
					statement.AddChild(elseBranch);
					this.ParseSingleLineStatements(elseBranch);
					elseBranch.EndOffset = this.lastEndOffset;
				}
				statement.EndOffset = this.lastEndOffset;
				return;
			}

			OpenBlock block = this.OpenBlockAt(keyword);
			bool found = this.ParseStatements(statement, block);
			while (found && ((this.TokenID == VBSTokenID.ElseIf) || (this.TokenID == VBSTokenID.Else))) {
				BlockStatement branch = new BlockStatement(this.Token.TextRange);
				statement.AddChild(branch);
				if (this.TokenID == VBSTokenID.ElseIf) {
					this.NextToken();
					branch.AddChild(this.ParseExpression());
					this.Expect(VBSTokenID.Then);
				}
				else
					this.NextToken();
				found = this.ParseStatements(branch, block);
				branch.EndOffset = this.lastEndOffset;
			}
			this.ParseBlockEnd(block, found);
			statement.EndOffset = this.lastEndOffset;
		}

		/// <summary>
		/// For Each v In collection ... Next, or For i = a To b [Step c] ... Next [i].
		/// </summary>
		private void ParseFor(AstNodeBase node) {
			int startOffset = this.Token.StartOffset;
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			AstNodeBase statement;
			if (this.Accept(VBSTokenID.Each)) {
				LocalVariableDeclaration declaration = null;
				if (this.IsName(this.TokenID)) {
					IToken nameToken = this.Token;
					this.NextToken();
					VariableDeclarator variable = new VariableDeclarator(new QualifiedIdentifier(this.GetText(nameToken), nameToken.TextRange), Modifiers.None, false, nameToken.TextRange);
					variable.ImageIndex = (int)IntelliHelper.eStyle.VBSVariable;
					declaration = new LocalVariableDeclaration(nameToken.TextRange);
					declaration.AddVariable(variable);
				}
				else
					this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
				this.Expect(VBSTokenID.In);
				statement = new ForEachStatement(declaration, this.ParseExpression(), new TextRange(startOffset, startOffset));
			}
			else {
				statement = new BlockStatement(new TextRange(startOffset, startOffset));
				statement.AddChild(this.ParsePostfixExpression(false));
				if (this.Expect(VBSTokenID.Equality)) {
					statement.AddChild(this.ParseExpression());
					if (this.Expect(VBSTokenID.To)) {
						statement.AddChild(this.ParseExpression());
						if (this.Accept(VBSTokenID.Step))
							statement.AddChild(this.ParseExpression());
					}
				}
			}
			node.AddChild(statement);
			this.ExpectStatementEnd();
			bool found = this.ParseStatements(statement, block);
			this.CloseBlock(block);
			if (found) {
				this.NextToken();
				if (this.IsName(this.TokenID))
					this.NextToken();
			}
			statement.EndOffset = this.lastEndOffset;
		}

		/// <summary>
		/// Do [While|Until c] ... Loop [While|Until c].
		/// </summary>
		private void ParseDo(AstNodeBase node) {
			BlockStatement statement = new BlockStatement(this.Token.TextRange);
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			node.AddChild(statement);
			if (this.Accept(VBSTokenID.While) || this.Accept(VBSTokenID.Until))
				statement.AddChild(this.ParseExpression());
			this.ExpectStatementEnd();
			bool found = this.ParseStatements(statement, block);
			this.CloseBlock(block);
			if (found) {
				this.NextToken();
				if (this.Accept(VBSTokenID.While) || this.Accept(VBSTokenID.Until))
					statement.AddChild(this.ParseExpression());
			}
			statement.EndOffset = this.lastEndOffset;
		}

		/// <summary>
		/// While c ... Wend.
		/// </summary>
		private void ParseWhile(AstNodeBase node) {
			BlockStatement statement = new BlockStatement(this.Token.TextRange);
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			node.AddChild(statement);
			statement.AddChild(this.ParseExpression());
			this.ExpectStatementEnd();
			bool found = this.ParseStatements(statement, block);
			this.CloseBlock(block);
			if (found)
				this.NextToken();
			statement.EndOffset = this.lastEndOffset;
		}

		/// <summary>
		/// Select Case x, then Case a, b / Case Else branches (nested <see cref="BlockStatement"/>s), End Select.
		/// </summary>
		private void ParseSelect(AstNodeBase node) {
			BlockStatement statement = new BlockStatement(this.Token.TextRange);
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			node.AddChild(statement);
			this.Expect(VBSTokenID.Case);
			statement.AddChild(this.ParseExpression());
			this.ExpectStatementEnd();
			bool found = this.ParseStatements(statement, block);
			while (found && (this.TokenID == VBSTokenID.Case)) {
				BlockStatement branch = new BlockStatement(this.Token.TextRange);
				statement.AddChild(branch);
				this.NextToken();
				if (!this.Accept(VBSTokenID.Else)) {
					do {
						branch.AddChild(this.ParseExpression());
					} while (this.Accept(VBSTokenID.Comma));
				}
				found = this.ParseStatements(branch, block);
				branch.EndOffset = this.lastEndOffset;
			}
			this.ParseBlockEnd(block, found);
			statement.EndOffset = this.lastEndOffset;
		}

		/// <summary>
		/// With o ... End With.
		/// </summary>
		private void ParseWith(AstNodeBase node) {
			BlockStatement statement = new BlockStatement(this.Token.TextRange);
			OpenBlock block = this.OpenBlockAt(this.Token);
			this.NextToken();
			node.AddChild(statement);
			statement.AddChild(this.ParseExpression());
			this.ExpectStatementEnd();
			bool found = this.ParseStatements(statement, block);
			this.ParseBlockEnd(block, found);
			statement.EndOffset = this.lastEndOffset;
		}

		#endregion

		#region Expressions

		/// <summary>
		/// The binary operators from the lowest precedence to the highest; Not stands between And and the
		/// comparisons.
		/// </summary>
		private static readonly int[][] binaryOperators = new int[][] {
			new int[] { VBSTokenID.Imp },
			new int[] { VBSTokenID.Eqv },
			new int[] { VBSTokenID.Xor },
			new int[] { VBSTokenID.Or },
			new int[] { VBSTokenID.And },
			new int[] { VBSTokenID.Equality, VBSTokenID.Inequality, VBSTokenID.LessThan, VBSTokenID.GreaterThan, VBSTokenID.LessThanOrEqual, VBSTokenID.GreaterThanOrEqual, VBSTokenID.Is },
			new int[] { VBSTokenID.StringConcatination },
			new int[] { VBSTokenID.Addition, VBSTokenID.Subtraction },
			new int[] { VBSTokenID.Mod },
			new int[] { VBSTokenID.IntegerDivision },
			new int[] { VBSTokenID.Multiplication, VBSTokenID.FloatingPointDivision },
			new int[] { VBSTokenID.Exponentiation },
		};

		private const int NotLevel = 5;

		private static OperatorType GetOperatorType(int tokenID) {
			switch (tokenID) {
				case VBSTokenID.Imp: return OperatorType.Imp;
				case VBSTokenID.Eqv: return OperatorType.Eqv;
				case VBSTokenID.Xor: return OperatorType.Xor;
				case VBSTokenID.Or: return OperatorType.Or;
				case VBSTokenID.And: return OperatorType.And;
				case VBSTokenID.Equality: return OperatorType.Equality;
				case VBSTokenID.Inequality: return OperatorType.Inequality;
				case VBSTokenID.LessThan: return OperatorType.LessThan;
				case VBSTokenID.GreaterThan: return OperatorType.GreaterThan;
				case VBSTokenID.LessThanOrEqual: return OperatorType.LessThanOrEqual;
				case VBSTokenID.GreaterThanOrEqual: return OperatorType.GreaterThanOrEqual;
				case VBSTokenID.Is: return OperatorType.Is;
				case VBSTokenID.StringConcatination: return OperatorType.StringConcatenation;
				case VBSTokenID.Addition: return OperatorType.Addition;
				case VBSTokenID.Subtraction: return OperatorType.Subtraction;
				case VBSTokenID.Mod: return OperatorType.Modulus;
				case VBSTokenID.IntegerDivision: return OperatorType.IntegerDivision;
				case VBSTokenID.Multiplication: return OperatorType.Multiplication;
				case VBSTokenID.FloatingPointDivision: return OperatorType.FloatingPointDivision;
				case VBSTokenID.Exponentiation: return OperatorType.Exponentiation;
			}
			return OperatorType.None;
		}

		private Expression ParseExpression() {
			return this.ParseBinaryExpression(0);
		}

		private Expression ParseBinaryExpression(int level) {
			if (level >= binaryOperators.Length)
				return this.ParseUnaryExpression();
			int startOffset = this.Token.StartOffset;
			if ((level == NotLevel) && (this.TokenID == VBSTokenID.Not)) {
				// Not applies to the comparison that follows; the operand stands for the whole.
				this.NextToken();
				return this.ParseBinaryExpression(level);
			}
			Expression left = this.ParseBinaryExpression(level + 1);
			while (Array.IndexOf(binaryOperators[level], this.TokenID) >= 0) {
				IToken operatorToken = this.Token;
				this.NextToken();
				if (!this.CanStartExpression()) {
					this.ReportError(Resource.SyntaxError_ComparisonExpressionNotComplete, operatorToken.TextRange);
					break;
				}
				Expression right = this.ParseBinaryExpression(level + 1);
				left = new BinaryOperatorExpression(GetOperatorType(operatorToken.ID), left, right, new TextRange(startOffset, this.lastEndOffset));
			}
			return left;
		}

		private Expression ParseUnaryExpression() {
			// A sign (or a Not after an operator) applies to its operand; the operand stands for the whole.
			if ((this.TokenID == VBSTokenID.Subtraction) || (this.TokenID == VBSTokenID.Addition) || (this.TokenID == VBSTokenID.Not)) {
				this.NextToken();
				return this.ParseUnaryExpression();
			}
			return this.ParsePostfixExpression(false);
		}

		private bool CanStartExpression() {
			switch (this.TokenID) {
				case VBSTokenID.OpenParenthesis:
				case VBSTokenID.Dot:
				case VBSTokenID.New:
				case VBSTokenID.Not:
				case VBSTokenID.Subtraction:
				case VBSTokenID.Addition:
				case VBSTokenID.True:
				case VBSTokenID.False:
				case VBSTokenID.Nothing:
				case VBSTokenID.Null:
				case VBSTokenID.Empty:
					return true;
			}
			return this.IsName(this.TokenID) || ((this.TokenID >= VBSTokenID.DecimalIntegerLiteral) && (this.TokenID <= VBSTokenID.DateLiteral));
		}

		/// <summary>
		/// A name, literal, New C or parenthesized expression, followed by member accesses ".m" and calls
		/// "(a, b)". A leading "." is a member of the With block's object.
		/// </summary>
		/// <param name="statementHead">True for the start of a call statement, where a "(" after a space
		/// starts the first argument ("f (a), b") rather than the argument list.</param>
		private Expression ParsePostfixExpression(bool statementHead) {
			int startOffset = this.Token.StartOffset;
			Expression expression = null;
			int tokenID = this.TokenID;
			if (this.IsName(tokenID)) {
				expression = new SimpleName(this.TokenText, this.Token.TextRange);
				this.NextToken();
			}
			else if (((tokenID >= VBSTokenID.DecimalIntegerLiteral) && (tokenID <= VBSTokenID.DateLiteral)) || (tokenID == VBSTokenID.True) || (tokenID == VBSTokenID.False) || (tokenID == VBSTokenID.Nothing) || (tokenID == VBSTokenID.Null) || (tokenID == VBSTokenID.Empty)) {
				expression = new LiteralExpression(this.TokenText, this.Token.TextRange);
				this.NextToken();
			}
			else if (tokenID == VBSTokenID.New) {
				this.NextToken();
				TypeReference type = null;
				if (this.IsName(this.TokenID)) {
					type = new TypeReference(this.TokenText, this.Token.TextRange);
					this.NextToken();
				}
				else
					this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
				return new ObjectCreationExpression(type, new TextRange(startOffset, this.lastEndOffset));
			}
			else if (tokenID == VBSTokenID.OpenParenthesis) {
				this.NextToken();
				expression = this.ParseExpression();
				this.Expect(VBSTokenID.CloseParenthesis);
			}
			else if (tokenID != VBSTokenID.Dot) {
				this.ReportError(Resource.SyntaxError_General, this.Token.TextRange);
				return null;
			}

			while (true) {
				if (this.TokenID == VBSTokenID.Dot) {
					IToken dot = this.Token;
					this.NextToken();
					QualifiedIdentifier memberName;
					if ((this.TokenID == VBSTokenID.Identifier) || this.IsKeyword(this.TokenID)) {
						memberName = new QualifiedIdentifier(this.TokenText, this.Token.TextRange);
						this.NextToken();
					}
					else
						// Not typed yet ("o." at the caret)
						memberName = new QualifiedIdentifier(".", dot.TextRange);
					expression = new MemberAccess(expression, memberName, new TextRange(startOffset, this.lastEndOffset));
				}
				else if ((this.TokenID == VBSTokenID.OpenParenthesis) && (expression != null) && !(statementHead && (this.Token.StartOffset > this.lastEndOffset))) {
					this.NextToken();
					InvocationExpression invocation = new InvocationExpression(expression, TextRange.Deleted);
					this.ParseArgumentList(invocation, true);
					this.Expect(VBSTokenID.CloseParenthesis);
					invocation.TextRange = new TextRange(startOffset, this.lastEndOffset);
					expression = invocation;
				}
				else
					break;
			}
			return expression;
		}

		/// <summary>
		/// Comma-separated arguments, each an <see cref="ArgumentExpression"/> with the range of its text; an
		/// omitted argument ("f a, , b") is an argument without expression and with an empty range.
		/// </summary>
		private void ParseArgumentList(InvocationExpression invocation, bool inParentheses) {
			if (inParentheses && (this.TokenID == VBSTokenID.CloseParenthesis))
				return;
			while (true) {
				int startOffset = this.Token.StartOffset;
				if ((this.TokenID == VBSTokenID.Comma) || (this.TokenID == VBSTokenID.CloseParenthesis) || this.IsStatementEnd) {
					int offset = (this.TokenID == VBSTokenID.Comma ? startOffset : this.lastEndOffset);
					invocation.AddArgument(new ArgumentExpression(null, new TextRange(offset, offset)));
				}
				else {
					Expression expression = this.ParseExpression();
					invocation.AddArgument(new ArgumentExpression(expression, new TextRange(startOffset, this.lastEndOffset)));
				}
				if (!this.Accept(VBSTokenID.Comma))
					break;
			}
		}

		#endregion
	}
}
