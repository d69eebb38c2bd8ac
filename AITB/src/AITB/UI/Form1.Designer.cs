namespace AITB.UI
{
    partial class Form1
    {
        private System.Windows.Forms.MenuStrip menuStrip1;
        public System.Windows.Forms.RichTextBox richTextBox;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeSetingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem datasetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.ToolStripMenuItem loadNetworkToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog3;
        private System.Windows.Forms.ToolStripMenuItem Processes;
        private System.Windows.Forms.OpenFileDialog openFileDialogNormalFile;
        private System.Windows.Forms.ToolStripMenuItem benchmarkToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sphereToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem swefelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generalizedSchwefelToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem cECToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem optimizeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem bLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem chemicalEngineeringBenchmarksToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ToolStripMenuItem mLPToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sensitivityAnalysisToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem trainMLPToolStripMenuItem;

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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.datasetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.loadNetworkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mLPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sensitivityAnalysisToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trainMLPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.benchmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.sphereToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.swefelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generalizedSchwefelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.cECToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.Processes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.chemicalEngineeringBenchmarksToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.bLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.optimizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeSetingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
            this.richTextBox = new System.Windows.Forms.RichTextBox();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.openFileDialog3 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogNormalFile = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.menuStrip1.Font = new System.Drawing.Font("Arial", 9F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(19, 19);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.datasetToolStripMenuItem,
            this.mLPToolStripMenuItem,
            this.benchmarkToolStripMenuItem,
            this.Processes,
            this.settingsToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(7, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1209, 25);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // datasetToolStripMenuItem
            // 
            this.datasetToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.loadNetworkToolStripMenuItem,
            this.toolStripMenuItem4,
            this.exitToolStripMenuItem});
            this.datasetToolStripMenuItem.Name = "datasetToolStripMenuItem";
            this.datasetToolStripMenuItem.Size = new System.Drawing.Size(75, 21);
            this.datasetToolStripMenuItem.Text = "&Dataset";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(224, 26);
            this.toolStripMenuItem1.Text = "&Normalize";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // loadNetworkToolStripMenuItem
            // 
            this.loadNetworkToolStripMenuItem.Name = "loadNetworkToolStripMenuItem";
            this.loadNetworkToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.loadNetworkToolStripMenuItem.Text = "Load network";
            this.loadNetworkToolStripMenuItem.Click += new System.EventHandler(this.loadNetworkToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(221, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(224, 26);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // mLPToolStripMenuItem
            // 
            this.mLPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sensitivityAnalysisToolStripMenuItem,
            this.trainMLPToolStripMenuItem});
            this.mLPToolStripMenuItem.Name = "mLPToolStripMenuItem";
            this.mLPToolStripMenuItem.Size = new System.Drawing.Size(54, 21);
            this.mLPToolStripMenuItem.Text = "MLP";
            // 
            // sensitivityAnalysisToolStripMenuItem
            // 
            this.sensitivityAnalysisToolStripMenuItem.Name = "sensitivityAnalysisToolStripMenuItem";
            this.sensitivityAnalysisToolStripMenuItem.Size = new System.Drawing.Size(226, 26);
            this.sensitivityAnalysisToolStripMenuItem.Text = "Sensitivity Analysis";
            this.sensitivityAnalysisToolStripMenuItem.Click += new System.EventHandler(this.sensitivityAnalysisToolStripMenuItem_Click);
            // 
            // trainMLPToolStripMenuItem
            // 
            this.trainMLPToolStripMenuItem.Name = "trainMLPToolStripMenuItem";
            this.trainMLPToolStripMenuItem.Size = new System.Drawing.Size(226, 26);
            this.trainMLPToolStripMenuItem.Text = "Train MLP";
            this.trainMLPToolStripMenuItem.Click += new System.EventHandler(this.trainMLPToolStripMenuItem_Click);
            // 
            // benchmarkToolStripMenuItem
            // 
            this.benchmarkToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sphereToolStripMenuItem,
            this.swefelToolStripMenuItem,
            this.generalizedSchwefelToolStripMenuItem,
            this.toolStripSeparator5,
            this.cECToolStripMenuItem,
            this.toolStripSeparator8});
            this.benchmarkToolStripMenuItem.Name = "benchmarkToolStripMenuItem";
            this.benchmarkToolStripMenuItem.Size = new System.Drawing.Size(103, 21);
            this.benchmarkToolStripMenuItem.Text = "Benchmark";
            // 
            // sphereToolStripMenuItem
            // 
            this.sphereToolStripMenuItem.Name = "sphereToolStripMenuItem";
            this.sphereToolStripMenuItem.Size = new System.Drawing.Size(241, 26);
            this.sphereToolStripMenuItem.Text = "Sphere";
            this.sphereToolStripMenuItem.Click += new System.EventHandler(this.sphereToolStripMenuItem_Click);
            // 
            // swefelToolStripMenuItem
            // 
            this.swefelToolStripMenuItem.Name = "swefelToolStripMenuItem";
            this.swefelToolStripMenuItem.Size = new System.Drawing.Size(241, 26);
            this.swefelToolStripMenuItem.Text = "Schwefel";
            this.swefelToolStripMenuItem.Click += new System.EventHandler(this.swefelToolStripMenuItem_Click);
            // 
            // generalizedSchwefelToolStripMenuItem
            // 
            this.generalizedSchwefelToolStripMenuItem.Name = "generalizedSchwefelToolStripMenuItem";
            this.generalizedSchwefelToolStripMenuItem.Size = new System.Drawing.Size(241, 26);
            this.generalizedSchwefelToolStripMenuItem.Text = "Generalized Schwefel";
            this.generalizedSchwefelToolStripMenuItem.Click += new System.EventHandler(this.generalizedSchwefelToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(238, 6);
            // 
            // cECToolStripMenuItem
            // 
            this.cECToolStripMenuItem.Name = "cECToolStripMenuItem";
            this.cECToolStripMenuItem.Size = new System.Drawing.Size(241, 26);
            this.cECToolStripMenuItem.Text = "CEC";
            this.cECToolStripMenuItem.Click += new System.EventHandler(this.cECToolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(238, 6);
            // 
            // Processes
            // 
            this.Processes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator4,
            this.chemicalEngineeringBenchmarksToolStripMenuItem,
            this.bLToolStripMenuItem,
            this.toolStripSeparator6,
            this.optimizeToolStripMenuItem});
            this.Processes.Name = "Processes";
            this.Processes.Size = new System.Drawing.Size(95, 21);
            this.Processes.Text = "Processes";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(335, 6);
            // 
            // chemicalEngineeringBenchmarksToolStripMenuItem
            // 
            this.chemicalEngineeringBenchmarksToolStripMenuItem.Name = "chemicalEngineeringBenchmarksToolStripMenuItem";
            this.chemicalEngineeringBenchmarksToolStripMenuItem.Size = new System.Drawing.Size(338, 26);
            this.chemicalEngineeringBenchmarksToolStripMenuItem.Text = "Chemical Engineering Benchmarks";
            this.chemicalEngineeringBenchmarksToolStripMenuItem.Click += new System.EventHandler(this.chemicalEngineeringBenchmarksToolStripMenuItem_Click);
            // 
            // bLToolStripMenuItem
            // 
            this.bLToolStripMenuItem.Name = "bLToolStripMenuItem";
            this.bLToolStripMenuItem.Size = new System.Drawing.Size(338, 26);
            this.bLToolStripMenuItem.Text = "BL";
            this.bLToolStripMenuItem.Click += new System.EventHandler(this.bLToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(335, 6);
            // 
            // optimizeToolStripMenuItem
            // 
            this.optimizeToolStripMenuItem.Name = "optimizeToolStripMenuItem";
            this.optimizeToolStripMenuItem.Size = new System.Drawing.Size(338, 26);
            this.optimizeToolStripMenuItem.Text = "Optimize";
            this.optimizeToolStripMenuItem.Click += new System.EventHandler(this.optimizeToolStripMenuItem_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeSetingsToolStripMenuItem,
            this.toolStripMenuItem3});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(78, 21);
            this.settingsToolStripMenuItem.Text = "&Options";
            // 
            // changeSetingsToolStripMenuItem
            // 
            this.changeSetingsToolStripMenuItem.Name = "changeSetingsToolStripMenuItem";
            this.changeSetingsToolStripMenuItem.Size = new System.Drawing.Size(257, 26);
            this.changeSetingsToolStripMenuItem.Text = "&Update GeneralSettings";
            this.changeSetingsToolStripMenuItem.Click += new System.EventHandler(this.changeSetingsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(257, 26);
            this.toolStripMenuItem3.Text = "&Stop Training";
            this.toolStripMenuItem3.Click += new System.EventHandler(this.toolStripMenuItem3_Click);
            // 
            // richTextBox
            // 
            this.richTextBox.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(255)))));
            this.richTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox.Location = new System.Drawing.Point(0, 25);
            this.richTextBox.Name = "richTextBox";
            this.richTextBox.ReadOnly = true;
            this.richTextBox.Size = new System.Drawing.Size(1209, 331);
            this.richTextBox.TabIndex = 1;
            this.richTextBox.Text = "";
            this.richTextBox.TextChanged += new System.EventHandler(this.richTextBox_TextChanged);
            // 
            // openFileDialog3
            // 
            this.openFileDialog3.FileName = "openFileDialog3";
            this.openFileDialog3.Filter = "Log file (*.log)|*.log";
            // 
            // openFileDialogNormalFile
            // 
            this.openFileDialogNormalFile.FileName = "openFileDialog4";
            // 
            // openFileDialog2
            // 
            this.openFileDialog2.Filter = "Normalized NN Dataset (*.norm)|*.norm";
            this.openFileDialog2.InitialDirectory = ".";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "NN Dataset (*.nds)|*.nds";
            this.openFileDialog1.InitialDirectory = ".";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Cyan;
            this.ClientSize = new System.Drawing.Size(1209, 356);
            this.Controls.Add(this.richTextBox);
            this.Controls.Add(this.menuStrip1);
            this.Font = new System.Drawing.Font("Arial", 8.25F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "OPT-NN";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
