namespace DupeImageFinder
{
    partial class MainWindow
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
            this.stats = new System.Windows.Forms.Label();
            this.filestxt = new System.Windows.Forms.Label();
            this.progTxt = new System.Windows.Forms.Label();
            this.menus = new System.Windows.Forms.LinkLabel();
            this.NoDupes = new System.Windows.Forms.Label();
            this.deleteAll = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // stats
            // 
            this.stats.AutoSize = true;
            this.stats.Location = new System.Drawing.Point(7, 9);
            this.stats.Name = "stats";
            this.stats.Size = new System.Drawing.Size(26, 13);
            this.stats.TabIndex = 0;
            this.stats.Text = "Text";
            // 
            // filestxt
            // 
            this.filestxt.AutoSize = true;
            this.filestxt.Location = new System.Drawing.Point(7, 25);
            this.filestxt.Name = "filestxt";
            this.filestxt.Size = new System.Drawing.Size(26, 13);
            this.filestxt.TabIndex = 1;
            this.filestxt.Text = "Text";
            // 
            // progTxt
            // 
            this.progTxt.AutoSize = true;
            this.progTxt.Location = new System.Drawing.Point(10, 49);
            this.progTxt.Name = "progTxt";
            this.progTxt.Size = new System.Drawing.Size(26, 13);
            this.progTxt.TabIndex = 2;
            this.progTxt.Text = "Text";
            // 
            // menus
            // 
            this.menus.AutoSize = true;
            this.menus.Location = new System.Drawing.Point(10, 140);
            this.menus.Name = "menus";
            this.menus.Size = new System.Drawing.Size(26, 13);
            this.menus.TabIndex = 3;
            this.menus.TabStop = true;
            this.menus.Text = "Text";
            // 
            // NoDupes
            // 
            this.NoDupes.AutoSize = true;
            this.NoDupes.Location = new System.Drawing.Point(10, 116);
            this.NoDupes.Name = "NoDupes";
            this.NoDupes.Size = new System.Drawing.Size(26, 13);
            this.NoDupes.TabIndex = 4;
            this.NoDupes.Text = "Text";
            // 
            // deleteAll
            // 
            this.deleteAll.AutoSize = true;
            this.deleteAll.Location = new System.Drawing.Point(10, 90);
            this.deleteAll.Name = "deleteAll";
            this.deleteAll.Size = new System.Drawing.Size(26, 13);
            this.deleteAll.TabIndex = 5;
            this.deleteAll.Text = "Text";
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 237);
            this.Controls.Add(this.deleteAll);
            this.Controls.Add(this.NoDupes);
            this.Controls.Add(this.menus);
            this.Controls.Add(this.progTxt);
            this.Controls.Add(this.filestxt);
            this.Controls.Add(this.stats);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "MainWindow";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label stats;
        private System.Windows.Forms.Label filestxt;
        private System.Windows.Forms.Label progTxt;
        private System.Windows.Forms.LinkLabel menus;
        private System.Windows.Forms.Label NoDupes;
        private System.Windows.Forms.Label deleteAll;
    }
}
