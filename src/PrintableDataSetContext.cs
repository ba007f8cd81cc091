using System.Collections.Generic;

namespace SYSATIX.PrintManager.Services {

	#region Class definition

	/// <summary>
	/// A print context: the root data sets that can be printed in it.
	/// </summary>
	public class PrintableDataSetContext {

		#region Instance members

		private readonly IList<PrintableDataSet> rootPrintableDataSetList = new List<PrintableDataSet>();

		#endregion Instance members

		public IList<PrintableDataSet> RootPrintableDataSetList {
			get { return rootPrintableDataSetList; }
		}
	}

	#endregion Class definition
}
