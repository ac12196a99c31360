namespace MyPhotoAndMovie
{
    partial class frmOpenFolder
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOpenFolder));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.rdFileName = new System.Windows.Forms.RadioButton();
            this.rdRandom = new System.Windows.Forms.RadioButton();
            this.rdCreateTime = new System.Windows.Forms.RadioButton();
            this.btnChoose = new System.Windows.Forms.Button();
            this.trwFileExplorer = new System.Windows.Forms.TreeView();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rStartFromFolder = new System.Windows.Forms.RadioButton();
            this.rSelectedFolder = new System.Windows.Forms.RadioButton();
            this.pic1 = new System.Windows.Forms.PictureBox();
            this.MP1 = new AxWMPLib.AxWindowsMediaPlayer();
            this.grpBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).BeginInit();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.rdFileName);
            this.grpBox.Controls.Add(this.rdRandom);
            this.grpBox.Controls.Add(this.rdCreateTime);
            this.grpBox.Location = new System.Drawing.Point(720, 475);
            this.grpBox.Margin = new System.Windows.Forms.Padding(4);
            this.grpBox.Name = "grpBox";
            this.grpBox.Padding = new System.Windows.Forms.Padding(4);
            this.grpBox.Size = new System.Drawing.Size(343, 115);
            this.grpBox.TabIndex = 8;
            this.grpBox.TabStop = false;
            this.grpBox.Text = "Order by";
            // 
            // rdFileName
            // 
            this.rdFileName.AutoSize = true;
            this.rdFileName.Location = new System.Drawing.Point(7, 50);
            this.rdFileName.Margin = new System.Windows.Forms.Padding(4);
            this.rdFileName.Name = "rdFileName";
            this.rdFileName.Size = new System.Drawing.Size(92, 21);
            this.rdFileName.TabIndex = 2;
            this.rdFileName.TabStop = true;
            this.rdFileName.Text = "File Name";
            this.rdFileName.UseVisualStyleBackColor = true;
            this.rdFileName.CheckedChanged += new System.EventHandler(this.rdFileName_CheckedChanged);
            // 
            // rdRandom
            // 
            this.rdRandom.AutoSize = true;
            this.rdRandom.Location = new System.Drawing.Point(7, 77);
            this.rdRandom.Margin = new System.Windows.Forms.Padding(4);
            this.rdRandom.Name = "rdRandom";
            this.rdRandom.Size = new System.Drawing.Size(165, 21);
            this.rdRandom.TabIndex = 1;
            this.rdRandom.TabStop = true;
            this.rdRandom.Text = "File at Random Order";
            this.rdRandom.UseVisualStyleBackColor = true;
            this.rdRandom.CheckedChanged += new System.EventHandler(this.rdRandom_CheckedChanged);
            // 
            // rdCreateTime
            // 
            this.rdCreateTime.AutoSize = true;
            this.rdCreateTime.Location = new System.Drawing.Point(7, 23);
            this.rdCreateTime.Margin = new System.Windows.Forms.Padding(4);
            this.rdCreateTime.Name = "rdCreateTime";
            this.rdCreateTime.Size = new System.Drawing.Size(143, 21);
            this.rdCreateTime.TabIndex = 0;
            this.rdCreateTime.TabStop = true;
            this.rdCreateTime.Text = "File Creation Time";
            this.rdCreateTime.UseVisualStyleBackColor = true;
            this.rdCreateTime.CheckedChanged += new System.EventHandler(this.rdCreateTime_CheckedChanged);
            // 
            // btnChoose
            // 
            this.btnChoose.Location = new System.Drawing.Point(720, 679);
            this.btnChoose.Margin = new System.Windows.Forms.Padding(4);
            this.btnChoose.Name = "btnChoose";
            this.btnChoose.Size = new System.Drawing.Size(100, 28);
            this.btnChoose.TabIndex = 6;
            this.btnChoose.Text = "Choose";
            this.btnChoose.UseVisualStyleBackColor = true;
            this.btnChoose.Click += new System.EventHandler(this.btnChoose_Click);
            // 
            // trwFileExplorer
            // 
            this.trwFileExplorer.Location = new System.Drawing.Point(13, 13);
            this.trwFileExplorer.Margin = new System.Windows.Forms.Padding(4);
            this.trwFileExplorer.Name = "trwFileExplorer";
            this.trwFileExplorer.PathSeparator = System.IO.Path.DirectorySeparatorChar.ToString();
            this.trwFileExplorer.Size = new System.Drawing.Size(699, 695);
            this.trwFileExplorer.TabIndex = 5;
            this.trwFileExplorer.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.trwFileExplorer_BeforeExpand);
            this.trwFileExplorer.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trwFileExplorer_AfterSelect);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rStartFromFolder);
            this.groupBox1.Controls.Add(this.rSelectedFolder);
            this.groupBox1.Location = new System.Drawing.Point(720, 350);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(4);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(4);
            this.groupBox1.Size = new System.Drawing.Size(343, 102);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Open Album";
            // 
            // rStartFromFolder
            // 
            this.rStartFromFolder.AutoSize = true;
            this.rStartFromFolder.Location = new System.Drawing.Point(8, 52);
            this.rStartFromFolder.Margin = new System.Windows.Forms.Padding(4);
            this.rStartFromFolder.Name = "rStartFromFolder";
            this.rStartFromFolder.Size = new System.Drawing.Size(242, 21);
            this.rStartFromFolder.TabIndex = 2;
            this.rStartFromFolder.Text = "Starting from The Selected Folder";
            this.rStartFromFolder.UseVisualStyleBackColor = true;
            this.rStartFromFolder.CheckedChanged += new System.EventHandler(this.rStartFromFolder_CheckedChanged);
            // 
            // rSelectedFolder
            // 
            this.rSelectedFolder.AutoSize = true;
            this.rSelectedFolder.Checked = true;
            this.rSelectedFolder.Location = new System.Drawing.Point(8, 23);
            this.rSelectedFolder.Margin = new System.Windows.Forms.Padding(4);
            this.rSelectedFolder.Name = "rSelectedFolder";
            this.rSelectedFolder.Size = new System.Drawing.Size(157, 21);
            this.rSelectedFolder.TabIndex = 0;
            this.rSelectedFolder.TabStop = true;
            this.rSelectedFolder.Text = "The Selected Folder";
            this.rSelectedFolder.UseVisualStyleBackColor = true;
            this.rSelectedFolder.CheckedChanged += new System.EventHandler(this.rSelectedFolder_CheckedChanged);
            // 
            // pic1
            // 
            this.pic1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pic1.Image = ((System.Drawing.Image)(resources.GetObject("pic1.Image")));
            this.pic1.Location = new System.Drawing.Point(720, 13);
            this.pic1.Margin = new System.Windows.Forms.Padding(4);
            this.pic1.Name = "pic1";
            this.pic1.Size = new System.Drawing.Size(336, 248);
            this.pic1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic1.TabIndex = 14;
            this.pic1.TabStop = false;
            this.pic1.Visible = false;
            this.pic1.Click += new System.EventHandler(this.pic1_Click);
            // 
            // MP1
            // 
            this.MP1.Enabled = true;
            this.MP1.Location = new System.Drawing.Point(720, 67);
            this.MP1.Name = "MP1";
            this.MP1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("MP1.OcxState")));
            this.MP1.Size = new System.Drawing.Size(336, 253);
            this.MP1.TabIndex = 25;
            this.MP1.Visible = false;
            this.MP1.Enter += new System.EventHandler(this.MP1_Enter);
            // 
            // frmOpenFolder
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1065, 720);
            this.Controls.Add(this.MP1);
            this.Controls.Add(this.pic1);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.grpBox);
            this.Controls.Add(this.btnChoose);
            this.Controls.Add(this.trwFileExplorer);
            this.Name = "frmOpenFolder";
            this.Text = "frmOpenFolder";
            this.Load += new System.EventHandler(this.frmOpenFolder_Load);
            this.grpBox.ResumeLayout(false);
            this.grpBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MP1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.GroupBox grpBox;
        private System.Windows.Forms.RadioButton rdFileName;
        private System.Windows.Forms.RadioButton rdRandom;
        private System.Windows.Forms.RadioButton rdCreateTime;
        private System.Windows.Forms.Button btnChoose;
        private System.Windows.Forms.TreeView trwFileExplorer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rStartFromFolder;
        private System.Windows.Forms.RadioButton rSelectedFolder;
        private System.Windows.Forms.PictureBox pic1;
        private AxWMPLib.AxWindowsMediaPlayer MP1;
    }
}
