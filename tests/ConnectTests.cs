/*
 * Checks connecting to and disconnecting from an Ecu: the values the form reads on connect, what
 * it shows and logs after polling, and the two failure paths of a silent Ecu and a missing port.
 */
using System;
using System.IO;
using EcuStandIn;
using WindowsFormsApplication1;
using Xunit;

namespace EcuMonitor.Tests
{
    public class ConnectTests
    {
        [Fact]
        public void ConnectReadsParametersAndMaps()
        {
            var ecu = new Ecu();
            // Values set away from the Ecu defaults, so each assertion proves a read; Idle, by
            // contrast, keeps the default 850 of 0x4f.
            ecu.Param[0x4c] = 6800;
            ecu.Param[0x53] = 150;
            ecu.InjMap[3, 7] = 4321;
            ecu.IgnMap[15, 24] = 33;
            ecu.CorrMap[0, 0] = 118;
            using (var app = new App(ecu))
            {
                // 切断 (disconnect) is the button text while connected, and 接続 (connect) while not.
                Assert.Equal("切断", app.Text("button1"));
                Assert.Equal("6800", app.Text("RevLimit"));
                Assert.Equal("150", app.Text("AccelComp"));
                Assert.Equal("850", app.Text("Idle"));
                Assert.True(app.Get<System.Windows.Forms.TextBox>("RevLimit").Enabled);
                Assert.Equal(4321u, app.Get<Finjmap>("finjmap").readmap(3, 7));
                Assert.Equal(4321u, app.Get<Finjmapedit>("finjmapedit").getmap(3, 7));
                Assert.Equal(33u, app.Get<Finjmap>("fignmap").readmap(15, 24));
                // A held correction of 118 is expected to show as 125 in the edit window.
                Assert.Equal(125u, app.Get<Finjmapedit>("finjcorrmapedit").getmap(0, 0));
                app.Tick(5);
                Assert.Contains("回転数:3000 RPM", app.Text("textBox1"));
                // The log is named by today's date as yyyyMMdd and holds rpm and load as
                // ",3000,100,".
                Assert.Contains(",3000,100,", File.ReadAllText(DateTime.Now.ToString("yyyyMMdd") + ".log"));
                app.Get<System.Windows.Forms.TextBox>("disprate").Text = "5";
                // A display rate of 11 is expected to be refused, leaving 5 both in the box and in
                // DISPRATE.
                app.Get<System.Windows.Forms.TextBox>("disprate").Text = "11";
                Assert.Equal("5", app.Text("disprate"));
                Assert.Equal(5u, app.Get<uint>("DISPRATE"));

                app.Click("button1_Click");
                Assert.Equal("接続", app.Text("button1"));
                Assert.False(app.Get<System.Windows.Forms.TextBox>("RevLimit").Enabled);
            }
        }

        [Fact]
        public void StoppedEcuTimesOutAndMissingPortIsReported()
        {
            using (var app = new App(new Ecu()))
            {
                // Stop makes the Ecu quit on the next byte without answering it, so this poll
                // times out and the form drops the connection.
                app.Ecu.Stop();
                app.Tick();
                Assert.Contains("通信タイムアウト", app.Text("textBox2"));
                Assert.Equal("接続", app.Text("button1"));

                // With socat gone the port link is removed, so reconnecting reports that the port
                // could not be opened.
                app.Ecu.Dispose();
                app.Click("button1_Click");
                Assert.Contains("通信ポートを開けなかった", app.Text("textBox2"));
                Assert.Equal("接続", app.Text("button1"));
            }
        }
    }
}
