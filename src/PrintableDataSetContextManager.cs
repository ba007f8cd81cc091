namespace SYSATIX.PrintManager.Services {

	#region Class definition

	/// <summary>
	/// Holds the printable data set context in use.
	/// </summary>
	public class PrintableDataSetContextManager {

		#region Instance members

		private PrintableDataSetContext activatedContext = null;

		#endregion Instance members

		/// <summary>
		/// Context in use, null when none is activated.
		/// </summary>
		public PrintableDataSetContext ActivatedContext {
			get { return activatedContext; }
			set { activatedContext = value; }
		}
	}

	#endregion Class definition
}
