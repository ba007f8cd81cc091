namespace SYSATIX.PrintManager.Services {

	#region Class definition

	/// <summary>
	/// A set of printable datas, held under its root group.
	/// </summary>
	public class PrintableDataSet {

		#region Instance members

		private bool isEnabled = true;
		private PrintableDataGroup rootPrintableDataElement = null;

		#endregion Instance members

		public bool IsEnabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public PrintableDataGroup RootPrintableDataElement {
			get { return rootPrintableDataElement; }
			set { rootPrintableDataElement = value; }
		}

		/// <summary>
		/// True when the root group has elements.
		/// </summary>
		public bool HasPrintableDatas {
			get { return rootPrintableDataElement != null && rootPrintableDataElement.Childs.Count > 0; }
		}
	}

	#endregion Class definition
}
