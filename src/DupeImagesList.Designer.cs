namespace DupeImageFinder
{
    partial class DupeImagesList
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
            this.picture = new System.Windows.Forms.PictureBox();
            this.paths = new System.Windows.Forms.TreeView();
            this.delete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picture)).BeginInit();
            this.SuspendLayout();
            // 
            // picture
            // 
            this.picture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picture.Name = "picture";
            this.picture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picture.TabIndex = 0;
            this.picture.TabStop = false;
            // 
            // paths
            // 
            this.paths.Dock = System.Windows.Forms.DockStyle.Left;
            this.paths.HideSelection = false;
            this.paths.Name = "paths";
            this.paths.Size = new System.Drawing.Size(300, 214);
            this.paths.TabIndex = 1;
            this.paths.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.paths_AfterSelect);
            // 
            // delete
            // 
            this.delete.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.delete.Name = "delete";
            this.delete.Size = new System.Drawing.Size(584, 23);
            this.delete.TabIndex = 2;
            this.delete.Text = "Delete";
            this.delete.UseVisualStyleBackColor = true;
            this.delete.Click += new System.EventHandler(this.delete_Click);
            // 
            // DupeImagesList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 237);
            this.Controls.Add(this.picture);
            this.Controls.Add(this.paths);
            this.Controls.Add(this.delete);
            this.Name = "DupeImagesList";
            this.Text = "Review Images";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.DupeImagesList_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.picture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.PictureBox picture;
        private System.Windows.Forms.TreeView paths;
        private System.Windows.Forms.Button delete;
    }
}
