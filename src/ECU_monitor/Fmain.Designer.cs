namespace WindowsFormsApplication1
{
    partial class Fmain
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox comboBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox textBox1;
        private System.IO.Ports.SerialPort serialPort1;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox RevLimitCLR;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox RevLimit;
        private System.Windows.Forms.TextBox FuelCut;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox IdleLoad;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox InjResume;
        private System.Windows.Forms.TextBox Dwell;
        private System.Windows.Forms.TextBox Idle;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox AccelCompTH;
        private System.Windows.Forms.TextBox AccelComp;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem logToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem injectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ignitionToolStripMenuItem;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.ToolStripMenuItem fileFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveinjmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem savecompmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveignmapToolStripMenuItem;
        private System.Windows.Forms.TextBox InjResumeISCV;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox ISCVmin;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem loadinjmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadignmapToolStripMenuItem;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.TextBox PowComp;
        private System.Windows.Forms.ToolStripMenuItem loadcompmapToolStripMenuItem;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox disprate;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.TextBox Sens;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ToolStripMenuItem injcorrToolStripMenuItem;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.ToolStripMenuItem saveinjcorrmapToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadinjcorrToolStripMenuItem;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を設定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.Sens = new System.Windows.Forms.TextBox();
            this.label14 = new System.Windows.Forms.Label();
            this.button9 = new System.Windows.Forms.Button();
            this.PowComp = new System.Windows.Forms.TextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.button8 = new System.Windows.Forms.Button();
            this.button7 = new System.Windows.Forms.Button();
            this.ISCVmin = new System.Windows.Forms.TextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.InjResumeISCV = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.button6 = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.button5 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.FuelCut = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.IdleLoad = new System.Windows.Forms.TextBox();
            this.RevLimitCLR = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.AccelCompTH = new System.Windows.Forms.TextBox();
            this.AccelComp = new System.Windows.Forms.TextBox();
            this.InjResume = new System.Windows.Forms.TextBox();
            this.Dwell = new System.Windows.Forms.TextBox();
            this.Idle = new System.Windows.Forms.TextBox();
            this.RevLimit = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveignmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveinjcorrmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveinjmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.savecompmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.loadignmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadinjcorrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadinjmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadcompmapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.logToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.injectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ignitionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.injcorrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.label13 = new System.Windows.Forms.Label();
            this.disprate = new System.Windows.Forms.TextBox();
            this.button10 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(12, 28);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(62, 20);
            this.comboBox1.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(80, 26);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(48, 23);
            this.button1.TabIndex = 1;
            this.button1.Text = "接続";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBox1.Location = new System.Drawing.Point(12, 55);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(171, 248);
            this.textBox1.TabIndex = 2;
            // 
            // timer1
            // 
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.button10);
            this.panel1.Controls.Add(this.Sens);
            this.panel1.Controls.Add(this.label14);
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.PowComp);
            this.panel1.Controls.Add(this.label12);
            this.panel1.Controls.Add(this.checkBox2);
            this.panel1.Controls.Add(this.button8);
            this.panel1.Controls.Add(this.button7);
            this.panel1.Controls.Add(this.ISCVmin);
            this.panel1.Controls.Add(this.label11);
            this.panel1.Controls.Add(this.InjResumeISCV);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.button6);
            this.panel1.Controls.Add(this.checkBox1);
            this.panel1.Controls.Add(this.button5);
            this.panel1.Controls.Add(this.button4);
            this.panel1.Controls.Add(this.button3);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.FuelCut);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.IdleLoad);
            this.panel1.Controls.Add(this.RevLimitCLR);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.AccelCompTH);
            this.panel1.Controls.Add(this.AccelComp);
            this.panel1.Controls.Add(this.InjResume);
            this.panel1.Controls.Add(this.Dwell);
            this.panel1.Controls.Add(this.Idle);
            this.panel1.Controls.Add(this.RevLimit);
            this.panel1.Controls.Add(this.label10);
            this.panel1.Controls.Add(this.label9);
            this.panel1.Controls.Add(this.label8);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 309);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(615, 134);
            this.panel1.TabIndex = 4;
            // 
            // Sens
            // 
            this.Sens.Location = new System.Drawing.Point(309, 78);
            this.Sens.Name = "Sens";
            this.Sens.Size = new System.Drawing.Size(40, 19);
            this.Sens.TabIndex = 29;
            this.Sens.Text = "100";
            this.Sens.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Sens_KeyUp);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(245, 81);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(52, 12);
            this.label14.TabIndex = 28;
            this.label14.Text = "ノック感度";
            // 
            // button9
            // 
            this.button9.Location = new System.Drawing.Point(470, 101);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(99, 23);
            this.button9.TabIndex = 27;
            this.button9.Text = "トレースクリア";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);
            // 
            // PowComp
            // 
            this.PowComp.Location = new System.Drawing.Point(309, 53);
            this.PowComp.Name = "PowComp";
            this.PowComp.Size = new System.Drawing.Size(40, 19);
            this.PowComp.TabIndex = 26;
            this.PowComp.Text = "100";
            this.PowComp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.PowComp_KeyUp);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(248, 56);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(53, 12);
            this.label12.TabIndex = 25;
            this.label12.Text = "出力増量";
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(470, 80);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(133, 16);
            this.checkBox2.TabIndex = 24;
            this.checkBox2.Text = "マップトレース自動更新";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // button8
            // 
            this.button8.Location = new System.Drawing.Point(470, 51);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(99, 23);
            this.button8.TabIndex = 23;
            this.button8.Text = "噴射補正適用";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);
            // 
            // button7
            // 
            this.button7.Location = new System.Drawing.Point(360, 76);
            this.button7.Name = "button7";
            this.button7.Size = new System.Drawing.Size(99, 23);
            this.button7.TabIndex = 22;
            this.button7.Text = "マップトレース";
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new System.EventHandler(this.button7_Click);
            // 
            // ISCVmin
            // 
            this.ISCVmin.Location = new System.Drawing.Point(309, 103);
            this.ISCVmin.Name = "ISCVmin";
            this.ISCVmin.Size = new System.Drawing.Size(40, 19);
            this.ISCVmin.TabIndex = 21;
            this.ISCVmin.Text = "48";
            this.ISCVmin.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ISCVmin_KeyUp);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(248, 106);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(55, 12);
            this.label11.TabIndex = 20;
            this.label11.Text = "ISCV最小";
            // 
            // InjResumeISCV
            // 
            this.InjResumeISCV.Location = new System.Drawing.Point(202, 103);
            this.InjResumeISCV.Name = "InjResumeISCV";
            this.InjResumeISCV.Size = new System.Drawing.Size(40, 19);
            this.InjResumeISCV.TabIndex = 19;
            this.InjResumeISCV.Text = "70";
            this.InjResumeISCV.KeyUp += new System.Windows.Forms.KeyEventHandler(this.InjResumeISCV_KeyUp);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(107, 106);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(91, 12);
            this.label7.TabIndex = 18;
            this.label7.Text = "燃料カット後ISCV";
            // 
            // button6
            // 
            this.button6.Location = new System.Drawing.Point(360, 51);
            this.button6.Name = "button6";
            this.button6.Size = new System.Drawing.Size(99, 23);
            this.button6.TabIndex = 17;
            this.button6.Text = "噴射補正読込";
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new System.EventHandler(this.button6_Click);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(360, 105);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(107, 16);
            this.checkBox1.TabIndex = 13;
            this.checkBox1.Text = "フィードバック禁止";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.Click += new System.EventHandler(this.checkBox1_Click);
            // 
            // button5
            // 
            this.button5.Location = new System.Drawing.Point(360, 26);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(99, 23);
            this.button5.TabIndex = 16;
            this.button5.Text = "点火マップ初期化";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(360, 1);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(99, 23);
            this.button4.TabIndex = 15;
            this.button4.Text = "噴射マップ初期化";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(247, 26);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(98, 23);
            this.button3.TabIndex = 12;
            this.button3.Text = "温度異常クリア";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(247, 1);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(69, 23);
            this.button2.TabIndex = 11;
            this.button2.Text = "←初期化";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // FuelCut
            // 
            this.FuelCut.Location = new System.Drawing.Point(61, 78);
            this.FuelCut.Name = "FuelCut";
            this.FuelCut.Size = new System.Drawing.Size(40, 19);
            this.FuelCut.TabIndex = 7;
            this.FuelCut.Text = "1800";
            this.FuelCut.KeyUp += new System.Windows.Forms.KeyEventHandler(this.FuelCut_KeyUp);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 81);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 4;
            this.label3.Text = "燃料カット";
            // 
            // IdleLoad
            // 
            this.IdleLoad.Location = new System.Drawing.Point(190, 28);
            this.IdleLoad.Name = "IdleLoad";
            this.IdleLoad.Size = new System.Drawing.Size(40, 19);
            this.IdleLoad.TabIndex = 4;
            this.IdleLoad.Text = "1500";
            this.IdleLoad.KeyUp += new System.Windows.Forms.KeyEventHandler(this.IdleLoad_KeyUp);
            // 
            // RevLimitCLR
            // 
            this.RevLimitCLR.Location = new System.Drawing.Point(190, 3);
            this.RevLimitCLR.Name = "RevLimitCLR";
            this.RevLimitCLR.Size = new System.Drawing.Size(40, 19);
            this.RevLimitCLR.TabIndex = 2;
            this.RevLimitCLR.Text = "7000";
            this.RevLimitCLR.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RevLimitCLR_KeyUp);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(107, 31);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(78, 12);
            this.label5.TabIndex = 2;
            this.label5.Text = "アイドル（負荷）";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(107, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "レブリミット回復";
            // 
            // AccelCompTH
            // 
            this.AccelCompTH.Location = new System.Drawing.Point(190, 53);
            this.AccelCompTH.Name = "AccelCompTH";
            this.AccelCompTH.Size = new System.Drawing.Size(40, 19);
            this.AccelCompTH.TabIndex = 6;
            this.AccelCompTH.Text = "5";
            this.AccelCompTH.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AccelCompTH_KeyUp);
            // 
            // AccelComp
            // 
            this.AccelComp.Location = new System.Drawing.Point(61, 53);
            this.AccelComp.Name = "AccelComp";
            this.AccelComp.Size = new System.Drawing.Size(40, 19);
            this.AccelComp.TabIndex = 5;
            this.AccelComp.Text = "180";
            this.AccelComp.KeyUp += new System.Windows.Forms.KeyEventHandler(this.AccelComp_KeyUp);
            // 
            // InjResume
            // 
            this.InjResume.Location = new System.Drawing.Point(202, 78);
            this.InjResume.Name = "InjResume";
            this.InjResume.Size = new System.Drawing.Size(40, 19);
            this.InjResume.TabIndex = 8;
            this.InjResume.Text = "200";
            this.InjResume.KeyUp += new System.Windows.Forms.KeyEventHandler(this.InjResume_KeyUp);
            // 
            // Dwell
            // 
            this.Dwell.Location = new System.Drawing.Point(61, 103);
            this.Dwell.Name = "Dwell";
            this.Dwell.Size = new System.Drawing.Size(40, 19);
            this.Dwell.TabIndex = 9;
            this.Dwell.Text = "32";
            this.Dwell.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Dwell_KeyUp);
            // 
            // Idle
            // 
            this.Idle.Location = new System.Drawing.Point(61, 28);
            this.Idle.Name = "Idle";
            this.Idle.Size = new System.Drawing.Size(40, 19);
            this.Idle.TabIndex = 3;
            this.Idle.Text = "850";
            this.Idle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.Idle_KeyUp);
            // 
            // RevLimit
            // 
            this.RevLimit.Enabled = false;
            this.RevLimit.Location = new System.Drawing.Point(61, 3);
            this.RevLimit.Name = "RevLimit";
            this.RevLimit.Size = new System.Drawing.Size(40, 19);
            this.RevLimit.TabIndex = 1;
            this.RevLimit.Text = "7200";
            this.RevLimit.KeyUp += new System.Windows.Forms.KeyEventHandler(this.RevLimit_KeyUp);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(107, 56);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(77, 12);
            this.label10.TabIndex = 0;
            this.label10.Text = "加速増量閾値";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(3, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "加速増量";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(107, 81);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(89, 12);
            this.label8.TabIndex = 0;
            this.label8.Text = "燃料カット後増量";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 106);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(60, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "ドエルタイム";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "アイドル";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "レブリミット";
            // 
            // textBox2
            // 
            this.textBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox2.Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.textBox2.Location = new System.Drawing.Point(189, 55);
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBox2.Size = new System.Drawing.Size(421, 248);
            this.textBox2.TabIndex = 20;
            this.textBox2.Text = "デバッグ表示用\r\n";
            this.textBox2.WordWrap = false;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileFToolStripMenuItem,
            this.viewToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(615, 24);
            this.menuStrip1.TabIndex = 21;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileFToolStripMenuItem
            // 
            this.fileFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveignmapToolStripMenuItem,
            this.saveinjcorrmapToolStripMenuItem,
            this.saveinjmapToolStripMenuItem,
            this.savecompmapToolStripMenuItem,
            this.toolStripMenuItem1,
            this.loadignmapToolStripMenuItem,
            this.loadinjcorrToolStripMenuItem,
            this.loadinjmapToolStripMenuItem,
            this.loadcompmapToolStripMenuItem});
            this.fileFToolStripMenuItem.Name = "fileFToolStripMenuItem";
            this.fileFToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
            this.fileFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // saveignmapToolStripMenuItem
            // 
            this.saveignmapToolStripMenuItem.Name = "saveignmapToolStripMenuItem";
            this.saveignmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.saveignmapToolStripMenuItem.Text = "点火マップ保存";
            this.saveignmapToolStripMenuItem.Click += new System.EventHandler(this.saveignmapToolStripMenuItem_Click);
            // 
            // saveinjcorrmapToolStripMenuItem
            // 
            this.saveinjcorrmapToolStripMenuItem.Name = "saveinjcorrmapToolStripMenuItem";
            this.saveinjcorrmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.saveinjcorrmapToolStripMenuItem.Text = "負荷増量マップ保存";
            this.saveinjcorrmapToolStripMenuItem.Click += new System.EventHandler(this.saveinjcorrmapToolStripMenuItem_Click);
            // 
            // saveinjmapToolStripMenuItem
            // 
            this.saveinjmapToolStripMenuItem.Name = "saveinjmapToolStripMenuItem";
            this.saveinjmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.saveinjmapToolStripMenuItem.Text = "噴射基本マップ保存";
            this.saveinjmapToolStripMenuItem.Click += new System.EventHandler(this.saveinjmapToolStripMenuItem_Click);
            // 
            // savecompmapToolStripMenuItem
            // 
            this.savecompmapToolStripMenuItem.Name = "savecompmapToolStripMenuItem";
            this.savecompmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.savecompmapToolStripMenuItem.Text = "FB補正マップ保存";
            this.savecompmapToolStripMenuItem.Click += new System.EventHandler(this.savecompmapToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(164, 6);
            // 
            // loadignmapToolStripMenuItem
            // 
            this.loadignmapToolStripMenuItem.Name = "loadignmapToolStripMenuItem";
            this.loadignmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.loadignmapToolStripMenuItem.Text = "点火マップ読込";
            this.loadignmapToolStripMenuItem.Click += new System.EventHandler(this.loadignmapToolStripMenuItem_Click);
            // 
            // loadinjcorrToolStripMenuItem
            // 
            this.loadinjcorrToolStripMenuItem.Name = "loadinjcorrToolStripMenuItem";
            this.loadinjcorrToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.loadinjcorrToolStripMenuItem.Text = "負荷増量マップ読込";
            this.loadinjcorrToolStripMenuItem.Click += new System.EventHandler(this.loadinjcorrToolStripMenuItem_Click);
            // 
            // loadinjmapToolStripMenuItem
            // 
            this.loadinjmapToolStripMenuItem.Name = "loadinjmapToolStripMenuItem";
            this.loadinjmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.loadinjmapToolStripMenuItem.Text = "噴射基本マップ読込";
            this.loadinjmapToolStripMenuItem.Click += new System.EventHandler(this.loadinjmapToolStripMenuItem_Click);
            // 
            // loadcompmapToolStripMenuItem
            // 
            this.loadcompmapToolStripMenuItem.Name = "loadcompmapToolStripMenuItem";
            this.loadcompmapToolStripMenuItem.Size = new System.Drawing.Size(167, 22);
            this.loadcompmapToolStripMenuItem.Text = "FB補正マップ読込";
            this.loadcompmapToolStripMenuItem.Click += new System.EventHandler(this.loadcompmapToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.logToolStripMenuItem,
            this.ignitionToolStripMenuItem,
            this.injcorrToolStripMenuItem,
            this.injectionToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.viewToolStripMenuItem.Text = "表示(&V)";
            // 
            // logToolStripMenuItem
            // 
            this.logToolStripMenuItem.Name = "logToolStripMenuItem";
            this.logToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.logToolStripMenuItem.Text = "ログ(&L)";
            this.logToolStripMenuItem.Click += new System.EventHandler(this.ログToolStripMenuItem_Click);
            // 
            // injectionToolStripMenuItem
            // 
            this.injectionToolStripMenuItem.Name = "injectionToolStripMenuItem";
            this.injectionToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.injectionToolStripMenuItem.Text = "噴射基本マップ(&N)";
            this.injectionToolStripMenuItem.Click += new System.EventHandler(this.噴射マップToolStripMenuItem_Click);
            // 
            // ignitionToolStripMenuItem
            // 
            this.ignitionToolStripMenuItem.Name = "ignitionToolStripMenuItem";
            this.ignitionToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.ignitionToolStripMenuItem.Text = "点火マップ(&G)";
            this.ignitionToolStripMenuItem.Click += new System.EventHandler(this.ignitionToolStripMenuItem_Click);
            // 
            // injcorrToolStripMenuItem
            // 
            this.injcorrToolStripMenuItem.Name = "injcorrToolStripMenuItem";
            this.injcorrToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.injcorrToolStripMenuItem.Text = "負荷増量マップ(&C)";
            this.injcorrToolStripMenuItem.Click += new System.EventHandler(this.injcorrToolStripMenuItem_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(157, 9);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(53, 12);
            this.label13.TabIndex = 22;
            this.label13.Text = "表示頻度";
            // 
            // disprate
            // 
            this.disprate.Location = new System.Drawing.Point(216, 6);
            this.disprate.Name = "disprate";
            this.disprate.Size = new System.Drawing.Size(26, 19);
            this.disprate.TabIndex = 23;
            this.disprate.Text = "2";
            this.disprate.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.disprate.TextChanged += new System.EventHandler(this.disprate_TextChanged);
            // 
            // button10
            // 
            this.button10.Location = new System.Drawing.Point(470, 1);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(99, 23);
            this.button10.TabIndex = 30;
            this.button10.Text = "負荷マップ初期化";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);
            // 
            // Fmain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 443);
            this.Controls.Add(this.disprate);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.comboBox1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Fmain";
            this.Text = "ECU モニター";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Fmain_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
