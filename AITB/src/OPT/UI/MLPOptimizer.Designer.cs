namespace OPT.UI
{
    partial class MLPOptimizer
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
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFiles = new System.Windows.Forms.TextBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxOptimizer = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxRepetitions = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.checkBoxStack = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxStackType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxStackISplit = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxStackIINumber = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxStackIIWeights = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxStackIIINumber = new System.Windows.Forms.TextBox();
            this.buttonTrain = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 20);
            this.label1.Name = "label1";
            this.label1.Text = "Datasets (.norm; several separated by ;)";
            // 
            // textBoxFiles
            // 
            this.textBoxFiles.Location = new System.Drawing.Point(16, 42);
            this.textBoxFiles.Name = "textBoxFiles";
            this.textBoxFiles.Size = new System.Drawing.Size(400, 22);
            this.textBoxFiles.TabIndex = 0;
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(424, 40);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(90, 26);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Text = "Optimizer";
            // 
            // comboBoxOptimizer
            // 
            this.comboBoxOptimizer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxOptimizer.Location = new System.Drawing.Point(140, 79);
            this.comboBoxOptimizer.Name = "comboBoxOptimizer";
            this.comboBoxOptimizer.Size = new System.Drawing.Size(276, 24);
            this.comboBoxOptimizer.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(16, 116);
            this.label3.Name = "label3";
            this.label3.Text = "Repetitions";
            // 
            // textBoxRepetitions
            // 
            this.textBoxRepetitions.Location = new System.Drawing.Point(140, 113);
            this.textBoxRepetitions.Name = "textBoxRepetitions";
            this.textBoxRepetitions.Size = new System.Drawing.Size(80, 22);
            this.textBoxRepetitions.TabIndex = 3;
            this.textBoxRepetitions.Text = "1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.checkBoxStack);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.comboBoxStackType);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.textBoxStackISplit);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.textBoxStackIINumber);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.comboBoxStackIIWeights);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.textBoxStackIIINumber);
            this.groupBox1.Location = new System.Drawing.Point(16, 150);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(498, 200);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Stacking";
            // 
            // checkBoxStack
            // 
            this.checkBoxStack.AutoSize = true;
            this.checkBoxStack.Location = new System.Drawing.Point(12, 24);
            this.checkBoxStack.Name = "checkBoxStack";
            this.checkBoxStack.TabIndex = 0;
            this.checkBoxStack.Text = "Apply stack";
            this.checkBoxStack.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 58);
            this.label4.Name = "label4";
            this.label4.Text = "Stack type";
            // 
            // comboBoxStackType
            // 
            this.comboBoxStackType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStackType.Location = new System.Drawing.Point(230, 55);
            this.comboBoxStackType.Name = "comboBoxStackType";
            this.comboBoxStackType.Size = new System.Drawing.Size(250, 24);
            this.comboBoxStackType.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 88);
            this.label5.Name = "label5";
            this.label5.Text = "Stack I split value";
            // 
            // textBoxStackISplit
            // 
            this.textBoxStackISplit.Location = new System.Drawing.Point(230, 85);
            this.textBoxStackISplit.Name = "textBoxStackISplit";
            this.textBoxStackISplit.Size = new System.Drawing.Size(80, 22);
            this.textBoxStackISplit.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(12, 116);
            this.label6.Name = "label6";
            this.label6.Text = "Stack II network number";
            // 
            // textBoxStackIINumber
            // 
            this.textBoxStackIINumber.Location = new System.Drawing.Point(230, 113);
            this.textBoxStackIINumber.Name = "textBoxStackIINumber";
            this.textBoxStackIINumber.Size = new System.Drawing.Size(80, 22);
            this.textBoxStackIINumber.TabIndex = 3;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(12, 144);
            this.label7.Name = "label7";
            this.label7.Text = "Stack II weights distribution";
            // 
            // comboBoxStackIIWeights
            // 
            this.comboBoxStackIIWeights.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxStackIIWeights.Location = new System.Drawing.Point(230, 141);
            this.comboBoxStackIIWeights.Name = "comboBoxStackIIWeights";
            this.comboBoxStackIIWeights.Size = new System.Drawing.Size(250, 24);
            this.comboBoxStackIIWeights.TabIndex = 4;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(12, 172);
            this.label8.Name = "label8";
            this.label8.Text = "Stack III network number";
            // 
            // textBoxStackIIINumber
            // 
            this.textBoxStackIIINumber.Location = new System.Drawing.Point(230, 169);
            this.textBoxStackIIINumber.Name = "textBoxStackIIINumber";
            this.textBoxStackIIINumber.Size = new System.Drawing.Size(80, 22);
            this.textBoxStackIIINumber.TabIndex = 5;
            // 
            // buttonTrain
            // 
            this.buttonTrain.Location = new System.Drawing.Point(16, 362);
            this.buttonTrain.Name = "buttonTrain";
            this.buttonTrain.Size = new System.Drawing.Size(498, 28);
            this.buttonTrain.TabIndex = 5;
            this.buttonTrain.Text = "Train";
            this.buttonTrain.UseVisualStyleBackColor = true;
            this.buttonTrain.Click += new System.EventHandler(this.buttonTrain_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Filter = "Normalized datasets|*.norm";
            this.openFileDialog1.Multiselect = true;
            // 
            // MLPOptimizer
            // 
            this.AcceptButton = this.buttonTrain;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(530, 405);
            this.Controls.Add(this.buttonTrain);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.textBoxRepetitions);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboBoxOptimizer);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.buttonBrowse);
            this.Controls.Add(this.textBoxFiles);
            this.Controls.Add(this.label1);
            this.Name = "MLPOptimizer";
            this.Text = "Train MLP";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFiles;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxOptimizer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxRepetitions;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBoxStack;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox comboBoxStackType;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxStackISplit;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox textBoxStackIINumber;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox comboBoxStackIIWeights;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.TextBox textBoxStackIIINumber;
        private System.Windows.Forms.Button buttonTrain;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
    }
}
