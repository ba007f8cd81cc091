// Stand-in for the dialog box library that the print options dialog box derives from. The real
// library is outside code that can't be had here; this holds only what the screen uses.
using System.Collections.Generic;
using System.Windows.Forms;

namespace GUILibraryInterfaces.DialogBox {

	/// <summary>
	/// How a dialog box is shown.
	/// </summary>
	public enum DialogBoxStyle {
		PSMODELESS
	}

	/// <summary>
	/// Name and type of an attribute of a dialog box.
	/// </summary>
	public class PSWidgetAttribute {
		public string AttributeName { get; set; }
		public string AttributeType { get; set; }
	}

	/// <summary>
	/// Base of a dialog box control: it keeps the properties that the host sets by name.
	/// </summary>
	public class PSDialogBoxStandard: UserControl {

		#region Instance members

		private readonly Dictionary<string, object> propertyValues = new Dictionary<string, object>();

		#endregion Instance members

		public DialogBoxStyle DialogBoxStyle { get; set; }
		public PSWidgetAttribute PSBackColor { get; } = new PSWidgetAttribute();
		public PSWidgetAttribute PSVisible { get; } = new PSWidgetAttribute();
		public PSWidgetAttribute PSWidgetIdentifer { get; } = new PSWidgetAttribute();

		/// <summary>
		/// Sets the dialog property of the given name.
		/// </summary>
		public void SetPropertyValue(string name, object value) {
			propertyValues[name] = value;
		}

		/// <summary>
		/// Returns the dialog property of the given name, null when the host set none.
		/// </summary>
		public object GetPropertyValue(string name) {
			object value;
			propertyValues.TryGetValue(name, out value);
			return value;
		}

		public virtual void BuildLayout(string context) {
		}

		public virtual void DestroyLayout() {
		}
	}
}
