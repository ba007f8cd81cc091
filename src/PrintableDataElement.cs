/*
 * Holds one node of a printable data tree: its title, owning set, enabled flag, children and
 * selected flag. Children go straight into the exposed Childs list. Only the IsSelected setter
 * does work: it stores a new value and raises selectedStateChangedEvent with the element and that
 * value, and it does nothing when the value is unchanged.
 */
using System.Collections.Generic;

namespace SYSATIX.PrintManager.Services {

	#region Class definition

	/// <summary>
	/// A printable data of a data set, which the user selects for printing.
	/// </summary>
	public class PrintableDataElement {

		public delegate void SelectedStateChangedHandler(PrintableDataElement changedElement, bool isSelected);

		/// <summary>
		/// Raised when IsSelected takes a new value.
		/// </summary>
		public event SelectedStateChangedHandler selectedStateChangedEvent;

		#region Instance members

		private readonly IList<PrintableDataElement> childs = new List<PrintableDataElement>();
		/// <summary>
		/// Elements start enabled and unselected.
		/// </summary>
		private bool isEnabled = true;
		private bool isSelected = false;
		private readonly PrintableDataSet owner;
		private readonly string title;

		#endregion Instance members

		public PrintableDataElement(PrintableDataSet myOwner, string myTitle) {
			owner = myOwner;
			title = myTitle;
		}

		public IList<PrintableDataElement> Childs {
			get { return childs; }
		}

		public bool IsEnabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		public bool IsSelected {
			get { return isSelected; }
			set {
				// Setting the current value again raises no event, so handlers see only real
				// changes.
				if (isSelected != value) {
					isSelected = value;
					// With no subscribers nothing is invoked.
					selectedStateChangedEvent?.Invoke(this, value);
				}
			}
		}

		public PrintableDataSet Owner {
			get { return owner; }
		}

		public string Title {
			get { return title; }
		}
	}

	#endregion Class definition
}
