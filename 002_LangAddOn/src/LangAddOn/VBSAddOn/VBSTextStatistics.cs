namespace LangAddOn.VBSAddOn
{
	using System;
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// Text statistics of a VBS script: besides lines, characters and words, its blank, comment and code lines.
	/// </summary>
	public class VBSTextStatistics : TextStatistics
	{
		/// <summary>
		/// Initializes a new instance of the VBSTextStatistics class.
		/// </summary>
		public VBSTextStatistics() {}

		public int BlankLines { get; private set; }

		/// <summary>
		/// Gets the number of lines that hold only a comment (' or Rem).
		/// </summary>
		public int CommentLines { get; private set; }

		public int CodeLines { get; private set; }

		public override void Calculate(string text) {
			base.Calculate(text);
			this.BlankLines = 0;
			this.CommentLines = 0;
			foreach (string line in (text ?? string.Empty).Split('\n')) {
				string trimmed = line.Trim();
				if (trimmed.Length == 0)
					this.BlankLines++;
				else if (trimmed.StartsWith("'") || trimmed.Equals("Rem", StringComparison.OrdinalIgnoreCase) || trimmed.StartsWith("Rem ", StringComparison.OrdinalIgnoreCase) || trimmed.StartsWith("Rem\t", StringComparison.OrdinalIgnoreCase))
					this.CommentLines++;
			}
			this.CodeLines = this.Lines - this.BlankLines - this.CommentLines;
		}
	}
}
