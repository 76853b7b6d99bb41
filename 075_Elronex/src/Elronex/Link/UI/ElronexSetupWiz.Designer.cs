namespace Elronex.Link.UI
{
    partial class ElronexSetupWiz
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElronexSetupWiz));
            this.nTabControl1 = new Nevron.UI.WinForm.Controls.NTabControl();
            this.nTabPage1 = new Nevron.UI.WinForm.Controls.NTabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.nButton3 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton1 = new Nevron.UI.WinForm.Controls.NButton();
            this.nTabPage3 = new Nevron.UI.WinForm.Controls.NTabPage();
            this.label6 = new System.Windows.Forms.Label();
            this.btTestPort = new Nevron.UI.WinForm.Controls.NButton();
            this.nCheckBox1 = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.nCheckBox4 = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.nCheckBox2 = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.nButton16 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton17 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton18 = new Nevron.UI.WinForm.Controls.NButton();
            this.nTabPage4 = new Nevron.UI.WinForm.Controls.NTabPage();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label7 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.cbShowAtStart = new Nevron.UI.WinForm.Controls.NCheckBox();
            this.nButton19 = new Nevron.UI.WinForm.Controls.NButton();
            this.nButton20 = new Nevron.UI.WinForm.Controls.NButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nTabControl1.SuspendLayout();
            this.nTabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.nTabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            this.nTabPage4.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // nTabControl1
            // 
            this.nTabControl1.Controls.Add(this.nTabPage1);
            this.nTabControl1.Controls.Add(this.nTabPage3);
            this.nTabControl1.Controls.Add(this.nTabPage4);
            this.nTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nTabControl1.Location = new System.Drawing.Point(0, 0);
            this.nTabControl1.Margin = new System.Windows.Forms.Padding(4);
            this.nTabControl1.Name = "nTabControl1";
            this.nTabControl1.Padding = new System.Windows.Forms.Padding(5, 31, 5, 5);
            this.nTabControl1.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nTabControl1.Selectable = true;
            this.nTabControl1.SelectedIndex = 1;
            this.nTabControl1.Size = new System.Drawing.Size(676, 366);
            this.nTabControl1.TabIndex = 0;
            // 
            // nTabPage1
            // 
            this.nTabPage1.Controls.Add(this.panel2);
            this.nTabPage1.Controls.Add(this.pictureBox1);
            this.nTabPage1.Controls.Add(this.nButton3);
            this.nTabPage1.Controls.Add(this.nButton1);
            this.nTabPage1.Margin = new System.Windows.Forms.Padding(4);
            this.nTabPage1.Name = "nTabPage1";
            this.nTabPage1.TabIndex = 1;
            this.nTabPage1.Tag = "INTRO";
            this.nTabPage1.Text = "Dongle Setup";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(233, 65);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(336, 120);
            this.panel2.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 120);
            this.label1.TabIndex = 0;
            this.label1.Text = "This is the Initial Setup Wizard and will guide you through the setup process.";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(9, 25);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(183, 246);
            this.pictureBox1.TabIndex = 9;
            this.pictureBox1.TabStop = false;
            // 
            // nButton3
            // 
            this.nButton3.Location = new System.Drawing.Point(237, 281);
            this.nButton3.Margin = new System.Windows.Forms.Padding(4);
            this.nButton3.Name = "nButton3";
            this.nButton3.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton3.Size = new System.Drawing.Size(200, 39);
            this.nButton3.TabIndex = 3;
            this.nButton3.Text = "Next >";
            this.nButton3.UseVisualStyleBackColor = false;
            this.nButton3.Click += new System.EventHandler(this.nButton3_Click);
            // 
            // nButton1
            // 
            this.nButton1.Location = new System.Drawing.Point(445, 281);
            this.nButton1.Margin = new System.Windows.Forms.Padding(4);
            this.nButton1.Name = "nButton1";
            this.nButton1.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton1.Size = new System.Drawing.Size(200, 39);
            this.nButton1.TabIndex = 1;
            this.nButton1.Text = "Cancel";
            this.nButton1.UseVisualStyleBackColor = false;
            this.nButton1.Click += new System.EventHandler(this.nButton1_Click);
            // 
            // nTabPage3
            // 
            this.nTabPage3.Controls.Add(this.label6);
            this.nTabPage3.Controls.Add(this.btTestPort);
            this.nTabPage3.Controls.Add(this.nCheckBox1);
            this.nTabPage3.Controls.Add(this.nCheckBox4);
            this.nTabPage3.Controls.Add(this.nCheckBox2);
            this.nTabPage3.Controls.Add(this.pictureBox4);
            this.nTabPage3.Controls.Add(this.nButton16);
            this.nTabPage3.Controls.Add(this.nButton17);
            this.nTabPage3.Controls.Add(this.nButton18);
            this.nTabPage3.Margin = new System.Windows.Forms.Padding(4);
            this.nTabPage3.Name = "nTabPage3";
            this.nTabPage3.TabIndex = 3;
            this.nTabPage3.Tag = "OPTS";
            this.nTabPage3.Text = "Initial Setup";
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(234, 21);
            this.label6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(379, 47);
            this.label6.TabIndex = 7;
            this.label6.Text = "Options to perform setup of device";
            // 
            // btTestPort
            // 
            this.btTestPort.Location = new System.Drawing.Point(237, 192);
            this.btTestPort.Margin = new System.Windows.Forms.Padding(4);
            this.btTestPort.Name = "btTestPort";
            this.btTestPort.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.btTestPort.Size = new System.Drawing.Size(200, 39);
            this.btTestPort.TabIndex = 21;
            this.btTestPort.Text = "Test Port";
            this.btTestPort.UseVisualStyleBackColor = false;
            this.btTestPort.Click += new System.EventHandler(this.btTestPort_Click);
            // 
            // nCheckBox1
            // 
            this.nCheckBox1.ButtonProperties.BorderOffset = 2;
            this.nCheckBox1.Location = new System.Drawing.Point(237, 69);
            this.nCheckBox1.Margin = new System.Windows.Forms.Padding(4);
            this.nCheckBox1.Name = "nCheckBox1";
            this.nCheckBox1.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nCheckBox1.Size = new System.Drawing.Size(413, 33);
            this.nCheckBox1.TabIndex = 17;
            this.nCheckBox1.Text = "Periodic Log";
            // 
            // nCheckBox4
            // 
            this.nCheckBox4.ButtonProperties.BorderOffset = 2;
            this.nCheckBox4.Location = new System.Drawing.Point(237, 151);
            this.nCheckBox4.Margin = new System.Windows.Forms.Padding(4);
            this.nCheckBox4.Name = "nCheckBox4";
            this.nCheckBox4.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nCheckBox4.Size = new System.Drawing.Size(413, 33);
            this.nCheckBox4.TabIndex = 19;
            this.nCheckBox4.Text = "Synch Time to PC on Connect";
            // 
            // nCheckBox2
            // 
            this.nCheckBox2.ButtonProperties.BorderOffset = 2;
            this.nCheckBox2.Location = new System.Drawing.Point(237, 110);
            this.nCheckBox2.Margin = new System.Windows.Forms.Padding(4);
            this.nCheckBox2.Name = "nCheckBox2";
            this.nCheckBox2.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nCheckBox2.Size = new System.Drawing.Size(413, 33);
            this.nCheckBox2.TabIndex = 18;
            this.nCheckBox2.Text = "SessionLog";
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(9, 63);
            this.pictureBox4.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(134, 151);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox4.TabIndex = 9;
            this.pictureBox4.TabStop = false;
            // 
            // nButton16
            // 
            this.nButton16.Location = new System.Drawing.Point(237, 281);
            this.nButton16.Margin = new System.Windows.Forms.Padding(4);
            this.nButton16.Name = "nButton16";
            this.nButton16.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton16.Size = new System.Drawing.Size(200, 39);
            this.nButton16.TabIndex = 6;
            this.nButton16.Text = "Next >";
            this.nButton16.UseVisualStyleBackColor = false;
            this.nButton16.Click += new System.EventHandler(this.nButton16_Click);
            // 
            // nButton17
            // 
            this.nButton17.Location = new System.Drawing.Point(9, 281);
            this.nButton17.Margin = new System.Windows.Forms.Padding(4);
            this.nButton17.Name = "nButton17";
            this.nButton17.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton17.Size = new System.Drawing.Size(200, 39);
            this.nButton17.TabIndex = 5;
            this.nButton17.Text = "< Back";
            this.nButton17.UseVisualStyleBackColor = false;
            this.nButton17.Click += new System.EventHandler(this.nButton17_Click);
            // 
            // nButton18
            // 
            this.nButton18.Location = new System.Drawing.Point(445, 281);
            this.nButton18.Margin = new System.Windows.Forms.Padding(4);
            this.nButton18.Name = "nButton18";
            this.nButton18.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton18.Size = new System.Drawing.Size(200, 39);
            this.nButton18.TabIndex = 4;
            this.nButton18.Text = "Cancel";
            this.nButton18.UseVisualStyleBackColor = false;
            this.nButton18.Click += new System.EventHandler(this.nButton18_Click);
            // 
            // nTabPage4
            // 
            this.nTabPage4.Controls.Add(this.panel5);
            this.nTabPage4.Controls.Add(this.pictureBox5);
            this.nTabPage4.Controls.Add(this.cbShowAtStart);
            this.nTabPage4.Controls.Add(this.nButton19);
            this.nTabPage4.Controls.Add(this.nButton20);
            this.nTabPage4.Margin = new System.Windows.Forms.Padding(4);
            this.nTabPage4.Name = "nTabPage4";
            this.nTabPage4.TabIndex = 4;
            this.nTabPage4.Tag = "FINISHED";
            this.nTabPage4.Text = "Finish";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.label7);
            this.panel5.Location = new System.Drawing.Point(233, 65);
            this.panel5.Margin = new System.Windows.Forms.Padding(4);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(320, 84);
            this.panel5.TabIndex = 10;
            // 
            // label7
            // 
            this.label7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label7.Location = new System.Drawing.Point(0, 0);
            this.label7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(320, 84);
            this.label7.TabIndex = 7;
            this.label7.Text = "Finish and Exit... Congratulations";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
            this.pictureBox5.Location = new System.Drawing.Point(9, 25);
            this.pictureBox5.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(191, 247);
            this.pictureBox5.TabIndex = 9;
            this.pictureBox5.TabStop = false;
            // 
            // cbShowAtStart
            // 
            this.cbShowAtStart.ButtonProperties.BorderOffset = 2;
            this.cbShowAtStart.Location = new System.Drawing.Point(237, 186);
            this.cbShowAtStart.Margin = new System.Windows.Forms.Padding(4);
            this.cbShowAtStart.Name = "cbShowAtStart";
            this.cbShowAtStart.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.cbShowAtStart.Size = new System.Drawing.Size(408, 39);
            this.cbShowAtStart.TabIndex = 8;
            this.cbShowAtStart.Text = "Show this dialog at startup.";
            // 
            // nButton19
            // 
            this.nButton19.Location = new System.Drawing.Point(445, 281);
            this.nButton19.Margin = new System.Windows.Forms.Padding(4);
            this.nButton19.Name = "nButton19";
            this.nButton19.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton19.Size = new System.Drawing.Size(200, 39);
            this.nButton19.TabIndex = 6;
            this.nButton19.Text = "Finish";
            this.nButton19.UseVisualStyleBackColor = false;
            this.nButton19.Click += new System.EventHandler(this.nButton19_Click);
            // 
            // nButton20
            // 
            this.nButton20.Location = new System.Drawing.Point(9, 281);
            this.nButton20.Margin = new System.Windows.Forms.Padding(4);
            this.nButton20.Name = "nButton20";
            this.nButton20.Palette.Scheme = Nevron.UI.WinForm.Controls.ColorScheme.Gnome;
            this.nButton20.Size = new System.Drawing.Size(200, 39);
            this.nButton20.TabIndex = 5;
            this.nButton20.Text = "< Back";
            this.nButton20.UseVisualStyleBackColor = false;
            this.nButton20.Click += new System.EventHandler(this.nButton20_Click);
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(688, 48);
            this.panel1.TabIndex = 7;
            // 
            // ElronexSetupWiz
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(676, 366);
            this.ControlBox = false;
            this.Controls.Add(this.nTabControl1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ElronexSetupWiz";
            this.Sizable = false;
            this.SystemMenu = false;
            this.Text = "Connection Wizard";
            this.TopMost = true;
            this.nTabControl1.ResumeLayout(false);
            this.nTabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.nTabPage3.ResumeLayout(false);
            this.nTabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            this.nTabPage4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
        }

        private Nevron.UI.WinForm.Controls.NTabControl nTabControl1;
        private Nevron.UI.WinForm.Controls.NTabPage nTabPage1;
        private Nevron.UI.WinForm.Controls.NTabPage nTabPage3;
        private Nevron.UI.WinForm.Controls.NTabPage nTabPage4;
        private System.Windows.Forms.Label label1;
        private Nevron.UI.WinForm.Controls.NButton nButton3;
        private Nevron.UI.WinForm.Controls.NButton nButton1;
        private Nevron.UI.WinForm.Controls.NButton nButton16;
        private Nevron.UI.WinForm.Controls.NButton nButton17;
        private Nevron.UI.WinForm.Controls.NButton nButton18;
        private Nevron.UI.WinForm.Controls.NButton nButton19;
        private Nevron.UI.WinForm.Controls.NButton nButton20;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private Nevron.UI.WinForm.Controls.NCheckBox cbShowAtStart;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel5;
        private Nevron.UI.WinForm.Controls.NCheckBox nCheckBox1;
        private Nevron.UI.WinForm.Controls.NCheckBox nCheckBox4;
        private Nevron.UI.WinForm.Controls.NCheckBox nCheckBox2;
        private Nevron.UI.WinForm.Controls.NButton btTestPort;
    }
}
