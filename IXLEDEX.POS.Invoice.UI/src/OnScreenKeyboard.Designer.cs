namespace IXLEDEX.POS.Invoice.UI
{
    using C1.Win.C1Sizer;
    using C1.Win.C1Input;
    partial class OnScreenKeyboard
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1Sizer c1Sizer1;
        private C1Button c1Button2;
        private C1Button c1Button66;
        private C1Button c1Button92;
        private C1Button c1Button93;
        private C1Button c1Button84;
        private C1Button cmdShiftRight;
        private C1Button c1Button68;
        private C1Button c1Button69;
        private C1Button cmdEnter;
        private C1Button c1Button79;
        private C1Button c1Button80;
        private C1Button c1Button53;
        private C1Button c1Button54;
        private C1Button c1Button55;
        private C1Button c1Button56;
        private C1Button c1Button57;
        private C1Button c1Button58;
        private C1Button c1Button59;
        private C1Button c1Button60;
        private C1Button c1Button61;
        private C1Button c1Button62;
        private C1Button c1Button63;
        private C1Button c1Button64;
        private C1Button cmdShiftLeft;
        private C1Button c1Button41;
        private C1Button c1Button42;
        private C1Button c1Button43;
        private C1Button c1Button44;
        private C1Button c1Button45;
        private C1Button c1Button46;
        private C1Button c1Button47;
        private C1Button c1Button48;
        private C1Button c1Button49;
        private C1Button c1Button50;
        private C1Button c1Button51;
        private C1Button c1Button52;
        private C1Button c1Button27;
        private C1Button c1Button28;
        private C1Button c1Button29;
        private C1Button c1Button30;
        private C1Button c1Button31;
        private C1Button c1Button32;
        private C1Button c1Button33;
        private C1Button c1Button34;
        private C1Button c1Button35;
        private C1Button c1Button36;
        private C1Button c1Button37;
        private C1Button c1Button38;
        private C1Button c1Button39;
        private C1Button c1Button14;
        private C1Button c1Button15;
        private C1Button c1Button16;
        private C1Button c1Button17;
        private C1Button c1Button18;
        private C1Button c1Button19;
        private C1Button c1Button20;
        private C1Button c1Button21;
        private C1Button c1Button22;
        private C1Button c1Button23;
        private C1Button c1Button24;
        private C1Button c1Button25;
        private C1Button c1Button26;
        private C1Button c1Button1;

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


        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Drawing.Drawing2D.Blend blend1 = new System.Drawing.Drawing2D.Blend();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OnScreenKeyboard));
            this.c1Sizer1 = new C1.Win.C1Sizer.C1Sizer();
            this.c1Button2 = new C1.Win.C1Input.C1Button();
            this.c1Button66 = new C1.Win.C1Input.C1Button();
            this.c1Button92 = new C1.Win.C1Input.C1Button();
            this.c1Button93 = new C1.Win.C1Input.C1Button();
            this.c1Button84 = new C1.Win.C1Input.C1Button();
            this.cmdShiftRight = new C1.Win.C1Input.C1Button();
            this.c1Button68 = new C1.Win.C1Input.C1Button();
            this.c1Button69 = new C1.Win.C1Input.C1Button();
            this.cmdEnter = new C1.Win.C1Input.C1Button();
            this.c1Button79 = new C1.Win.C1Input.C1Button();
            this.c1Button80 = new C1.Win.C1Input.C1Button();
            this.c1Button53 = new C1.Win.C1Input.C1Button();
            this.c1Button54 = new C1.Win.C1Input.C1Button();
            this.c1Button55 = new C1.Win.C1Input.C1Button();
            this.c1Button56 = new C1.Win.C1Input.C1Button();
            this.c1Button57 = new C1.Win.C1Input.C1Button();
            this.c1Button58 = new C1.Win.C1Input.C1Button();
            this.c1Button59 = new C1.Win.C1Input.C1Button();
            this.c1Button60 = new C1.Win.C1Input.C1Button();
            this.c1Button61 = new C1.Win.C1Input.C1Button();
            this.c1Button62 = new C1.Win.C1Input.C1Button();
            this.c1Button63 = new C1.Win.C1Input.C1Button();
            this.c1Button64 = new C1.Win.C1Input.C1Button();
            this.cmdShiftLeft = new C1.Win.C1Input.C1Button();
            this.c1Button41 = new C1.Win.C1Input.C1Button();
            this.c1Button42 = new C1.Win.C1Input.C1Button();
            this.c1Button43 = new C1.Win.C1Input.C1Button();
            this.c1Button44 = new C1.Win.C1Input.C1Button();
            this.c1Button45 = new C1.Win.C1Input.C1Button();
            this.c1Button46 = new C1.Win.C1Input.C1Button();
            this.c1Button47 = new C1.Win.C1Input.C1Button();
            this.c1Button48 = new C1.Win.C1Input.C1Button();
            this.c1Button49 = new C1.Win.C1Input.C1Button();
            this.c1Button50 = new C1.Win.C1Input.C1Button();
            this.c1Button51 = new C1.Win.C1Input.C1Button();
            this.c1Button52 = new C1.Win.C1Input.C1Button();
            this.c1Button27 = new C1.Win.C1Input.C1Button();
            this.c1Button28 = new C1.Win.C1Input.C1Button();
            this.c1Button29 = new C1.Win.C1Input.C1Button();
            this.c1Button30 = new C1.Win.C1Input.C1Button();
            this.c1Button31 = new C1.Win.C1Input.C1Button();
            this.c1Button32 = new C1.Win.C1Input.C1Button();
            this.c1Button33 = new C1.Win.C1Input.C1Button();
            this.c1Button34 = new C1.Win.C1Input.C1Button();
            this.c1Button35 = new C1.Win.C1Input.C1Button();
            this.c1Button36 = new C1.Win.C1Input.C1Button();
            this.c1Button37 = new C1.Win.C1Input.C1Button();
            this.c1Button38 = new C1.Win.C1Input.C1Button();
            this.c1Button39 = new C1.Win.C1Input.C1Button();
            this.c1Button14 = new C1.Win.C1Input.C1Button();
            this.c1Button15 = new C1.Win.C1Input.C1Button();
            this.c1Button16 = new C1.Win.C1Input.C1Button();
            this.c1Button17 = new C1.Win.C1Input.C1Button();
            this.c1Button18 = new C1.Win.C1Input.C1Button();
            this.c1Button19 = new C1.Win.C1Input.C1Button();
            this.c1Button20 = new C1.Win.C1Input.C1Button();
            this.c1Button21 = new C1.Win.C1Input.C1Button();
            this.c1Button22 = new C1.Win.C1Input.C1Button();
            this.c1Button23 = new C1.Win.C1Input.C1Button();
            this.c1Button24 = new C1.Win.C1Input.C1Button();
            this.c1Button25 = new C1.Win.C1Input.C1Button();
            this.c1Button26 = new C1.Win.C1Input.C1Button();
            this.c1Button1 = new C1.Win.C1Input.C1Button();
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).BeginInit();
            this.c1Sizer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // c1Sizer1
            // 
            this.c1Sizer1.Border.Corners = new C1.Win.C1Sizer.Corners(3, 3, 3, 3);
            this.c1Sizer1.Controls.Add(this.c1Button2);
            this.c1Sizer1.Controls.Add(this.c1Button66);
            this.c1Sizer1.Controls.Add(this.c1Button92);
            this.c1Sizer1.Controls.Add(this.c1Button93);
            this.c1Sizer1.Controls.Add(this.c1Button84);
            this.c1Sizer1.Controls.Add(this.cmdShiftRight);
            this.c1Sizer1.Controls.Add(this.c1Button68);
            this.c1Sizer1.Controls.Add(this.c1Button69);
            this.c1Sizer1.Controls.Add(this.cmdEnter);
            this.c1Sizer1.Controls.Add(this.c1Button79);
            this.c1Sizer1.Controls.Add(this.c1Button80);
            this.c1Sizer1.Controls.Add(this.c1Button53);
            this.c1Sizer1.Controls.Add(this.c1Button54);
            this.c1Sizer1.Controls.Add(this.c1Button55);
            this.c1Sizer1.Controls.Add(this.c1Button56);
            this.c1Sizer1.Controls.Add(this.c1Button57);
            this.c1Sizer1.Controls.Add(this.c1Button58);
            this.c1Sizer1.Controls.Add(this.c1Button59);
            this.c1Sizer1.Controls.Add(this.c1Button60);
            this.c1Sizer1.Controls.Add(this.c1Button61);
            this.c1Sizer1.Controls.Add(this.c1Button62);
            this.c1Sizer1.Controls.Add(this.c1Button63);
            this.c1Sizer1.Controls.Add(this.c1Button64);
            this.c1Sizer1.Controls.Add(this.cmdShiftLeft);
            this.c1Sizer1.Controls.Add(this.c1Button41);
            this.c1Sizer1.Controls.Add(this.c1Button42);
            this.c1Sizer1.Controls.Add(this.c1Button43);
            this.c1Sizer1.Controls.Add(this.c1Button44);
            this.c1Sizer1.Controls.Add(this.c1Button45);
            this.c1Sizer1.Controls.Add(this.c1Button46);
            this.c1Sizer1.Controls.Add(this.c1Button47);
            this.c1Sizer1.Controls.Add(this.c1Button48);
            this.c1Sizer1.Controls.Add(this.c1Button49);
            this.c1Sizer1.Controls.Add(this.c1Button50);
            this.c1Sizer1.Controls.Add(this.c1Button51);
            this.c1Sizer1.Controls.Add(this.c1Button52);
            this.c1Sizer1.Controls.Add(this.c1Button27);
            this.c1Sizer1.Controls.Add(this.c1Button28);
            this.c1Sizer1.Controls.Add(this.c1Button29);
            this.c1Sizer1.Controls.Add(this.c1Button30);
            this.c1Sizer1.Controls.Add(this.c1Button31);
            this.c1Sizer1.Controls.Add(this.c1Button32);
            this.c1Sizer1.Controls.Add(this.c1Button33);
            this.c1Sizer1.Controls.Add(this.c1Button34);
            this.c1Sizer1.Controls.Add(this.c1Button35);
            this.c1Sizer1.Controls.Add(this.c1Button36);
            this.c1Sizer1.Controls.Add(this.c1Button37);
            this.c1Sizer1.Controls.Add(this.c1Button38);
            this.c1Sizer1.Controls.Add(this.c1Button39);
            this.c1Sizer1.Controls.Add(this.c1Button14);
            this.c1Sizer1.Controls.Add(this.c1Button15);
            this.c1Sizer1.Controls.Add(this.c1Button16);
            this.c1Sizer1.Controls.Add(this.c1Button17);
            this.c1Sizer1.Controls.Add(this.c1Button18);
            this.c1Sizer1.Controls.Add(this.c1Button19);
            this.c1Sizer1.Controls.Add(this.c1Button20);
            this.c1Sizer1.Controls.Add(this.c1Button21);
            this.c1Sizer1.Controls.Add(this.c1Button22);
            this.c1Sizer1.Controls.Add(this.c1Button23);
            this.c1Sizer1.Controls.Add(this.c1Button24);
            this.c1Sizer1.Controls.Add(this.c1Button25);
            this.c1Sizer1.Controls.Add(this.c1Button26);
            this.c1Sizer1.Controls.Add(this.c1Button1);
            this.c1Sizer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.c1Sizer1.Gradient.BackColor2 = System.Drawing.Color.Empty;
            blend1.Factors = new float[] {
        1F,
        0F};
            blend1.Positions = new float[] {
        0F,
        1F};
            this.c1Sizer1.Gradient.Blend = blend1;
            this.c1Sizer1.Gradient.Mode = C1.Win.C1Sizer.GradientMode.Vertical;
            this.c1Sizer1.GridDefinition = resources.GetString("c1Sizer1.GridDefinition");
            this.c1Sizer1.Location = new System.Drawing.Point(0, 0);
            this.c1Sizer1.Name = "c1Sizer1";
            this.c1Sizer1.Size = new System.Drawing.Size(1025, 181);
            this.c1Sizer1.TabIndex = 3;
            this.c1Sizer1.Text = "c1Sizer1";
            // 
            // c1Button2
            // 
            this.c1Button2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button2.Location = new System.Drawing.Point(932, 136);
            this.c1Button2.Name = "c1Button2";
            this.c1Button2.Size = new System.Drawing.Size(43, 41);
            this.c1Button2.TabIndex = 160;
            this.c1Button2.TabStop = false;
            this.c1Button2.Text = ".";
            this.c1Button2.UseVisualStyleBackColor = true;
            this.c1Button2.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button66
            // 
            this.c1Button66.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button66.Location = new System.Drawing.Point(681, 136);
            this.c1Button66.Name = "c1Button66";
            this.c1Button66.Size = new System.Drawing.Size(69, 41);
            this.c1Button66.TabIndex = 159;
            this.c1Button66.TabStop = false;
            this.c1Button66.Text = "Alt";
            this.c1Button66.UseVisualStyleBackColor = true;
            this.c1Button66.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button92
            // 
            this.c1Button92.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button92.Location = new System.Drawing.Point(754, 136);
            this.c1Button92.Name = "c1Button92";
            this.c1Button92.Size = new System.Drawing.Size(62, 41);
            this.c1Button92.TabIndex = 158;
            this.c1Button92.TabStop = false;
            this.c1Button92.Text = "Ctrl";
            this.c1Button92.UseVisualStyleBackColor = true;
            this.c1Button92.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button93
            // 
            this.c1Button93.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button93.Location = new System.Drawing.Point(552, 92);
            this.c1Button93.Name = "c1Button93";
            this.c1Button93.Size = new System.Drawing.Size(42, 40);
            this.c1Button93.TabIndex = 157;
            this.c1Button93.TabStop = false;
            this.c1Button93.Text = ".";
            this.c1Button93.UseVisualStyleBackColor = true;
            this.c1Button93.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button84
            // 
            this.c1Button84.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button84.Location = new System.Drawing.Point(979, 48);
            this.c1Button84.Name = "c1Button84";
            this.c1Button84.Size = new System.Drawing.Size(42, 84);
            this.c1Button84.TabIndex = 156;
            this.c1Button84.TabStop = false;
            this.c1Button84.Text = "+";
            this.c1Button84.UseVisualStyleBackColor = true;
            this.c1Button84.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // cmdShiftRight
            // 
            this.cmdShiftRight.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdShiftRight.Location = new System.Drawing.Point(645, 92);
            this.cmdShiftRight.Name = "cmdShiftRight";
            this.cmdShiftRight.Size = new System.Drawing.Size(105, 40);
            this.cmdShiftRight.TabIndex = 155;
            this.cmdShiftRight.TabStop = false;
            this.cmdShiftRight.Text = "^ Shift";
            this.cmdShiftRight.UseVisualStyleBackColor = true;
            this.cmdShiftRight.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button68
            // 
            this.c1Button68.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button68.Location = new System.Drawing.Point(754, 92);
            this.c1Button68.Name = "c1Button68";
            this.c1Button68.Size = new System.Drawing.Size(62, 40);
            this.c1Button68.TabIndex = 154;
            this.c1Button68.TabStop = false;
            this.c1Button68.Text = "Del";
            this.c1Button68.UseVisualStyleBackColor = true;
            this.c1Button68.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button69
            // 
            this.c1Button69.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button69.Location = new System.Drawing.Point(979, 136);
            this.c1Button69.Name = "c1Button69";
            this.c1Button69.Size = new System.Drawing.Size(42, 41);
            this.c1Button69.TabIndex = 153;
            this.c1Button69.TabStop = false;
            this.c1Button69.Text = "Ent";
            this.c1Button69.UseVisualStyleBackColor = true;
            this.c1Button69.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // cmdEnter
            // 
            this.cmdEnter.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdEnter.Location = new System.Drawing.Point(662, 48);
            this.cmdEnter.Name = "cmdEnter";
            this.cmdEnter.Size = new System.Drawing.Size(88, 40);
            this.cmdEnter.TabIndex = 152;
            this.cmdEnter.TabStop = false;
            this.cmdEnter.Text = "Enter";
            this.cmdEnter.UseVisualStyleBackColor = true;
            this.cmdEnter.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button79
            // 
            this.c1Button79.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button79.Location = new System.Drawing.Point(754, 48);
            this.c1Button79.Name = "c1Button79";
            this.c1Button79.Size = new System.Drawing.Size(62, 40);
            this.c1Button79.TabIndex = 151;
            this.c1Button79.TabStop = false;
            this.c1Button79.Text = "backsp";
            this.c1Button79.UseVisualStyleBackColor = true;
            this.c1Button79.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button80
            // 
            this.c1Button80.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button80.Location = new System.Drawing.Point(681, 4);
            this.c1Button80.Name = "c1Button80";
            this.c1Button80.Size = new System.Drawing.Size(42, 40);
            this.c1Button80.TabIndex = 150;
            this.c1Button80.TabStop = false;
            this.c1Button80.Text = "\\";
            this.c1Button80.UseVisualStyleBackColor = true;
            this.c1Button80.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button53
            // 
            this.c1Button53.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button53.Location = new System.Drawing.Point(181, 136);
            this.c1Button53.Name = "c1Button53";
            this.c1Button53.Size = new System.Drawing.Size(496, 41);
            this.c1Button53.TabIndex = 149;
            this.c1Button53.TabStop = false;
            this.c1Button53.Text = "Space";
            this.c1Button53.UseVisualStyleBackColor = true;
            this.c1Button53.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button54
            // 
            this.c1Button54.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button54.Location = new System.Drawing.Point(121, 136);
            this.c1Button54.Name = "c1Button54";
            this.c1Button54.Size = new System.Drawing.Size(56, 41);
            this.c1Button54.TabIndex = 148;
            this.c1Button54.TabStop = false;
            this.c1Button54.Text = "Alt";
            this.c1Button54.UseVisualStyleBackColor = true;
            this.c1Button54.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button55
            // 
            this.c1Button55.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button55.Location = new System.Drawing.Point(54, 136);
            this.c1Button55.Name = "c1Button55";
            this.c1Button55.Size = new System.Drawing.Size(63, 41);
            this.c1Button55.TabIndex = 147;
            this.c1Button55.TabStop = false;
            this.c1Button55.Text = "Ctrl";
            this.c1Button55.UseVisualStyleBackColor = true;
            this.c1Button55.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button56
            // 
            this.c1Button56.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button56.Location = new System.Drawing.Point(598, 92);
            this.c1Button56.Name = "c1Button56";
            this.c1Button56.Size = new System.Drawing.Size(43, 40);
            this.c1Button56.TabIndex = 146;
            this.c1Button56.TabStop = false;
            this.c1Button56.Text = "/";
            this.c1Button56.UseVisualStyleBackColor = true;
            this.c1Button56.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button57
            // 
            this.c1Button57.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button57.Location = new System.Drawing.Point(506, 92);
            this.c1Button57.Name = "c1Button57";
            this.c1Button57.Size = new System.Drawing.Size(42, 40);
            this.c1Button57.TabIndex = 145;
            this.c1Button57.TabStop = false;
            this.c1Button57.Text = ",";
            this.c1Button57.UseVisualStyleBackColor = true;
            this.c1Button57.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button58
            // 
            this.c1Button58.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button58.Location = new System.Drawing.Point(459, 92);
            this.c1Button58.Name = "c1Button58";
            this.c1Button58.Size = new System.Drawing.Size(43, 40);
            this.c1Button58.TabIndex = 144;
            this.c1Button58.TabStop = false;
            this.c1Button58.Text = "m";
            this.c1Button58.UseVisualStyleBackColor = true;
            this.c1Button58.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button59
            // 
            this.c1Button59.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button59.Location = new System.Drawing.Point(413, 92);
            this.c1Button59.Name = "c1Button59";
            this.c1Button59.Size = new System.Drawing.Size(42, 40);
            this.c1Button59.TabIndex = 143;
            this.c1Button59.TabStop = false;
            this.c1Button59.Text = "n";
            this.c1Button59.UseVisualStyleBackColor = true;
            this.c1Button59.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button60
            // 
            this.c1Button60.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button60.Location = new System.Drawing.Point(367, 92);
            this.c1Button60.Name = "c1Button60";
            this.c1Button60.Size = new System.Drawing.Size(42, 40);
            this.c1Button60.TabIndex = 142;
            this.c1Button60.TabStop = false;
            this.c1Button60.Text = "b";
            this.c1Button60.UseVisualStyleBackColor = true;
            this.c1Button60.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button61
            // 
            this.c1Button61.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button61.Location = new System.Drawing.Point(320, 92);
            this.c1Button61.Name = "c1Button61";
            this.c1Button61.Size = new System.Drawing.Size(43, 40);
            this.c1Button61.TabIndex = 141;
            this.c1Button61.TabStop = false;
            this.c1Button61.Text = "v";
            this.c1Button61.UseVisualStyleBackColor = true;
            this.c1Button61.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button62
            // 
            this.c1Button62.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button62.Location = new System.Drawing.Point(274, 92);
            this.c1Button62.Name = "c1Button62";
            this.c1Button62.Size = new System.Drawing.Size(42, 40);
            this.c1Button62.TabIndex = 140;
            this.c1Button62.TabStop = false;
            this.c1Button62.Text = "c";
            this.c1Button62.UseVisualStyleBackColor = true;
            this.c1Button62.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button63
            // 
            this.c1Button63.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button63.Location = new System.Drawing.Point(227, 92);
            this.c1Button63.Name = "c1Button63";
            this.c1Button63.Size = new System.Drawing.Size(43, 40);
            this.c1Button63.TabIndex = 139;
            this.c1Button63.TabStop = false;
            this.c1Button63.Text = "x";
            this.c1Button63.UseVisualStyleBackColor = true;
            this.c1Button63.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button64
            // 
            this.c1Button64.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button64.Location = new System.Drawing.Point(181, 92);
            this.c1Button64.Name = "c1Button64";
            this.c1Button64.Size = new System.Drawing.Size(42, 40);
            this.c1Button64.TabIndex = 138;
            this.c1Button64.TabStop = false;
            this.c1Button64.Text = "z";
            this.c1Button64.UseVisualStyleBackColor = true;
            this.c1Button64.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // cmdShiftLeft
            // 
            this.cmdShiftLeft.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdShiftLeft.Location = new System.Drawing.Point(54, 92);
            this.cmdShiftLeft.Name = "cmdShiftLeft";
            this.cmdShiftLeft.Size = new System.Drawing.Size(123, 40);
            this.cmdShiftLeft.TabIndex = 137;
            this.cmdShiftLeft.TabStop = false;
            this.cmdShiftLeft.Text = "^ Shift";
            this.cmdShiftLeft.UseVisualStyleBackColor = true;
            this.cmdShiftLeft.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button41
            // 
            this.c1Button41.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button41.Location = new System.Drawing.Point(615, 48);
            this.c1Button41.Name = "c1Button41";
            this.c1Button41.Size = new System.Drawing.Size(43, 40);
            this.c1Button41.TabIndex = 136;
            this.c1Button41.TabStop = false;
            this.c1Button41.Text = "\'";
            this.c1Button41.UseVisualStyleBackColor = true;
            this.c1Button41.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button42
            // 
            this.c1Button42.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button42.Location = new System.Drawing.Point(569, 48);
            this.c1Button42.Name = "c1Button42";
            this.c1Button42.Size = new System.Drawing.Size(42, 40);
            this.c1Button42.TabIndex = 135;
            this.c1Button42.TabStop = false;
            this.c1Button42.Text = ";";
            this.c1Button42.UseVisualStyleBackColor = true;
            this.c1Button42.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button43
            // 
            this.c1Button43.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button43.Location = new System.Drawing.Point(523, 48);
            this.c1Button43.Name = "c1Button43";
            this.c1Button43.Size = new System.Drawing.Size(42, 40);
            this.c1Button43.TabIndex = 134;
            this.c1Button43.TabStop = false;
            this.c1Button43.Text = "l";
            this.c1Button43.UseVisualStyleBackColor = true;
            this.c1Button43.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button44
            // 
            this.c1Button44.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button44.Location = new System.Drawing.Point(476, 48);
            this.c1Button44.Name = "c1Button44";
            this.c1Button44.Size = new System.Drawing.Size(43, 40);
            this.c1Button44.TabIndex = 133;
            this.c1Button44.TabStop = false;
            this.c1Button44.Text = "k";
            this.c1Button44.UseVisualStyleBackColor = true;
            this.c1Button44.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button45
            // 
            this.c1Button45.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button45.Location = new System.Drawing.Point(430, 48);
            this.c1Button45.Name = "c1Button45";
            this.c1Button45.Size = new System.Drawing.Size(42, 40);
            this.c1Button45.TabIndex = 132;
            this.c1Button45.TabStop = false;
            this.c1Button45.Text = "j";
            this.c1Button45.UseVisualStyleBackColor = true;
            this.c1Button45.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button46
            // 
            this.c1Button46.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button46.Location = new System.Drawing.Point(384, 48);
            this.c1Button46.Name = "c1Button46";
            this.c1Button46.Size = new System.Drawing.Size(42, 40);
            this.c1Button46.TabIndex = 131;
            this.c1Button46.TabStop = false;
            this.c1Button46.Text = "h";
            this.c1Button46.UseVisualStyleBackColor = true;
            this.c1Button46.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button47
            // 
            this.c1Button47.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button47.Location = new System.Drawing.Point(337, 48);
            this.c1Button47.Name = "c1Button47";
            this.c1Button47.Size = new System.Drawing.Size(43, 40);
            this.c1Button47.TabIndex = 130;
            this.c1Button47.TabStop = false;
            this.c1Button47.Text = "g";
            this.c1Button47.UseVisualStyleBackColor = true;
            this.c1Button47.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button48
            // 
            this.c1Button48.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button48.Location = new System.Drawing.Point(291, 48);
            this.c1Button48.Name = "c1Button48";
            this.c1Button48.Size = new System.Drawing.Size(42, 40);
            this.c1Button48.TabIndex = 129;
            this.c1Button48.TabStop = false;
            this.c1Button48.Text = "f";
            this.c1Button48.UseVisualStyleBackColor = true;
            this.c1Button48.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button49
            // 
            this.c1Button49.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button49.Location = new System.Drawing.Point(245, 48);
            this.c1Button49.Name = "c1Button49";
            this.c1Button49.Size = new System.Drawing.Size(42, 40);
            this.c1Button49.TabIndex = 128;
            this.c1Button49.TabStop = false;
            this.c1Button49.Text = "d";
            this.c1Button49.UseVisualStyleBackColor = true;
            this.c1Button49.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button50
            // 
            this.c1Button50.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button50.Location = new System.Drawing.Point(198, 48);
            this.c1Button50.Name = "c1Button50";
            this.c1Button50.Size = new System.Drawing.Size(43, 40);
            this.c1Button50.TabIndex = 127;
            this.c1Button50.TabStop = false;
            this.c1Button50.Text = "s";
            this.c1Button50.UseVisualStyleBackColor = true;
            this.c1Button50.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button51
            // 
            this.c1Button51.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button51.Location = new System.Drawing.Point(152, 48);
            this.c1Button51.Name = "c1Button51";
            this.c1Button51.Size = new System.Drawing.Size(42, 40);
            this.c1Button51.TabIndex = 126;
            this.c1Button51.TabStop = false;
            this.c1Button51.Text = "a";
            this.c1Button51.UseVisualStyleBackColor = true;
            this.c1Button51.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button52
            // 
            this.c1Button52.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button52.Location = new System.Drawing.Point(54, 48);
            this.c1Button52.Name = "c1Button52";
            this.c1Button52.Size = new System.Drawing.Size(94, 40);
            this.c1Button52.TabIndex = 125;
            this.c1Button52.TabStop = false;
            this.c1Button52.Text = "Caps Lock";
            this.c1Button52.UseVisualStyleBackColor = true;
            this.c1Button52.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button27
            // 
            this.c1Button27.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button27.Location = new System.Drawing.Point(635, 4);
            this.c1Button27.Name = "c1Button27";
            this.c1Button27.Size = new System.Drawing.Size(42, 40);
            this.c1Button27.TabIndex = 124;
            this.c1Button27.TabStop = false;
            this.c1Button27.Text = "]";
            this.c1Button27.UseVisualStyleBackColor = true;
            this.c1Button27.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button28
            // 
            this.c1Button28.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button28.Location = new System.Drawing.Point(588, 4);
            this.c1Button28.Name = "c1Button28";
            this.c1Button28.Size = new System.Drawing.Size(43, 40);
            this.c1Button28.TabIndex = 123;
            this.c1Button28.TabStop = false;
            this.c1Button28.Text = "[";
            this.c1Button28.UseVisualStyleBackColor = true;
            this.c1Button28.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button29
            // 
            this.c1Button29.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button29.Location = new System.Drawing.Point(542, 4);
            this.c1Button29.Name = "c1Button29";
            this.c1Button29.Size = new System.Drawing.Size(42, 40);
            this.c1Button29.TabIndex = 122;
            this.c1Button29.TabStop = false;
            this.c1Button29.Text = "p";
            this.c1Button29.UseVisualStyleBackColor = true;
            this.c1Button29.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button30
            // 
            this.c1Button30.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button30.Location = new System.Drawing.Point(495, 4);
            this.c1Button30.Name = "c1Button30";
            this.c1Button30.Size = new System.Drawing.Size(43, 40);
            this.c1Button30.TabIndex = 121;
            this.c1Button30.TabStop = false;
            this.c1Button30.Text = "o";
            this.c1Button30.UseVisualStyleBackColor = true;
            this.c1Button30.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button31
            // 
            this.c1Button31.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button31.Location = new System.Drawing.Point(449, 4);
            this.c1Button31.Name = "c1Button31";
            this.c1Button31.Size = new System.Drawing.Size(42, 40);
            this.c1Button31.TabIndex = 120;
            this.c1Button31.TabStop = false;
            this.c1Button31.Text = "i";
            this.c1Button31.UseVisualStyleBackColor = true;
            this.c1Button31.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button32
            // 
            this.c1Button32.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button32.Location = new System.Drawing.Point(403, 4);
            this.c1Button32.Name = "c1Button32";
            this.c1Button32.Size = new System.Drawing.Size(42, 40);
            this.c1Button32.TabIndex = 119;
            this.c1Button32.TabStop = false;
            this.c1Button32.Text = "u";
            this.c1Button32.UseVisualStyleBackColor = true;
            this.c1Button32.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button33
            // 
            this.c1Button33.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button33.Location = new System.Drawing.Point(356, 4);
            this.c1Button33.Name = "c1Button33";
            this.c1Button33.Size = new System.Drawing.Size(43, 40);
            this.c1Button33.TabIndex = 118;
            this.c1Button33.TabStop = false;
            this.c1Button33.Text = "y";
            this.c1Button33.UseVisualStyleBackColor = true;
            this.c1Button33.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button34
            // 
            this.c1Button34.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button34.Location = new System.Drawing.Point(310, 4);
            this.c1Button34.Name = "c1Button34";
            this.c1Button34.Size = new System.Drawing.Size(42, 40);
            this.c1Button34.TabIndex = 117;
            this.c1Button34.TabStop = false;
            this.c1Button34.Text = "t";
            this.c1Button34.UseVisualStyleBackColor = true;
            this.c1Button34.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button35
            // 
            this.c1Button35.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button35.Location = new System.Drawing.Point(264, 4);
            this.c1Button35.Name = "c1Button35";
            this.c1Button35.Size = new System.Drawing.Size(42, 40);
            this.c1Button35.TabIndex = 116;
            this.c1Button35.TabStop = false;
            this.c1Button35.Text = "r";
            this.c1Button35.UseVisualStyleBackColor = true;
            this.c1Button35.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button36
            // 
            this.c1Button36.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button36.Location = new System.Drawing.Point(217, 4);
            this.c1Button36.Name = "c1Button36";
            this.c1Button36.Size = new System.Drawing.Size(43, 40);
            this.c1Button36.TabIndex = 115;
            this.c1Button36.TabStop = false;
            this.c1Button36.Text = "e";
            this.c1Button36.UseVisualStyleBackColor = true;
            this.c1Button36.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button37
            // 
            this.c1Button37.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button37.Location = new System.Drawing.Point(171, 4);
            this.c1Button37.Name = "c1Button37";
            this.c1Button37.Size = new System.Drawing.Size(42, 40);
            this.c1Button37.TabIndex = 114;
            this.c1Button37.TabStop = false;
            this.c1Button37.Text = "w";
            this.c1Button37.UseVisualStyleBackColor = true;
            this.c1Button37.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button38
            // 
            this.c1Button38.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button38.Location = new System.Drawing.Point(121, 4);
            this.c1Button38.Name = "c1Button38";
            this.c1Button38.Size = new System.Drawing.Size(46, 40);
            this.c1Button38.TabIndex = 113;
            this.c1Button38.TabStop = false;
            this.c1Button38.Text = "q";
            this.c1Button38.UseVisualStyleBackColor = true;
            this.c1Button38.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button39
            // 
            this.c1Button39.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button39.Location = new System.Drawing.Point(54, 4);
            this.c1Button39.Name = "c1Button39";
            this.c1Button39.Size = new System.Drawing.Size(63, 40);
            this.c1Button39.TabIndex = 112;
            this.c1Button39.TabStop = false;
            this.c1Button39.Text = "Tab";
            this.c1Button39.UseVisualStyleBackColor = true;
            this.c1Button39.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button14
            // 
            this.c1Button14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button14.Location = new System.Drawing.Point(727, 4);
            this.c1Button14.Name = "c1Button14";
            this.c1Button14.Size = new System.Drawing.Size(43, 40);
            this.c1Button14.TabIndex = 111;
            this.c1Button14.TabStop = false;
            this.c1Button14.Text = "=";
            this.c1Button14.UseVisualStyleBackColor = true;
            this.c1Button14.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button15
            // 
            this.c1Button15.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button15.Location = new System.Drawing.Point(979, 4);
            this.c1Button15.Name = "c1Button15";
            this.c1Button15.Size = new System.Drawing.Size(42, 40);
            this.c1Button15.TabIndex = 110;
            this.c1Button15.TabStop = false;
            this.c1Button15.Text = "-";
            this.c1Button15.UseVisualStyleBackColor = true;
            this.c1Button15.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button16
            // 
            this.c1Button16.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button16.Location = new System.Drawing.Point(841, 136);
            this.c1Button16.Name = "c1Button16";
            this.c1Button16.Size = new System.Drawing.Size(87, 41);
            this.c1Button16.TabIndex = 109;
            this.c1Button16.TabStop = false;
            this.c1Button16.Text = "0";
            this.c1Button16.UseVisualStyleBackColor = true;
            this.c1Button16.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button17
            // 
            this.c1Button17.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button17.Location = new System.Drawing.Point(932, 4);
            this.c1Button17.Name = "c1Button17";
            this.c1Button17.Size = new System.Drawing.Size(43, 40);
            this.c1Button17.TabIndex = 108;
            this.c1Button17.TabStop = false;
            this.c1Button17.Text = "9";
            this.c1Button17.UseVisualStyleBackColor = true;
            this.c1Button17.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button18
            // 
            this.c1Button18.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button18.Location = new System.Drawing.Point(886, 4);
            this.c1Button18.Name = "c1Button18";
            this.c1Button18.Size = new System.Drawing.Size(42, 40);
            this.c1Button18.TabIndex = 107;
            this.c1Button18.TabStop = false;
            this.c1Button18.Text = "8";
            this.c1Button18.UseVisualStyleBackColor = true;
            this.c1Button18.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button19
            // 
            this.c1Button19.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button19.Location = new System.Drawing.Point(841, 4);
            this.c1Button19.Name = "c1Button19";
            this.c1Button19.Size = new System.Drawing.Size(41, 40);
            this.c1Button19.TabIndex = 106;
            this.c1Button19.TabStop = false;
            this.c1Button19.Text = "7";
            this.c1Button19.UseVisualStyleBackColor = true;
            this.c1Button19.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button20
            // 
            this.c1Button20.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button20.Location = new System.Drawing.Point(932, 48);
            this.c1Button20.Name = "c1Button20";
            this.c1Button20.Size = new System.Drawing.Size(43, 40);
            this.c1Button20.TabIndex = 105;
            this.c1Button20.TabStop = false;
            this.c1Button20.Text = "6";
            this.c1Button20.UseVisualStyleBackColor = true;
            this.c1Button20.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button21
            // 
            this.c1Button21.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button21.Location = new System.Drawing.Point(886, 48);
            this.c1Button21.Name = "c1Button21";
            this.c1Button21.Size = new System.Drawing.Size(42, 40);
            this.c1Button21.TabIndex = 104;
            this.c1Button21.TabStop = false;
            this.c1Button21.Text = "5";
            this.c1Button21.UseVisualStyleBackColor = true;
            this.c1Button21.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button22
            // 
            this.c1Button22.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button22.Location = new System.Drawing.Point(841, 48);
            this.c1Button22.Name = "c1Button22";
            this.c1Button22.Size = new System.Drawing.Size(41, 40);
            this.c1Button22.TabIndex = 103;
            this.c1Button22.TabStop = false;
            this.c1Button22.Text = "4";
            this.c1Button22.UseVisualStyleBackColor = true;
            this.c1Button22.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button23
            // 
            this.c1Button23.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button23.Location = new System.Drawing.Point(932, 92);
            this.c1Button23.Name = "c1Button23";
            this.c1Button23.Size = new System.Drawing.Size(43, 40);
            this.c1Button23.TabIndex = 102;
            this.c1Button23.TabStop = false;
            this.c1Button23.Text = "3";
            this.c1Button23.UseVisualStyleBackColor = true;
            this.c1Button23.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button24
            // 
            this.c1Button24.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button24.Location = new System.Drawing.Point(886, 92);
            this.c1Button24.Name = "c1Button24";
            this.c1Button24.Size = new System.Drawing.Size(42, 40);
            this.c1Button24.TabIndex = 101;
            this.c1Button24.TabStop = false;
            this.c1Button24.Text = "2";
            this.c1Button24.UseVisualStyleBackColor = true;
            this.c1Button24.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button25
            // 
            this.c1Button25.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button25.Location = new System.Drawing.Point(774, 4);
            this.c1Button25.Name = "c1Button25";
            this.c1Button25.Size = new System.Drawing.Size(42, 40);
            this.c1Button25.TabIndex = 100;
            this.c1Button25.TabStop = false;
            this.c1Button25.Text = "`";
            this.c1Button25.UseVisualStyleBackColor = true;
            this.c1Button25.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button26
            // 
            this.c1Button26.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button26.Location = new System.Drawing.Point(841, 92);
            this.c1Button26.Name = "c1Button26";
            this.c1Button26.Size = new System.Drawing.Size(41, 40);
            this.c1Button26.TabIndex = 99;
            this.c1Button26.TabStop = false;
            this.c1Button26.Text = "1";
            this.c1Button26.UseVisualStyleBackColor = true;
            this.c1Button26.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // c1Button1
            // 
            this.c1Button1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.c1Button1.Location = new System.Drawing.Point(4, 4);
            this.c1Button1.Name = "c1Button1";
            this.c1Button1.Size = new System.Drawing.Size(46, 40);
            this.c1Button1.TabIndex = 98;
            this.c1Button1.TabStop = false;
            this.c1Button1.Text = "Esc";
            this.c1Button1.UseVisualStyleBackColor = true;
            this.c1Button1.VisualStyleBaseStyle = C1.Win.C1Input.VisualStyle.Office2007Silver;
            // 
            // OnScreenKeyboard
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.c1Sizer1);
            this.Name = "OnScreenKeyboard";
            this.Size = new System.Drawing.Size(1025, 181);
            ((System.ComponentModel.ISupportInitialize)(this.c1Sizer1)).EndInit();
            this.c1Sizer1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
