namespace shutdownBlocker
{
    partial class settingsForm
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
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.about = new System.Windows.Forms.RichTextBox();
            this.cancleBtn = new System.Windows.Forms.Button();
            this.okBtn = new System.Windows.Forms.Button();
            this.startWithWinCheck = new System.Windows.Forms.CheckBox();
            this.noTrayCheck = new System.Windows.Forms.CheckBox();
            this.allowFocusStealingCheck = new System.Windows.Forms.CheckBox();
            this.createShortcutCheck = new System.Windows.Forms.CheckBox();
            this.editShortcutLink = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.about);
            this.groupBox1.Location = new System.Drawing.Point(12, 200);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(452, 151);
            this.groupBox1.TabIndex = 18;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "About";
            // 
            // about
            // 
            this.about.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.about.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.about.DetectUrls = false;
            this.about.Location = new System.Drawing.Point(3, 15);
            this.about.Name = "about";
            this.about.ReadOnly = true;
            this.about.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.about.Size = new System.Drawing.Size(446, 133);
            this.about.TabIndex = 21;
            this.about.Text = "About Text Goes Here";
            this.about.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.about_LinkClicked);
            // 
            // cancleBtn
            // 
            this.cancleBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancleBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancleBtn.Location = new System.Drawing.Point(384, 357);
            this.cancleBtn.Name = "cancleBtn";
            this.cancleBtn.Size = new System.Drawing.Size(67, 23);
            this.cancleBtn.TabIndex = 17;
            this.cancleBtn.Text = "Cancel";
            this.cancleBtn.UseVisualStyleBackColor = true;
            this.cancleBtn.Click += new System.EventHandler(this.cancleBtn_Click);
            // 
            // okBtn
            // 
            this.okBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(292, 357);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(67, 23);
            this.okBtn.TabIndex = 16;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // startWithWinCheck
            // 
            this.startWithWinCheck.AutoSize = true;
            this.startWithWinCheck.Location = new System.Drawing.Point(12, 49);
            this.startWithWinCheck.Name = "startWithWinCheck";
            this.startWithWinCheck.Size = new System.Drawing.Size(235, 17);
            this.startWithWinCheck.TabIndex = 20;
            this.startWithWinCheck.Text = "Start With Windows (With blocking enabled)";
            this.startWithWinCheck.UseVisualStyleBackColor = true;
            // 
            // noTrayCheck
            // 
            this.noTrayCheck.AutoSize = true;
            this.noTrayCheck.Location = new System.Drawing.Point(12, 25);
            this.noTrayCheck.Name = "noTrayCheck";
            this.noTrayCheck.Size = new System.Drawing.Size(375, 17);
            this.noTrayCheck.TabIndex = 19;
            this.noTrayCheck.Text = "Run without tray icon (Run the program again to change the block setting)";
            this.noTrayCheck.UseVisualStyleBackColor = true;
            // 
            // allowFocusStealingCheck
            // 
            this.allowFocusStealingCheck.AutoSize = true;
            this.allowFocusStealingCheck.Location = new System.Drawing.Point(12, 72);
            this.allowFocusStealingCheck.Name = "allowFocusStealingCheck";
            this.allowFocusStealingCheck.Size = new System.Drawing.Size(292, 17);
            this.allowFocusStealingCheck.TabIndex = 21;
            this.allowFocusStealingCheck.Text = "Allow critical error messages to try to steal focus (pop up)";
            this.allowFocusStealingCheck.UseVisualStyleBackColor = true;
            // 
            // createShortcutCheck
            // 
            this.createShortcutCheck.AutoSize = true;
            this.createShortcutCheck.Location = new System.Drawing.Point(12, 95);
            this.createShortcutCheck.Name = "createShortcutCheck";
            this.createShortcutCheck.Size = new System.Drawing.Size(155, 17);
            this.createShortcutCheck.TabIndex = 30;
            this.createShortcutCheck.Text = "Add Shortcut to Start Menu";
            this.createShortcutCheck.UseVisualStyleBackColor = true;
            this.createShortcutCheck.CheckedChanged += new System.EventHandler(this.createShortcutCheck_CheckedChanged);
            // 
            // editShortcutLink
            // 
            this.editShortcutLink.AutoSize = true;
            this.editShortcutLink.Location = new System.Drawing.Point(173, 96);
            this.editShortcutLink.Name = "editShortcutLink";
            this.editShortcutLink.Size = new System.Drawing.Size(101, 13);
            this.editShortcutLink.TabIndex = 31;
            this.editShortcutLink.TabStop = true;
            this.editShortcutLink.Text = "Edit / Add Hotkey...";
            this.editShortcutLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.editShortcutLink_LinkClicked);
            // 
            // settingsForm
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancleBtn;
            this.ClientSize = new System.Drawing.Size(476, 384);
            this.Controls.Add(this.editShortcutLink);
            this.Controls.Add(this.createShortcutCheck);
            this.Controls.Add(this.allowFocusStealingCheck);
            this.Controls.Add(this.startWithWinCheck);
            this.Controls.Add(this.noTrayCheck);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cancleBtn);
            this.Controls.Add(this.okBtn);
            this.MinimumSize = new System.Drawing.Size(400, 360);
            this.Name = "settingsForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "shutdownBlocker - Settings";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.settingsForm_FormClosing);
            this.Load += new System.EventHandler(this.settings_Load);
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button cancleBtn;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.CheckBox startWithWinCheck;
        private System.Windows.Forms.CheckBox noTrayCheck;
        private System.Windows.Forms.CheckBox allowFocusStealingCheck;
        private System.Windows.Forms.RichTextBox about;
        private System.Windows.Forms.CheckBox createShortcutCheck;
        private System.Windows.Forms.LinkLabel editShortcutLink;
    }
}
