/*
 * Provides refactoring and navigation operations on the VBScript document open in an Actipro
 * SyntaxEditor. Each public operation reads the editor's current document and gets a fresh
 * VBSCompilationUnit from WaitForParser. It then finds declarations, call sites or name usages
 * through VBSContext searches and edits the text inside an undo/redo group before setting the
 * Modified flag. Edits are applied to nodes sorted by start offset, from last to first, so offsets
 * not yet processed stay valid. Marking a function inserts a comment marker that
 * DeleteLinesWithSpecialComment later strips, and call-site updates insert a suggested-syntax line
 * above each call.
 */
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.DotNet.Ast;
using LangAddOn.VBSAddOn;
using LangAddOn.VBSAddOn.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static LangAddOn.Language.LanguageUtils;

namespace LangAddOn.Language
{
  public class LanguageUtils 
  {
    /// <summary>
    /// The editor whose Document every public operation works on; it is read fresh on each call, so
    /// a document swapped into the editor is picked up automatically.
    /// </summary>
    private SyntaxEditor EditorInUse { get; set; }
    private VBSSyntaxLanguage LanguageInUse { get; set; }
    public LanguageUtils(SyntaxEditor syntaxEditorV, VBSSyntaxLanguage syntaxLanguageV)
    {
      this.EditorInUse = syntaxEditorV;
      this.LanguageInUse = syntaxLanguageV;
    }
    /// <summary>
    /// Forces a reparse of the editor's document and returns false only when the editor has no
    /// document.
    /// </summary>
    public bool ReparseDocument()
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        scriptDocument.Reparse();
        bAnswer = true;
      }
      return bAnswer;
    }
    /// <summary>
    /// Renames usages of a global name found by a full tree walk, after dropping usages whose start
    /// lies inside a local definition scope of that name. Example: if a method declares a local
    /// with the name and spans offsets 500 to 900, a usage at 650 is dropped and one at 300 is
    /// renamed. Nodes that start on a line below minLineIndex are left unchanged. The search and
    /// filter steps return true in every path shown, so the result depends on the renaming step.
    /// </summary>
    public bool RenameGlobalObject(string originalName, string newName, int minLineIndex)
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          // All edits of this rename share one undo group, so a single undo reverts the whole
          // rename.
          scriptDocument.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
          AstNodeList arrResultNodes = new AstNodeList(null);
          bAnswer = this.SearchForVarialesAndObjects(compilationUnit, originalName, FilterForObjectAndVariableSearch.eAll, ref arrResultNodes);
          AstNodeList nodeList = new AstNodeList(null);
          bAnswer &= this.SearchForVariableDefinitionRanges(compilationUnit, originalName, ref nodeList);
          bool bDelete = true;
          // Passing true removes the results that lie inside a definition range, so only usages
          // outside local scopes remain to be renamed.
          bAnswer &= this.RemoveNodesInDefitionRanges(ref nodeList, ref arrResultNodes, bDelete);
          bAnswer &= this.RenameNodes(scriptDocument, arrResultNodes, newName, minLineIndex);
          scriptDocument.UndoRedo.EndGroup();
          this.MarkDocumentModified(scriptDocument);
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Returns true only when the parse succeeds and FindFunctionDefinition returns a node for the
    /// name.
    /// </summary>
    public bool IsGlobalFunctionDefined(string functionName)
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          var findFunctionDecl = this.FindFunctionDefinition(compilationUnit, functionName);
          if (findFunctionDecl != null)
          {
            bAnswer = true;
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Lists only method declarations that are direct children of the compilation unit; names
    /// differing only in case are listed once, keeping the first spelling met.
    /// </summary>
    public string[] GetGlobalFunctionList()
    {
      List<string> arrAnswer = new List<string>();
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          foreach(var vbsNode in compilationUnit.ChildNodes)
          {
            var vbsFuncDecl = vbsNode as VBSMethodDeclaration;
            if(vbsFuncDecl != null)
            {
              if(!arrAnswer.Contains(vbsFuncDecl.Name.Text, System.StringComparer.CurrentCultureIgnoreCase))
              {
                arrAnswer.Add(vbsFuncDecl.Name.Text);
              }
            }
          }
        }
      }
      return arrAnswer.ToArray();
    }
    /// <summary>
    /// Renames a function's declaration and, when FindAndRenameCallsOnFunction is true, its call
    /// sites as well. If no declaration is found, the node list stays empty and RenameNodes returns
    /// true, so the method still reports success when the parse worked.
    /// </summary>
    public bool RenameGlobalFunction(string originalName, string newName, int minLineIndex, bool FindAndRenameCallsOnFunction)
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          scriptDocument.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
          var findFunctionDecl = this.FindFunctionDefinition(compilationUnit, originalName);
          AstNodeList arrResultNodes = new AstNodeList(null);
          if (FindAndRenameCallsOnFunction)
          {
            if (findFunctionDecl != null)
            {
              // This replaces the empty list created above with the caller list; the declaration
              // is appended afterwards so it is renamed together with its calls.
              arrResultNodes = this.FindFunctionCallers(compilationUnit, findFunctionDecl, false, scriptDocument);
            }
          }
          if (findFunctionDecl != null)
          {
            arrResultNodes.Add(findFunctionDecl);
          }
          bAnswer = this.RenameNodes(scriptDocument, arrResultNodes, newName, minLineIndex);
          scriptDocument.UndoRedo.EndGroup();
          this.MarkDocumentModified(scriptDocument);
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Inserts a suggested-syntax line above every call of the named function and returns how many
    /// lines were inserted. The caller search is given a method node built from the name alone and
    /// attached to the root node, rather than a declaration found in the script.
    /// </summary>
    public long AddGlobalFucntionCallsNewFirstParameter(string functionName, string parameterValue)
    {
      long nAnswer = 0;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          scriptDocument.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
          QualifiedIdentifier name = new QualifiedIdentifier(functionName);
          VBSMethodeBaseType vbsMethodBaseType = new VBSMethodeBaseType(Modifiers.Public, name);
          vbsMethodBaseType.ParentNode = compilationUnit.RootNode;
          AstNodeList arrResultNodes = this.FindFunctionCallers(compilationUnit, vbsMethodBaseType, false, scriptDocument);
          nAnswer = this.AddArgumentToFunctionCallers(scriptDocument, arrResultNodes, functionName, 1, parameterValue);
          scriptDocument.UndoRedo.EndGroup();
          this.MarkDocumentModified(scriptDocument);
        }
      }
      return nAnswer;
    }
    /// <summary>
    /// Each row of arrFuncSignChanges holds a function name in column 0 and the parameter value in
    /// column 1. A first pass keeps only the functions that have at least one caller; a second pass
    /// hands each one to AddGlobalFucntionCallsNewFirstParameter, which reparses and searches again
    /// and opens its own undo group inside the outer one. The return value is the total number of
    /// inserted lines.
    /// </summary>
    public long AddGlobalFucntionCallsNewFirstParameterList(string[,] arrFuncSignChanges)
    {
      long nAnswer = 0;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          scriptDocument.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
          List<KeyValuePair<string, string>> arrFunctions = new List<KeyValuePair<string, string>>();
          // One identifier node is reused for every row; changing its Text below changes the name
          // the shared method node is searched by.
          QualifiedIdentifier name = new QualifiedIdentifier("");
          VBSMethodeBaseType vbsMethodBaseType = new VBSMethodeBaseType(Modifiers.Public, name);
          vbsMethodBaseType.ParentNode = compilationUnit.RootNode;
          for (int nIdx = 0; nIdx < arrFuncSignChanges.GetLength(0); nIdx++)
          {
            name.Text = arrFuncSignChanges[nIdx, 0];
            if (FindFunctionCallers(compilationUnit, vbsMethodBaseType, false, scriptDocument).Count > 0)
            {
              string parameterValue = arrFuncSignChanges[nIdx, 1];
              arrFunctions.Add(new KeyValuePair<string, string>(name.Text, parameterValue));
            }
          }
          foreach (var kVPair in arrFunctions)
          {
            nAnswer += AddGlobalFucntionCallsNewFirstParameter(kVPair.Key, kVPair.Value);
          }
          scriptDocument.UndoRedo.EndGroup();
          this.MarkDocumentModified(scriptDocument);
        }
      }
      return nAnswer;
    }
    /// <summary>
    /// Moves the caret to the line after the one on which the declaration starts (line offset 1)
    /// and centers it in the view.
    /// </summary>
    public bool GotoGlobalFunction(string functionName)
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          var findFunctionDecl = FindFunctionDefinition(compilationUnit, functionName);
          if (findFunctionDecl != null)
          {
            bAnswer = GotoNode(findFunctionDecl, 1);
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Splits a function's text into three parts by its body offsets. Example: with StartOffset
    /// 100, BodyStartOffset 120, BodyEndOffset 200 and EndOffset 210, the header covers 100 to 119,
    /// the body 120 to 200 and the footer 200 to 210. All three outputs stay null when the function
    /// is not found.
    /// </summary>
    public bool GetGlobalFunctionInformations(string functionName, out string funcHeader, out string funcBody, out string funcFooter)
    {
      funcHeader = null;
      funcBody = null;
      funcFooter = null;
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          var findFunctionDecl = FindFunctionDefinition(compilationUnit, functionName);
          if (findFunctionDecl != null)
          {
            TextRange firstRange = new TextRange(findFunctionDecl.StartOffset, findFunctionDecl.BodyStartOffset - 1);
            funcHeader = scriptDocument.GetSubstring(firstRange);
            TextRange bodyRange = new TextRange(findFunctionDecl.BodyStartOffset, findFunctionDecl.BodyEndOffset);
            funcBody = scriptDocument.GetSubstring(bodyRange);
            TextRange endRange = new TextRange(findFunctionDecl.BodyEndOffset, findFunctionDecl.EndOffset);
            funcFooter = scriptDocument.GetSubstring(endRange);
            bAnswer = true;
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Selects the whole text range of the function declaration in the selected view; nothing is
    /// selected when the name is not found.
    /// </summary>
    public bool SelectGlobalFunction(string functionName)
    {
      bool bAnswer = false;
      Document scriptDocument = this.EditorInUse.Document;
      if (scriptDocument != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(scriptDocument);
        if (compilationUnit != null)
        {
          var functionDecl = this.FindFunctionDefinition(compilationUnit, functionName);
          if (functionDecl != null)
          {
            this.SelectNode(functionDecl);
            bAnswer = true;
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Single-name wrapper: marks the lines of the function with SPEZIAL_COMMENT instead of
    /// deleting them.
    /// </summary>
    public bool MarkGlobalFunctionWithSpecialComment(string functionName)
    {
      string[] arrFunctions = new string[] { functionName };
      return this.MarkGlobalFunctionListWithSpecialComment(arrFunctions);
    }
    /// <summary>
    /// Single-name wrapper that removes the function's text at once.
    /// </summary>
    public bool DeleteGlobalFunction(string functionName)
    {
      string[] arrFunctions = new string[] { functionName };
      return this.DeleteGlobalFunctionList(arrFunctions);
    }
    public bool MarkGlobalFunctionListWithSpecialComment(string[] arrFuncNames)
    {
      bool bDeleteDirect = false;
      return this.MarkAsDeletedOrDeleteNodeList(arrFuncNames, bDeleteDirect);
    }
    public bool DeleteGlobalFunctionList(string[] arrFuncNames)
    {
      bool bDeleteDirect = true;
      return this.MarkAsDeletedOrDeleteNodeList(arrFuncNames, bDeleteDirect);
    }
    /// <summary>
    /// Removes every line whose text, trimmed and compared in upper case, starts with
    /// SPEZIAL_COMMENT. These are the lines marked by MarkGlobalFunctionListWithSpecialComment.
    /// </summary>
    public bool DeleteLinesWithSpecialComment()
    {
      bool bAnswer = false;
      Document document = this.EditorInUse.Document;
      if (document != null)
      {
        List<int> arrUnferifiedLines = new List<int>();
        string sgSpecialComment = SPEZIAL_COMMENT.ToUpper();
        foreach (DocumentLine docLine in document.Lines)
        {
          if (docLine.Text.Trim().ToUpper().IndexOf(sgSpecialComment) == 0)
          {
            arrUnferifiedLines.Add(docLine.Index);
          }
        }
        // Line indices are sorted and removed from highest to lowest, so each removal leaves the
        // indices still pending unchanged.
        arrUnferifiedLines.Sort();
        document.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
        for (int nSpecialLineIdx = arrUnferifiedLines.Count - 1; nSpecialLineIdx >= 0; nSpecialLineIdx--)
        {
          int nSpecialLine = arrUnferifiedLines[nSpecialLineIdx];
          document.Lines.RemoveAt(nSpecialLine);
        }
        document.UndoRedo.EndGroup();
        document.Modified = true;
        bAnswer = true;
      }
      return bAnswer;
    }
    /// <summary>
    /// Searches the parse tree from its root for a function with the given name and returns
    /// whatever FindFunctionInContext writes to its out parameter. The name node gets
    /// TextRange.Deleted because it is created from a string and not taken from the document.
    /// </summary>
    internal VBSMethodeBaseType FindFunctionDefinition(VBSCompilationUnit compilationUnit, string functionName)
    {
      VBSMethodeBaseType vbsMethod = null;
      StackCounter stackCounter = new StackCounter();
      SimpleName funcName = new SimpleName(functionName, TextRange.Deleted);
      VBSContext.FindFunctionInContext(ref stackCounter, funcName, false, compilationUnit.RootNode, out vbsMethod);
      return vbsMethod;
    }
    /// <summary>
    /// Collects the call sites of the given method through VBSContext.FindFunctionCallers into a
    /// new list that the caller owns.
    /// </summary>
    internal AstNodeList FindFunctionCallers(VBSCompilationUnit compilationUnit, VBSMethodeBaseType vbsMethod, bool bSearchForObjectExpression, Document document)
    {
      AstNodeList arrResultNodes = new AstNodeList(null);
      StackCounter stackCounter = new StackCounter();
      VBSContext.FindFunctionCallers(ref stackCounter, document, vbsMethod, bSearchForObjectExpression, ref arrResultNodes);
      return arrResultNodes;
    }
    /// <summary>
    /// Looks up each name and skips any that are not found. The resulting node list is then marked
    /// or deleted, so an all-unknown list does nothing and still returns true.
    /// </summary>
    private bool MarkAsDeletedOrDeleteNodeList(string[] arrFuncNames, bool bDeleteDirect)
    {
      bool bAnswer = false;
      Document document = this.EditorInUse.Document;
      if (document != null)
      {
        VBSCompilationUnit compilationUnit = this.WaitForParser(document);
        if (compilationUnit == null)
        {
          return bAnswer;
        }
        AstNodeList arrNodeList = new AstNodeList(null);
        foreach (string sgFunctionName in arrFuncNames)
        {
          var vbsMethod = this.FindFunctionDefinition(compilationUnit, sgFunctionName);
          if (vbsMethod != null)
          {
            arrNodeList.Add(vbsMethod);
          }
        }
        bAnswer = this.MarkAsDeletedOrDeleteNodeList(arrNodeList, bDeleteDirect);
      }
      return bAnswer;
    }
    /// <summary>
    /// Nodes are sorted by start offset and processed from last to first. Deleting text or
    /// inserting comment markers in a later function then does not shift the offsets of earlier
    /// ones. An empty list returns true.
    /// </summary>
    private bool MarkAsDeletedOrDeleteNodeList(AstNodeList arrvbsNodeList, bool bDeleteDirect)
    {
      bool bAnswer = true;
      if (arrvbsNodeList.Count > 0)
      {
        arrvbsNodeList.SortByStartOffset();
        this.EditorInUse.Document.UndoRedo.StartGroup(DocumentModificationType.SilentLoad);
        for (int nIdx = arrvbsNodeList.Count - 1; nIdx >= 0; nIdx--)
        {
          IAstNode vbsNode = arrvbsNodeList[nIdx];
          bAnswer &= this.MarkAsDeletedOrDeleteNode(vbsNode, bDeleteDirect);
        }
        this.MarkDocumentModified(this.EditorInUse.Document);
        this.EditorInUse.Document.UndoRedo.EndGroup();
      }
      return bAnswer;
    }
    /// <summary>
    /// When deleting, the node's whole text range is removed. Otherwise the node is selected and
    /// CommentLines is given the marker followed by a tab, which produces the prefix
    /// DeleteLinesWithSpecialComment searches for.
    /// </summary>
    private bool MarkAsDeletedOrDeleteNode(IAstNode node, bool bDeleteDirect)
    {
      bool bAnswer = false;
      if (bDeleteDirect == true)
      {
        bAnswer = this.EditorInUse.Document.DeleteText(DocumentModificationType.SilentLoad, node.TextRange);
      }
      else
      {
        this.SelectNode(node);
        string sgSpecCodeLine = LanguageUtils.SPEZIAL_COMMENT + "\t";
        this.EditorInUse.SelectedView.CommentLines(sgSpecCodeLine);
        bAnswer = true;
      }
      return bAnswer;
    }
    /// <summary>
    /// Sets the selection of the selected view to the node's full offset range; both CommentLines
    /// and SelectGlobalFunction depend on this selection.
    /// </summary>
    private void SelectNode(IAstNode node)
    {
      this.EditorInUse.SelectedView.Selection.StartOffset = node.StartOffset;
      this.EditorInUse.SelectedView.Selection.EndOffset = node.EndOffset;
    }
    /// <summary>
    /// Sorts by start offset and renames from the end of the document backwards, because a new name
    /// of a different length would shift the offsets of every later node.
    /// </summary>
    private bool RenameNodes(Document document, AstNodeList renamingList, string newName, int minLineIndex)
    {
      bool bAnswer = true;
      if (renamingList.Count > 0)
      {
        renamingList.SortByStartOffset();
        for (int nIdx = renamingList.Count - 1; nIdx >= 0; nIdx--)
        {
          IAstNode vbsNode = renamingList[nIdx];
          bAnswer &= this.RenameNode(document, vbsNode, newName, minLineIndex);
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Picks the text range to replace by node type: the name of a method declaration, the called
    /// expression of an invocation, the type reference of a type reference expression, the member
    /// name of a member access, or the whole range of a qualified identifier or simple name. Nodes
    /// starting on a line below minLineIndex are skipped and reported as success. A node of any
    /// other type is left unchanged and returns false.
    /// </summary>
    private bool RenameNode(Document document, IAstNode node, string newName, int minLineIndex)
    {
      bool bAnswer = false;
      if (document.OffsetToPosition(node.StartOffset).Line < minLineIndex)
      {
        return true;
      }
      var vbsFunction = node as VBSMethodeBaseType;
      if (vbsFunction != null)
      {
        bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, vbsFunction.Name.TextRange, newName);
      }
      else
      {
        var funcCall = node as InvocationExpression;
        if (funcCall != null)
        {
          bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, funcCall.Expression.TextRange, newName);
          bAnswer = true;
        }
        else
        {
          var vbsObject = node as TypeReferenceExpression;
          if (vbsObject != null)
          {
            bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, vbsObject.TypeReference.TextRange, newName);
            bAnswer = true;
          }
          else
          {
            var vbsMember = node as MemberAccess;
            if (vbsMember != null)
            {
              bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, vbsMember.MemberName.TextRange, newName);
              bAnswer = true;
            }
            else
            {
              var qualName = node as QualifiedIdentifier;
              if (qualName != null)
              {
                bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, qualName.TextRange, newName);
                bAnswer = true;
              }
              else
              {
                var simpleName = node as SimpleName;
                if (simpleName != null)
                {
                  bAnswer = document.ReplaceText(DocumentModificationType.SilentLoad, simpleName.TextRange, newName);
                  bAnswer = true;
                }
              }
            }
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Each node is cast to InvocationExpression, and nodes are processed from the end of the
    /// document backwards so inserted lines do not move calls not yet processed. The result is the
    /// number of successful insertions.
    /// </summary>
    private long AddArgumentToFunctionCallers(Document document, AstNodeList functionCallerList, string sgFuncName, int parameterPosition, string parameterValue)
    {
      long nAnswer = 0;
      functionCallerList.SortByStartOffset();
      for (int nIdx = functionCallerList.Count - 1; nIdx >= 0; nIdx--)
      {
        var funcCall = functionCallerList[nIdx] as InvocationExpression;
        nAnswer += this.AddArgumentToFunctionCall(document, funcCall, sgFuncName, parameterPosition, parameterValue);
      }
      return nAnswer;
    }
    /// <summary>
    /// Builds the suggested call from the function name, the new value and the existing argument
    /// texts, each preceded by a comma and space. Example: Foo(a, b) with value x yields the text
    /// Call Foo(x, a, b). A call without arguments yields Call Foo(x). Arguments that are not
    /// ArgumentExpression nodes are left out.
    /// </summary>
    private long AddArgumentToFunctionCall(Document document, InvocationExpression vbsMethodCall, string sgFuncName, int parameterPosition, string parameterValue)
    {
      long nAnswer = 0;
      StringBuilder sbArguments = new StringBuilder("");
      if (vbsMethodCall.Arguments != null)
      {
        if (vbsMethodCall.Arguments.Count > 0)
        {
          for (int nParIdx = 0; nParIdx < vbsMethodCall.Arguments.Count; nParIdx++)
          {
            var funcArgumne = vbsMethodCall.Arguments[nParIdx] as ArgumentExpression;
            if (funcArgumne == null)
            {
              continue;
            }
            var sgParameter = document.GetSubstring(funcArgumne.TextRange);
            sbArguments.Append(", ");
            sbArguments.Append(sgParameter);
          }
        }
      }
      //Insert Spezial Code comment before function call
      string sgCode = string.Format(SPEZIAL_SYNTAX_CHANGED, sgFuncName, parameterValue, sbArguments.ToString());
      // The line is inserted at column 0 of the line where the call starts, so it lands above the
      // call's line and not in the middle of it.
      DocumentPosition FunctionStartposition = document.OffsetToPosition(vbsMethodCall.StartOffset);
      DocumentPosition funcLineStartPos = new DocumentPosition(FunctionStartposition.Line, 0);
      int nInsertOffset = document.PositionToOffset(funcLineStartPos);
      if (document.InsertText(DocumentModificationType.SilentLoad, nInsertOffset, sgCode) == true)
      {
        nAnswer = 1;
      }
      return nAnswer;
    }
    /// <summary>
    /// Converts the node's start offset to a line, adds lineOffset and jumps there with the target
    /// line centered.
    /// </summary>
    public bool GotoNode(IAstNode node, int lineOffset)
    {
      bool bAnswer = false;
      DocumentPosition position = this.EditorInUse.Document.OffsetToPosition(node.StartOffset);
      int nVisibleLines = this.EditorInUse.SelectedView.DisplayLines.Count;
      bAnswer = LanguageUtils.GotoLine(this.EditorInUse, position.Line + lineOffset, true);
      return bAnswer;
    }
    /// <summary>
    /// When centering, half of the view's visible display line count is passed as the second
    /// GoToLine argument; for example, 40 visible lines gives 20. This method returns true in both
    /// branches.
    /// </summary>
    public static bool GotoLine(SyntaxEditor editor, int nline, bool centerInView)
    {
      bool bAnswer = true;
      if (centerInView == true)
      {
        EditorView pView = editor.SelectedView;
        editor.SelectedView.GoToLine(nline, pView.VisibleDisplayLineCount / 2);
        return bAnswer;
      }
      editor.SelectedView.GoToLine(nline);
      return bAnswer;
    }
    /// <summary>
    /// Runs a synchronous semantic parse over the whole document, offsets 0 to Length, and returns
    /// the resulting compilation unit. The language is taken from the document itself; when it is
    /// not a VBSSyntaxLanguage, null is returned and every caller then skips its operation.
    /// </summary>
    private VBSCompilationUnit WaitForParser(Document document)
    {
      VBSCompilationUnit semanticAnalysisResults = null;
      TextRange range = new TextRange(0, document.Length);
      VBSSyntaxLanguage language = document.Language as VBSSyntaxLanguage;
      if (language != null)
      {
        SemanticParserServiceRequest request = new SemanticParserServiceRequest(300, document, range, SemanticParseFlags.None, language, document);
        semanticAnalysisResults = language.ProcessSemanticParserServiceRequestDirect(request);
      }
      return semanticAnalysisResults;
    }
    private void MarkDocumentModified(Document document)
    {
      document.Modified = true;
    }
    /// <summary>
    /// Walks the tree recursively and checks leaf nodes for the searched name. A MemberAccess that
    /// has children is checked as a whole rather than descended into, so its member names are not
    /// matched on their own. The return value is true in every path shown.
    /// </summary>
    private bool SearchForVarialesAndObjects(IAstNode currNode, string searchName, FilterForObjectAndVariableSearch filter, ref AstNodeList arrResultNodes)
    {
      bool bAnswer = true;
      foreach (IAstNode searchNode in currNode.ChildNodes)
      {
        if (searchNode.ChildNodeCount > 0)
        {
          if (searchNode is MemberAccess)
          {
            bAnswer &= CheckNodeForObjectOrVariable(searchNode, searchName, filter, ref arrResultNodes);
            continue;
          }
          bAnswer &= SearchForVarialesAndObjects(searchNode, searchName, filter, ref arrResultNodes);
          continue;
        }
        bAnswer &= CheckNodeForObjectOrVariable(searchNode, searchName, filter, ref arrResultNodes);
      }
      return bAnswer;
    }
    /// <summary>
    /// Compares names without regard to case. For a MemberAccess, the SimpleName returned by
    /// VBSContext.FindFirstNode is checked in its place. Node types other than qualified
    /// identifiers, simple names and member accesses add nothing.
    /// </summary>
    private bool CheckNodeForObjectOrVariable(IAstNode node, string searchName, FilterForObjectAndVariableSearch filter, ref AstNodeList arrResultNodes)
    {
      bool bAnswer = true;
      QualifiedIdentifier qualName = node as QualifiedIdentifier;
      if (qualName != null)
      {
        if (String.Compare(qualName.Text, searchName, true) == 0)
        {
          arrResultNodes.Add(node);
        }
        return bAnswer;
      }
      SimpleName name = node as SimpleName;
      if (name != null)
      {
        if (String.Compare(name.Name, searchName, true) == 0)
        {
          arrResultNodes.Add(node);
        }
        return bAnswer;
      }
      if (node is MemberAccess)
      {
        StackCounter stackCounter = new StackCounter();
        TokenDefinition firstToken;
        SimpleName simlpeMemberName = VBSContext.FindFirstNode(ref stackCounter, node, out firstToken);
        return CheckNodeForObjectOrVariable(simlpeMemberName, searchName, filter, ref arrResultNodes);
      }
      return bAnswer;
    }
    /// <summary>
    /// Collects the ranges in which the searched name is defined locally, dispatching by node type.
    /// Methods and classes have their own handlers, and field and local declarations resolve to
    /// their scope. All other nodes are searched recursively.
    /// </summary>
    private bool SearchForVariableDefinitionRanges(IAstNode currNode, string searchName, ref AstNodeList arrDefinitionRanges)
    {
      bool bAnswer = true;
      foreach (IAstNode searchNode in currNode.ChildNodes)
      {
        VBSMethodeBaseType vbsMethod = searchNode as VBSMethodeBaseType;
        if (vbsMethod != null)
        {
          SearchForVariableDefinitionRangeInMethod(vbsMethod, searchName, ref arrDefinitionRanges);
          continue;
        }
        else if (searchNode is VBSClassDeclaration)
        {
          var vbsClass = searchNode as VBSClassDeclaration;
          SearchForVariableDefinitionRangeInClass(vbsClass, searchName, ref arrDefinitionRanges);
          continue;
        }
        else if (searchNode is FieldDeclaration)
        {
          SearchForVariableDefinitionRange(searchNode, searchName, ref arrDefinitionRanges);
          continue;
        }
        else if (searchNode is LocalVariableDeclaration)
        {
          // A local declaration that adds a new scope ends the scan of this level at once, so
          // sibling nodes after it are not searched.
          if (SearchForVariableDefinitionRange(searchNode, searchName, ref arrDefinitionRanges) == false)
          {
            continue;
          }
          return true;
        }
        SearchForVariableDefinitionRanges(searchNode, searchName, ref arrDefinitionRanges);
        continue;
      }
      return bAnswer;
    }
    /// <summary>
    /// On a name match, only the class's Name node is added as a range, so only usages starting
    /// inside the class name are covered; the class body is searched further for its own
    /// declarations.
    /// </summary>
    private void SearchForVariableDefinitionRangeInClass(VBSClassDeclaration vbsClass, string searchName, ref AstNodeList arrDefinitionRanges)
    {
      //If is variable in class => all !
      if (String.Compare(vbsClass.Name.Text, searchName, true) == 0)
      {
        arrDefinitionRanges.Add(vbsClass.Name);
      }
      SearchForVariableDefinitionRanges(vbsClass, searchName, ref arrDefinitionRanges);
    }
    private bool SearchForVariableDefinitionRangeInMethod(VBSMethodeBaseType vbsMethod, string searchName, ref AstNodeList arrDefinitionRanges)
    {
      //If is function anme or property name in method =>
      //if the function return type is mentioned, the variable is a temp variable with a definition range outside the method.
      //Therfore all usages of this name inside the method are usages of the temp variable
      //Note: Property names and their return types start with the same character, eg. Name As Name
      if (vbsMethod.Name != null && (String.Compare(vbsMethod.Name.Text, searchName, true) == 0))
      {
        // With a return type present, the whole method becomes a definition range and its body is
        // not searched further.
        if (vbsMethod.ReturnType != null)
        {
          //Name is return type and function name
          if (arrDefinitionRanges.Contains(vbsMethod) == false)
          {
            arrDefinitionRanges.Add(vbsMethod);
          }
          return true;
        }
        // Without a return type, only the name node is added and the search continues into
        // parameters and body.
        arrDefinitionRanges.Add(vbsMethod.Name);
      }
      if (vbsMethod.Parameters != null)
      {
        // A parameter with the searched name makes the whole method a definition range, because
        // every use inside the method refers to the parameter.
        foreach (ParameterDeclaration funcParameter in vbsMethod.Parameters)
        {
          if (String.Compare(funcParameter.Name, searchName, true) == 0)
          {
            if (arrDefinitionRanges.Contains(vbsMethod) == false)
            {
              arrDefinitionRanges.Add(vbsMethod);
            }
            return true;
          }
        }
      }
      return this.SearchForVariableDefinitionRanges(vbsMethod, searchName, ref arrDefinitionRanges);
    }
    /// <summary>
    /// Finds the declarator or declaration with the searched name and asks
    /// VBSContext.FindValidScopeForVariableDeclaration for its scope node. True is returned only
    /// when that scope was not yet in the list and has been added; a missing match or a duplicate
    /// scope gives false.
    /// </summary>
    private bool SearchForVariableDefinitionRange(IAstNode node, string searchName, ref AstNodeList arrDefinitionRanges)
    {
      bool bAnswer = false;
      IAstNode aDefinitionNode = null;
      LocalVariableDeclaration varDecl = node as LocalVariableDeclaration;
      if (varDecl != null)
      {
        foreach (VariableDeclarator localVariable in varDecl.Variables)
        {
          if (String.Compare(localVariable.Name.Text, searchName, true) == 0)
          {
            aDefinitionNode = localVariable;
            break;
          }
        }
      }
      else if (node is ParameterDeclaration)
      {
        var paramDecl = node as ParameterDeclaration;
        if (String.Compare(paramDecl.Name, searchName, true) == 0)
        {
          aDefinitionNode = paramDecl;
        }
      }
      else if (node is FieldDeclaration)
      {
        FieldDeclaration fldDecl = node as FieldDeclaration;
        // A field with its own Name is matched by that name; otherwise its Variables are checked
        // one by one, and the first match wins.
        if (fldDecl.Name != null)
        {
          if (String.Compare(fldDecl.Name.Text, searchName, true) == 0)
          {
            //Definition of a OO Type member
            aDefinitionNode = fldDecl;
          }
        }
        else if (fldDecl.Variables != null)
        {
          foreach (VariableDeclarator localVariable in fldDecl.Variables)
          {
            //Definition of a variable in a VB TYPE or
            //Definition of a global variable
            if (String.Compare(localVariable.Name.Text, searchName, true) == 0)
            {
              aDefinitionNode = localVariable;
              break;
            }
          }
        }
      }
      if (aDefinitionNode != null)
      {
        IAstNode scopeRange;
        StackCounter StackCounted = new StackCounter();
        if (VBSContext.FindValidScopeForVariableDeclaration(ref StackCounted, aDefinitionNode, out scopeRange) == true)
        {
          if (arrDefinitionRanges.Contains(scopeRange) == false)
          {
            arrDefinitionRanges.Add(scopeRange);
            return true;
          }
        }
      }
      return bAnswer;
    }
    /// <summary>
    /// Wrapper that keeps only the results lying outside every definition range.
    /// </summary>
    private bool RemoveNodesInsideDefitionRanges(ref AstNodeList arrDefinitionRanges, ref AstNodeList arrResultNodes)
    {
      return RemoveNodesInDefitionRanges(ref arrDefinitionRanges, ref arrResultNodes, true);
    }
    /// <summary>
    /// Wrapper that keeps only the results lying inside some definition range.
    /// </summary>
    private bool RemoveNodesOutsideDefitionRanges(ref AstNodeList arrDefinitionRanges, ref AstNodeList arrResultNodes)
    {
      return RemoveNodesInDefitionRanges(ref arrDefinitionRanges, ref arrResultNodes, false);
    }
    /// <summary>
    /// A result counts as inside when any definition node contains its start offset. Nodes to drop
    /// are gathered into a separate list first, because removing them while iterating
    /// arrResultNodes would break the enumeration. The method returns true in every case.
    /// </summary>
    private bool RemoveNodesInDefitionRanges(ref AstNodeList arrDefinitionRanges, ref AstNodeList arrResultNodes, bool bRemoveIfNodeInDefinitionRanges)
    {
      arrDefinitionRanges.SortByStartOffset();
      arrResultNodes.SortByStartOffset();
      AstNodeList arrRemoveNodes = new AstNodeList(null);
      foreach (IAstNode result in arrResultNodes)
      {
        bool bIsInsideRange = false;
        foreach (IAstNode definition in arrDefinitionRanges)
        {
          if (definition.Contains(result.StartOffset) == true)
          {
            bIsInsideRange = true;
            break;
          }
        }
        if (bIsInsideRange == true && bRemoveIfNodeInDefinitionRanges == true)
        {
          arrRemoveNodes.Add(result);
        }
        else if (bIsInsideRange == false && bRemoveIfNodeInDefinitionRanges == false)
        {
          arrRemoveNodes.Add(result);
        }
      }
      foreach (IAstNode removeNode in arrRemoveNodes)
      {
        arrResultNodes.Remove(removeNode);
      }
      return true;
    }
    /// <summary>
    /// Only eAll is passed in the calls shown here.
    /// </summary>
    private enum FilterForObjectAndVariableSearch
    {
      eAll,
      eGlobalObjectOnly,
    }
    /// <summary>
    /// Marker prefix written before lines of functions marked for deletion. It starts with the
    /// VBScript comment character, so marked lines are comments, and DeleteLinesWithSpecialComment
    /// matches it without regard to case.
    /// </summary>
    internal static string SPEZIAL_COMMENT = "'<Verify whether to delete code>:";
    /// <summary>
    /// Format string for the line inserted above a call: {0} is the function name, {1} the new
    /// first argument and {2} the existing arguments, each preceded by a comma. The trailing
    /// newline makes the inserted text a line of its own.
    /// </summary>
    internal static string SPEZIAL_SYNTAX_CHANGED = "<<<Event syntax must be changed.>>> 'Suggested syntax => Call {0}({1}{2})\n";
  }
}
