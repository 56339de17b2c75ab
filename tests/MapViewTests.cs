/*
 * Works the map views and edit windows with no Ecu connected. It checks that an edited cell
 * reaches its view, that a closed view reopens from the menu, that a loaded file shows in both
 * windows, and that a malformed file is reported.
 */
using System.IO;
using System.Linq;
using WindowsFormsApplication1;
using Xunit;

namespace EcuMonitor.Tests
{
    public class MapViewTests
    {
        // menu handler, view, edit window, value typed, value the view holds
        public static object[][] Maps =
        {
            new object[] { "噴射マップToolStripMenuItem_Click", "finjmap", "finjmapedit", 12345u, 12345u },
            new object[] { "ignitionToolStripMenuItem_Click", "fignmap", "fignmapedit", 42u, 42u },
            new object[] { "injcorrToolStripMenuItem_Click", "finjcorrmap", "finjcorrmapedit", 130u, 125u },
        };

        [Theory, MemberData(nameof(Maps))]
        public void EditedCellAppearsInViewAndClosedViewReopens(string menu, string view, string edit, uint typed, uint shown)
        {
            using (var app = new App())
            {
                var v = app.Get<Finjmap>(view);
                var e = app.Get<Finjmapedit>(edit);
                app.Click(menu);
                // One menu item is expected to open both the view and the edit window; a typed
                // correction of 130 shows as 125 in the view.
                Assert.True(v.Visible && e.Visible);
                App.EditCell(e, 4, 9, typed.ToString());
                app.Tick();
                Assert.Equal(shown, v.readmap(4, 9));

                // Close is expected to hide the view without disposing it, so the menu shows the
                // same instance again.
                v.Close();
                Assert.False(v.Visible);
                Assert.False(v.IsDisposed);
                app.Click(menu);
                Assert.True(v.Visible);
            }
        }

        [Fact]
        public void LoadedFileShowsInViewAndEditAndBadFileIsReported()
        {
            using (var app = new App())
            {
                var values = Enumerable.Range(0, 400).Select(i => (i * 37 % 50).ToString());
                File.WriteAllText("map.ign", "/* 点火マップ */\r\n" + string.Join(",", values));
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "map.ign"), "loadignmapToolStripMenuItem_Click");
                // Cell (1, 2) is value 27, and 27 * 37 % 50 = 999 % 50 = 49; the comment line
                // before the values is accepted.
                Assert.Equal(1u * 37 * 27 % 50, app.Get<Finjmap>("fignmap").readmap(1, 2));
                Assert.Equal(1u * 37 * 27 % 50, app.Get<Finjmapedit>("fignmapedit").getmap(1, 2));
                // a load-correction map not yet read holds zeros: it saves and loads back
                app.Dialog("saveFileDialog1", Path.Combine(app.Dir, "zero.cor"), "saveinjcorrmapToolStripMenuItem_Click");
                Assert.Contains("/* 500*/   0,  0,", File.ReadAllText("zero.cor"));
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "zero.cor"), "loadinjcorrToolStripMenuItem_Click");
                // Zeros loaded back are expected to show as 255 in the view.
                Assert.Equal(255u, app.Get<Finjmap>("finjcorrmap").readmap(0, 0));
                Assert.DoesNotContain("ファイルの内容がおかしいようです", app.Text("textBox2"));

                // A non-number among four values is expected to be reported.
                File.WriteAllText("bad.ign", "1,2,x,4");
                app.Dialog("openFileDialog1", Path.Combine(app.Dir, "bad.ign"), "loadignmapToolStripMenuItem_Click");
                Assert.Contains("ファイルの内容がおかしいようです", app.Text("textBox2"));
            }
        }
    }
}
