/*
 * Wraps one Fmain for a test and drives it by calling its private handlers through reflection
 * instead of real input. Each App gets a fresh temporary folder as the current directory and, when
 * given an Ecu, starts it on the fixed port, selects that port and connects. Get reads any field
 * by name, Click and Tick call handlers with a null sender, and Dialog answers a modal file dialog
 * from a timer. Tests run one at a time because all of them share the one port path and the
 * process-wide current directory. Dispose undoes everything, so each App belongs in a using block.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using EcuStandIn;
using WindowsFormsApplication1;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace EcuMonitor.Tests
{
    /// <summary>Fmain as Program.Main builds it, in a folder of its own, driven through its handlers.</summary>
    public class App : IDisposable
    {
        public const string Port = "/dev/ttyUSB0";
        /// <summary>
        /// Private and public instance members alike; static members are not found with these
        /// flags.
        /// </summary>
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public readonly Fmain Main;
        public readonly Ecu Ecu;
        public readonly string Dir;

        public App(Ecu ecu = null)
        {
            Dir = Path.Combine(Path.GetTempPath(), "ecutest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // Files the form writes by relative path, such as the dated log and the ini file, and
            // the map files the tests write, land in this folder.
            Environment.CurrentDirectory = Dir;
            Ecu = ecu;
            // The link exists before the form is built; with no Ecu the form stays unconnected and
            // the tests work offline.
            if (Ecu != null) Ecu.Start(Port);
            Main = new Fmain();
            if (Ecu == null) return;
            Get<ComboBox>("comboBox1").SelectedItem = Port;
            Click("button1_Click");
            // Clicking button1 connects, and the five polls that follow run synchronously on this
            // thread.
            Tick(5);
        }

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, Any) == null) t = t.BaseType;
            return (T)t.GetField(name, Any).GetValue(o);
        }

        public T Get<T>(string name)
        {
            return Get<T>(Main, name);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, Any).Invoke(o, args);
        }

        public void Click(string handler)
        {
            // Handlers get a null sender and empty arguments.
            Call(Main, handler, null, EventArgs.Empty);
        }

        public void Tick(int n = 1)
        {
            // Each call runs one poll directly, with no wait for the real timer.
            for (int i = 0; i < n; i++) Click("timer1_Tick");
        }

        public string Text(string control)
        {
            return Get<Control>(control).Text;
        }

        /// <summary>Types text into a parameter field and presses Enter.</summary>
        public void Enter(string field, string text)
        {
            Get<TextBox>(field).Text = text;
            // Only the Enter key is simulated; typing alone sends nothing.
            Call(Main, field + "_KeyUp", null, new KeyEventArgs(Keys.Enter));
        }

        /// <summary>Types a value into a cell of an edit window, as the grid's end of edit.</summary>
        public static void EditCell(Finjmapedit edit, int r, int a, object value)
        {
            // Map cell (r, a) sits in grid row r, column a + 1, the same offset that CellColor
            // uses.
            Get<DataGridView>(edit, "dataGridView1")[a + 1, r].Value = value;
            // Setting Value does not run the handler, so the end-of-edit handler is called by
            // hand.
            Call(edit, "dataGridView1_CellEndEdit", null, new DataGridViewCellEventArgs(a + 1, r));
        }

        public static System.Drawing.Color CellColor(Finjmapedit edit, int r, int a)
        {
            return Get<DataGridView>(edit, "dataGridView1")[a + 1, r].Style.BackColor;
        }

        /// <summary>Clicks a menu item whose handler opens a file dialog, and answers the dialog with path.</summary>
        public void Dialog(string dialog, string path, string handler)
        {
            FileDialog d = Get<FileDialog>(dialog);
            d.InitialDirectory = Dir;
            // ShowDialog blocks inside the handler, so this Windows Forms timer fires in the
            // dialog's own message loop.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // Stopped first so that it fires only once.
                timer.Stop();
                Get<ComboBox>(d, "fileNameComboBox").Text = path;
                Get<Button>(d, "openSaveButton").PerformClick();
            };
            timer.Start();
            Click(handler);
        }

        public void Dispose()
        {
            // button1 toggles, so it is clicked only while the port is open; a click on a closed
            // port would try to connect.
            if (Get<System.IO.Ports.SerialPort>("serialPort1").IsOpen) Click("button1_Click");
            Get<Timer>("timer1").Enabled = false;
            Main.Dispose();
            // Disposing the Ecu ends socat, which removes the port link.
            if (Ecu != null) Ecu.Dispose();
            // Leave the folder before it is deleted recursively.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Dir, true);
        }
    }
}
