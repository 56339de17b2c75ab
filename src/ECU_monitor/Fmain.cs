/*
 * Drives an engine control unit (ECU) over a serial link from a 100 ms WinForms timer and mirrors
 * its live data and calibration tables in several child windows. The timer tick runs a state
 * machine held in COMMAND, one request per tick. After the port opens it handshakes with 0xAA,
 * then pulls the injection, ignition and load-correction tables (0x03, 0x05, 0x06) and settles on
 * polling a 23-byte status frame (0x01). Buttons and menu items only set COMMAND, while parameter
 * boxes and map edits talk to the ECU at once through blocking echo-then-payload exchanges that
 * pause the timer. A failed exchange leaves CONNECTED false, so the next tick starts again from
 * the handshake and reads the three tables again. Window layout and port choice persist in an ini
 * file named after the form's caption.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    public partial class Fmain : Form
    {
        /// <summary>
        /// Display window for the injection base map. fignmap and finjcorrmap reuse the same class
        /// for the ignition and load-correction tables, and each view is paired with a Finjmapedit
        /// window whose edits the timer copies into the view.
        /// </summary>
        Finjmap finjmap = new Finjmap();
        /// <summary>
        /// Logging window. The timer pushes every status sample into it and calls update(), and
        /// logging is switched on only after a successful handshake.
        /// </summary>
        Flogging flogging = new Flogging();
        Finjmapedit finjmapedit = new Finjmapedit();
        Finjmap fignmap = new Finjmap();
        Finjmapedit fignmapedit = new Finjmapedit();
        Finjmap finjcorrmap = new Finjmap();
        Finjmapedit finjcorrmapedit = new Finjmapedit();
        /// <summary>
        /// Per-cell injection correction percentages, 16 rpm rows by 25 load columns, read from the
        /// ECU by command 0x04 or from a .cmp file. In injcomp, 100 leaves a cell as it is and 0
        /// excludes the cell.
        /// </summary>
        byte[,] InjCompMap = new byte[16, 25];
        /// <summary>
        /// Set only when the ECU has sent the correction map (case 0x04). Until then injcomp and
        /// the apply button do nothing.
        /// </summary>
        bool InjCompMapLoaded = false;
        /// <summary>
        /// Trace of how often each map cell is hit while connected. Each status sample adds 10 to
        /// the four cells around the operating point, stopping at 240. A knock event sets them to
        /// 255, a value the counting alone never reaches.
        /// </summary>
        byte[,] MapReadCount = new byte[16, 25];
        /// <summary>
        /// Knock baseline per 500 rpm step, interpolated by rpm in the tick. Entry k belongs to
        /// (k+1)*500 rpm, so entry 0 is 500 rpm and entry 15 is 8000 rpm.
        /// </summary>
        byte[] KnockTable = new byte[16] { 27, 27, 34, 35, 36, 36, 35, 35, 35, 35, 35, 35, 35, 35, 35,35 };

        /// <summary>
        /// True only between a confirmed handshake and the next failed exchange. Every blocking
        /// writer clears it before talking to the ECU and sets it again only after a full reply.
        /// </summary>
        bool CONNECTED = false;
        /// <summary>
        /// Tick counter used to throttle disp(). It is a byte, so it wraps from 255 back to 0.
        /// </summary>
        byte TCNT = 0;
        /// <summary>
        /// Next request for the timer's state machine. UI handlers write it and the tick consumes
        /// it. 0x01 stays set after a status poll, so polling repeats on every tick.
        /// </summary>
        volatile byte COMMAND = 0x00;
        /// <summary>
        /// Status word from the status frame. disp decodes its bits into flags and the rich/lean
        /// reading.
        /// </summary>
        uint STATUS;
        uint RPM,AIR;
        /// <summary>
        /// Row (R) and column (A) indices of the two map cells on each side of the operating point,
        /// taken from the status frame. Zero means no valid operating point.
        /// </summary>
        uint INJIDX_A1,INJIDX_A2,INJIDX_R1,INJIDX_R2;
        uint MONINJ,MONIGN,O2,KNOCK,SPEED,DISTANCE,ISCVSTEP;
        /// <summary>
        /// Display updates per second, 1 to 10. The tick redraws every 10/DISPRATE ticks, so 2
        /// gives every 5th tick, about every 500 ms.
        /// </summary>
        uint DISPRATE = 2;
        /// <summary>
        /// Knock threshold scale in percent, changed through the Sens box to 100..255. At 120 the
        /// baseline is raised by a fifth before the fixed margin of 3 is added.
        /// </summary>
        uint KNOCKSENS = 120;
        /// <summary>
        /// Water and intake-air temperatures have 50 subtracted from the frame byte. Oil
        /// temperature is taken raw.
        /// </summary>
        int WATER_TEMP,AIR_TEMP,OIL_TEMP;
        /// <summary>
        /// Total injection counter assembled from the 8-byte reply to command 0x02.
        /// </summary>
        ulong INJTOTAL;

        public Fmain()
        {
            InitializeComponent();
            try
            {
                // SelectedIndex = 0 throws when no port exists. The throw lands in the catch,
                // which disables the connect button.
                comboBox1.Items.AddRange(System.IO.Ports.SerialPort.GetPortNames());
                comboBox1.SelectedIndex = 0;
            }
            catch
            {
                button1.Enabled = false;
            }

            // Runs after the port list is filled, so the saved port name can be matched in the
            // combo box. It may also reopen child windows that were visible at the last close.
            readini();
            finjmapedit.opeenabled(true);
            fignmap.settitle("点火マップ");
            fignmap.maxval = 50;
            fignmapedit.settitle("点火マップ[EDIT]");
            fignmapedit.opeenabled(true);
            fignmapedit.setcolumwidth(25);
            finjcorrmap.settitle("負荷増量マップ");
            finjcorrmap.maxval = 150;
            finjcorrmapedit.settitle("負荷増量マップ[EDIT]");
            finjcorrmapedit.opeenabled(true);
            finjcorrmapedit.setcolumwidth(25);

            // Parameter boxes and logging stay disabled until the timer completes the handshake.
            flogging.logenabled(false);
            parameterEnabled(false);
            // 100 ms tick. Every exchange in the state machine happens inside it.
            timer1.Interval = 100;
            timer1.Enabled = true;
        }

        /// <summary>
        /// Toggles the port. Opening only prepares the link: CONNECTED stays false, so the
        /// handshake itself happens on the next timer tick.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if (serialPort1.IsOpen == false)
            {
                serialPort1.PortName = (string)comboBox1.SelectedItem;
                serialPort1.BaudRate = 19200;
                serialPort1.DataBits = 8;
                serialPort1.Parity = System.IO.Ports.Parity.None;
                serialPort1.StopBits = System.IO.Ports.StopBits.One;
                serialPort1.RtsEnable = true;
                serialPort1.DtrEnable = true;
                serialPort1.Handshake = System.IO.Ports.Handshake.None;
                // 800 ms read timeout. readbyte treats a timeout as a lost link and closes the
                // port.
                serialPort1.ReadTimeout = 800;
                try
                {
                    serialPort1.Open();
                }
                catch
                {
                    // On failure the port stays closed, so the button keeps its connect label.
                    puterr("通信ポートを開けなかった\r\n");
                }
                if (serialPort1.IsOpen)
                {
                    button1.Text = "切断";
                    CONNECTED = false;
                }
            }
            else
            {
                // The tick's state machine runs only while the port is open, so closing it stops
                // all polling.
                serialPort1.Close();

                CONNECTED = false;
                button1.Text = "接続";
                parameterEnabled(false);
                flogging.logenabled(false);
            }
        }

        /// <summary>
        /// Writes one byte and returns false when the write throws. Callers here ignore the result
        /// and rely on the following read to notice a dead link.
        /// </summary>
        public bool putch(byte a)
        {
            byte[] sbuf=new byte[1];

            sbuf[0]=a;
            try
            {
                serialPort1.Write(sbuf, 0, 1);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reads exactly size bytes into buff starting at offset 0. It loops because
        /// SerialPort.Read may return fewer bytes than asked. buff must hold at least size bytes.
        /// </summary>
        public bool readbyte(byte[] buff,int size)
        {
            bool ret = true;
            try
            {
                int rsize = 0;
                while (true)
                {
                    // Each pass asks for the bytes still missing, at offset rsize. For example,
                    // size 23 with 10 bytes arriving first leaves size 13 at offset 10 for the
                    // next pass.
                    int a = serialPort1.Read(buff, rsize, size);
                    if (a == size)
                    {
                        break;
                    }
                    else
                    {
                        size -= a;
                        rsize += a;
                    }
                }
            }
            catch
            {
                // Any exception, chiefly the 800 ms timeout, is treated as a lost link. The port
                // is closed and the UI returns to its disconnected state, so callers only need to
                // check the return value.
                ret = false;
                CONNECTED=false;
                serialPort1.Close();
                button1.Text = "接続";
                parameterEnabled(false);
                flogging.logenabled(false);
                textBox1.Clear();
                puterr("通信タイムアウト\r\n");
            }
            return ret;
        }

        /// <summary>
        /// One step of the ECU state machine per tick, then logging, hit tracing, pushing pending
        /// edits and throttled redraws.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            byte[] buff = new byte[1024];
            int i, j, buf16, idx;
            string str;
            int rpms, msum;

            if (serialPort1.IsOpen)
            {
                // A lost link always restarts at the handshake, dropping whatever command was
                // pending.
                if (CONNECTED == false)
                {
                    COMMAND = 0xAA;
                    parameterEnabled(false);
                }

                switch (COMMAND)
                {
                    // CONNECT
                    case 0x30:
                    // Handshake: the ECU must echo the command byte. On success the following
                    // ticks read the injection map (0x03), ignition (0x05) and load correction
                    // (0x06), then poll status (0x01).
                    case 0xAA:
                        // Stale bytes are dropped before every request, so leftovers from an
                        // earlier exchange can't shift the reply.
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        flogging.logenabled(false);
                        if (readbyte(buff, 1))
                        {
                            if (buff[0] == COMMAND)
                            {
                                CONNECTED = true;
                                COMMAND = 0x03;
                                // parameterinit makes its own blocking exchanges, clearing and
                                // restoring CONNECTED around each one.
                                parameterinit();
                                flogging.logenabled(true);
                            }
                        }
                        break;

                    // DISP
                    case 0x01:
                        serialPort1.DiscardInBuffer();
                        putch(0x01);
                        // Status frame of 23 bytes, multi-byte fields big-endian: status word, rpm
                        // word, air, four map indices, injection word, ignition, O2, knock, water,
                        // air and oil temperature, ISCV step, speed and a 4-byte distance.
                        if (readbyte(buff, 23))
                        {
                            idx = 0;
                            STATUS = (uint)buff[idx++]<<8;
                            STATUS += (uint)buff[idx++];
                            // For example, bytes 0x1A, 0x2B give 6699 rpm.
                            RPM = (uint)buff[idx++] << 8;
                            RPM |= (uint)buff[idx++];
                            AIR = (uint)buff[idx++];
                            INJIDX_A1 = (uint)buff[idx++];
                            INJIDX_A2 = (uint)buff[idx++];
                            INJIDX_R1 = (uint)buff[idx++];
                            INJIDX_R2 = (uint)buff[idx++];
                            MONINJ = (uint)buff[idx++] << 8;
                            MONINJ |= (uint)buff[idx++];
                            // Injection time word scaled by 10 and shown in ns, so a raw 300
                            // becomes 3000.
                            MONINJ *= 10;
                            MONIGN = (uint)buff[idx++];
                            O2 = (uint)buff[idx++];
                            KNOCK = (uint)buff[idx++];
                            // A byte of 140 gives 90.
                            WATER_TEMP = ((int)buff[idx++] - 50);
                            AIR_TEMP = ((int)buff[idx++] - 50);
                            OIL_TEMP = ((int)buff[idx++]);
                            ISCVSTEP = buff[idx++];
                            SPEED = (uint)buff[idx++];
                            DISTANCE = (uint)buff[idx++] << 24;
                            DISTANCE += (uint)buff[idx++] << 16;
                            DISTANCE += (uint)buff[idx++] << 8;
                            DISTANCE += buff[idx++];
                            // With rpm at 0, the indices and monitor values are zeroed. This also
                            // stops the hit trace, which needs all four indices non-zero.
                            if (RPM == 0)
                            {
                                INJIDX_A1 = 0;
                                INJIDX_A2 = 0;
                                INJIDX_R1 = 0;
                                INJIDX_R2 = 0;
                                MONINJ = 0;
                                MONIGN = 0;
                            }
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // INJTOTAL
                    case 0x02:
                        // Total injection counter, 8 bytes big-endian. Afterwards the machine
                        // returns to status polling.
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        if (readbyte(buff, 8))
                        {
                            idx = 0;
                            INJTOTAL = (ulong)buff[idx++] << 56;
                            INJTOTAL += (ulong)buff[idx++] << 48;
                            INJTOTAL += (ulong)buff[idx++] << 40;
                            INJTOTAL += (ulong)buff[idx++] << 32;
                            INJTOTAL += (ulong)buff[idx++] << 24;
                            INJTOTAL += (ulong)buff[idx++] << 16;
                            INJTOTAL += (ulong)buff[idx++] << 8;
                            INJTOTAL += buff[idx++];
                            COMMAND = 0x01;
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // INJMAP GET
                    case 0x03:
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        // 800 bytes: 16 rpm rows of 25 load columns, each cell a big-endian 16-bit
                        // value, stored row by row into both the view and the edit window.
                        if (readbyte(buff, 25 * 2 * 16))
                        {
                            idx = 0;
                            for (i = 0; i < 16; i++)
                            {
                                for (j = 0; j < 25; j++)
                                {
                                    buf16 = ((int)buff[idx++] << 8);
                                    buf16 |= (int)buff[idx++];
                                    finjmap.setmap(i, j, (UInt32)buf16);
                                    finjmapedit.setmap(i, j, (UInt32)buf16);
                                    finjmapedit.opeenabled(true);
                                }
                            }
                            // The next tick fetches the ignition map.
                            COMMAND = 0x05;
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // INJ COMP MAP GET
                    case 0x04:
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        // 400 one-byte percentages. They are also printed to the debug box as a
                        // table with row labels (i+1)*500 and the load header 240 down to 0.
                        if (readbyte(buff, 25 * 16))
                        {
                            idx = 0;
                            str="\r\n噴射補正マップ " + DateTime.Now.ToString() + "\r\n";
                            str += "/*       240 230 220 210 200 190 180 170 160 150 140 130 120 110 100  90  80  70  60  50  40  30  20  10   0 */\r\n";
                            for (i = 0; i < 16; i++)
                            {
                                str +=string.Format("/*{0,4:D}*/ ",(i+1)*500);
                                for (j = 0; j < 25; j++)
                                {
                                    buf16 = ((int)buff[idx++]);
                                    InjCompMap[i, j] = (byte)buf16;
                                    str +=string.Format("{0,3:D},",buf16);
                                }
                                str +="\r\n";
                            }
                            str +="\r\n";
                            puterr(str);
                            COMMAND = 0x01;
                            // Makes the correction map usable for injcomp and the apply button.
                            InjCompMapLoaded = true;
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // IGN_MAP GET
                    case 0x05:
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        if (readbyte(buff, 25 * 16))
                        {
                            idx = 0;
                            for (i = 0; i < 16; i++)
                            {
                                for (j = 0; j < 25; j++)
                                {
                                    buf16 = ((int)buff[idx++]);
                                    fignmap.setmap(i, j, (byte)buf16);
                                    fignmapedit.setmap(i, j, (byte)buf16);
                                    fignmapedit.opeenabled(true);
                                }
                            }
                            // The next tick fetches the load-correction map.
                            COMMAND = 0x06;
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // INJ CORR MAP GET
                    case 0x06:
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        if (readbyte(buff, 25 * 16))
                        {
                            idx = 0;
                            for (i = 0; i < 16; i++)
                            {
                                for (j = 0; j < 25; j++)
                                {
                                    buf16 = ((int)buff[idx++]);
                                    // An ECU byte b is kept as 14750/b in the editor and as 255
                                    // minus that in the view. For example, 118 becomes 125 in the
                                    // editor and 130 in the view. A zero byte stays 0.
                                    if (buf16 != 0) buf16 = 14750 / buf16;
                                    finjcorrmap.setmap(i, j, (byte)(255-buf16));
                                    finjcorrmapedit.setmap(i, j, (byte)buf16);
                                    finjcorrmapedit.opeenabled(true);
                                    
                                }
                            }
                            COMMAND = 0x01;
                        }
                        else
                        {
                            CONNECTED = false;
                        }
                        break;

                    // One-byte commands set by the buttons and the feedback checkbox; the ECU
                    // echoes the byte. Whether or not the echo matches, CONNECTED is cleared, so
                    // the next tick redoes the handshake and reads the tables again.
                    case 0x40:
                    case 0x41:
                    case 0x45:
                    case 0x46:
                    case 0x47:
                    case 0x48:
                    case 0x49:
                    case 0x4a:
                    case 0x4b:
                    case 0x5b:
                        serialPort1.DiscardInBuffer();
                        putch(COMMAND);
                        if (readbyte(buff, 1))
                        {
                            if (buff[0] == COMMAND)
                            {
                                COMMAND = 0xaa;
                            }
                        }
                        CONNECTED = false;
                        break;
                }
            }

            // Connected branch: feed the logger, update the hit trace, then send pending editor
            // changes to the ECU.
            if (CONNECTED)
            {
                flogging.speed = SPEED;
                flogging.distance = DISTANCE;
                flogging.rpm = RPM;
                flogging.air = AIR;
                flogging.inj = MONINJ;
                flogging.ign = MONIGN;
                flogging.water_temp = WATER_TEMP;
                flogging.air_temp = AIR_TEMP;
                flogging.oil_temp = OIL_TEMP;
                flogging.o2 = O2;
                flogging.knock=KNOCK;
                flogging.update();
                if ((INJIDX_R1 != 0) &&
                   (INJIDX_R2 != 0) &&
                   (INJIDX_A1 != 0) &&
                   (INJIDX_A2 != 0))
                {
                    // Adds 10 only while the count is below 231, so counting stops at 240; for
                    // example, 230 becomes 240 and is then left alone. A knock mark of 255 also
                    // stays.
                    if (MapReadCount[INJIDX_R1, INJIDX_A1] < 231) MapReadCount[INJIDX_R1, INJIDX_A1] += 10;
                    if (MapReadCount[INJIDX_R1, INJIDX_A2] < 231) MapReadCount[INJIDX_R1, INJIDX_A2] += 10;
                    if (MapReadCount[INJIDX_R2, INJIDX_A1] < 231) MapReadCount[INJIDX_R2, INJIDX_A1] += 10;
                    if (MapReadCount[INJIDX_R2, INJIDX_A2] < 231) MapReadCount[INJIDX_R2, INJIDX_A2] += 10;
                    // Knock marking is done only once the water temperature exceeds 60.
                    if (WATER_TEMP > 60)
                    {
                        rpms = (int)RPM;
                        if (rpms < 8000)
                        {
                            // Interpolates the baseline between table entries. At 1250 rpm, i = 1
                            // and the baseline is 27 + (34 - 27) * 250 / 500 = 30 in integer
                            // arithmetic. Below 500 rpm entry 0 is used, and from 8000 rpm entry
                            // 15.
                            i = rpms / 500 - 1;
                            if (i < 0)
                            {
                                msum = KnockTable[0];
                            }
                            else
                            {
                                msum = KnockTable[i] + (KnockTable[i + 1] - KnockTable[i]) * (rpms % 500) / 500;
                            }
                        }
                        else
                        {
                            msum = KnockTable[15];
                        }
                        // The threshold scales the baseline by KNOCKSENS percent and adds 3. A
                        // baseline of 30 at 120 gives 36 + 3 = 39, so a knock reading of 40 marks
                        // the four cells.
                        if (KNOCK > ((msum * KNOCKSENS)/100+3))
                        {
                            MapReadCount[INJIDX_R1, INJIDX_A1] = 255;
                            MapReadCount[INJIDX_R1, INJIDX_A2] = 255;
                            MapReadCount[INJIDX_R2, INJIDX_A1] = 255;
                            MapReadCount[INJIDX_R2, INJIDX_A2] = 255;
                        }
                    }
                }
                // An edited injection cell is copied into the view and written to the ECU.
                // injmapput then stores the ECU's returned value in both windows.
                if (finjmapedit.changed)
                {
                    finjmap.setmap(finjmapedit.idx_r, finjmapedit.idx_a, finjmapedit.val);
                    injmapput((byte)finjmapedit.idx_r, (byte)finjmapedit.idx_a, finjmapedit.val);
                    finjmapedit.changed = false;
                }
                // autoedit requests that the correction percentage be applied to the focused cell
                // through injcomp.
                if (finjmapedit.autoedit)
                {
                    injcomp(finjmapedit.forcus_r,finjmapedit.forcus_a);
                    finjmapedit.autoedit = false;
                }
                if (finjcorrmapedit.changed)
                {
                    // The view keeps 255 minus the editor value, matching how the map is loaded in
                    // case 0x06.
                    finjcorrmap.setmap(finjcorrmapedit.idx_r, finjcorrmapedit.idx_a,255 - finjcorrmapedit.val);
                    injcorrmapput((byte)finjcorrmapedit.idx_r, (byte)finjcorrmapedit.idx_a, (byte)finjcorrmapedit.val);
                    finjcorrmapedit.changed = false;
                }
                if (fignmapedit.changed)
                {
                    fignmap.setmap(fignmapedit.idx_r, fignmapedit.idx_a, fignmapedit.val);
                    ignmapput((byte)fignmapedit.idx_r, (byte)fignmapedit.idx_a, (byte)fignmapedit.val);
                    fignmapedit.changed = false;
                }
                // DISPRATE is 1 to 10, so the divisor is 10, 5, 3, 2 or 1. For example, 3 redraws
                // every 3rd tick, about every 300 ms.
                if (TCNT % (10/DISPRATE) == 0)
                {
                    disp();
                }
            }
            else
            {
                // Disconnected branch: edits only update the views, which are redrawn every tick
                // at the last known indices. The changed flag is cleared, so edits made offline
                // are not sent later.
                if (finjmapedit.changed)
                {
                    finjmap.setmap(finjmapedit.idx_r, finjmapedit.idx_a, finjmapedit.val);
                    finjmapedit.changed = false;
                }
                if (finjmap.Visible)
                {
                    finjmap.draw1(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
                }
                if (finjcorrmapedit.changed)
                {
                    finjcorrmap.setmap(finjcorrmapedit.idx_r, finjcorrmapedit.idx_a, 255-finjcorrmapedit.val);
                    finjcorrmapedit.changed = false;
                }
                if (finjcorrmap.Visible)
                {
                    finjcorrmap.draw1(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
                }
                if (fignmapedit.changed)
                {
                    fignmap.setmap(fignmapedit.idx_r, fignmapedit.idx_a, fignmapedit.val);
                    fignmapedit.changed = false;
                }
                if (fignmap.Visible)
                {
                    fignmap.draw2(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
                }
            }

            // The edit windows' focus cells are mirrored into the views on every tick, connected
            // or not.
            finjmap.forcus_r = finjmapedit.forcus_r;
            finjmap.forcus_a = finjmapedit.forcus_a;
            finjcorrmap.forcus_r = finjcorrmapedit.forcus_r;
            finjcorrmap.forcus_a = finjcorrmapedit.forcus_a;
            fignmap.forcus_r = fignmapedit.forcus_r;
            fignmap.forcus_a = fignmapedit.forcus_a;

            TCNT++;
        }
        /// <summary>
        /// Accepts 1 to 10. Any other number is replaced by the current rate, which raises this
        /// event again with a valid value. Non-numeric text stays in the box without changing
        /// DISPRATE.
        /// </summary>
        private void disprate_TextChanged(object sender, EventArgs e)
        {
            byte tmp;

            if (Byte.TryParse(disprate.Text, out tmp))
            {
                if (tmp > 0 && tmp <11)
                {
                    DISPRATE = tmp;
                }
                else
                {
                    disprate.Text = DISPRATE.ToString("D");
                }
            }
        }
        /// <summary>
        /// Multiplies the injection cell at row r, column a by its correction percentage and writes
        /// the result to the ECU. It then sets the correction to 100, locally and in the ECU, so a
        /// second application leaves the cell unchanged. Cells whose value or correction is 0 are
        /// skipped.
        /// </summary>
        private void injcomp(int r, int a)
        {
            uint tmp;

            if (InjCompMapLoaded)
            {
                tmp = finjmapedit.getmap(r, a);
                if ((tmp != 0)&&(InjCompMap[r, a]!=0))
                {
                    // For example, 2000 with a correction of 110 gives about 2200; the float
                    // product is truncated to an integer.
                    tmp = (uint)((float)tmp * ((float)InjCompMap[r, a] / 100f));
                    InjCompMap[r, a] = 100;
                    // The correction is reset in the ECU before the new injection value is sent.
                    // Each put makes its own blocking exchange with the timer paused.
                    injcompmapput((byte)r,(byte)a,100);
                    finjmapedit.setmap(r, a, tmp);
                    finjmap.setmap(r, a, tmp);
                    injmapput((byte)r, (byte)a, tmp);
                }
            }
        }
        /// <summary>
        /// Rebuilds the status box from the last status frame and redraws the visible map windows
        /// at the current operating cells. With auto trace on, it also pushes the four current
        /// cells' hit counts to all three edit windows.
        /// </summary>
        private void disp()
        {
            String disptxt;

            disptxt = "回転数:" + RPM.ToString("D");
            disptxt += " RPM\r\n";
            disptxt += "吸気量:" + AIR.ToString("D");
            disptxt += "\r\n";
            disptxt += "水温:" + WATER_TEMP.ToString("D");
            disptxt += "\r\n";
            disptxt += "吸気温:" + AIR_TEMP.ToString("D");
            disptxt += "\r\n";
            disptxt += "油温:" + OIL_TEMP.ToString("D");
            disptxt += "\r\n";
            disptxt += "噴射時間:" + MONINJ.ToString("D");
            disptxt += " ns\r\n";
            disptxt += "点火時期:BTDC " + MONIGN.ToString("D");
            disptxt += "\r\n";
            disptxt += "O2:" + O2.ToString("D");
            disptxt += "\r\n";
            // Bit 0x100 selects rich or lean. Bits 0x40 and 0x8000 are reported when clear; the
            // other flags are reported when set.
            if ((STATUS & 0x100) == 0)
            {
                disptxt += "空燃比:リーン ";
            }
            else
            {
                disptxt += "空燃比:リッチ ";
            }
            disptxt += "\r\n";
            disptxt += "KNOCK:" + KNOCK.ToString("D");
            disptxt += "\r\n";
            disptxt += "ISCV:" + ISCVSTEP.ToString("D");
            disptxt += " %";
            disptxt += "\r\n";
            disptxt += "速度:" + SPEED.ToString("D");
            disptxt += " km/h";
            disptxt += "\r\n";
            disptxt += "距離:" + DISTANCE.ToString("D");
            disptxt += " m";
            disptxt += "\r\n";
            disptxt += "STATUS:" + STATUS.ToString("X4");
            disptxt += "\r\n";
            if ((STATUS & 0x01) != 0) disptxt += "過回転 ";
            if ((STATUS & 0x02) != 0) disptxt += "エンブレ ";
            if ((STATUS & 0x04) != 0) disptxt += "アイドルアップ ";
            if ((STATUS & 0x08) != 0) disptxt += "始動モード ";
            if ((STATUS & 0x10) != 0) disptxt += "温度補正 ";
            if ((STATUS & 0x20) != 0) disptxt += "加速補正 ";
            if ((STATUS & 0x40) == 0) disptxt += "噴射禁止 ";
            if ((STATUS & 0x80) != 0)
            {
                disptxt += "空燃比フィードバック補正禁止 ";
                // Setting Checked from code does not raise the checkbox's Click event, so this
                // sync sends no feedback command.
                checkBox1.Checked = true;
            }
            else
            {
                checkBox1.Checked = false;
            }
            if ((STATUS & 0x200) != 0) disptxt += "O2センサー異常 ";
            if ((STATUS & 0x400) != 0) disptxt += "吸気温センサー異常 ";
            if ((STATUS & 0x800) != 0) disptxt += "水温センサー異常 ";
            if ((STATUS & 0x1000) != 0) disptxt += "温度補正禁止 ";
            if ((STATUS & 0x2000) != 0) disptxt += "IDL ";
            if ((STATUS & 0x8000) == 0) disptxt += "POW ";
            if (flogging.logging)
            {
                disptxt += "\r\nログ記録中";
            }
            disptxt += "\r\n"+DateTime.Now.ToString();
            textBox1.Text = disptxt;
            if (finjmap.Visible)
            {
                finjmap.draw1(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
            }
            if (fignmap.Visible)
            {
                fignmap.draw2(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
            }
            if (finjcorrmap.Visible)
            {
                finjcorrmap.draw1(INJIDX_R1, INJIDX_R2, INJIDX_A1, INJIDX_A2);
            }
            // Auto trace sends only the four cells around the current operating point. button7
            // sends the whole trace.
            if (checkBox2.Checked)
            {
                finjmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A1, MapReadCount[INJIDX_R1, INJIDX_A1]);
                finjmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A2, MapReadCount[INJIDX_R1, INJIDX_A2]);
                finjmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A1, MapReadCount[INJIDX_R2, INJIDX_A1]);
                finjmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A2, MapReadCount[INJIDX_R2, INJIDX_A2]);
                fignmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A1, MapReadCount[INJIDX_R1, INJIDX_A1]);
                fignmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A2, MapReadCount[INJIDX_R1, INJIDX_A2]);
                fignmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A1, MapReadCount[INJIDX_R2, INJIDX_A1]);
                fignmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A2, MapReadCount[INJIDX_R2, INJIDX_A2]);
                finjcorrmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A1, MapReadCount[INJIDX_R1, INJIDX_A1]);
                finjcorrmapedit.setcount((int)INJIDX_R1, (int)INJIDX_A2, MapReadCount[INJIDX_R1, INJIDX_A2]);
                finjcorrmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A1, MapReadCount[INJIDX_R2, INJIDX_A1]);
                finjcorrmapedit.setcount((int)INJIDX_R2, (int)INJIDX_A2, MapReadCount[INJIDX_R2, INJIDX_A2]);
            }
        }
        /// <summary>
        /// Appends to the debug text box, used for both error messages and progress output.
        /// </summary>
        private void puterr(String str)
        {
            textBox2.AppendText(str);
        }
        /// <summary>
        /// Writes one injection cell: sends 0x42, waits for the echo, then sends row, column and
        /// the value high byte first, and stores the ECU's 2-byte reply in both injection windows.
        /// The timer is paused for the exchange. CONNECTED is restored only if every step succeeds;
        /// otherwise the next tick starts a new handshake.
        /// </summary>
        private void injmapput(byte r,byte a,uint val)
        {
            uint buf;

            // Does nothing while the port is closed, so offline edits touch only local windows.
            if (!serialPort1.IsOpen) return;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(0x42);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == 0x42)
                {
                    putch(r);
                    putch(a);
                    // For example, 2200 is sent as 0x08 then 0x98.
                    putch((byte)((val >> 8)&0xff));
                    putch((byte)(val&0xff));
                    if (readbyte(buff, 2))
                    {
                        buf = ((uint)buff[0] << 8);
                        buf += buff[1];
                        finjmap.setmap(r, a, buf);
                        finjmapedit.setmap(r, a, buf);
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
        }
        /// <summary>
        /// Same pattern with command 0x43 and a one-byte value. The ECU's reply byte replaces the
        /// local correction cell.
        /// </summary>
        private void injcompmapput(byte r, byte a, byte val)
        {
            byte buf;

            if (!serialPort1.IsOpen) return;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(0x43);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == 0x43)
                {
                    putch(r);
                    putch(a);
                    putch(val);
                    if (readbyte(buff, 1))
                    {
                        buf = buff[0];
                        InjCompMap[r, a] = buf;
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
        }
        /// <summary>
        /// Same pattern with command 0x5a. It converts between the editor value and the ECU byte by
        /// dividing 14750 by the value, in both directions.
        /// </summary>
        private void injcorrmapput(byte r, byte a, byte val)
        {
            byte buf;

            if (!serialPort1.IsOpen) return;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(0x5a);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == 0x5a)
                {
                    putch(r);
                    putch(a);
                    // 0 becomes 1 before the division. An editor value of 125 is sent as 118.
                    if (val == 0) val = 1;
                    val = (byte)(14750 / val);
                    putch(val);
                    if (readbyte(buff, 1))
                    {
                        buf = buff[0];
                        // Converted back, a reply of 118 gives 125 for the editor and 130 for the
                        // view.
                        buf = (byte)(14750 / buf);
                        finjcorrmap.setmap(r, a, (byte)(255 - buf));
                        finjcorrmapedit.setmap(r, a, buf);
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
        }
        /// <summary>
        /// Same pattern with command 0x44 for one ignition cell. The reply byte is stored in both
        /// ignition windows.
        /// </summary>
        private void ignmapput(byte r, byte a, byte val)
        {
            byte buf;

            if (!serialPort1.IsOpen) return;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(0x44);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == 0x44)
                {
                    putch(r);
                    putch(a);
                    putch(val);
                    if (readbyte(buff, 1))
                    {
                        buf = buff[0];
                        fignmap.setmap(r, a, buf);
                        fignmapedit.setmap(r, a, buf);
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
        }
        /// <summary>
        /// Generic one-byte parameter write: sends command, waits for its echo, sends val and
        /// returns the ECU's reply byte. It returns 0 when the port is closed or any step fails,
        /// and callers show that 0 in their text box.
        /// </summary>
        private byte put8(byte command, byte val)
        {
            byte buf=0;

            if (!serialPort1.IsOpen) return buf;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(command);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == command)
                {
                    putch(val);
                    if (readbyte(buff, 1))
                    {
                        buf = buff[0];
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
            return buf;
        }
        /// <summary>
        /// Two-byte variant of put8. It sends the value high byte first and returns the 16-bit
        /// reply, or 0 on failure.
        /// </summary>
        private UInt32 put16(byte command, UInt16 val)
        {
            UInt32 buf = 0;

            if (!serialPort1.IsOpen) return buf;
            timer1.Enabled = false;
            serialPort1.DiscardInBuffer();
            putch(command);
            CONNECTED = false;
            byte[] buff = new byte[2];
            if (readbyte(buff, 1))
            {
                if (buff[0] == command)
                {
                    putch((byte)(val >> 8));
                    putch((byte)val);
                    if (readbyte(buff, 2))
                    {
                        buf = ((UInt32)buff[0] << 8);
                        buf += buff[1];
                        CONNECTED = true;
                    }
                }
            }
            timer1.Enabled = true;
            return buf;
        }
        /// <summary>
        /// On Enter, sends the typed value with command 0x4c and replaces the text with the ECU's
        /// reply. Non-numeric text or a value outside 0..65535 sends nothing and leaves the text as
        /// typed.
        /// </summary>
        private void RevLimit_KeyUp(object sender, KeyEventArgs e)
        {
            UInt16 val;

            if (e.KeyCode == Keys.Enter)
            {
                if (UInt16.TryParse(RevLimit.Text, out val))
                {
                    RevLimit.Text = put16(0x4c, val).ToString("D");
                }
            }
        }
        /// <summary>
        /// The 16-bit handlers below follow the same pattern with their own command codes.
        /// </summary>
        private void RevLimitCLR_KeyUp(object sender, KeyEventArgs e)
        {
            UInt16 val;

            if (e.KeyCode == Keys.Enter)
            {
                if (UInt16.TryParse(RevLimitCLR.Text, out val))
                {
                    RevLimitCLR.Text = put16(0x4d, val).ToString("D");
                }
            }
        }
        private void Idle_KeyUp(object sender, KeyEventArgs e)
        {
            UInt16 val;

            if (e.KeyCode == Keys.Enter)
            {
                if (UInt16.TryParse(Idle.Text, out val))
                {
                    Idle.Text = put16(0x4f, val).ToString("D");
                }
            }
        }
        private void IdleLoad_KeyUp(object sender, KeyEventArgs e)
        {
            UInt16 val;

            if (e.KeyCode == Keys.Enter)
            {
                if (UInt16.TryParse(IdleLoad.Text, out val))
                {
                    IdleLoad.Text = put16(0x50, val).ToString("D");
                }
            }
        }
        /// <summary>
        /// The byte parameters follow the same pattern through put8, so a value above 255 fails to
        /// parse and is not sent.
        /// </summary>
        private void AccelComp_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(AccelComp.Text, out val))
                {
                    AccelComp.Text = put8(0x53, val).ToString("D");
                }
            }
        }
        private void AccelCompTH_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(AccelCompTH.Text, out val))
                {
                    AccelCompTH.Text = put8(0x54, val).ToString("D");
                }
            }
        }
        private void PowComp_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(PowComp.Text, out val))
                {
                    PowComp.Text = put8(0x59, val).ToString("D");
                }
            }
        }
        private void FuelCut_KeyUp(object sender, KeyEventArgs e)
        {
            UInt16 val;

            if (e.KeyCode == Keys.Enter)
            {
                if (UInt16.TryParse(FuelCut.Text, out val))
                {
                    FuelCut.Text = put16(0x4e, val).ToString("D");
                }
            }
        }
        private void InjResume_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(InjResume.Text, out val))
                {
                    InjResume.Text = put8(0x52, val).ToString("D");
                }
            }
        }
        private void Dwell_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(Dwell.Text, out val))
                {
                    Dwell.Text = put8(0x51, val).ToString("D");
                }
            }
        }
        private void InjResumeISCV_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(InjResumeISCV.Text, out val))
                {
                    InjResumeISCV.Text = put8(0x55, val).ToString("D");
                }
            }
        }
        private void ISCVmin_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(ISCVmin.Text, out val))
                {
                    ISCVmin.Text = put8(0x56, val).ToString("D");
                }
            }
        }
        /// <summary>
        /// Local setting only, with no ECU exchange. Values 100 to 255 become KNOCKSENS; anything
        /// else, including non-numeric text, restores the current value.
        /// </summary>
        private void Sens_KeyUp(object sender, KeyEventArgs e)
        {
            Byte val;

            if (e.KeyCode == Keys.Enter)
            {
                if (Byte.TryParse(Sens.Text, out val))
                {
                    if (val > 99)
                    {
                        KNOCKSENS=val;
                    }
                    else
                    {
                        Sens.Text = KNOCKSENS.ToString("D");
                    }
                }
                else
                {
                    Sens.Text = KNOCKSENS.ToString("D");
                }
            }
        }
        /// <summary>
        /// Fills each parameter box by sending 0 with its command and showing the reply, one
        /// blocking exchange per box, then enables the boxes. disprate and Sens only show local
        /// values. Called from the handshake in the tick.
        /// </summary>
        private void parameterinit()
        {
            RevLimit.Text = put16(0x4c, 0).ToString("D");
            RevLimitCLR.Text = put16(0x4d, 0).ToString("D");
            Idle.Text = put16(0x4f, 0).ToString("D");
            IdleLoad.Text = put16(0x50, 0).ToString("D");
            AccelComp.Text = put8(0x53, 0).ToString("D");
            AccelCompTH.Text = put8(0x54, 0).ToString("D");
            FuelCut.Text = put16(0x4e, 0).ToString("D");
            InjResume.Text = put8(0x52, 0).ToString("D");
            Dwell.Text = put8(0x51, 0).ToString("D");
            InjResumeISCV.Text = put8(0x55, 0).ToString("D");
            ISCVmin.Text = put8(0x56, 0).ToString("D");
            PowComp.Text = put8(0x59, 0).ToString("D");
            disprate.Text =DISPRATE.ToString("D");
            Sens.Text = KNOCKSENS.ToString("D");
            
            parameterEnabled(true);
        }
        /// <summary>
        /// Enables or disables the twelve ECU parameter boxes and clears the status box. Sens and
        /// disprate are not affected.
        /// </summary>
        public void parameterEnabled(bool stat)
        {
            RevLimit.Enabled = stat;
            RevLimitCLR.Enabled = stat;
            Idle.Enabled = stat;
            IdleLoad.Enabled = stat;
            AccelComp.Enabled = stat;
            AccelCompTH.Enabled = stat;
            FuelCut.Enabled = stat;
            InjResume.Enabled = stat;
            Dwell.Enabled = stat;
            InjResumeISCV.Enabled = stat;
            ISCVmin.Enabled = stat;
            PowComp.Enabled = stat;
            textBox1.Clear();
        }
        /// <summary>
        /// The buttons below only queue a command; the next tick sends it, and the generic command
        /// case then forces a handshake.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            COMMAND = 0x49;
        }
        private void button3_Click(object sender, EventArgs e)
        {
            COMMAND = 0x48;
        }
        private void button4_Click(object sender, EventArgs e)
        {
            COMMAND = 0x45;
        }
        private void button5_Click(object sender, EventArgs e)
        {
            COMMAND = 0x47;
        }
        private void button10_Click(object sender, EventArgs e)
        {
            COMMAND = 0x5b;
        }
        /// <summary>
        /// 0x04 reads the correction map, which also prints it and marks it loaded.
        /// </summary>
        private void button6_Click(object sender, EventArgs e)
        {
            COMMAND = 0x04;
        }
        /// <summary>
        /// Copies the whole hit trace into all three edit windows at once.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            int i, j;

            for (i = 0; i < 16; i++)
            {
                for (j = 0; j < 25; j++)
                {
                    finjmapedit.setcount(i, j, MapReadCount[i, j]);
                    fignmapedit.setcount(i, j, MapReadCount[i, j]);
                    finjcorrmapedit.setcount(i, j, MapReadCount[i, j]);
                }
            }
        }
        /// <summary>
        /// Applies injcomp to all 400 cells. Each applied cell costs two blocking ECU exchanges on
        /// the UI thread, so the form is unresponsive until the loop ends.
        /// </summary>
        private void button8_Click(object sender, EventArgs e)
        {
            int i, j;

            if (InjCompMapLoaded)
            {
                puterr("数十秒くらいかかります\r\nECUと通信中 ");
                for (i = 0; i < 16; i++)
                {
                    puterr(".");
                    for (j = 0; j < 25; j++)
                    {
                        injcomp(i, j);
                    }
                }
                puterr(" 終了\r\n");
            }
            else
            {
                puterr("補正マップを読み込んでから噴射補正適用ボタンを押してください\r\n");
            }
        }
        /// <summary>
        /// Clears the hit trace and the counts shown in the three edit windows.
        /// </summary>
        private void button9_Click(object sender, EventArgs e)
        {
            int i, j;

            for (i = 0; i < 16; i++)
            {
                for (j = 0; j < 25; j++)
                {
                    MapReadCount[i, j] = 0;
                    finjmapedit.setcount(i, j, MapReadCount[i, j]);
                    fignmapedit.setcount(i, j, MapReadCount[i, j]);
                    finjcorrmapedit.setcount(i, j, MapReadCount[i, j]);
                }
            }
        }
        /// <summary>
        /// Sends 0x41 when the box becomes checked and 0x40 when it is cleared. disp later resyncs
        /// the box from status bit 0x80.
        /// </summary>
        private void checkBox1_Click(object sender, EventArgs e)
        {
            if (checkBox1.Checked)
            {
                COMMAND = 0x41;
            }
            else
            {
                COMMAND = 0x40;
            }
        }

        /// <summary>
        /// Shows the view and its editor, focusing the view last so it ends up in front.
        /// </summary>
        private void 噴射マップToolStripMenuItem_Click(object sender, EventArgs e)
        {
            finjmap.Show();
            finjmapedit.Show();
            finjmapedit.Focus();
            finjmap.Focus();
        }
        private void ignitionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            fignmap.Show();
            fignmapedit.Show();
            fignmapedit.Focus();
            fignmap.Focus();
        }
        private void injcorrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            finjcorrmap.Show();
            finjcorrmapedit.Show();
            finjcorrmapedit.Focus();
            finjcorrmap.Focus();
        }
        private void ログToolStripMenuItem_Click(object sender, EventArgs e)
        {
            flogging.Show();
            flogging.Focus();
        }

        private void Fmain_FormClosing(object sender, FormClosingEventArgs e)
        {
            String[] str=new string[40];
            str[0] = Location.X.ToString();
            str[1] = Location.Y.ToString();
            str[2] = Size.Width.ToString();
            str[3] = Size.Height.ToString();
            str[4] = flogging.Location.X.ToString();
            str[5] = flogging.Location.Y.ToString();
            str[6] = flogging.Size.Width.ToString();
            str[7] = flogging.Size.Height.ToString();
            str[8] = finjmap.Location.X.ToString();
            str[9] = finjmap.Location.Y.ToString();
            str[10] = finjmap.Size.Width.ToString();
            str[11] = finjmap.Size.Height.ToString();
            str[12] = finjmapedit.Location.X.ToString();
            str[13] = finjmapedit.Location.Y.ToString();
            str[14] = finjmapedit.Size.Width.ToString();
            str[15] = finjmapedit.Size.Height.ToString();
            str[16] = fignmap.Location.X.ToString();
            str[17] = fignmap.Location.Y.ToString();
            str[18] = fignmap.Size.Width.ToString();
            str[19] = fignmap.Size.Height.ToString();
            str[20] = fignmapedit.Location.X.ToString();
            str[21] = fignmapedit.Location.Y.ToString();
            str[22] = fignmapedit.Size.Width.ToString();
            str[23] = fignmapedit.Size.Height.ToString();
            str[24] = finjcorrmap.Location.X.ToString();
            str[25] = finjcorrmap.Location.Y.ToString();
            str[26] = finjcorrmap.Size.Width.ToString();
            str[27] = finjcorrmap.Size.Height.ToString();
            str[28] = finjcorrmapedit.Location.X.ToString();
            str[29] = finjcorrmapedit.Location.Y.ToString();
            str[30] = finjcorrmapedit.Size.Width.ToString();
            str[31] = finjcorrmapedit.Size.Height.ToString();
            str[32] = serialPort1.PortName;
            str[33] = flogging.Visible.ToString();
            str[34] = finjmap.Visible.ToString();
            str[35] = finjmapedit.Visible.ToString();
            str[36] = fignmap.Visible.ToString();
            str[37] = fignmapedit.Visible.ToString();
            str[38] = finjcorrmap.Visible.ToString();
            str[39] = finjcorrmapedit.Visible.ToString();
            File.WriteAllLines(this.Text + ".ini", str);
        }
        /// <summary>
        /// Restores what Fmain_FormClosing saved. Any failure, such as a missing file, is ignored.
        /// Start positions are set to manual only when the file could be read.
        /// </summary>
        private void readini()
        {
            int tmp;
            int i;
            string[] str;

            try
            {
                str = File.ReadAllLines(this.Text + ".ini");
                StartPosition = FormStartPosition.Manual;
                flogging.StartPosition=FormStartPosition.Manual;
                finjmap.StartPosition = FormStartPosition.Manual;
                finjmapedit.StartPosition = FormStartPosition.Manual;
                fignmap.StartPosition = FormStartPosition.Manual;
                fignmapedit.StartPosition = FormStartPosition.Manual;
                finjcorrmap.StartPosition = FormStartPosition.Manual;
                finjcorrmapedit.StartPosition = FormStartPosition.Manual;
                for (i = 0; i < str.Length; i++)
                {
                    if (Int32.TryParse(str[i],out tmp))
                    {
                        switch (i)
                        {
                            case 0: Left = tmp; break;
                            case 1: Top = tmp; break;
                            case 2: Width = tmp; break;
                            case 3: Height = tmp; break;
                            case 4: flogging.Left = tmp; break;
                            case 5: flogging.Top = tmp; break;
                            case 6: flogging.Width = tmp; break;
                            case 7: flogging.Height = tmp; break;
                            case 8: finjmap.Left  = tmp; break;
                            case 9:  finjmap.Top = tmp;break;
                            case 10:  finjmap.Width= tmp; break;
                            case 11: finjmap.Height  = tmp;break;
                            case 12: finjmapedit.Left=tmp;break;
                            case 13: finjmapedit.Top = tmp;break;
                            case 14: finjmapedit.Width = tmp;break;
                            case 15: finjmapedit.Height = tmp;break;
                            case 16: fignmap.Left = tmp; break;
                            case 17: fignmap.Top = tmp; break;
                            case 18: fignmap.Width = tmp; break;
                            case 19: fignmap.Height = tmp; break;
                            case 20: fignmapedit.Left = tmp; break;
                            case 21: fignmapedit.Top = tmp; break;
                            case 22: fignmapedit.Width = tmp; break;
                            case 23: fignmapedit.Height = tmp; break;
                            case 24: finjcorrmap.Left = tmp; break;
                            case 25: finjcorrmap.Top = tmp; break;
                            case 26: finjcorrmap.Width = tmp; break;
                            case 27: finjcorrmap.Height = tmp; break;
                            case 28: finjcorrmapedit.Left = tmp; break;
                            case 29: finjcorrmapedit.Top = tmp; break;
                            case 30: finjcorrmapedit.Width = tmp; break;
                            case 31: finjcorrmapedit.Height = tmp; break;
                        }
                    }
                    
                    switch (i)
                    {
                        case 32:
                            // The saved port name is used only if it appears exactly in the
                            // current port list.
                            tmp = comboBox1.FindStringExact(str[i]);
                            if (tmp > -1)comboBox1.SelectedIndex=tmp;
                            break;
                        // Setting Visible to true shows the child window right away.
                        case 33: if (str[i] == "True") flogging.Visible = true; break;
                        case 34: if (str[i] == "True") finjmap.Visible = true; break;
                        case 35: if (str[i] == "True") finjmapedit.Visible = true; break;
                        case 36: if (str[i] == "True") fignmap.Visible = true; break;
                        case 37: if (str[i] == "True") fignmapedit.Visible = true; break;
                        case 38: if (str[i] == "True") finjcorrmap.Visible = true; break;
                        case 39: if (str[i] == "True") finjcorrmapedit.Visible = true; break;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Writes the injection view as text: a timestamped comment, a comment header of load
        /// values 240 to 0, then 16 rows labelled by rpm in comments with 25 comma-terminated
        /// values each.
        /// </summary>
        private void saveinjmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            int i,j;

            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.Filter = "injection map (*.inj)|*.inj|All files (*.*)|*.*";
            // The default file name is the current time to the minute, for example
            // yyyyMMddHHmm.inj.
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmm") + ".inj";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = "\r\n/* 噴射マップ " + DateTime.Now.ToString() + " */\r\n";
                str += "/*         240,  230,  220,  210,  200,  190,  180,  170,  160,  150,  140,  130,  120,  110,  100,   90,   80,   70,   60,   50,   40,   30,   20,   10,    0 */\r\n";
                for (i = 0; i < 16; i++)
                {
                    str+= string.Format("/*{0,4:D}*/ ",(i+1)*500);
                    for (j = 0; j < 25; j++)
                    {
                        str += string.Format("{0,5:D},", finjmap.readmap(i, j));
                    }
                    str +="\r\n";
                }
                // The last comma is removed so the 400 values split into exactly 400 fields when
                // loaded.
                str = str.Remove(str.LastIndexOf(','),1);
                // Deleting first and then appending amounts to overwriting the file.
                if (File.Exists(saveFileDialog1.FileName)) File.Delete(saveFileDialog1.FileName);
                File.AppendAllText(saveFileDialog1.FileName, str);
            }
        }
        /// <summary>
        /// Same layout for the local correction table, with an extra comment noting that 0 marks
        /// cells excluded from correction.
        /// </summary>
        private void savecompmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            int i, j;

            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.Filter = "injcmp map (*.cmp)|*.cmp|All files (*.*)|*.*";
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmm") + ".cmp";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = "\r\n/* 噴射補正マップ " + DateTime.Now.ToString() + " */\r\n";
                str += "/* 0:補正禁止領域 */\r\n";
                str += "/*       240 230 220 210 200 190 180 170 160 150 140 130 120 110 100  90  80  70  60  50  40  30  20  10   0 */\r\n";
                for (i = 0; i < 16; i++)
                {
                    str += string.Format("/*{0,4:D}*/ ", (i + 1) * 500);
                    for (j = 0; j < 25; j++)
                    {
                        str += string.Format("{0,3:D},", InjCompMap[i, j]);
                    }
                    str += "\r\n";
                }
                str = str.Remove(str.LastIndexOf(','), 1);
                if (File.Exists(saveFileDialog1.FileName)) File.Delete(saveFileDialog1.FileName);
                File.AppendAllText(saveFileDialog1.FileName, str);
            }
        }
        private void saveignmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            int i, j;

            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.Filter = "ignition map (*.ign)|*.ign|All files (*.*)|*.*";
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmm") + ".ign";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = "\r\n/* 点火マップ " + DateTime.Now.ToString() + " */\r\n";
                str += "/*       240 230 220 210 200 190 180 170 160 150 140 130 120 110 100  90  80  70  60  50  40  30  20  10   0 */\r\n";
                for (i = 0; i < 16; i++)
                {
                    str += string.Format("/*{0,4:D}*/ ", (i + 1) * 500);
                    for (j = 0; j < 25; j++)
                    {
                        str += string.Format("{0,3:D},", fignmap.readmap(i, j));
                    }
                    str += "\r\n";
                }
                str = str.Remove(str.LastIndexOf(','), 1);
                if (File.Exists(saveFileDialog1.FileName)) File.Delete(saveFileDialog1.FileName);
                File.AppendAllText(saveFileDialog1.FileName, str);
            }
        }
        private void saveinjcorrmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string str;
            int i, j;

            saveFileDialog1.OverwritePrompt = true;
            saveFileDialog1.Filter = "injcor map (*.cor)|*.cor|All files (*.*)|*.*";
            saveFileDialog1.FileName = DateTime.Now.ToString("yyyyMMddHHmm") + ".cor";
            if (saveFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = "\r\n/* 負荷増量マップ " + DateTime.Now.ToString() + " */\r\n";
                str += "/*       240 230 220 210 200 190 180 170 160 150 140 130 120 110 100  90  80  70  60  50  40  30  20  10   0 */\r\n";
                for (i = 0; i < 16; i++)
                {
                    str += string.Format("/*{0,4:D}*/ ", (i + 1) * 500);
                    for (j = 0; j < 25; j++)
                    {
                        // Saves the ECU byte form rather than the editor value: editor 125 is
                        // written as 118, which the loader converts back to 125.
                        str += string.Format("{0,3:D},", finjcorrmapedit.getmap(i, j) == 0 ? 0 : (byte)(14750 / finjcorrmapedit.getmap(i, j)));
                    }
                    str += "\r\n";
                }
                str = str.Remove(str.LastIndexOf(','), 1);
                if (File.Exists(saveFileDialog1.FileName)) File.Delete(saveFileDialog1.FileName);
                File.AppendAllText(saveFileDialog1.FileName, str);
            }
        }
        /// <summary>
        /// Parses a saved map: comments are stripped, the rest is split on commas and the first 400
        /// fields fill the table row by row. Whitespace and line breaks around a number are
        /// accepted by the parse, and extra fields are ignored.
        /// </summary>
        private void loadinjmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uint val;
            int i, j, w;
            string str;
            string[] val_s;
            openFileDialog1.Filter = "injection map (*.inj)|*.inj|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = File.ReadAllText(openFileDialog1.FileName);
                str = removecomment(str);
                val_s = str.Split(',');
                w = 0;
                try
                {
                    for (i = 0; i < 16; i++)
                    {
                        for (j = 0; j < 25; j++)
                        {
                            // The parse throws on too few fields, non-numeric text or a value over
                            // 65535.
                            val = Convert.ToUInt16(val_s[w]);
                            finjmap.setmap(i, j, val);
                            finjmapedit.setmap(i, j, val);
                            w++;
                        }
                    }
                    finjmap.draw1(0, 0, 0, 0);
                }
                catch
                {
                    // Cells filled before the bad field keep their new values. COMMAND 0xaa
                    // requests a handshake, which reloads the maps from the ECU when connected.
                    puterr("ファイルの内容がおかしいようです\r\n");
                    COMMAND = 0xaa;
                    return;
                }
                // When connected, all 400 cells are written one blocking exchange at a time, and a
                // handshake is then queued to read everything back.
                if (CONNECTED)
                {
                    puterr("ECU と通信中 ");
                    for (i = 0; i < 16; i++)
                    {
                        puterr(".");
                        for (j = 0; j < 25; j++)
                        {
                            injmapput((byte)i, (byte)j, finjmap.readmap(i, j));
                        }
                    }
                    // A failed exchange closes the port inside readbyte, so the completion message
                    // appears only if the link survived.
                    if (serialPort1.IsOpen) puterr(" セット完了\r\n");
                    COMMAND = 0xaa;
                }
            }
        }
        /// <summary>
        /// Same as the injection loader, for the ignition map.
        /// </summary>
        private void loadignmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uint val;
            int i, j, w;
            string str;
            string[] val_s;
            openFileDialog1.Filter = "ignition map (*.ign)|*.ign|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = File.ReadAllText(openFileDialog1.FileName);
                str = removecomment(str);
                val_s = str.Split(',');
                w = 0;
                try
                {
                    for (i = 0; i < 16; i++)
                    {
                        for (j = 0; j < 25; j++)
                        {
                            val = Convert.ToUInt16(val_s[w]);
                            fignmap.setmap(i, j, val);
                            fignmapedit.setmap(i, j, val);
                            w++;
                        }
                    }
                    fignmap.draw2(0, 0, 0, 0);
                }
                catch
                {
                    puterr("ファイルの内容がおかしいようです\r\n");
                    COMMAND = 0xaa;
                    return;
                }
                if (CONNECTED)
                {
                    puterr("ECUと通信中 ");
                    for (i = 0; i < 16; i++)
                    {
                        puterr(".");
                        for (j = 0; j < 25; j++)
                        {
                            // Each value is cut to a byte when sent.
                            ignmapput((byte)i, (byte)j,(byte)fignmap.readmap(i,j));
                        }
                    }
                    if (serialPort1.IsOpen) puterr(" セット完了\r\n");
                    COMMAND = 0xaa;
                }
            }
        }
        /// <summary>
        /// Loads the correction table. When connected, it writes every cell and then reads the
        /// table back with 0x04, which prints it and marks it loaded. Otherwise it only prints the
        /// table, and InjCompMapLoaded keeps its previous value.
        /// </summary>
        private void loadcompmapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uint val;
            int i, j, w;
            string str;
            string[] val_s;
            openFileDialog1.Filter = "injcmp map (*.cmp)|*.cmp|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = File.ReadAllText(openFileDialog1.FileName);
                str = removecomment(str);
                val_s = str.Split(',');
                w = 0;
                try
                {
                    for (i = 0; i < 16; i++)
                    {
                        for (j = 0; j < 25; j++)
                        {
                            val = Convert.ToUInt16(val_s[w]);
                            InjCompMap[i, j] = (byte)val;
                            w++;
                        }
                    }
                }
                catch
                {
                    puterr("ファイルの内容がおかしいようです\r\n");
                    // On a parse error the ECU's correction map is requested again.
                    COMMAND = 0x04;
                    return;
                }
                if (CONNECTED)
                {
                    puterr("ECUと通信中 ");
                    for (i = 0; i < 16; i++)
                    {
                        puterr(".");
                        for (j = 0; j < 25; j++)
                        {
                            injcompmapput((byte)i, (byte)j, InjCompMap[i, j]);
                        }
                    }
                    if (serialPort1.IsOpen) puterr(" セット完了\r\n");
                    COMMAND = 0x04;
                }
                else
                {
                    str= "/*       240 230 220 210 200 190 180 170 160 150 140 130 120 110 100  90  80  70  60  50  40  30  20  10   0 */\r\n";
                    for (i = 0; i < 16; i++)
                    {
                        str +=string.Format("/*{0,4:D}*/ ",(i+1)*500);
                        for (j = 0; j < 25; j++)
                        {
                            str +=string.Format("{0,3:D},",InjCompMap[i, j]);
                        }
                        str +="\r\n";
                    }
                    str +="\r\n";
                    puterr(str);
                }
            }
        }
        /// <summary>
        /// Loads a file holding ECU bytes and converts each nonzero v to 14750/v for the editor and
        /// 255 minus that for the view. When connected, it then writes every cell through
        /// injcorrmapput, which converts back.
        /// </summary>
        private void loadinjcorrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            uint val;
            int i, j, w;
            string str;
            string[] val_s;
            openFileDialog1.Filter = "injcor map (*.cor)|*.cor|All files (*.*)|*.*";
            if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                str = File.ReadAllText(openFileDialog1.FileName);
                str = removecomment(str);
                val_s = str.Split(',');
                w = 0;
                try
                {
                    for (i = 0; i < 16; i++)
                    {
                        for (j = 0; j < 25; j++)
                        {
                            val = Convert.ToUInt16(val_s[w]);
                            if (val != 0) val = 14750 / val;
                            finjcorrmap.setmap(i, j, 255 - val);
                            finjcorrmapedit.setmap(i, j, val);
                            w++;
                        }
                    }
                    finjcorrmap.draw1(0, 0, 0, 0);
                }
                catch
                {
                    puterr("ファイルの内容がおかしいようです\r\n");
                    COMMAND = 0xaa;
                    return;
                }
                if (CONNECTED)
                {
                    puterr("ECUと通信中 ");
                    for (i = 0; i < 16; i++)
                    {
                        puterr(".");
                        for (j = 0; j < 25; j++)
                        {
                            injcorrmapput((byte)i, (byte)j, (byte)finjcorrmapedit.getmap(i, j));
                        }
                    }
                    if (serialPort1.IsOpen) puterr(" セット完了\r\n");
                    COMMAND = 0xaa;
                }
            }
        }
        private String removecomment(String str)
        {
            int l, m;

            while (true)
            {
                l = str.IndexOf("/*");
                if (l > -1)
                {
                    m = str.IndexOf("*/");
                    if (m > -1)
                    {
                        m += 2;
                        str = str.Remove(l, (m - l));
                    }
                    else
                    {
                        break;
                    }
                }
                else
                {
                    break;
                }
            }
            return str;
        }
    }
}
