namespace SYSATIX.PrintManager.Services {

	#region Class definition

	/// <summary>
	/// An element that holds other elements; it can stand as a data set's root group.
	/// </summary>
	public class PrintableDataGroup: PrintableDataElement {

		public PrintableDataGroup(PrintableDataSet myOwner, string myTitle): base(myOwner, myTitle) {
		}
	}

	#endregion Class definition
}
