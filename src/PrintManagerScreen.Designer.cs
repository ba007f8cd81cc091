namespace SYSATIX.PrintManagerScreen.display {

	internal partial class PrintManagerScreen {

		private void InitializeComponent() {
			this.SuspendLayout();
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoSize = true;
			this.Name = "PrintManagerScreen";
			this.PSBackColor.AttributeName = "";
			this.PSBackColor.AttributeType = "";
			this.PSVisible.AttributeName = "";
			this.PSVisible.AttributeType = "";
			this.PSWidgetIdentifer.AttributeName = "";
			this.PSWidgetIdentifer.AttributeType = "";
			this.Size = new System.Drawing.Size(1097, 622);
			this.ResumeLayout(false);
		}
	}
}
