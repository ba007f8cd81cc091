/*
 * Builds a small print model, opens the print options dialog on it and shows the dialog in a
 * window. BuildModel fills one activated context with three data sets, and every element it
 * creates, roots included, reports selection changes to the console through PrintSelectedState.
 * OpenDialog hands the model to the dialog by property name and only then builds the layout. Main
 * hosts the dialog in an auto-sized form and destroys the layout when the form closes. The tests
 * reuse BuildModel and OpenDialog, so changes to the model change what they expect.
 */
using SYSATIX.PrintManager.Services;
using SYSATIX.PrintManagerScreen.display;
using System;
using System.Windows.Forms;

namespace PrintManagerScreenExample {

	#region Class definition

	/// <summary>
	/// Host of the print options dialog box: fills a small model, opens the dialog on it and
	/// prints each selection change.
	/// </summary>
	internal static class Program {

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread]
		private static void Main() {
			PrintManagerScreen printManagerScreen = OpenDialog(BuildModel());
			Form form = new Form();
			form.Text = "Print options";
			form.AutoSize = true;
			form.Controls.Add(printManagerScreen);
			// Pairs the BuildLayout call made in OpenDialog with its teardown.
			form.FormClosed += delegate { printManagerScreen.DestroyLayout(); };
			Application.Run(form);
		}

		/// <summary>
		/// Creates the dialog, hands it the print data and builds its layout, as a host does.
		/// </summary>
		internal static PrintManagerScreen OpenDialog(PrintableDataSetContextManager printableDataSetContextManager) {
			PrintManagerScreen printManagerScreen = new PrintManagerScreen();
			// The manager is set before BuildLayout, since the tests expect the built layout to
			// show the datas of its activated context.
			printManagerScreen.SetPropertyValue(printManagerScreen.printableDataSetContextManagerProperty, printableDataSetContextManager);
			printManagerScreen.BuildLayout(string.Empty);
			return printManagerScreen;
		}

		/// <summary>
		/// An activated context with an invoice, a delivery note and a disabled statement.
		/// </summary>
		internal static PrintableDataSetContextManager BuildModel() {
			PrintableDataSetContext printableDataSetContext = new PrintableDataSetContext();
			PrintableDataGroup invoice = AddPrintableDataSet(printableDataSetContext, "Invoice");
			// Header gets two children, so its node nests a level deeper than the others.
			PrintableDataElement header = AddElement(invoice, "Header");
			AddElement(header, "Logo");
			AddElement(header, "Address");
			// Lines starts selected, which the tests read as the one ticked node.
			AddElement(invoice, "Lines").IsSelected = true;
			// Notes is disabled, and the tests expect it to be left out of the tree.
			AddElement(invoice, "Notes").IsEnabled = false;
			AddElement(AddPrintableDataSet(printableDataSetContext, "Delivery note"), "Parcels");
			PrintableDataGroup statement = AddPrintableDataSet(printableDataSetContext, "Statement");
			AddElement(statement, "Balance");
			// Owner of a root group is its data set, so this disables the whole Statement set,
			// which the tests expect to be missing.
			statement.Owner.IsEnabled = false;

			PrintableDataSetContextManager printableDataSetContextManager = new PrintableDataSetContextManager();
			printableDataSetContextManager.ActivatedContext = printableDataSetContext;
			return printableDataSetContextManager;
		}

		private static PrintableDataGroup AddPrintableDataSet(PrintableDataSetContext printableDataSetContext, string title) {
			PrintableDataSet printableDataSet = new PrintableDataSet();
			// The root group is owned by the set it roots, and the children added under it take
			// that same owner.
			printableDataSet.RootPrintableDataElement = new PrintableDataGroup(printableDataSet, title);
			printableDataSet.RootPrintableDataElement.selectedStateChangedEvent += PrintSelectedState;
			// Sets are added in order, and the tests expect the tree in the same order.
			printableDataSetContext.RootPrintableDataSetList.Add(printableDataSet);
			return printableDataSet.RootPrintableDataElement;
		}

		private static PrintableDataElement AddElement(PrintableDataElement parent, string title) {
			// The child takes its parent's owner, so every element of a set points to one
			// PrintableDataSet.
			PrintableDataElement printableDataElement = new PrintableDataElement(parent.Owner, title);
			printableDataElement.selectedStateChangedEvent += PrintSelectedState;
			parent.Childs.Add(printableDataElement);
			return printableDataElement;
		}

		private static void PrintSelectedState(PrintableDataElement changedElement, bool isSelected) {
			Console.WriteLine("{0}: {1}", changedElement.Title, isSelected ? "selected" : "not selected");
		}
	}

	#endregion Class definition
}
