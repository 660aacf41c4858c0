namespace LangAddOn.VBSAddOn
{
	using ActiproSoftware.SyntaxEditor;

	/// <summary>
	/// Text statistics of a VBS script.
	/// </summary>
	public class VBSTextStatistics : TextStatistics
	{
		/// <summary>
		/// Initializes a new instance of the VBSTextStatistics class.
		/// </summary>
		public VBSTextStatistics() {}
	}
}
