namespace LangAddOn.VBSAddOn
{
	using System;
	using System.Reflection;

	/// <summary>
	/// The set of metadata token IDs for the VBS language
	/// </summary>
	public class VBSTokenID
	{
		
        /// <summary>
        /// Represents an invalid token.
        /// </summary>
        public const int Invalid = 0;
        /// <summary>
        /// Represents the end of the document.
        /// </summary>
        public const int DocumentEnd = 1;

        /// <summary>
        /// Represents whitespace which was not otherwise categorized.
        /// </summary>
        public const int Whitespace = 2;

        /// <summary>
        /// Represents a line terminator.
        /// </summary>
        public const int LineTerminator = 3;
        /// <summary>
        /// Represents a single-line comment.
        /// </summary>
        public const int SingleLineComment = 4;
        /// <summary>
        /// Represents a rem comment.
        /// </summary>
        public const int RemComment = 5;
        
		/// <summary>
        /// Represents the documentation comment delimiter.
        /// </summary>
        public const int DocumentationCommentDelimiter = 6;

		/// <summary>
		/// Represents a documentation comment token.
		/// </summary>
		public const int DocumentationCommentText = 7;

        /// <summary>
        /// Represents a documentation comment tag token.
        /// </summary>
        public const int DocumentationCommentTag = 8;

        /// <summary>
        /// Represents a decimal integer literal token.
        /// </summary>
        public const int DecimalIntegerLiteral = 9;

        /// <summary>
        /// Represents a hexadecimal integer literal token.
        /// </summary>
        public const int HexadecimalIntegerLiteral = 10;

        /// <summary>
        /// Represents an octal integer literal token.
        /// </summary>
        public const int OctalIntegerLiteral = 11;

        /// <summary>
        /// Represents a floating point literal token.
        /// </summary>
        public const int FloatingPointLiteral = 12;

        /// <summary>
        /// Represents a character literal token.
        /// </summary>
        public const int CharacterLiteral = 13;

        /// <summary>
        /// Represents a string literal token.
        /// </summary>
        public const int StringLiteral = 14;

        /// <summary>
        /// Represents a date literal token.
        /// </summary>
        public const int DateLiteral = 15;

        /// <summary>
        /// Represents an identifier token.
        /// </summary>
        public const int Identifier = 16;

        /// <summary>
        /// Represents the start of a group of keywords.
        /// </summary>
        public const int KeywordStart = 17;

			/// <summary>
			/// Represents the and keyword token.
			/// </summary>
			public const int And = 18;

			/// <summary>
			/// Represents the byref keyword token.
			/// </summary>
			public const int ByRef = 19;

			/// <summary>
			/// Represents the byval keyword token.
			/// </summary>
			public const int ByVal = 20;

			/// <summary>
			/// Represents the call keyword token.
			/// </summary>
			public const int Call = 21;

			/// <summary>
			/// Represents the case keyword token.
			/// </summary>
			public const int Case = 22;

			/// <summary>
			/// Represents the class keyword token.
			/// </summary>
			public const int Class = 23;

			/// <summary>
			/// Represents the class_initialize keyword token.
			/// </summary>
			public const int Class_Initialize = 24;

			/// <summary>
			/// Represents the class_terminate keyword token.
			/// </summary>
			public const int Class_Terminate = 25;

			/// <summary>
			/// Represents the const keyword token.
			/// </summary>
			public const int Const = 26;

			/// <summary>
			/// Represents the default keyword token.
			/// </summary>
			public const int Default = 27;

			/// <summary>
			/// Represents the dim keyword token.
			/// </summary>
			public const int Dim = 28;

			/// <summary>
			/// Represents the do keyword token.
			/// </summary>
			public const int Do = 29;

			/// <summary>
			/// Represents the each keyword token.
			/// </summary>
			public const int Each = 30;

			/// <summary>
			/// Represents the else keyword token.
			/// </summary>
			public const int Else = 31;

			/// <summary>
			/// Represents the elseif keyword token.
			/// </summary>
			public const int ElseIf = 32;

			/// <summary>
			/// Represents the end keyword token.
			/// </summary>
			public const int End = 33;

			/// <summary>
			/// Represents the empty keyword token.
			/// </summary>
			public const int Empty = 34;

			/// <summary>
			/// Represents the erase keyword token.
			/// </summary>
			public const int Erase = 35;

			/// <summary>
			/// Represents the error keyword token.
			/// </summary>
			public const int Error = 36;

			/// <summary>
			/// Represents the exit keyword token.
			/// </summary>
			public const int Exit = 37;

			/// <summary>
			/// Represents the explicit keyword token.
			/// </summary>
			public const int Explicit = 38;

			/// <summary>
			/// Represents the false keyword token.
			/// </summary>
			public const int False = 39;

			/// <summary>
			/// Represents the for keyword token.
			/// </summary>
			public const int For = 40;

			/// <summary>
			/// Represents the function keyword token.
			/// </summary>
			public const int Function = 41;

			/// <summary>
			/// Represents the get keyword token.
			/// </summary>
			public const int Get = 42;

			/// <summary>
			/// Represents the globaldim keyword token.
			/// </summary>
			public const int GlobalDim = 43;

			/// <summary>
			/// Represents the goto keyword token.
			/// </summary>
			public const int GoTo = 44;

			/// <summary>
			/// Represents the if keyword token.
			/// </summary>
			public const int If = 45;

			/// <summary>
			/// Represents the in keyword token.
			/// </summary>
			public const int In = 46;

			/// <summary>
			/// Represents the is keyword token.
			/// </summary>
			public const int Is = 47;

			/// <summary>
			/// Represents the let keyword token.
			/// </summary>
			public const int Let = 48;

			/// <summary>
			/// Represents the loop keyword token.
			/// </summary>
			public const int Loop = 49;

			/// <summary>
			/// Represents the mod keyword token.
			/// </summary>
			public const int Mod = 50;

			/// <summary>
			/// Represents the namespace keyword token.
			/// </summary>
			public const int Namespace = 51;

			/// <summary>
			/// Represents the new keyword token.
			/// </summary>
			public const int New = 52;

			/// <summary>
			/// Represents the next keyword token.
			/// </summary>
			public const int Next = 53;

			/// <summary>
			/// Represents the not keyword token.
			/// </summary>
			public const int Not = 54;

			/// <summary>
			/// Represents the nothing keyword token.
			/// </summary>
			public const int Nothing = 55;

			/// <summary>
			/// Represents the null keyword token.
			/// </summary>
			public const int Null = 56;

			/// <summary>
			/// Represents the on keyword token.
			/// </summary>
			public const int On = 57;

			/// <summary>
			/// Represents the option keyword token.
			/// </summary>
			public const int Option = 58;

			/// <summary>
			/// Represents the or keyword token.
			/// </summary>
			public const int Or = 59;

			/// <summary>
			/// Represents the preserve keyword token.
			/// </summary>
			public const int Preserve = 60;

			/// <summary>
			/// Represents the private keyword token.
			/// </summary>
			public const int Private = 61;

			/// <summary>
			/// Represents the property keyword token.
			/// </summary>
			public const int Property = 62;

			/// <summary>
			/// Represents the public keyword token.
			/// </summary>
			public const int Public = 63;

			/// <summary>
			/// Represents the redim keyword token.
			/// </summary>
			public const int ReDim = 64;

			/// <summary>
			/// Represents the rem keyword token.
			/// </summary>
			public const int Rem = 65;

			/// <summary>
			/// Represents the resume keyword token.
			/// </summary>
			public const int Resume = 66;

			/// <summary>
			/// Represents the scriptinclude keyword token.
			/// </summary>
			public const int ScriptInclude = 67;

			/// <summary>
			/// Represents the select keyword token.
			/// </summary>
			public const int Select = 68;

			/// <summary>
			/// Represents the set keyword token.
			/// </summary>
			public const int Set = 69;

			/// <summary>
			/// Represents the step keyword token.
			/// </summary>
			public const int Step = 70;

			/// <summary>
			/// Represents the stop keyword token.
			/// </summary>
			public const int Stop = 71;

			/// <summary>
			/// Represents the sub keyword token.
			/// </summary>
			public const int Sub = 72;

			/// <summary>
			/// Represents the then keyword token.
			/// </summary>
			public const int Then = 73;

			/// <summary>
			/// Represents the to keyword token.
			/// </summary>
			public const int To = 74;

			/// <summary>
			/// Represents the true keyword token.
			/// </summary>
			public const int True = 75;

			/// <summary>
			/// Represents the typeof keyword token.
			/// </summary>
			public const int TypeOf = 76;

			/// <summary>
			/// Represents the until keyword token.
			/// </summary>
			public const int Until = 77;

			/// <summary>
			/// Represents the wend keyword token.
			/// </summary>
			public const int Wend = 78;

			/// <summary>
			/// Represents the when keyword token.
			/// </summary>
			public const int When = 79;

			/// <summary>
			/// Represents the while keyword token.
			/// </summary>
			public const int While = 80;

			/// <summary>
			/// Represents the with keyword token.
			/// </summary>
			public const int With = 81;

			/// <summary>
			/// Represents the xor keyword token.
			/// </summary>
			public const int Xor = 82;

			/// <summary>
			/// Represents the eqv keyword token.
			/// </summary>
			public const int Eqv = 83;

			/// <summary>
			/// Represents the imp keyword token.
			/// </summary>
			public const int Imp = 84;

       /// <summary>
        /// Represents the end of a group of keywords.
        /// </summary>
        public const int KeywordEnd = 85;

		/// <summary>
		/// Represents the start of a group of operators and punctuation.
		/// </summary>
		public const int OperatorOrPunctuatorStart = 86;

			/// <summary>
			/// Represents the line continuation token.
			/// </summary>
			public const int LineContinuation = 87;

			/// <summary>
			/// Represents the '(' operator token.
			/// </summary>
			public const int OpenParenthesis = 88;

			/// <summary>
			/// Represents the ')' operator token.
			/// </summary>
			public const int CloseParenthesis = 89;

			/// <summary>
			/// Represents the '{' operator token.
			/// </summary>
			public const int OpenCurlyBrace = 90;

			/// <summary>
			/// Represents the '}' operator token.
			/// </summary>
			public const int CloseCurlyBrace = 91;

			/// <summary>
			/// Represents the ',' operator token.
			/// </summary>
			public const int Comma = 92;

			/// <summary>
			/// Represents the '.' operator token.
			/// </summary>
			public const int Dot = 93;

			/// <summary>
			/// Represents the ':' operator token.
			/// </summary>
			public const int Colon = 94;

			/// <summary>
			/// Represents the ':=' operator token.
			/// </summary>
			public const int ColonEquals = 95;

			/// <summary>
			/// Represents the '!' operator token.
			/// </summary>
			public const int ExclamationPoint = 96;

			/// <summary>
			/// Represents the '&amp;' operator token.
			/// </summary>
			public const int StringConcatination = 97;

			/// <summary>
			/// Represents the '*' operator token.
			/// </summary>
			public const int Multiplication = 98;

			/// <summary>
			/// Represents the '+' operator token.
			/// </summary>
			public const int Addition = 99;

			/// <summary>
			/// Represents the '-' operator token.
			/// </summary>
			public const int Subtraction = 100;

			/// <summary>
			/// Represents the '/' operator token.
			/// </summary>
			public const int FloatingPointDivision = 101;

			/// <summary>
			/// Represents the '\' operator token.
			/// </summary>
			public const int IntegerDivision = 102;

			/// <summary>
			/// Represents the '^' operator token.
			/// </summary>
			public const int Exponentiation = 103;

			/// <summary>
			/// Represents the '&lt;' operator token.
			/// </summary>
			public const int LessThan = 104;

			/// <summary>
			/// Represents the '=' operator token.
			/// </summary>
			public const int Equality = 105;

			/// <summary>
			/// Represents the '&gt;' operator token.
			/// </summary>
			public const int GreaterThan = 106;

			/// <summary>
			/// Represents the '&lt;=' operator token.
			/// </summary>
			public const int LessThanOrEqual = 107;

			/// <summary>
			/// Represents the '&gt;=' operator token.
			/// </summary>
			public const int GreaterThanOrEqual = 108;

			/// <summary>
			/// Represents the '&lt;&gt;' operator token.
			/// </summary>
			public const int Inequality = 109;

			/// <summary>
			/// Represents the '&lt;&lt;' operator token.
			/// </summary>
			public const int LeftShift = 110;

			/// <summary>
			/// Represents the '&gt;&gt;' operator token.
			/// </summary>
			public const int RightShift = 111;

			/// <summary>
			/// Represents the '&amp;=' operator token.
			/// </summary>
			public const int StringConcatinationAssignment = 112;

			/// <summary>
			/// Represents the '*=' operator token.
			/// </summary>
			public const int MultiplicationAssignment = 113;

			/// <summary>
			/// Represents the '+=' operator token.
			/// </summary>
			public const int AdditionAssignment = 114;

			/// <summary>
			/// Represents the '-=' operator token.
			/// </summary>
			public const int SubtractionAssignment = 115;

			/// <summary>
			/// Represents the '/=' operator token.
			/// </summary>
			public const int FloatingPointDivisionAssignment = 116;

			/// <summary>
			/// Represents the '\=' operator token.
			/// </summary>
			public const int IntegerDivisionAssignment = 117;

			/// <summary>
			/// Represents the '^=' operator token.
			/// </summary>
			public const int ExponentiationAssignment = 118;

			/// <summary>
			/// Represents the '&lt;&lt;=' operator token.
			/// </summary>
			public const int LeftShiftAssignment = 119;

			/// <summary>
			/// Represents the '&gt;&gt;=' operator token.
			/// </summary>
			public const int RightShiftAssignment = 120;

        /// <summary>
        /// Represents the end of a group of operators and punctuation.
        /// </summary>
        public const int OperatorOrPunctuatorEnd = 121;

		/// <summary>
		/// Represents a command of the host's server.
		/// </summary>
		public const int DIAdemServerCommand = 122;

		/// <summary>
		/// Represents a custom command of the host.
		/// </summary>
		public const int DIAdemCustomCommand = 123;

		/// <summary>
		/// Represents the maximum token ID.
		/// </summary>
		public const int MaxTokenID = 124;


		/// <summary>
		/// Returns the identifier associated with the specified token.
		/// </summary>
		/// <param name="id">Token identifier</param>
		/// <returns>String representing token identifier in ID resource files.</returns>
		public static string GetTokenKey(int id) {
			// Reflection runs on every call, so each lookup is a linear scan over all public
			// fields. The result is the name of the constant whose value equals the id;
			// GetTokenKey(18) returns "And".
			FieldInfo[] fields = typeof(VBSTokenID).GetFields();
			// Every field in this class is a constant, so marker values such as KeywordStart,
			// KeywordEnd and MaxTokenID also resolve to their own names; GetTokenKey(122) returns
			// "MaxTokenID". Values must stay unique. If two constants shared a value, the name
			// returned would depend on the order in which reflection lists the fields.
			foreach (FieldInfo field in fields)
				if ((field.IsStatic) && (field.IsLiteral) && (id.Equals(field.GetValue(null))))
					return field.Name;
			// Null is returned for any id that no constant in this class holds, such as a negative
			// number or anything above 122.
			return null;
		}
	}
}
