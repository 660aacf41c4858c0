// Stands in for the editor control's .NET-language add-on: the syntax tree node types a parser builds.
using ActiproSoftware.SyntaxEditor;

namespace ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast
{
    public enum DotNetNodeType
    {
        None = 0,
        ArgumentExpression = 1,
        AssignmentExpression = 2,
        BinaryOperatorExpression = 3,
        BlockStatement = 4,
        Comment = 5,
        FieldDeclaration = 6,
        ForEachStatement = 7,
        InvocationExpression = 8,
        LiteralExpression = 9,
        LocalVariableDeclaration = 10,
        MemberAccess = 11,
        ObjectCreationExpression = 12,
        ParameterDeclaration = 13,
        QualifiedIdentifier = 14,
        SimpleName = 22,
        TypeReference = 23,
        TypeReferenceExpression = 24,
        VariableDeclarator = 25,
    }

    [System.Flags]
    public enum Modifiers
    {
        None = 0,
        Private = 1,
        Public = 2,
    }

    [System.Flags]
    public enum ParameterModifiers
    {
        None = 0,
        ByRef = 1,
    }

    public enum OperatorType
    {
        None = 0,
        Addition = 1,
        Subtraction = 2,
        Multiplication = 3,
        FloatingPointDivision = 4,
        IntegerDivision = 5,
        Modulus = 6,
        Exponentiation = 7,
        StringConcatenation = 8,
        Equality = 9,
        Inequality = 10,
        LessThan = 11,
        LessThanOrEqual = 12,
        GreaterThan = 13,
        GreaterThanOrEqual = 14,
        Is = 15,
        And = 16,
        Or = 17,
        Xor = 18,
        Eqv = 19,
        Imp = 20,
        /// <summary>A value assignment (x = y).</summary>
        Assignment = 28,
        /// <summary>An object reference assignment (Set x = y).</summary>
        ObjectAssignment = 29,
    }

    public enum CommentType
    {
        SingleLine,
    }

    /// <summary>The base of expressions.</summary>
    public abstract class Expression : AstNodeBase
    {
        protected Expression(TextRange textRange) : base(textRange) { }
    }

    public class SimpleName : Expression
    {
        public SimpleName(string name, TextRange textRange) : base(textRange) { Name = name; }
        public string Name { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.SimpleName; } }
    }

    public class QualifiedIdentifier : AstNodeBase
    {
        public QualifiedIdentifier(string text) : this(text, TextRange.Deleted) { }
        public QualifiedIdentifier(string text, TextRange textRange) : base(textRange) { Text = text; }
        public string Text { get; set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.QualifiedIdentifier; } }
    }

    public class TypeReference : AstNodeBase
    {
        public TypeReference(string name, TextRange textRange) : base(textRange) { Name = name; }
        public string Name { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.TypeReference; } }
    }

    /// <summary>A member of an expression: child nodes are the target expression (if any) and the member name.</summary>
    public class MemberAccess : Expression
    {
        public MemberAccess(Expression target, QualifiedIdentifier memberName, TextRange textRange) : base(textRange)
        {
            AddChild(target);
            AddChild(memberName);
            MemberName = memberName;
        }

        public QualifiedIdentifier MemberName { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.MemberAccess; } }
    }

    /// <summary>A call: child nodes are the called expression and then the arguments.</summary>
    public class InvocationExpression : Expression
    {
        private readonly AstNodeList arguments;

        public InvocationExpression(Expression expression, TextRange textRange) : base(textRange)
        {
            arguments = new AstNodeList(this);
            Expression = expression;
            AddChild(expression);
        }

        public Expression Expression { get; private set; }
        public IAstNodeList Arguments { get { return arguments; } }

        public void AddArgument(ArgumentExpression argument)
        {
            arguments.Add(argument);
            AddChild(argument);
        }

        public override DotNetNodeType NodeType { get { return DotNetNodeType.InvocationExpression; } }
    }

    /// <summary>An argument of a call; its text range is the argument as written.</summary>
    public class ArgumentExpression : Expression
    {
        public ArgumentExpression(Expression expression, TextRange textRange) : base(textRange)
        {
            Expression = expression;
            AddChild(expression);
        }

        public Expression Expression { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.ArgumentExpression; } }
    }

    public class AssignmentExpression : Expression
    {
        public AssignmentExpression(OperatorType operatorType, Expression leftExpression, Expression rightExpression, TextRange textRange) : base(textRange)
        {
            OperatorType = operatorType;
            LeftExpression = leftExpression;
            RightExpression = rightExpression;
            AddChild(leftExpression);
            AddChild(rightExpression);
        }

        public OperatorType OperatorType { get; private set; }
        public Expression LeftExpression { get; private set; }
        public Expression RightExpression { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.AssignmentExpression; } }
    }

    public class BinaryOperatorExpression : Expression
    {
        public BinaryOperatorExpression(OperatorType operatorType, Expression leftExpression, Expression rightExpression, TextRange textRange) : base(textRange)
        {
            OperatorType = operatorType;
            LeftExpression = leftExpression;
            RightExpression = rightExpression;
            AddChild(leftExpression);
            AddChild(rightExpression);
        }

        public OperatorType OperatorType { get; private set; }
        public Expression LeftExpression { get; private set; }
        public Expression RightExpression { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.BinaryOperatorExpression; } }
    }

    public class ObjectCreationExpression : Expression
    {
        public ObjectCreationExpression(TypeReference objectType, TextRange textRange) : base(textRange)
        {
            ObjectType = objectType;
            AddChild(objectType);
        }

        public TypeReference ObjectType { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.ObjectCreationExpression; } }
    }

    /// <summary>A literal; its value is the text as written (a string keeps its quotes).</summary>
    public class LiteralExpression : Expression
    {
        public LiteralExpression(string literalValue, TextRange textRange) : base(textRange) { LiteralValue = literalValue; }
        public string LiteralValue { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.LiteralExpression; } }
    }

    public class TypeReferenceExpression : Expression
    {
        public TypeReferenceExpression(TypeReference typeReference, TextRange textRange) : base(textRange)
        {
            TypeReference = typeReference;
            AddChild(typeReference);
        }

        public TypeReference TypeReference { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.TypeReferenceExpression; } }
    }

    /// <summary>A statement that holds others (a branch, loop or block); its child nodes are its parts in source order.</summary>
    public class BlockStatement : AstNodeBase
    {
        public BlockStatement(TextRange textRange) : base(textRange) { }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.BlockStatement; } }
    }

    public class ForEachStatement : AstNodeBase
    {
        public ForEachStatement(AstNodeBase variableDeclaration, Expression expression, TextRange textRange) : base(textRange)
        {
            VariableDeclaration = variableDeclaration;
            Expression = expression;
            AddChild(variableDeclaration);
            AddChild(expression);
        }

        public AstNodeBase VariableDeclaration { get; private set; }
        public Expression Expression { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.ForEachStatement; } }
    }

    /// <summary>A variable: child nodes are its name and, for a constant, its value.</summary>
    public class VariableDeclarator : AstNodeBase
    {
        public VariableDeclarator(QualifiedIdentifier name, Modifiers modifiers, bool isConstant, TextRange textRange) : base(textRange)
        {
            Name = name;
            Modifiers = modifiers;
            IsConstant = isConstant;
            AddChild(name);
        }

        public QualifiedIdentifier Name { get; private set; }
        public Modifiers Modifiers { get; private set; }
        public bool IsConstant { get; private set; }
        public TypeReference ReturnType { get; set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.VariableDeclarator; } }
    }

    /// <summary>Variables declared in a body; they are listed in Variables and in the child nodes.</summary>
    public class LocalVariableDeclaration : AstNodeBase
    {
        private readonly AstNodeList variables;

        public LocalVariableDeclaration(TextRange textRange) : base(textRange) { variables = new AstNodeList(this); }

        public AstNodeList Variables { get { return variables; } }

        public void AddVariable(VariableDeclarator variable)
        {
            variables.Add(variable);
            AddChild(variable);
        }

        public override DotNetNodeType NodeType { get { return DotNetNodeType.LocalVariableDeclaration; } }
    }

    /// <summary>Variables declared in a type or a script; they are listed in Variables and in the child nodes.</summary>
    public class FieldDeclaration : AstNodeBase
    {
        private readonly AstNodeList variables;

        public FieldDeclaration(TextRange textRange) : base(textRange) { variables = new AstNodeList(this); }

        /// <summary>The name of a declared member type, or null when only variables are declared.</summary>
        public QualifiedIdentifier Name { get; set; }
        public AstNodeList Variables { get { return variables; } }

        public void AddVariable(VariableDeclarator variable)
        {
            variables.Add(variable);
            AddChild(variable);
        }

        public override DotNetNodeType NodeType { get { return DotNetNodeType.FieldDeclaration; } }
    }

    public class ParameterDeclaration : AstNodeBase
    {
        public ParameterDeclaration(string name, ParameterModifiers modifiers, TextRange textRange) : base(textRange)
        {
            Name = name;
            Modifiers = modifiers;
        }

        public string Name { get; private set; }
        public ParameterModifiers Modifiers { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.ParameterDeclaration; } }
    }

    public class Comment : AstNodeBase
    {
        public Comment(CommentType type, TextRange textRange, string text) : base(textRange)
        {
            CommentType = type;
            Text = text;
        }

        public CommentType CommentType { get; private set; }
        public string Text { get; private set; }
        public override DotNetNodeType NodeType { get { return DotNetNodeType.Comment; } }
    }
}
