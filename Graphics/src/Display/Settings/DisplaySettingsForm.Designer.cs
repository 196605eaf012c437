namespace Graphics.Display.Settings {
    partial class DisplaySettingsForm {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent() {
            this.listBoxDisplayMode = new System.Windows.Forms.ListBox();
            this.checkBoxFullscreen = new System.Windows.Forms.CheckBox();
            this.buttonRun = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // listBoxDisplayMode
            // 
            this.listBoxDisplayMode.FormattingEnabled = true;
            this.listBoxDisplayMode.Location = new System.Drawing.Point(12, 12);
            this.listBoxDisplayMode.Name = "listBoxDisplayMode";
            this.listBoxDisplayMode.Size = new System.Drawing.Size(120, 238);
            this.listBoxDisplayMode.TabIndex = 0;
            this.listBoxDisplayMode.SelectedIndexChanged += new System.EventHandler(this.listBoxDisplayMode_SelectedIndexChanged);
            // 
            // checkBoxFullscreen
            // 
            this.checkBoxFullscreen.AutoSize = true;
            this.checkBoxFullscreen.Location = new System.Drawing.Point(138, 12);
            this.checkBoxFullscreen.Name = "checkBoxFullscreen";
            this.checkBoxFullscreen.Size = new System.Drawing.Size(83, 19);
            this.checkBoxFullscreen.TabIndex = 1;
            this.checkBoxFullscreen.Text = "Fullscreen";
            this.checkBoxFullscreen.UseVisualStyleBackColor = true;
            // 
            // buttonRun
            // 
            this.buttonRun.AutoSize = true;
            this.buttonRun.Location = new System.Drawing.Point(138, 194);
            this.buttonRun.Name = "buttonRun";
            this.buttonRun.Size = new System.Drawing.Size(106, 25);
            this.buttonRun.TabIndex = 2;
            this.buttonRun.Text = "Start";
            this.buttonRun.UseVisualStyleBackColor = true;
            this.buttonRun.Click += new System.EventHandler(this.buttonRun_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(138, 225);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(106, 25);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.ButtonCancelClick);
            // 
            // DisplaySettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(256, 258);
            this.ControlBox = false;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonRun);
            this.Controls.Add(this.checkBoxFullscreen);
            this.Controls.Add(this.listBoxDisplayMode);
            this.Location = new System.Drawing.Point(500, 300);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(264, 294);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(264, 294);
            this.Name = "DisplaySettingsForm";
            this.Text = "Display Settings";
            this.Load += new System.EventHandler(this.DisplaySettingsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ListBox listBoxDisplayMode;
        private System.Windows.Forms.CheckBox checkBoxFullscreen;
        private System.Windows.Forms.Button buttonRun;
    }
}
