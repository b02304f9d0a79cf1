namespace IXLEDEX.POS.Invoice.UI.WinForm {
    public partial class TaskPad1x10 {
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

        private void InitializeComponent() {
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.taskPadButton10 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton9 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton8 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton7 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton1 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton2 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton3 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton4 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton5 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.taskPadButton6 = new VeldeBex.Windows.Forms.Controls.VeldeBexC1Button();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
            this.c1Sizer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "User Taskpad";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(8)))), ((int)(((byte)(97)))), ((int)(((byte)(137)))));
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(256, 27);
            this.panel1.TabIndex = 53;
            // 
            // c1Sizer1
            // 
            this.c1Sizer1.BackColor = System.Drawing.Color.White;
            this.c1Sizer1.Border.Color = System.Drawing.Color.DarkGray;
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(2, 2, 2, 2);
            this.c1Sizer1.Border.Thickness = new System.Windows.Forms.Padding(1);
            this.c1Sizer1.Controls.Add(this.taskPadButton10);
            this.c1Sizer1.Controls.Add(this.taskPadButton9);
            this.c1Sizer1.Controls.Add(this.taskPadButton8);
            this.c1Sizer1.Controls.Add(this.taskPadButton7);
            this.c1Sizer1.Controls.Add(this.taskPadButton1);
            this.c1Sizer1.Controls.Add(this.taskPadButton2);
            this.c1Sizer1.Controls.Add(this.taskPadButton3);
            this.c1Sizer1.Controls.Add(this.taskPadButton4);
            this.c1Sizer1.Controls.Add(this.taskPadButton5);
            this.c1Sizer1.Controls.Add(this.taskPadButton6);
            this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.LightSteelBlue;
            blend1.Factors = new float[] {
        0F,
        1F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = "7.86925795053003:False:True;95.4269871504687:False:False;4.18604651162791:False:T" +
                "rue;\t96.4193548387097:False:True;\t3.76534004113292:False:True;\t96.124371859296:Fal" +
                "se:True;\t3.8442839950226:False:True;\t44.3:False:True;\t52.7557159049475:False:Fal" +
                "se;";
            this.c1Sizer1.Location = new System.Drawing.Point(0, 27);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Padding = new System.Windows.Forms.Padding(0, 4, 0, 4);
            this.c1Sizer1.Size = new System.Drawing.Size(256, 516);
            this.c1Sizer1.TabIndex = 54;
            this.c1Sizer1.TabStop = false;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // taskPadButton10
            // 
            this.taskPadButton10.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton10.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton10.Location = new System.Drawing.Point(7, 399);
            this.taskPadButton10.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton10.Name = "taskPadButton10";
            this.taskPadButton10.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton10.TabIndex = 73;
            this.taskPadButton10.Text = "Taskpad Button 10";
            this.taskPadButton10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton10.UseVisualStyleBackColor = true;
            this.taskPadButton10.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton10.Click += new System.EventHandler(this.taskPadButton10_Click);
            // 
            // taskPadButton9
            // 
            this.taskPadButton9.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton9.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton9.Location = new System.Drawing.Point(7, 355);
            this.taskPadButton9.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton9.Name = "taskPadButton9";
            this.taskPadButton9.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton9.TabIndex = 72;
            this.taskPadButton9.Text = "Taskpad Button 9";
            this.taskPadButton9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton9.UseVisualStyleBackColor = true;
            this.taskPadButton9.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton9.Click += new System.EventHandler(this.taskPadButton9_Click);
            // 
            // taskPadButton8
            // 
            this.taskPadButton8.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton8.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton8.Location = new System.Drawing.Point(7, 312);
            this.taskPadButton8.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton8.Name = "taskPadButton8";
            this.taskPadButton8.Size = new System.Drawing.Size(242, 39);
            this.taskPadButton8.TabIndex = 71;
            this.taskPadButton8.Text = "Taskpad Button 8";
            this.taskPadButton8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton8.UseVisualStyleBackColor = true;
            this.taskPadButton8.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton8.Click += new System.EventHandler(this.taskPadButton8_Click);
            // 
            // taskPadButton7
            // 
            this.taskPadButton7.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton7.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton7.Location = new System.Drawing.Point(7, 268);
            this.taskPadButton7.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton7.Name = "taskPadButton7";
            this.taskPadButton7.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton7.TabIndex = 70;
            this.taskPadButton7.Text = "Taskpad Button 7";
            this.taskPadButton7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton7.UseVisualStyleBackColor = true;
            this.taskPadButton7.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton7.Click += new System.EventHandler(this.taskPadButton7_Click);
            // 
            // taskPadButton1
            // 
            this.taskPadButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.taskPadButton1.Location = new System.Drawing.Point(7, 5);
            this.taskPadButton1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton1.Name = "taskPadButton1";
            this.taskPadButton1.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton1.TabIndex = 64;
            this.taskPadButton1.Text = "Taskpad Button 1";
            this.taskPadButton1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton1.UseVisualStyleBackColor = true;
            this.taskPadButton1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton1.Click += new System.EventHandler(this.taskPadButton1_Click);
            // 
            // taskPadButton2
            // 
            this.taskPadButton2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton2.Location = new System.Drawing.Point(7, 49);
            this.taskPadButton2.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton2.Name = "taskPadButton2";
            this.taskPadButton2.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton2.TabIndex = 65;
            this.taskPadButton2.Text = "Taskpad Button 2";
            this.taskPadButton2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton2.UseVisualStyleBackColor = true;
            this.taskPadButton2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton2.Click += new System.EventHandler(this.taskPadButton2_Click);
            // 
            // taskPadButton3
            // 
            this.taskPadButton3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton3.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton3.Location = new System.Drawing.Point(7, 93);
            this.taskPadButton3.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton3.Name = "taskPadButton3";
            this.taskPadButton3.Size = new System.Drawing.Size(242, 39);
            this.taskPadButton3.TabIndex = 66;
            this.taskPadButton3.Text = "Taskpad Button 3";
            this.taskPadButton3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton3.UseVisualStyleBackColor = true;
            this.taskPadButton3.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton3.Click += new System.EventHandler(this.taskPadButton3_Click);
            // 
            // taskPadButton4
            // 
            this.taskPadButton4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton4.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton4.Location = new System.Drawing.Point(7, 136);
            this.taskPadButton4.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton4.Name = "taskPadButton4";
            this.taskPadButton4.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton4.TabIndex = 67;
            this.taskPadButton4.Text = "Taskpad Button 4";
            this.taskPadButton4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton4.UseVisualStyleBackColor = true;
            this.taskPadButton4.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton4.Click += new System.EventHandler(this.taskPadButton4_Click);
            // 
            // taskPadButton5
            // 
            this.taskPadButton5.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton5.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton5.Location = new System.Drawing.Point(7, 180);
            this.taskPadButton5.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton5.Name = "taskPadButton5";
            this.taskPadButton5.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton5.TabIndex = 68;
            this.taskPadButton5.Text = "Taskpad Button 5";
            this.taskPadButton5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton5.UseVisualStyleBackColor = true;
            this.taskPadButton5.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton5.Click += new System.EventHandler(this.taskPadButton5_Click);
            // 
            // taskPadButton6
            // 
            this.taskPadButton6.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.taskPadButton6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.taskPadButton6.Location = new System.Drawing.Point(7, 224);
            this.taskPadButton6.Margin = new System.Windows.Forms.Padding(3, 10, 3, 10);
            this.taskPadButton6.Name = "taskPadButton6";
            this.taskPadButton6.Size = new System.Drawing.Size(242, 40);
            this.taskPadButton6.TabIndex = 69;
            this.taskPadButton6.Text = "Taskpad Button 6";
            this.taskPadButton6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.taskPadButton6.UseVisualStyleBackColor = true;
            this.taskPadButton6.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Black;
            this.taskPadButton6.Click += new System.EventHandler(this.taskPadButton6_Click);
            // 
            // TaskPad1x10
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1Sizer1);
            this.Controls.Add(this.panel1);
            this.Name = "TaskPad1x10";
            this.Size = new System.Drawing.Size(256, 543);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Label label1;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private C1.Win.C1Sizer.C1Sizer c1Sizer1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton10;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton1;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton2;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton3;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton4;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton5;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton6;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton9;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton8;
        private VeldeBex.Windows.Forms.Controls.VeldeBexC1Button taskPadButton7;
    }
}
