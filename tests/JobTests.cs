/*
 * Drives the form through its commands while it is connected to an Ecu and checks both ends: the
 * parameters and map cells the Ecu holds afterwards, and what the form's fields, views and edit
 * windows show. The tests cover parameter entry, map editing, the reset and flag commands, the
 * feedback correction, the colours that trace the operating point, saving and loading each map
 * file, and the window layout written to the ini file. Many expected numbers come from the Ecu
 * defaults, such as 6500 for an injection cell in column 0 (500 + 25 * 240).
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using EcuStandIn;
using WindowsFormsApplication1;
using Xunit;

namespace EcuMonitor.Tests
{
    public class JobTests
    {
        [Fact]
        public void ParametersAreSentOnEnterAndKnockSensitivityStaysAtOrAbove100()
        {
            using (var app = new App(new Ecu()))
            {
                app.Enter("RevLimit", "6500");
                Assert.Equal("6500", app.Text("RevLimit"));
                Assert.Equal(6500, app.Ecu.Param[0x4c]);
                app.Enter("AccelComp", "170");
                Assert.Equal("170", app.Text("AccelComp"));
                Assert.Equal(170, app.Ecu.Param[0x53]);
                // A non-number is expected not to be sent: 0x51 keeps its default 32.
                app.Enter("Dwell", "abc");
                Assert.Equal(32, app.Ecu.Param[0x51]);

                // Knock sensitivity is checked in the form's KNOCKSENS, not in the Ecu; 90 (below
                // 100) and a non-number are both refused and the box returns to 130.
                app.Enter("Sens", "130");
                Assert.Equal(130u, app.Get<uint>("KNOCKSENS"));
                app.Enter("Sens", "90");
                Assert.Equal("130", app.Text("Sens"));
                app.Enter("Sens", "x");
                Assert.Equal("130", app.Text("Sens"));
            }
        }

        // edit window, view, value typed, what the stand-in holds, what the view holds
        public static object[][] Edits =
        {
            new object[] { "finjmapedit", "finjmap", 12345u, 12345, 12345u },
            new object[] { "fignmapedit", "fignmap", 25u, 25, 25u },
            new object[] { "finjcorrmapedit", "finjcorrmap", 125u, 118, 130u },
        };

        [Theory, MemberData(nameof(Edits))]
        public void MapEditWhileConnectedReachesTheEcu(string edit, string view, uint typed, int held, uint shown)
        {
            using (var app = new App(new Ecu()))
            {
                App.EditCell(app.Get<Finjmapedit>(edit), 7, 11, typed.ToString());
                app.Tick();
                // Only checks that the value reached one of the three Ecu maps at (7, 11); a typed
                // correction of 125 is expected to be held as 118 and read back as 130 by the
                // view.
                int[] ecu = { app.Ecu.InjMap[7, 11], app.Ecu.IgnMap[7, 11], app.Ecu.CorrMap[7, 11] };
                Assert.Contains(held, ecu);
                Assert.Equal(shown, app.Get<Finjmap>(view).readmap(7, 11));
                Assert.Equal(typed, app.Get<Finjmapedit>(edit).getmap(7, 11));
            }
        }

        [Fact]
        public void EcuCommandsAreCarriedOutAndShownAfterReconnect()
        {
            var ecu = new Ecu();
            // Bit 0x200 is expected to be reported as an O2 sensor fault; in the Ecu only command
            // 0x48 clears it (mask 0xe00).
            ecu.Status |= 0x200;
            using (var app = new App(ecu))
            {
                App.EditCell(app.Get<Finjmapedit>("finjmapedit"), 0, 0, "9999");
                App.EditCell(app.Get<Finjmapedit>("fignmapedit"), 0, 0, "44");
                App.EditCell(app.Get<Finjmapedit>("finjcorrmapedit"), 0, 0, "120");
                app.Tick();
                // The rev limit is changed here so that its reset can be seen later.
                app.Enter("RevLimit", "6500");
                app.Tick(5);
                Assert.Contains("O2センサー異常", app.Text("textBox1"));

                // After these five buttons every changed value is expected back at its default:
                // 7200 for the rev limit, 6500 for injection (0, 0), 0 for ignition (0, 0) from 10
                // + 0 - 240 / 24, and a correction of 100, shown as 147. The O2 fault is also
                // gone.
                foreach (string button in new[] { "button2_Click", "button3_Click", "button4_Click", "button5_Click", "button10_Click" })
                {
                    app.Click(button);
                    app.Tick(10);
                }
                Assert.Equal("7200", app.Text("RevLimit"));
                Assert.DoesNotContain("O2センサー異常", app.Text("textBox1"));
                Assert.Equal(6500u, app.Get<Finjmap>("finjmap").readmap(0, 0));
                Assert.Equal(6500u, app.Get<Finjmapedit>("finjmapedit").getmap(0, 0));
                Assert.Equal(0u, app.Get<Finjmapedit>("fignmapedit").getmap(0, 0));
                Assert.Equal(147u, app.Get<Finjmapedit>("finjcorrmapedit").getmap(0, 0));

                var box = app.Get<CheckBox>("checkBox1");
                // The click sends the set command (0x41 sets 0x80). The box is then unchecked
                // without its handler, and ten polls are expected to check it again from STATUS,
                // so the box follows the Ecu rather than its own state.
                box.Checked = true;
                app.Click("checkBox1_Click");
                box.Checked = false;
                app.Tick(10);
                Assert.True(box.Checked);
                Assert.Equal(0x80u, app.Ecu.Status & 0x80);
                box.Checked = false;
                app.Click("checkBox1_Click");
                app.Tick(10);
                Assert.False(box.Checked);
                Assert.Equal(0u, app.Ecu.Status & 0x80);
            }
        }

        [Fact]
        public void FeedbackCorrectionIsReadLoadedAndApplied()
        {
            var ecu = new Ecu();
            // CompMap holds percents: 90 and 110 scale two cells, the 0 at (4, 6) is expected to
            // leave its 5000 unchanged, and cells at 100 keep their value.
            ecu.CompMap[2, 3] = 90;
            ecu.CompMap[4, 5] = 110;
            ecu.CompMap[4, 6] = 0;
            ecu.InjMap[4, 6] = 5000;
            using (var app = new App(ecu))
            {
                // Applying before reading is refused with a request to read the correction map
                // first, and InjMap[4, 0] stays at its default 6500.
                app.Click("button8_Click");
                Assert.Contains("補正マップを読み込んでから噴射補正適用ボタンを押してください", app.Text("textBox2"));
                Assert.Equal(6500, ecu.InjMap[4, 0]);

                app.Click("button6_Click");
                app.Tick();
                // Row 2 is labelled 1500 rpm, in line with Disp's row index Rpm / 500 - 1; its
                // fourth value is the 90 set at (2, 3).
                Assert.Contains("/*1500*/ 100,100,100, 90,", app.Text("textBox2"));

                // Taken before applying, so Corrected works from the old values.
                uint inj23 = ecu.InjMap[2, 3], inj45 = ecu.InjMap[4, 5], inj11 = ecu.InjMap[1, 1];
                app.Click("button8_Click");
                Assert.Equal(Corrected(inj23, 90), ecu.InjMap[2, 3]);
                Assert.Equal(Corrected(inj45, 110), ecu.InjMap[4, 5]);
                Assert.Equal(5000, ecu.InjMap[4, 6]);
                Assert.Equal(6500, ecu.InjMap[4, 0]);
                // An applied cell is expected to be reset to 100 in CompMap.
                Assert.Equal(100, ecu.CompMap[2, 3]);
                Assert.Equal(ecu.InjMap[4, 5], (int)app.Get<Finjmap>("finjmap").readmap(4, 5));
                Assert.Equal(ecu.InjMap[4, 5], (int)app.Get<Finjmapedit>("finjmapedit").getmap(4, 5));

                // Value i of the 400 is cell (i / 25, i % 25), so 26 is cell (1, 1).
                File.WriteAllText("fb.cmp", string.Join(",", Enumerable.Range(0, 400).Select(i => i == 26 ? "80" : "100")));
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "fb.cmp"), "loadcompmapToolStripMenuItem_Click");
                Assert.Equal(80, ecu.CompMap[1, 1]);
                var edit = app.Get<Finjmapedit>("finjmapedit");
                // Grid column 2, row 1 is map cell (1, 1) with the column offset of EditCell; F1
                // on it is expected to apply that cell's correction.
                App.Call(edit, "dataGridView1_CellEnter", null, new DataGridViewCellEventArgs(2, 1));
                App.Call(edit, "dataGridView1_KeyUp", null, new KeyEventArgs(Keys.F1));
                app.Tick();
                Assert.Equal(Corrected(inj11, 80), ecu.InjMap[1, 1]);
                Assert.Equal(100, ecu.CompMap[1, 1]);

                // the ECU falls silent during an upload: the rest is skipped, not reported as done
                ecu.Stop();
                // With the poll timer off, only the upload talks to the stopped Ecu.
                app.Get<Timer>("timer1").Enabled = false;
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "fb.cmp"), "loadcompmapToolStripMenuItem_Click");
                Assert.EndsWith("通信タイムアウト\r\n" + new string('.', 15), app.Text("textBox2"));
                Assert.Equal("接続", app.Text("button1"));
            }
            // With no Ecu the loaded file is only shown; its first row, labelled 500 rpm, holds
            // the 77s of indexes 0 to 24.
            using (var app = new App())
            {
                File.WriteAllText("fb.cmp", string.Join(",", Enumerable.Range(0, 400).Select(i => i < 25 ? "77" : "100")));
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "fb.cmp"), "loadcompmapToolStripMenuItem_Click");
                Assert.Contains("/* 500*/  77, 77,", app.Text("textBox2"));
            }
        }

        static uint Corrected(uint inj, byte percent)
        {
            // The percent is divided by 100 and multiplied in float, and the cast to uint
            // truncates; 6500 at 100 stays 6500.
            return (uint)((float)inj * ((float)percent / 100f));
        }

        [Fact]
        public void MapTraceColoursReadCellsRedOnKnockAndClears()
        {
            var ecu = new Ecu();
            // At rpm 3000 and load 100, Disp reports rows 5 and 6 (3000 / 500 - 1) and columns 14
            // and 15 ((240 - 100) / 10). It also sends the ignition value of (5, 14), here 60, as
            // the knock value.
            ecu.IgnMap[5, 14] = 60;
            string[] grids = { "finjmapedit", "fignmapedit", "finjcorrmapedit" };
            using (var app = new App(ecu))
            {
                app.Tick(3);
                app.Click("button7_Click");
                foreach (string g in grids)
                {
                    var edit = app.Get<Finjmapedit>(g);
                    // Both reported cells are expected to be red after button7 in all three grids,
                    // and a cell outside them white.
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), App.CellColor(edit, 5, 14).ToArgb());
                    Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), App.CellColor(edit, 6, 15).ToArgb());
                    Assert.Equal(Color.White.ToArgb(), App.CellColor(edit, 7, 14).ToArgb());
                }
                app.Click("button9_Click");
                foreach (string g in grids)
                    Assert.Equal(Color.White.ToArgb(), App.CellColor(app.Get<Finjmapedit>(g), 5, 14).ToArgb());

                // With knock down to 16 and checkBox2 on, the cell is expected in a green shade:
                // full green, with equal red and blue below 255.
                ecu.IgnMap[5, 14] = 16;
                app.Get<CheckBox>("checkBox2").Checked = true;
                app.Tick(5);
                foreach (string g in grids)
                {
                    Color c = App.CellColor(app.Get<Finjmapedit>(g), 5, 14);
                    Assert.True(c.G == 255 && c.R == c.B && c.R < 255, c.ToString());
                }
            }
        }

        // save item, load item, file, stand-in map, view or edit window read back
        public static object[][] Files =
        {
            new object[] { "saveinjmapToolStripMenuItem_Click", "loadinjmapToolStripMenuItem_Click", "m.inj", 0 },
            new object[] { "saveignmapToolStripMenuItem_Click", "loadignmapToolStripMenuItem_Click", "m.ign", 1 },
            new object[] { "saveinjcorrmapToolStripMenuItem_Click", "loadinjcorrToolStripMenuItem_Click", "m.cor", 2 },
            new object[] { "savecompmapToolStripMenuItem_Click", "loadcompmapToolStripMenuItem_Click", "m.cmp", 3 },
        };

        [Theory, MemberData(nameof(Files))]
        public void SavedMapLoadsBackAndReachesTheEcu(string save, string load, string file, int map)
        {
            var ecu = new Ecu();
            // InjMap holds ushort values, so slot 0 is null and held reads InjMap itself for map
            // 0.
            byte[,] map8 = new[] { null, ecu.IgnMap, ecu.CorrMap, ecu.CompMap }[map];
            // Injection values reach at most 1000 + 17 * 15 * 24 = 7120; corrections alternate
            // between 100 and 118; the other maps get values from 40 to 99.
            Func<int, int, int> pattern = (r, a) => map == 0 ? 1000 + 17 * r * a : map == 2 ? (r + a) % 2 == 0 ? 100 : 118 : 40 + (r * a) % 60;
            Func<int, int, int> held = (r, a) => map == 0 ? ecu.InjMap[r, a] : map8[r, a];
            for (int r = 0; r < 16; r++)
                for (int a = 0; a < 25; a++)
                {
                    if (map == 0) ecu.InjMap[r, a] = (ushort)pattern(r, a);
                    else map8[r, a] = (byte)pattern(r, a);
                }
            using (var app = new App(ecu))
            {
                app.Click("button6_Click");
                app.Tick();
                app.Dialog("saveFileDialog1", Path.Combine(app.Dir, file), save);
                Assert.StartsWith("\r\n/* ", File.ReadAllText(file));

                // The Ecu goes back to its defaults, so matching the pattern after the load proves
                // that the file was uploaded.
                ecu.InjDefaults();
                ecu.IgnDefaults();
                ecu.CorrDefaults();
                for (int r = 0; r < 16; r++)
                    for (int a = 0; a < 25; a++)
                        ecu.CompMap[r, a] = 100;
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, file), load);
                for (int r = 0; r < 16; r++)
                    for (int a = 0; a < 25; a++)
                        Assert.Equal(pattern(r, a), held(r, a));
                Assert.DoesNotContain("ファイルの内容がおかしいようです", app.Text("textBox2"));
                if (map == 0) Assert.Equal((uint)pattern(15, 24), app.Get<Finjmap>("finjmap").readmap(15, 24));
                if (map == 1) Assert.Equal((uint)pattern(15, 24), app.Get<Finjmap>("fignmap").readmap(15, 24));
                // pattern(15, 24) is 118 for corrections, since 15 + 24 is odd, and the edit
                // window is expected to show it as 125.
                if (map == 2) Assert.Equal(125u, app.Get<Finjmapedit>("finjcorrmapedit").getmap(15, 24));

                // a short file is reported, reaches not the ECU, and the views read its map back
                File.WriteAllText("short" + file, string.Join(",", Enumerable.Repeat("120", 30)));
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "short" + file), load);
                Assert.Contains("ファイルの内容がおかしいようです", app.Text("textBox2"));
                for (int r = 0; r < 16; r++)
                    for (int a = 0; a < 25; a++)
                        Assert.Equal(pattern(r, a), held(r, a));
                app.Tick(5);
                uint[] shown = { app.Get<Finjmap>("finjmap").readmap(0, 0), app.Get<Finjmap>("fignmap").readmap(0, 0),
                                 app.Get<Finjmapedit>("finjcorrmapedit").getmap(0, 0), app.Get<byte[,]>("InjCompMap")[0, 0] };
                // Each view is expected to hold the Ecu's unchanged map: 1000 at (0, 0) for
                // injection and 40 for ignition and compensation, while a held correction of 100
                // shows as 147.
                Assert.Equal(map == 2 ? 147u : (uint)pattern(0, 0), shown[map]);
            }
        }

        [Fact]
        public void WindowLayoutIsWrittenOnCloseAndReadBack()
        {
            using (var app = new App(new Ecu()))
            {
                app.Click("ignitionToolStripMenuItem_Click");
                var view = app.Get<Finjmap>("fignmap");
                view.Location = new Point(123, 45);
                view.Size = new Size(400, 222);
                // The closing handler is called directly and writes the ini file.
                App.Call(app.Main, "Fmain_FormClosing", null, new FormClosingEventArgs(CloseReason.UserClosing, false));
                string[] ini = File.ReadAllLines("ECU モニター.ini");
                Assert.Equal(40, ini.Length);
                // The ini file is expected to have 40 lines, with the port on the 33rd.
                Assert.Equal(App.Port, ini[32]);

                // A second form built in the same folder reads the layout back.
                var again = new Fmain();
                var view2 = App.Get<Finjmap>(again, "fignmap");
                Assert.Equal(new Point(123, 45), view2.Location);
                Assert.Equal(new Size(400, 222), view2.Size);
                Assert.True(view2.Visible);
                Assert.False(App.Get<Finjmap>(again, "finjmap").Visible);
                Assert.Equal(App.Port, App.Get<ComboBox>(again, "comboBox1").SelectedItem);
                // App tears down only its own form, so this one is stopped and disposed here.
                App.Get<System.Windows.Forms.Timer>(again, "timer1").Enabled = false;
                again.Dispose();
                view2.Close();
            }
        }
    }
}
