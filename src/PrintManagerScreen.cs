/*
 * Shows a modeless dialog holding a checkbox tree that mirrors the activated printable data set
 * context, and keeps each tick and its element's selection in step both ways. BuildLayout reads
 * the context manager from a dialog property and builds nodes recursively from each root data set,
 * dropping disabled or empty branches. Each node's Tag holds a PrintableDatasTreeViewNodeData that
 * links the node to its element: the element's selected-state event updates the tick, and the
 * tree's AfterCheck handler writes user ticks back. DestroyLayout must run between two builds,
 * because building appends nodes and releasing is what unhooks the element handlers.
 */
using SYSATIX.PrintManager.Services;
using GUILibraryInterfaces.DialogBox;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SYSATIX.PrintManagerScreen.display {

	#region Class definition

	/// <summary>
	/// It a dialog box control.
	/// This dialog box manages print options.
	/// </summary>
	internal partial class PrintManagerScreen: PSDialogBoxStandard {

		#region Constant members

		private const string _ControlName = "PrintManagerUserInterfaceScreen";

		private const int _LayoutPanelColumnsCount = 1;
		private const string _LayoutPanelName = "PrintManagerUserInterfaceLayoutPanel";
		private const int _LayoutPanelRowsCount = 1;

		private const int _PrintableDatasTreeViewDefaultHeight = 1000;
		private const int _PrintableDatasTreeViewDefaultWidth = 600;
		private const int _PrintableDatasTreeViewDefaultX = 0;
		private const int _PrintableDatasTreeViewDefaultY = 0;
		private const int _PrintableDatasTreeViewLayoutPanelColumnIndex = 0;
		private const int _PrintableDatasTreeViewLayoutPanelRowIndex = 0;
		private const string _PrintableDatasTreeViewName = "PrintableDatasTreeView";

		protected const string _ErrorMsgNoPrintableDataSetContextManager = "{0}-{1} : no PrintableDataSetContextManager available.";

		protected const string _FunctionNameBuildLayout = "BuildLayout";

		protected const string _ParameterNameMyPrintableDataSetManager = "myPrintableDataSetManager";

		#endregion Constant members

		#region Instance members

		private TableLayoutPanel layoutPanel;
		/// <summary>
		/// Stays null until BuildLayout reads it from the dialog property, so
		/// BuildPrintableDatasTreeView must not run earlier.
		/// </summary>
		private PrintableDataSetContextManager printableDataSetContextManager = null;
		private TreeView printableDatasTreeView;

		#endregion Instance members

		public readonly string printableDataSetContextManagerProperty = "PrintableDataSetContextManager";

		/// <summary>
		/// InitializeComponent applies the designer sizes first, then Initialize creates the panel
		/// and an empty tree; nodes only appear once BuildLayout runs.
		/// </summary>
		public PrintManagerScreen() {
			InitializeComponent();
			Initialize();
			// it is fixed. Do not change it!
			DialogBoxStyle = DialogBoxStyle.PSMODELESS;
		}

		#region Additional Class Members

		/// <summary>
		/// Initializes this instance.
		/// </summary>
		private void Initialize() {
			SuspendLayout();
			Name = PrintManagerScreen._ControlName;
			layoutPanel = new TableLayoutPanel();
			layoutPanel.SuspendLayout();
			layoutPanel.Name = PrintManagerScreen._LayoutPanelName;
			layoutPanel.Dock = DockStyle.Fill;
			layoutPanel.AutoSize = true;
			layoutPanel.ColumnCount = PrintManagerScreen._LayoutPanelColumnsCount;
			layoutPanel.RowCount = PrintManagerScreen._LayoutPanelRowsCount;

			printableDatasTreeView = new TreeView();
			printableDatasTreeView.SuspendLayout();
			// Caps auto-sizing of the tree at 600 wide by 1000 high, even though it is docked to
			// fill the single panel cell.
			printableDatasTreeView.MaximumSize = new System.Drawing.Size(
				PrintManagerScreen._PrintableDatasTreeViewDefaultWidth,
				PrintManagerScreen._PrintableDatasTreeViewDefaultHeight
			);
			printableDatasTreeView.Location = new System.Drawing.Point(
				PrintManagerScreen._PrintableDatasTreeViewDefaultX,
				PrintManagerScreen._PrintableDatasTreeViewDefaultY
			);
			printableDatasTreeView.Name = PrintManagerScreen._PrintableDatasTreeViewName;
			printableDatasTreeView.AutoSize = true;
			printableDatasTreeView.Dock = DockStyle.Fill;
			printableDatasTreeView.CheckBoxes = true;
			// Writes user ticks back to the model; ticks set from code arrive with
			// TreeViewAction.Unknown and are ignored by the handler, which avoids a loop between
			// the tree and the elements.
			printableDatasTreeView.AfterCheck += new TreeViewEventHandler(_PrintableDatasTreeViewItemSelection);
			layoutPanel.Controls.Add(
				printableDatasTreeView,
				PrintManagerScreen._PrintableDatasTreeViewLayoutPanelColumnIndex,
				PrintManagerScreen._PrintableDatasTreeViewLayoutPanelRowIndex
			);
			Controls.Add(layoutPanel);
			printableDatasTreeView.ResumeLayout();
			layoutPanel.ResumeLayout();
			ResumeLayout();
		}

		protected void BuildPrintableDatasTreeView() {
			// A null activated context leaves the tree empty, but ExpandAll still runs.
			PrintableDataSetContext printableDataSetContext = printableDataSetContextManager.ActivatedContext;
			if (printableDataSetContext != null) {
				TreeNode printableDataSetTreeNode;
				IList<PrintableDataSet> printableDataSetList = printableDataSetContext.RootPrintableDataSetList;
				int printableDataSetListCount = printableDataSetList.Count;
				for (int i = 0; i < printableDataSetListCount; i++) {
					PrintableDataSet printableDataSet = printableDataSetList[i];
					// Returns null for a data set that is disabled, has no printable datas, or
					// whose root group is missing or disabled; such sets get no node.
					printableDataSetTreeNode = _BuildPrintableDataSetTreeViewNodes(printableDataSet);
					if (printableDataSetTreeNode != null) {
						printableDatasTreeView.Nodes.Add(printableDataSetTreeNode);
					}
				}
			}
			printableDatasTreeView.ExpandAll();
		}

		protected void ReleasePrintableDatasTreeView() {
			// Handlers are removed before Clear, while the nodes are still reachable; otherwise
			// the elements would keep references to the node data and keep updating ticks on
			// detached nodes.
			_ReleasePrintableDataTreeViewNodes(printableDatasTreeView.Nodes);
			printableDatasTreeView.Nodes.Clear();
		}

		/// <summary>
		/// Detaches each node's handler from its element, so a cleared node no longer follows the model.
		/// </summary>
		protected static void _ReleasePrintableDataTreeViewNodes(TreeNodeCollection treeNodes) {
			foreach (TreeNode treeNode in treeNodes) {
				// Every node built by _BuildPrintableDataTreeViewNodes carries this Tag type, so
				// the cast holds for trees built by this class; the walk recurses depth-first into
				// each child collection.
				PrintableDatasTreeViewNodeData printableDatasTreeViewNodeData = (PrintableDatasTreeViewNodeData)treeNode.Tag;
				// A newly created delegate removes the earlier subscription because delegate
				// equality compares target and method, not instance.
				printableDatasTreeViewNodeData.MyPrintableDataElement.selectedStateChangedEvent -= new PrintableDataElement.SelectedStateChangedHandler(
					printableDatasTreeViewNodeData.UpdateTreeNodeFromPrintableDataElementSelectedState
				);
				_ReleasePrintableDataTreeViewNodes(treeNode.Nodes);
			}
		}

		protected static TreeNode _BuildPrintableDataSetTreeViewNodes(
			PrintableDataSet printableDataSet
		) {
			// Null tells BuildPrintableDatasTreeView to skip this data set.
			TreeNode printableDataSetTreeNode = null;

			if (
				printableDataSet.IsEnabled &&
				printableDataSet.HasPrintableDatas
			) {
				PrintableDataGroup rootPrintableDataGroup = printableDataSet.RootPrintableDataElement;
				if (
					rootPrintableDataGroup != null &&
					rootPrintableDataGroup.IsEnabled
				) {
					printableDataSetTreeNode = _BuildPrintableDataTreeViewNodes(
						rootPrintableDataGroup
					);
				}
			}
			return printableDataSetTreeNode;
		}

		protected static TreeNode _BuildPrintableDataTreeViewNodes(
			PrintableDataElement printableDataElement
		) {
			TreeNode printableElementTreeNode = null;
			// The element and its owner must both be enabled; otherwise null is returned and the
			// element's whole subtree is dropped.
			if (
				printableDataElement.IsEnabled &&
				printableDataElement.Owner.IsEnabled
			) {

				printableElementTreeNode = new TreeNode(printableDataElement.Title);
				PrintableDatasTreeViewNodeData printableDatasTreeViewNodeData = new PrintableDatasTreeViewNodeData(
					printableDataElement,
					printableElementTreeNode
				);
				printableElementTreeNode.Tag = printableDatasTreeViewNodeData;
				// The tick starts from the model's current selection; later changes arrive through
				// the event subscribed below.
				printableElementTreeNode.Checked = printableDataElement.IsSelected;
				// The node keeps the model in sync: when the element's selection changes
				// elsewhere, its tick is updated. Releasing the tree removes this handler.
				printableDataElement.selectedStateChangedEvent += new PrintableDataElement.SelectedStateChangedHandler(
					printableDatasTreeViewNodeData.UpdateTreeNodeFromPrintableDataElementSelectedState
				);

				TreeNode childPrintableElementTreeNode;
				IList<PrintableDataElement> childElementList = printableDataElement.Childs;
				int childElementListCount = childElementList.Count;
				for (int i = 0; i < childElementListCount; i++) {
					PrintableDataElement printableDataElementChild = childElementList[i];
					// Pre-filters children, then the recursive call checks them again: for
					// example, an enabled child whose owner has printable datas but is disabled
					// still returns null and is not added.
					if (
						printableDataElementChild.IsEnabled &&
						printableDataElementChild.Owner.HasPrintableDatas
					) {
						childPrintableElementTreeNode = _BuildPrintableDataTreeViewNodes(
							printableDataElementChild
						);
						if (childPrintableElementTreeNode != null) {
							printableElementTreeNode.Nodes.Add(childPrintableElementTreeNode);
						}
					}
				}
			}

			return printableElementTreeNode;
		}
		#endregion Additional Class Members

		/// <summary>
		/// Pairs one element with the node that shows it; stored in the node's Tag, and its update
		/// method is the handler subscribed to that element's selected-state event.
		/// </summary>
		private class PrintableDatasTreeViewNodeData {

			#region Constant Members

			protected const string _ErrorMsgInvalidPrintableDataElement = "{0}-{1} : the given printable data element (parameter \"{2}\") is not the one managed by this instance : \"{3}\" is not valid, \"{4}\" is expected.";
			protected const string _ErrorMsgNullParameter = "{0}-{1} : null is not allowed for parameter : \"{2}\".";
			protected const string _FunctionNamePrintableDatasTreeViewNodeData = "PrintableDatasTreeViewNodeData";
			protected const string _FunctionNameUpdateTreeNodeFromPrintableDataElementSelectedState = "UpdateTreeNodeFromPrintableDataElementSelectedState";
			protected const string _ParameterNameChangedElement = "changedElement";
			protected const string _ParameterNameMyElement = "myElement";
			protected const string _ParameterNameMyElementTreeNode = "myElementTreeNode";

			#endregion Constant Members

			#region Instance members

			/// <summary>
			/// Element related with the TreeNode.
			/// </summary>
			private readonly PrintableDataElement printableDataElement;

			/// <summary>
			/// Tree node.
			/// </summary>
			private readonly TreeNode treeNode;

			#endregion Instance members

			public PrintableDatasTreeViewNodeData(PrintableDataElement myElement, TreeNode myElementTreeNode) {
				printableDataElement = myElement;
				treeNode = myElementTreeNode;
			}

			public PrintableDataElement MyPrintableDataElement {
				get { return printableDataElement; }
			}

			public void UpdateTreeNodeFromPrintableDataElementSelectedState(
				PrintableDataElement changedElement,
				bool isSelected
			) {
				// Writes only when the state differs, so a repeated notification with the same
				// value sets nothing and raises no extra AfterCheck.
				if (treeNode.Checked != isSelected) {
					treeNode.Checked = isSelected;
				}
			}
		}

		#region Class member functions

		/// <summary>
		/// Functor that build the layout.
		/// </summary>
		/// <param name="context">context parameters of the dialog box</param>
		public override void BuildLayout(string context) {
			base.BuildLayout(context);
			// A property value of another type throws InvalidCastException here.
			printableDataSetContextManager = (PrintableDataSetContextManager)GetPropertyValue(printableDataSetContextManagerProperty);
			// Layout is suspended outer to inner and resumed inner to outer, so the whole tree is
			// filled before a single layout pass.
			SuspendLayout();
			layoutPanel.SuspendLayout();
			printableDatasTreeView.SuspendLayout();
			BuildPrintableDatasTreeView();
			printableDatasTreeView.ResumeLayout();
			layoutPanel.ResumeLayout();
			ResumeLayout();
		}

		/// <summary>
		/// Functor that destroy the layout.
		/// </summary>
		public override void DestroyLayout() {
			SuspendLayout();
			layoutPanel.SuspendLayout();
			printableDatasTreeView.SuspendLayout();
			// Nodes are released before base.DestroyLayout, while the tree and its Tags are still
			// in place.
			ReleasePrintableDatasTreeView();
			printableDatasTreeView.ResumeLayout();
			layoutPanel.ResumeLayout();
			ResumeLayout();
			base.DestroyLayout();
		}

		private static void _PrintableDatasTreeViewItemSelection(
			object sender,
			TreeViewEventArgs eventDatas
		) {
			// Only ticks made by the user, by mouse or keyboard, reach the model; ticks set by
			// UpdateTreeNodeFromPrintableDataElementSelectedState come with Action Unknown.
			if (eventDatas.Action != TreeViewAction.Unknown) {
				TreeNode treeNode = eventDatas.Node;
				PrintableDatasTreeViewNodeData printableDatasTreeViewNodeData = (PrintableDatasTreeViewNodeData)treeNode.Tag;
				// If setting IsSelected raises the element's event back to this node, the equality
				// check in UpdateTreeNodeFromPrintableDataElementSelectedState finds the tick
				// already matching and leaves it unchanged.
				printableDatasTreeViewNodeData.MyPrintableDataElement.IsSelected = treeNode.Checked;
			}
		}

		#endregion Class member functions
	}

	#endregion Class definition
}
