namespace Infragistics.WebUI.UltraWebGrid
{
	/// <summary>
	/// Used in ProcessRow event to control enumeration/export.
	/// </summary>
	public class ProcessRowParams {
		/// <summary>Skip descendants of the row passed into the ProcessRow event.</summary>
		public bool SkipDescendants;
		/// <summary>Skip further processing of siblings of the row passed into the ProcessRow event.</summary>
		public bool SkipSiblings;
		/// <summary>Terminate exporting of the entire Grid.</summary>
		public bool TerminateExport;
		/// <summary>
		/// Clears all three flags back to false. This lets a single instance be reused for the next
		/// row, so a skip or terminate request set during one ProcessRow call does not carry over.
		/// </summary>
		internal void Reset() {
			SkipDescendants = false;
			SkipSiblings = false;
			TerminateExport = false;
		}
	}

}
