/*
 * Checks that IsSelected raises its event only on change, with the element itself as sender.
 */
using SYSATIX.PrintManager.Services;
using System.Collections.Generic;
using Xunit;

namespace PrintManagerScreenTests {

	public class PrintableDataElementTests {

		[Fact]
		public void IsSelectedRaisesItsEventOnlyOnChange() {
			PrintableDataElement printableDataElement = new PrintableDataElement(new PrintableDataSet(), "Logo");
			List<bool> raisedStates = new List<bool>();
			printableDataElement.selectedStateChangedEvent += delegate (PrintableDataElement changedElement, bool isSelected) {
				Assert.Same(printableDataElement, changedElement);
				raisedStates.Add(isSelected);
			};
			printableDataElement.IsSelected = true;
			// This repeats the current value, so no event is raised, and the expected list holds
			// only true and false.
			printableDataElement.IsSelected = true;
			printableDataElement.IsSelected = false;
			Assert.Equal(new List<bool> { true, false }, raisedStates);
			Assert.False(printableDataElement.IsSelected);
		}
	}
}
