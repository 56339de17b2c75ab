/*
 * Shows a 16-row by 25-column grid of unsigned values as a heat map in a picture box that fills
 * the form. Callers store cells with setmap, set the focus fields, then call draw1 or draw2 to
 * repaint in red or orange. Each draw reuses one bitmap whose 600x256 size matches the client
 * area. Closing only hides the form, so the instance and its map can be shown again.
 */
namespace WindowsFormsApplication1 {
    using System;
    using System.Windows.Forms;

    public class Finjmap : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.PictureBox pictureBox1;

        /// <summary>
        /// Values at or above maxval get the full tint; smaller values shade linearly from white.
        /// </summary>
        public uint maxval = 0xffff;
        /// <summary>
        /// Row and column of the cell outlined in black; values outside 0..15 or 0..24 draw no
        /// outline.
        /// </summary>
        public int forcus_r;
        public int forcus_a;
        /// <summary>
        /// Indexed [row, column]; each cell is cw by ch pixels in img.
        /// </summary>
        uint[,] map = new uint[16, 25];
        const int cw = 24;
        const int ch = 16;
        System.Drawing.Bitmap img = new System.Drawing.Bitmap(25 * cw, 16 * ch);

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
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(600, 256);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // Finjmap
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 256);
            this.Controls.Add(this.pictureBox1);
            this.Name = "Finjmap";
            this.Text = "噴射マップ";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Finjmap_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        public Finjmap()
        {
            InitializeComponent();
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
        public void setmap(int r, int a, uint val)
        {
            // Indices are checked only by the array, so values out of range throw.
            map[r, a] = val;
        }
        /// <summary>
        /// マップの値を取得する。
        /// </summary>
        public uint readmap(int r, int a)
        {
            return map[r, a];
        }
        /// <summary>
        /// マップを赤で描写する。r1,r2,a1,a2はECUが補間中のセル。
        /// </summary>
        public void draw1(uint r1, uint r2, uint a1, uint a2)
        {
            draw(r1, r2, a1, a2, System.Drawing.Color.Red);
        }
        /// <summary>
        /// マップを橙で描写する(点火マップ)。
        /// </summary>
        public void draw2(uint r1, uint r2, uint a1, uint a2)
        {
            draw(r1, r2, a1, a2, System.Drawing.Color.Orange);
        }
        /// <summary>
        /// 各セルをmaxvalに対する割合の濃さで塗り、補間中のセルを青、フォーカスされたセルを黒で囲む。
        /// </summary>
        void draw(uint r1, uint r2, uint a1, uint a2, System.Drawing.Color c)
        {
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(img);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Blue, 2);
            int r, a, lv;

            for (r = 0; r < 16; r++)
            {
                for (a = 0; a < 25; a++)
                {
                    // Example: with maxval 0xffff and a value of 0x8000, lv is 32768*255/65535 =
                    // 127 by integer division.
                    lv = (int)(Math.Min(map[r, a], maxval) * 255 / maxval);
                    // Each channel moves from 255 toward the colour's channel as lv grows; red at
                    // lv 127 gives (255, 128, 128).
                    System.Drawing.SolidBrush br = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(
                        255 - lv * (255 - c.R) / 255, 255 - lv * (255 - c.G) / 255, 255 - lv * (255 - c.B) / 255));
                    g.FillRectangle(br, a * cw, r * ch, cw, ch);
                    g.DrawRectangle(System.Drawing.Pens.LightGray, a * cw, r * ch, cw, ch);
                    br.Dispose();
                }
            }
            // Outlines all four pairings of r1/r2 with a1/a2, inset one pixel so the grid lines
            // stay visible.
            foreach (uint rr in new uint[] { r1, r2 })
            {
                foreach (uint aa in new uint[] { a1, a2 })
                {
                    g.DrawRectangle(pen, aa * cw + 1, rr * ch + 1, cw - 2, ch - 2);
                }
            }
            if (forcus_r >= 0 && forcus_r < 16 && forcus_a >= 0 && forcus_a < 25)
            {
                g.DrawRectangle(System.Drawing.Pens.Black, forcus_a * cw, forcus_r * ch, cw - 1, ch - 1);
            }
            pictureBox1.Image = img;
            // The image reference is unchanged after the first draw, so the repaint has to be
            // requested explicitly.
            pictureBox1.Invalidate();
            pen.Dispose();
            g.Dispose();
        }
        private void Finjmap_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close keeps the form and its map alive for the next Show.
            e.Cancel = true;
            this.Hide();
        }
    }
}
