/*
 * Extends the SyntaxEditor document so that built-in lexical and semantic parsing start switched
 * off, and so that semantic-parse-data change notifications are dropped once the document is
 * disposed or marked as closing. The three properties only hold two flags and a string for other
 * code to read.
 */
using System;

namespace LangAddOn.SyntaxDocument;

public class ToSyntaxEditorDoc : ActiproSoftware.SyntaxEditor.Document
{
    private bool bIsClosing;

    private string lastAlternativeInterfaceChoice;

    /// <summary>
    /// Starts as true; this class only stores the value and never reads it.
    /// </summary>
    private bool customHighlightEnabled = true;

    public bool IsClosing
    {
        get
        {
            return bIsClosing;
        }

        set
        {
            bIsClosing = value;
        }
    }

    public string LastAlternativeInterfaceChoice
    {
        get
        {
            return lastAlternativeInterfaceChoice;
        }

        set
        {
            lastAlternativeInterfaceChoice = value;
        }
    }

    public bool CustomHighlightEnabled
    {
        get
        {
            return customHighlightEnabled;
        }

        set
        {
            customHighlightEnabled = value;
        }
    }

    public ToSyntaxEditorDoc()
        : base()
    {
        bIsClosing = false;
        LastAlternativeInterfaceChoice = "";

        // Disabled because we handle it ourselves...
        LexicalParsingEnabled = false;
        SemanticParsingEnabled = false;
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    protected override void OnSemanticParseDataChanged(EventArgs e)
    {
        // Returning here skips the base notification, so IsClosing must be set before teardown for
        // later parse-data changes to go unreported.
        if (IsDisposed || IsClosing)
        {
            return;
        }
        else
        {
            base.OnSemanticParseDataChanged(e);
        }
    }
}
