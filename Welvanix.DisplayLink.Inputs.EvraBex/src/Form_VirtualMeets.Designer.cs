namespace Welvanix.DisplayLink.Inputs.EvraBex
{
    partial class Form_VirtualMeets
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                _statusTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_VirtualMeets));
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.txtInternetStatus = new System.Windows.Forms.TextBox();
            this.txtClientStatus = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btnDownload = new System.Windows.Forms.Button();
            this.prgDownload = new System.Windows.Forms.ProgressBar();
            this.chkAutoStart = new System.Windows.Forms.CheckBox();
            this.lblProgressStatus = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 11);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(474, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Virtual Meet functionality requires an active Internet connection and the Virtual Meet Client software";
            this.label1.Visible = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::Welvanix.DisplayLink.Inputs.EvraBex.Properties.Resources.F1Help_16x;
            this.pictureBox1.InitialImage = global::Welvanix.DisplayLink.Inputs.EvraBex.Properties.Resources.F1Help_16x;
            this.pictureBox1.Location = new System.Drawing.Point(494, 4);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(27, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.toolTip1.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
            this.pictureBox1.Visible = false;
            // 
            // toolTip1
            // 
            this.toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 44);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Internet Status:";
            this.label2.Visible = false;
            // 
            // txtInternetStatus
            // 
            this.txtInternetStatus.Location = new System.Drawing.Point(110, 41);
            this.txtInternetStatus.Margin = new System.Windows.Forms.Padding(4);
            this.txtInternetStatus.Name = "txtInternetStatus";
            this.txtInternetStatus.ReadOnly = true;
            this.txtInternetStatus.Size = new System.Drawing.Size(219, 19);
            this.txtInternetStatus.TabIndex = 3;
            this.txtInternetStatus.Visible = false;
            // 
            // txtClientStatus
            // 
            this.txtClientStatus.Location = new System.Drawing.Point(110, 75);
            this.txtClientStatus.Margin = new System.Windows.Forms.Padding(4);
            this.txtClientStatus.Name = "txtClientStatus";
            this.txtClientStatus.ReadOnly = true;
            this.txtClientStatus.Size = new System.Drawing.Size(219, 19);
            this.txtClientStatus.TabIndex = 5;
            this.txtClientStatus.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 79);
            this.label3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(69, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Client Status:";
            this.label3.Visible = false;
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(336, 73);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(117, 23);
            this.btnDownload.TabIndex = 6;
            this.btnDownload.Text = "Download Client";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Visible = false;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // prgDownload
            // 
            this.prgDownload.Location = new System.Drawing.Point(19, 131);
            this.prgDownload.Name = "prgDownload";
            this.prgDownload.Size = new System.Drawing.Size(434, 23);
            this.prgDownload.TabIndex = 7;
            this.prgDownload.Value = 50;
            this.prgDownload.Visible = false;
            // 
            // chkAutoStart
            // 
            this.chkAutoStart.AutoSize = true;
            this.chkAutoStart.Location = new System.Drawing.Point(19, 161);
            this.chkAutoStart.Name = "chkAutoStart";
            this.chkAutoStart.Size = new System.Drawing.Size(244, 17);
            this.chkAutoStart.TabIndex = 8;
            this.chkAutoStart.Text = "Auto-Start Virtual Meet Client when DL+ Start?";
            this.chkAutoStart.UseVisualStyleBackColor = true;
            this.chkAutoStart.Visible = false;
            this.chkAutoStart.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // lblProgressStatus
            // 
            this.lblProgressStatus.AutoSize = true;
            this.lblProgressStatus.Location = new System.Drawing.Point(16, 115);
            this.lblProgressStatus.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblProgressStatus.Name = "lblProgressStatus";
            this.lblProgressStatus.Size = new System.Drawing.Size(72, 13);
            this.lblProgressStatus.TabIndex = 9;
            this.lblProgressStatus.Text = "Downloading:";
            this.lblProgressStatus.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(13, 185);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(301, 23);
            this.button1.TabIndex = 10;
            this.button1.Text = "Convert Template to Virtual Meets Format";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Visible = false;
            this.button1.Click += new System.EventHandler(this.button1_Click_1);
            // 
            // Form_VirtualMeets
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1423, 682);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.lblProgressStatus);
            this.Controls.Add(this.chkAutoStart);
            this.Controls.Add(this.prgDownload);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.txtClientStatus);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtInternetStatus);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HideOnClose = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "Form_VirtualMeets";
            this.Text = "MelteNix Connector";
            this.Load += new System.EventHandler(this.Form_VirtualMeets_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtInternetStatus;
        private System.Windows.Forms.TextBox txtClientStatus;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.ProgressBar prgDownload;
        private System.Windows.Forms.CheckBox chkAutoStart;
        private System.Windows.Forms.Label lblProgressStatus;
        private System.Windows.Forms.Button button1;
    }
}
