namespace WindowsFormsApplication1.Properties {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode, CompilerGenerated]
    internal class Resources {
        private static ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager {
            get {
                if (resourceMan == null) {
                    ResourceManager manager = new ResourceManager("WindowsFormsApplication1.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
namespace WindowsFormsApplication1 {
    using System;
    using System.Windows.Forms;

    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Fmain());
        }
    }
}
namespace WindowsFormsApplication1.Properties {
    using System;
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Drawing;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings) SettingsBase.Synchronized(new Settings());

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [UserScopedSetting, DefaultSettingValue("0, 0"), DebuggerNonUserCode]
        public Point location {
            get {
                return (Point) this["location"];
            }
            set {
                this["location"] = value;
            }
        }

        [UserScopedSetting, DefaultSettingValue("483, 443"), DebuggerNonUserCode]
        public Size size {
            get {
                return (Size) this["size"];
            }
            set {
                this["size"] = value;
            }
        }
    }
}
namespace WindowsFormsApplication1 {
    using System;
    using System.Windows.Forms;

    public class Flogging : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBox1;

        public bool logging = false;
        public bool IsOpen = false;
        string filename = DateTime.Now.ToString("yyyyMMdd") + ".log";
        int step = 5;
        System.Drawing.Bitmap img = new System.Drawing.Bitmap(640, 270);
        System.Drawing.Bitmap label = new System.Drawing.Bitmap(200, 270);
        System.Drawing.Bitmap screen = new System.Drawing.Bitmap(640, 270);

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        public uint rpm;
        public uint air;
        public uint inj;
        public uint ign;
        public uint o2;
        public uint knock;
        public uint speed;
        public uint distance;
        uint rpm_ = 0;
        uint air_ = 0;
        uint inj_ = 0;
        uint ign_ = 0;
        uint o2_ = 0;
        uint knock_ = 0;
        uint speed_ = 0;
        public int water_temp;
        public int air_temp;
        public int oil_temp;
        int water_temp_ = 0;
        int air_temp_ = 0;
        int oil_temp_ = 0;

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(382, 271);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Flogging
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 271);
            this.Controls.Add(this.pictureBox1);
            this.MaximumSize = new System.Drawing.Size(640, 308);
            this.Name = "Flogging";
            this.Text = "ログ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.logging_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }
#endregion
        public Flogging()
        {
            InitializeComponent();
        }

        /// <summary>
        /// データを更新する。
        /// </summary>
        public void update()
        {
            if (this.Visible)
            {
                draw();
            }
            if (logging)
            {
                System.IO.File.AppendAllText(filename, DateTime.Now.ToString("HHmmss") + "," +
                                                       speed.ToString("D") + "," +
                                                       distance.ToString("D") + "," +
                                                       rpm.ToString("D") + "," +
                                                       air.ToString("D") + "," +
                                                       inj.ToString("D") + "," +
                                                       ign.ToString("D") + "," +
                                                       o2.ToString("D") + "," +
                                                       knock.ToString("D") + "," +
                                                       water_temp.ToString("D") + "," +
                                                       air_temp.ToString("D") + "," +
                                                       oil_temp.ToString("D") +
                                                       "\r\n");

            }
        }
        /// <summary>
        /// データを描写する。
        /// </summary>
        void draw()
        {
            System.Drawing.Graphics g1 = System.Drawing.Graphics.FromImage(screen);
            System.Drawing.Graphics g2 = System.Drawing.Graphics.FromImage(img);
            System.Drawing.Graphics g3 = System.Drawing.Graphics.FromImage(label);
            System.Drawing.Font ft = new System.Drawing.Font("MS UI Gothic", 9, System.Drawing.FontStyle.Regular);

            g3.FillRectangle(System.Drawing.Brushes.White, 0, 0, 200, 480);//文字等をクリア。
            using (System.Drawing.Bitmap copy = new System.Drawing.Bitmap(img)) g2.DrawImage(copy, step, 0);//画像を右にスクロール。
            //データをクリア。
            g2.FillRectangle(System.Drawing.Brushes.White, 0, 0, step, 480);
            //スクロールの線。
            g2.DrawLine(System.Drawing.Pens.LightGray, 0, 0, 0, 480);
            //RPM・・・0xffffの場合最上段。
            g2.DrawLine(System.Drawing.Pens.Black, 0, 255 - (int)rpm / 35, step, 255 - (int)rpm_ / 35);
            //吸気量・・・この値の場合最下段。
            g2.DrawLine(System.Drawing.Pens.Brown, 0, (float)air, step, (float)air_);
            //インジェクタ・・・0xffffの場合最上段。
            g2.DrawLine(System.Drawing.Pens.Red, 0, 255 - (int)inj / 117, step, 255 - (int)inj_ / 117);
            //点火時期・・・値は0-45。
            g2.DrawLine(System.Drawing.Pens.Orange, 0, 255 - (int)ign * 5, step, 255 - (int)ign_ * 5);
            //O2・・・最上段が23%。最下段が100%で表示。
            g2.DrawLine(System.Drawing.Pens.LightSeaGreen, 0, 255 - (float)o2 / (60f / 255), step, 255 - (float)o2_ / (60f / 255));
            //ノック・・・0xffffが最上段。
            g2.DrawLine(System.Drawing.Pens.Green, 0, (float)(255 - knock), step, (float)(255 - knock_));
            //水温・・・この値が最下段。
            g2.DrawLine(System.Drawing.Pens.Blue, 0, (float)(205 - water_temp), step, (float)(205 - water_temp_));
            //吸気温・・
            g2.DrawLine(System.Drawing.Pens.Purple, 0, (float)(205 - air_temp), step, (float)(205 - air_temp_));
            //油温・・・
            g2.DrawLine(System.Drawing.Pens.DimGray, 0, (float)(205 - oil_temp), step, (float)(205 - oil_temp_));
            //車速・・・速度を時速に換算。時速100km = デジタル値60
            g2.DrawLine(System.Drawing.Pens.OrangeRed, 0, (float)(255 - speed), step, (float)(255 - speed_));
            //文字とか。
            g3.DrawString("吸気量 " + air.ToString("D"), ft, System.Drawing.Brushes.Brown, 0, (float)air);
            g3.DrawString("噴射 " + inj.ToString("D"), ft, System.Drawing.Brushes.Red, 0, (float)(255 - (int)inj / 117));
            g3.DrawString("BTDC " + ign.ToString("D"), ft, System.Drawing.Brushes.Orange, 0, (float)(255 - (int)ign * 5));
            g3.DrawString("O2 " + o2.ToString("D"), ft, System.Drawing.Brushes.LightSeaGreen, 0, (float)(255 - (float)o2 / (60f / 255)));
            g3.DrawString("knock " + knock.ToString("D"), ft, System.Drawing.Brushes.Green, 0, (float)(255 - knock));
            g3.DrawString("水温 " + water_temp.ToString("D"), ft, System.Drawing.Brushes.Blue, 0, (float)(205 - water_temp));
            g3.DrawString("吸気温 " + air_temp.ToString("D"), ft, System.Drawing.Brushes.Purple, 0, (float)(205 - air_temp));
            g3.DrawString("油温 " + oil_temp.ToString("D"), ft, System.Drawing.Brushes.DimGray, 0, (float)(205 - oil_temp));
            g3.DrawString(speed.ToString("D") + " km/h", ft, System.Drawing.Brushes.OrangeRed, 0, 255 - speed);
            g3.DrawString(rpm.ToString("D") + " RPM", ft, System.Drawing.Brushes.Black, 0, (float)(255 - (int)rpm / 35));
            label.MakeTransparent(System.Drawing.Color.White);//白地を別ピクチャーに。
            g1.DrawImage(img, 0, 0);//ログ描写。
            g1.DrawImage(label, 0, 0);//文字描写。
            pictureBox1.Image = screen;
            //破棄する。
            g2.Dispose();
            g3.Dispose();
            g1.Dispose();
            ft.Dispose();
            //差分を記録
            rpm_ = rpm;
            air_ = air;
            inj_ = inj;
            ign_ = ign;
            o2_ = o2;
            knock_ = knock;
            water_temp_ = water_temp;
            air_temp_ = air_temp;
            oil_temp_ = oil_temp;
            speed_ = speed;
        }
        /// <summary>
        /// ログを有効にする。
        /// </summary>
        public void logenabled(bool a)
        {
            if (a)
            {
                System.IO.File.AppendAllText(filename, "\r\n" + DateTime.Now.ToString() + "\r\nHHmmss,速度,距離,回転数,吸気量,噴射量,点火時期,O2,ノック,水温,吸気温,油温\r\n");
                logging = true;
            }
            else
            {
                logging = false;
            }
        }
        private void logging_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
    }
}
namespace WindowsFormsApplication1 {
    using System;
    using System.Windows.Forms;

    public class Finjmapedit : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.DataGridView dataGridView1;

        public volatile int idx_r;
        public volatile int idx_a;
        public volatile uint val;
        public volatile bool changed = false;
        public volatile bool autoedit = false;
        public volatile int forcus_r;
        public volatile int forcus_a;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(0, 0);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowTemplate.Height = 21;
            this.dataGridView1.Size = new System.Drawing.Size(443, 285);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dataGridView1_ColumnWidthChanged);
            this.dataGridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dataGridView1_KeyUp);
            // 
            // Finjmapedit
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(443, 285);
            this.Controls.Add(this.dataGridView1);
            this.Name = "Finjmapedit";
            this.Text = "噴射マップ[EDIT]";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Finjmapedit_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Finjmapedit()
        {
            InitializeComponent();
            //データグリッドビューの初期化。
            dataGridView1.ColumnCount = 26;
            dataGridView1.RowCount = 17;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.RowHeadersVisible = false;

            dataGridView1.Columns[0].Width = 40;
            dataGridView1.Columns[0].SortMode = DataGridViewColumnSortMode.NotSortable;
            //見出し。
            for (int i = 1; i < 26; i++)
            {
                dataGridView1.Columns[i].Name = ((25 - i) * 10).ToString("D");
                dataGridView1.Columns[i].Width = 40;
                dataGridView1.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            for (int i = 0; i < 16; i++)
            {
                dataGridView1.Rows[i].Cells[0].Value = string.Format("{0,4:D}",(i+1)*500);
                dataGridView1.Rows[i].Cells[0].ReadOnly = true;
            }
        }
        /// <summary>
        /// 指定したインデックスのカウント値を書き換える。
        /// </summary>
        public void setcount(int idx_r, int idx_a, byte count)
        {
            if (count == 255)
            {
                dataGridView1[idx_a + 1, idx_r].Style.BackColor = System.Drawing.Color.FromArgb(255, 0, 0);
            }
            else
            {
                dataGridView1[idx_a + 1, idx_r].Style.BackColor = System.Drawing.Color.FromArgb(255 - count, 255, 255 - count);
            }
        }
        /// <summary>
        /// タイトルを更新。
        /// </summary>
        public void settitle(string text)
        {
            this.Text = text;
        }
        /// <summary>
        /// マップを更新する。
        /// </summary>
        /// <param name="idx_r">行</param>
        /// <param name="idx_a">列</param>
        /// <param name="val">値</param>
        public void setmap(int idx_r, int idx_a, uint val)
        {
            dataGridView1.Rows[idx_r].Cells[idx_a + 1].Value = val;
        }
        /// <summary>
        /// 指定した噴射時間を取得する。
        /// </summary>
        /// <param name="r">r(0x00から0x0f)</param>
        /// <param name="a">a(0x00から0x19)</param>
        public uint getmap(int r, int a)
        {
            uint ret;
            if (uint.TryParse(Convert.ToString(dataGridView1.Rows[r].Cells[a + 1].Value), out ret))
            {
                return ret;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// 操作可能かどうかをセットする。
        /// </summary>
        /// <param name="a">true:操作可能</param>
        public void opeenabled(bool a)
        {
            dataGridView1.Enabled = a;
        }
        /// <summary>
        /// データグリッドビューの値が更新された時。
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            idx_r = e.RowIndex;
            idx_a = e.ColumnIndex - 1;

            uint ret;
            if (uint.TryParse(Convert.ToString(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value), out ret))
            {
                val = ret;
                changed = true;
            }
            else
            {
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
            }
        }
        /// <summary>
        /// キーが離された時。
        /// </summary>
        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                uint ret;
                if (uint.TryParse(Convert.ToString(dataGridView1.Rows[forcus_r].Cells[forcus_a + 1].Value), out ret))
                {
                    val = ret;
                    autoedit = true;
                }
                else
                {
                    dataGridView1.Rows[forcus_r].Cells[forcus_a + 1].Value = 0;
                }
            }
        }
        private void Finjmapedit_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = true;
            this.Hide();
        }
        /// <summary>
        /// セルがフォーカスされた時。
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            forcus_r = e.RowIndex;
            forcus_a = e.ColumnIndex - 1;
        }
        /// <summary>
        /// カラムの幅を変更された時、すべての列の幅を一緒にする。
        /// </summary>
        private void dataGridView1_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (e.Column.Index != 0)
            {
                for (int i = 1; i < 26; i++)
                {
                    dataGridView1.Columns[i].Width = dataGridView1.Columns[e.Column.Index].Width;
                }
            }
        }
        public void setcolumwidth(int a)
        {
            dataGridView1.Columns[1].Width = a;
        }
    }
}
