namespace VelviVia
{
    partial class AdvancedSetupForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkDebug = new System.Windows.Forms.CheckBox();
            this.chkAdvancedPlanting = new System.Windows.Forms.CheckBox();
            this.chkSkipSync = new System.Windows.Forms.CheckBox();
            this.labelAreaFilter = new System.Windows.Forms.Label();
            this.tboxAreaFilter = new System.Windows.Forms.TextBox();
            this.cbAreaFilterUnits = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Button btnOK = new System.Windows.Forms.Button();
            System.Windows.Forms.Button btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(117, 124);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 4;
            btnOK.Text = "OK";
            btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(197, 124);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 5;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            // 
            // chkDebug
            // 
            this.chkDebug.AutoSize = true;
            this.chkDebug.Location = new System.Drawing.Point(24, 38);
            this.chkDebug.Name = "chkDebug";
            this.chkDebug.Size = new System.Drawing.Size(127, 17);
            this.chkDebug.TabIndex = 1;
            this.chkDebug.Text = "Log debug messages";
            this.chkDebug.UseVisualStyleBackColor = true;
            // 
            // chkAdvancedPlanting
            // 
            this.chkAdvancedPlanting.AutoSize = true;
            this.chkAdvancedPlanting.Location = new System.Drawing.Point(24, 12);
            this.chkAdvancedPlanting.Name = "chkAdvancedPlanting";
            this.chkAdvancedPlanting.Size = new System.Drawing.Size(146, 17);
            this.chkAdvancedPlanting.TabIndex = 0;
            this.chkAdvancedPlanting.Text = "Import advanced planting";
            this.chkAdvancedPlanting.UseVisualStyleBackColor = true;
            // 
            // chkSkipSync
            // 
            this.chkSkipSync.AutoSize = true;
            this.chkSkipSync.Location = new System.Drawing.Point(24, 64);
            this.chkSkipSync.Name = "chkSkipSync";
            this.chkSkipSync.Size = new System.Drawing.Size(171, 17);
            this.chkSkipSync.TabIndex = 2;
            this.chkSkipSync.Text = "Skip repository synchronization";
            this.chkSkipSync.UseVisualStyleBackColor = true;
            // 
            // tboxAreaFilter
            // 
            this.tboxAreaFilter.Location = new System.Drawing.Point(156, 90);
            this.tboxAreaFilter.Name = "tboxAreaFilter";
            this.tboxAreaFilter.Size = new System.Drawing.Size(60, 20);
            this.tboxAreaFilter.TabIndex = 3;
            this.tboxAreaFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tboxAreaFilter.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tboxAreaFilter_KeyPress);
            // 
            // labelAreaFilter
            // 
            this.labelAreaFilter.AutoSize = true;
            this.labelAreaFilter.Location = new System.Drawing.Point(21, 93);
            this.labelAreaFilter.Name = "labelAreaFilter";
            this.labelAreaFilter.Size = new System.Drawing.Size(89, 13);
            this.labelAreaFilter.TabIndex = 6;
            this.labelAreaFilter.Text = "Minimum job area";
            // 
            // cbAreaFilterUnits
            // 
            this.cbAreaFilterUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAreaFilterUnits.FormattingEnabled = true;
            this.cbAreaFilterUnits.Location = new System.Drawing.Point(222, 90);
            this.cbAreaFilterUnits.Name = "cbAreaFilterUnits";
            this.cbAreaFilterUnits.Size = new System.Drawing.Size(50, 21);
            this.cbAreaFilterUnits.TabIndex = 8;
            this.cbAreaFilterUnits.DisplayMember = "Name";
            this.cbAreaFilterUnits.ValueMember = "Type";
            // 
            // AdvancedSetupForm
            // 
            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 156);
            this.ControlBox = false;
            this.Controls.Add(this.labelAreaFilter);
            this.Controls.Add(this.tboxAreaFilter);
            this.Controls.Add(this.cbAreaFilterUnits);
            this.Controls.Add(this.chkSkipSync);
            this.Controls.Add(this.chkAdvancedPlanting);
            this.Controls.Add(this.chkDebug);
            this.Controls.Add(btnCancel);
            this.Controls.Add(btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AdvancedSetupForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Advanced Setup";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AdvancedSetupForm_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AdvancedSetupForm_FormClosed);
            this.Load += new System.EventHandler(this.AdvancedSetupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.CheckBox chkDebug;
        private System.Windows.Forms.CheckBox chkAdvancedPlanting;
        private System.Windows.Forms.CheckBox chkSkipSync;
        private System.Windows.Forms.TextBox tboxAreaFilter;
        private System.Windows.Forms.Label labelAreaFilter;
        private System.Windows.Forms.ComboBox cbAreaFilterUnits;
    }
}
