namespace SetExternalInOutlook
{
    partial class Form1
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonExit = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelEmpty = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.labelTenantID = new System.Windows.Forms.Label();
            this.labelCurrentUser = new System.Windows.Forms.Label();
            this.buttonEnable = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelStatus = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.labelTotalNumber = new System.Windows.Forms.Label();
            this.buttonRefresh2 = new System.Windows.Forms.Button();
            this.buttonDeleteAllDomains = new System.Windows.Forms.Button();
            this.buttonDeleteDomain = new System.Windows.Forms.Button();
            this.buttonAddDomain = new System.Windows.Forms.Button();
            this.listBox2 = new System.Windows.Forms.ListBox();
            this.labelAllowedSenderDomains = new System.Windows.Forms.Label();
            this.buttonDeleteAllAddresses = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.labelAllowedSenderAddresses = new System.Windows.Forms.Label();
            this.buttonAddAddress = new System.Windows.Forms.Button();
            this.buttonDeleteAddress = new System.Windows.Forms.Button();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonExit
            // 
            this.buttonExit.Location = new System.Drawing.Point(571, 410);
            this.buttonExit.Name = "buttonExit";
            this.buttonExit.Size = new System.Drawing.Size(87, 23);
            this.buttonExit.TabIndex = 118;
            this.buttonExit.Text = "Exit";
            this.buttonExit.UseVisualStyleBackColor = true;
            this.buttonExit.Click += new System.EventHandler(this.buttonExit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.AllowMerge = false;
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelEmpty,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6});
            this.statusStrip1.Location = new System.Drawing.Point(0, 436);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.statusStrip1.Size = new System.Drawing.Size(666, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 125;
            // 
            // toolStripStatusLabelEmpty
            // 
            this.toolStripStatusLabelEmpty.ActiveLinkColor = System.Drawing.Color.Black;
            this.toolStripStatusLabelEmpty.AutoSize = false;
            this.toolStripStatusLabelEmpty.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabelEmpty.Name = "toolStripStatusLabelEmpty";
            this.toolStripStatusLabelEmpty.Size = new System.Drawing.Size(80, 17);
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.AutoSize = false;
            this.toolStripStatusLabel4.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
            this.toolStripStatusLabel4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel4.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(250, 22);
            this.toolStripStatusLabel4.Text = "Version:";
            this.toolStripStatusLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.AutoSize = false;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(220, 17);
            this.toolStripStatusLabel5.Text = "     GarnoVo 2021";
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.AutoSize = false;
            this.toolStripStatusLabel6.IsLink = true;
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolStripStatusLabel6.Size = new System.Drawing.Size(100, 17);
            this.toolStripStatusLabel6.Tag = "http://www.garnovo.com";
            this.toolStripStatusLabel6.Text = "www.garnovo.com";
            this.toolStripStatusLabel6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.toolStripStatusLabel6.Click += new System.EventHandler(this.toolStripStatusLabel6_Click);
            // 
            // labelTenantID
            // 
            this.labelTenantID.AutoEllipsis = true;
            this.labelTenantID.Location = new System.Drawing.Point(8, 385);
            this.labelTenantID.Name = "labelTenantID";
            this.labelTenantID.Size = new System.Drawing.Size(312, 18);
            this.labelTenantID.TabIndex = 128;
            this.labelTenantID.Text = "Tenant ID: ";
            this.labelTenantID.Click += new System.EventHandler(this.labelCopy_Click);
            // 
            // labelCurrentUser
            // 
            this.labelCurrentUser.AutoEllipsis = true;
            this.labelCurrentUser.Location = new System.Drawing.Point(372, 385);
            this.labelCurrentUser.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.labelCurrentUser.Name = "labelCurrentUser";
            this.labelCurrentUser.Size = new System.Drawing.Size(286, 18);
            this.labelCurrentUser.TabIndex = 129;
            this.labelCurrentUser.Text = "Logged in user: ";
            this.labelCurrentUser.Click += new System.EventHandler(this.labelCopy_Click);
            // 
            // buttonEnable
            // 
            this.buttonEnable.Enabled = false;
            this.buttonEnable.Location = new System.Drawing.Point(282, 6);
            this.buttonEnable.Name = "buttonEnable";
            this.buttonEnable.Size = new System.Drawing.Size(87, 23);
            this.buttonEnable.TabIndex = 133;
            this.buttonEnable.UseVisualStyleBackColor = true;
            this.buttonEnable.Click += new System.EventHandler(this.buttonEnable_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(145, 13);
            this.label1.TabIndex = 139;
            this.label1.Text = "External sender identification:";
            // 
            // labelStatus
            // 
            this.labelStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelStatus.Location = new System.Drawing.Point(188, 11);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(70, 13);
            this.labelStatus.TabIndex = 140;
            this.labelStatus.Text = "???";
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(383, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(280, 50);
            this.label4.TabIndex = 150;
            this.label4.Text = "After enabling this setting, it can take between 24 and 48 hours for users to see " +
    "the External icon in messages from external senders.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.labelTotalNumber);
            this.groupBox1.Controls.Add(this.buttonRefresh2);
            this.groupBox1.Controls.Add(this.buttonDeleteAllDomains);
            this.groupBox1.Controls.Add(this.buttonDeleteDomain);
            this.groupBox1.Controls.Add(this.buttonAddDomain);
            this.groupBox1.Controls.Add(this.listBox2);
            this.groupBox1.Controls.Add(this.labelAllowedSenderDomains);
            this.groupBox1.Controls.Add(this.buttonDeleteAllAddresses);
            this.groupBox1.Controls.Add(this.listBox1);
            this.groupBox1.Controls.Add(this.labelAllowedSenderAddresses);
            this.groupBox1.Controls.Add(this.buttonAddAddress);
            this.groupBox1.Controls.Add(this.buttonDeleteAddress);
            this.groupBox1.Controls.Add(this.buttonRefresh);
            this.groupBox1.Location = new System.Drawing.Point(5, 49);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(656, 332);
            this.groupBox1.TabIndex = 154;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Messages from these addresses and domains will not  be marked as external";
            // 
            // label6
            // 
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(15, 302);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(632, 27);
            this.label6.TabIndex = 161;
            this.label6.Text = "The maximum number of entries is 30, and the total size of all entries can\'t exce" +
    "ed one kilobyte. It is the limitation of Microsoft.";
            // 
            // labelTotalNumber
            // 
            this.labelTotalNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTotalNumber.Location = new System.Drawing.Point(15, 283);
            this.labelTotalNumber.Name = "labelTotalNumber";
            this.labelTotalNumber.Size = new System.Drawing.Size(263, 24);
            this.labelTotalNumber.TabIndex = 160;
            this.labelTotalNumber.Text = "Total number of addresses and domains: ??";
            // 
            // buttonRefresh2
            // 
            this.buttonRefresh2.Location = new System.Drawing.Point(566, 249);
            this.buttonRefresh2.Name = "buttonRefresh2";
            this.buttonRefresh2.Size = new System.Drawing.Size(87, 23);
            this.buttonRefresh2.TabIndex = 159;
            this.buttonRefresh2.Text = "Refresh";
            this.buttonRefresh2.UseVisualStyleBackColor = true;
            this.buttonRefresh2.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // buttonDeleteAllDomains
            // 
            this.buttonDeleteAllDomains.Enabled = false;
            this.buttonDeleteAllDomains.Location = new System.Drawing.Point(467, 249);
            this.buttonDeleteAllDomains.Name = "buttonDeleteAllDomains";
            this.buttonDeleteAllDomains.Size = new System.Drawing.Size(87, 23);
            this.buttonDeleteAllDomains.TabIndex = 158;
            this.buttonDeleteAllDomains.Text = "Delete All";
            this.buttonDeleteAllDomains.UseVisualStyleBackColor = true;
            this.buttonDeleteAllDomains.Click += new System.EventHandler(this.buttonDeleteAllDomains_Click);
            // 
            // buttonDeleteDomain
            // 
            this.buttonDeleteDomain.Enabled = false;
            this.buttonDeleteDomain.Location = new System.Drawing.Point(370, 249);
            this.buttonDeleteDomain.Name = "buttonDeleteDomain";
            this.buttonDeleteDomain.Size = new System.Drawing.Size(87, 23);
            this.buttonDeleteDomain.TabIndex = 157;
            this.buttonDeleteDomain.Text = "Delete";
            this.buttonDeleteDomain.UseVisualStyleBackColor = true;
            this.buttonDeleteDomain.Click += new System.EventHandler(this.buttonDeleteDomain_Click);
            // 
            // buttonAddDomain
            // 
            this.buttonAddDomain.Enabled = false;
            this.buttonAddDomain.Location = new System.Drawing.Point(277, 249);
            this.buttonAddDomain.Name = "buttonAddDomain";
            this.buttonAddDomain.Size = new System.Drawing.Size(87, 23);
            this.buttonAddDomain.TabIndex = 156;
            this.buttonAddDomain.Text = "Add";
            this.buttonAddDomain.UseVisualStyleBackColor = true;
            this.buttonAddDomain.Click += new System.EventHandler(this.buttonAddDomain_Click);
            // 
            // listBox2
            // 
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new System.Drawing.Point(190, 148);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new System.Drawing.Size(463, 95);
            this.listBox2.Sorted = true;
            this.listBox2.TabIndex = 155;
            this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // labelAllowedSenderDomains
            // 
            this.labelAllowedSenderDomains.Location = new System.Drawing.Point(3, 148);
            this.labelAllowedSenderDomains.Name = "labelAllowedSenderDomains";
            this.labelAllowedSenderDomains.Size = new System.Drawing.Size(181, 18);
            this.labelAllowedSenderDomains.TabIndex = 154;
            this.labelAllowedSenderDomains.Text = "Allowed sender domains [?]:";
            this.labelAllowedSenderDomains.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonDeleteAllAddresses
            // 
            this.buttonDeleteAllAddresses.Enabled = false;
            this.buttonDeleteAllAddresses.Location = new System.Drawing.Point(463, 119);
            this.buttonDeleteAllAddresses.Name = "buttonDeleteAllAddresses";
            this.buttonDeleteAllAddresses.Size = new System.Drawing.Size(87, 23);
            this.buttonDeleteAllAddresses.TabIndex = 152;
            this.buttonDeleteAllAddresses.Text = "Delete All";
            this.buttonDeleteAllAddresses.UseVisualStyleBackColor = true;
            this.buttonDeleteAllAddresses.Click += new System.EventHandler(this.buttonDeleteAllAddresses_Click);
            // 
            // listBox1
            // 
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Location = new System.Drawing.Point(190, 19);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(463, 95);
            this.listBox1.Sorted = true;
            this.listBox1.TabIndex = 151;
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox_SelectedIndexChanged);
            // 
            // labelAllowedSenderAddresses
            // 
            this.labelAllowedSenderAddresses.Location = new System.Drawing.Point(6, 19);
            this.labelAllowedSenderAddresses.Name = "labelAllowedSenderAddresses";
            this.labelAllowedSenderAddresses.Size = new System.Drawing.Size(178, 15);
            this.labelAllowedSenderAddresses.TabIndex = 150;
            this.labelAllowedSenderAddresses.Text = "Allowed sender addresses [?]:";
            this.labelAllowedSenderAddresses.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // buttonAddAddress
            // 
            this.buttonAddAddress.Enabled = false;
            this.buttonAddAddress.Location = new System.Drawing.Point(277, 119);
            this.buttonAddAddress.Name = "buttonAddAddress";
            this.buttonAddAddress.Size = new System.Drawing.Size(87, 23);
            this.buttonAddAddress.TabIndex = 149;
            this.buttonAddAddress.Text = "Add";
            this.buttonAddAddress.UseVisualStyleBackColor = true;
            this.buttonAddAddress.Click += new System.EventHandler(this.buttonAddAddress_Click);
            // 
            // buttonDeleteAddress
            // 
            this.buttonDeleteAddress.Enabled = false;
            this.buttonDeleteAddress.Location = new System.Drawing.Point(370, 119);
            this.buttonDeleteAddress.Name = "buttonDeleteAddress";
            this.buttonDeleteAddress.Size = new System.Drawing.Size(87, 23);
            this.buttonDeleteAddress.TabIndex = 148;
            this.buttonDeleteAddress.Text = "Delete";
            this.buttonDeleteAddress.UseVisualStyleBackColor = true;
            this.buttonDeleteAddress.Click += new System.EventHandler(this.buttonDeleteAddress_Click);
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Location = new System.Drawing.Point(566, 119);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(87, 23);
            this.buttonRefresh.TabIndex = 147;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(666, 458);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonEnable);
            this.Controls.Add(this.labelCurrentUser);
            this.Controls.Add(this.labelTenantID);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.buttonExit);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
      
        private System.Windows.Forms.Button buttonExit;
        internal System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelEmpty;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        internal System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.Label labelTenantID;
        private System.Windows.Forms.Label labelCurrentUser;
        private System.Windows.Forms.Button buttonEnable;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelTotalNumber;
        private System.Windows.Forms.Button buttonRefresh2;
        private System.Windows.Forms.Button buttonDeleteAllDomains;
        private System.Windows.Forms.Button buttonDeleteDomain;
        private System.Windows.Forms.Button buttonAddDomain;
        private System.Windows.Forms.ListBox listBox2;
        private System.Windows.Forms.Label labelAllowedSenderDomains;
        private System.Windows.Forms.Button buttonDeleteAllAddresses;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label labelAllowedSenderAddresses;
        private System.Windows.Forms.Button buttonAddAddress;
        private System.Windows.Forms.Button buttonDeleteAddress;
        private System.Windows.Forms.Button buttonRefresh;
    }
}
