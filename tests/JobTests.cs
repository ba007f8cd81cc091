/*
 * Tests the dialog as the example opens it, through Program.BuildModel and Program.OpenDialog.
 * Each test finds the dialog's tree view by control name and either renders it with Describe for
 * comparison with _ExampleTree or checks single nodes by position. The tests cover which datas are
 * shown, how user and code ticks differ, how model changes reach ticks, and how the layout is torn
 * down and rebuilt.
 */
using PrintManagerScreenExample;
using SYSATIX.PrintManager.Services;
using SYSATIX.PrintManagerScreen.display;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PrintManagerScreenTests {

	/// <summary>
	/// The jobs of the dialog, tested on the dialog as the example opens it.
	/// </summary>
	public class JobTests {

		/// <summary>
		/// The example's tree: "[x]" marks a tick, "+" an expanded node.
		/// </summary>
		private const string _ExampleTree = "Invoice+(Header+(Logo,Address),Lines[x]),Delivery note+(Parcels)";

		private static TreeView FindTree(PrintManagerScreen printManagerScreen) {
			// Searches all nested controls; indexing the result throws when no control has that
			// name.
			return (TreeView)printManagerScreen.Controls.Find("PrintableDatasTreeView", true)[0];
		}

		private static string Describe(TreeNodeCollection treeNodes) {
			List<string> descriptions = new List<string>();
			foreach (TreeNode treeNode in treeNodes) {
				// A ticked leaf such as Lines renders as "Lines[x]"; an expanded Header with two
				// children renders as "Header+(Logo,Address)".
				string description = treeNode.Text + (treeNode.Checked ? "[x]" : "");
				if (treeNode.Nodes.Count > 0) {
					description += (treeNode.IsExpanded ? "+" : "") + "(" + Describe(treeNode.Nodes) + ")";
				}
				descriptions.Add(description);
			}
			return string.Join(",", descriptions);
		}

		private static void RaiseAfterCheck(TreeView treeView, TreeNode treeNode, TreeViewAction action) {
			// OnAfterCheck is protected, so reflection raises AfterCheck with a chosen action,
			// which lets a test pass ByMouse without a real click.
			typeof(TreeView).GetMethod("OnAfterCheck", BindingFlags.Instance | BindingFlags.NonPublic)
				.Invoke(treeView, new object[] { new TreeViewEventArgs(treeNode, action) });
		}

		[Fact]
		public void BuildLayoutShowsTheEnabledDatasOfTheActivatedContext() {
			PrintManagerScreen printManagerScreen = Program.OpenDialog(Program.BuildModel());
			Assert.Equal(_ExampleTree, Describe(FindTree(printManagerScreen).Nodes));
			// A manager with no activated context yields an empty tree.
			Assert.Empty(FindTree(Program.OpenDialog(new PrintableDataSetContextManager())).Nodes);
		}

		[Fact]
		public void BuildLayoutLeavesOutSetsWithoutDatasOrWithADisabledRootGroup() {
			PrintableDataSetContextManager printableDataSetContextManager = Program.BuildModel();
			IList<PrintableDataSet> printableDataSetList = printableDataSetContextManager.ActivatedContext.RootPrintableDataSetList;
			// Disabling the first root and emptying the second, with the third set already
			// disabled, leaves no set to show.
			printableDataSetList[0].RootPrintableDataElement.IsEnabled = false;
			printableDataSetList[1].RootPrintableDataElement.Childs.Clear();
			Assert.Empty(FindTree(Program.OpenDialog(printableDataSetContextManager)).Nodes);
		}

		[Fact]
		public void UserTickSelectsTheElementAndCodeTickDoesNot() {
			PrintableDataSetContextManager printableDataSetContextManager = Program.BuildModel();
			PrintableDataElement logo = printableDataSetContextManager.ActivatedContext.RootPrintableDataSetList[0].RootPrintableDataElement.Childs[0].Childs[0];
			TreeView treeView = FindTree(Program.OpenDialog(printableDataSetContextManager));
			TreeNode logoNode = treeView.Nodes[0].Nodes[0].Nodes[0];
			// The tick is set first, so the two raised events differ only in their action.
			logoNode.Checked = true;
			RaiseAfterCheck(treeView, logoNode, TreeViewAction.Unknown);
			// An Unknown action, as from code, leaves the model unselected.
			Assert.False(logo.IsSelected);
			RaiseAfterCheck(treeView, logoNode, TreeViewAction.ByMouse);
			Assert.True(logo.IsSelected);
		}

		[Fact]
		public void SelectionChangedInTheModelUpdatesTheTick() {
			PrintableDataSetContextManager printableDataSetContextManager = Program.BuildModel();
			PrintableDataElement lines = printableDataSetContextManager.ActivatedContext.RootPrintableDataSetList[0].RootPrintableDataElement.Childs[1];
			TreeView treeView = FindTree(Program.OpenDialog(printableDataSetContextManager));
			// Lines starts selected, so this change must untick its node.
			lines.IsSelected = false;
			Assert.False(treeView.Nodes[0].Nodes[1].Checked);
		}

		[Fact]
		public void DestroyLayoutEmptiesTheTreeAndBuildLayoutBuildsItAgainOnce() {
			PrintableDataSetContextManager printableDataSetContextManager = Program.BuildModel();
			PrintableDataElement lines = printableDataSetContextManager.ActivatedContext.RootPrintableDataSetList[0].RootPrintableDataElement.Childs[1];
			PrintManagerScreen printManagerScreen = Program.OpenDialog(printableDataSetContextManager);
			TreeView treeView = FindTree(printManagerScreen);
			TreeNode oldLinesNode = treeView.Nodes[0].Nodes[1];
			printManagerScreen.DestroyLayout();
			Assert.Empty(treeView.Nodes);
			// Equality with _ExampleTree shows the rebuild adds each node once, with no leftovers.
			printManagerScreen.BuildLayout(string.Empty);
			Assert.Equal(_ExampleTree, Describe(treeView.Nodes));
			lines.IsSelected = false;
			// The node from the destroyed layout keeps its tick, showing it no longer follows the
			// model.
			Assert.True(oldLinesNode.Checked);
		}
	}
}
