// Stand-in, not the product: a plain ECU that answers the serial protocol of Fmain.cs
// (../shared/ecu-protocol.md) over a pseudo-terminal pair made by socat. It keeps the four maps,
// the twelve parameters and the STATUS flags, and computes DISP from an operating point.
// Command line: mono EcuStandIn.exe [port [rpm [load [speed]]]]  (default /dev/ttyUSB0 3000 100 60)
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace EcuStandIn
{
    public class Ecu : IDisposable
    {
        public ushort[,] InjMap = new ushort[16, 25];
        public byte[,] CompMap = new byte[16, 25];
        public byte[,] IgnMap = new byte[16, 25];
        public byte[,] CorrMap = new byte[16, 25];
        public Dictionary<byte, ushort> Param = new Dictionary<byte, ushort>();
        public uint Status = 0x8040;
        public int Rpm, Load, Speed;
        public int O2 = 50, WaterTemp = 80, AirTemp = 30, OilTemp = 90;
        public double Distance;
        public ulong InjTotal;
        public string Port;
        volatile bool serving;
        Process socat;
        FileStream rx, tx;
        Stopwatch clock = Stopwatch.StartNew();
        double lastDisp;

        public Ecu(int rpm = 3000, int load = 100, int speed = 60)
        {
            Rpm = rpm;
            Load = load;
            Speed = speed;
            InjDefaults();
            IgnDefaults();
            CorrDefaults();
            ParamDefaults();
            for (int r = 0; r < 16; r++)
                for (int a = 0; a < 25; a++)
                    CompMap[r, a] = 100;
        }

        public void InjDefaults()
        {
            for (int r = 0; r < 16; r++)
                for (int a = 0; a < 25; a++)
                    InjMap[r, a] = (ushort)(500 + 25 * (240 - 10 * a));
        }

        public void IgnDefaults()
        {
            for (int r = 0; r < 16; r++)
                for (int a = 0; a < 25; a++)
                    IgnMap[r, a] = (byte)(10 + 2 * r - (240 - 10 * a) / 24);
        }

        public void CorrDefaults()
        {
            for (int r = 0; r < 16; r++)
                for (int a = 0; a < 25; a++)
                    CorrMap[r, a] = 100;
        }

        public void ParamDefaults()
        {
            ushort[] defaults = { 7200, 7000, 1800, 850, 1500, 32, 200, 180, 5, 70, 48 };
            for (int i = 0; i < defaults.Length; i++) Param[(byte)(0x4c + i)] = defaults[i];
            Param[0x59] = 100;
        }

        /// <summary>Makes the link (the program's end at port) and answers on the other end.</summary>
        public void Start(string port = "/dev/ttyUSB0")
        {
            Port = port;
            string end = "/tmp/ecu-standin." + Guid.NewGuid().ToString("N");
            socat = Process.Start(new ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + port + " pty,raw,echo=0,link=" + end) { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(port) && File.Exists(end)); i++) Thread.Sleep(50);
            rx = new FileStream(end, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            tx = new FileStream(end, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            serving = true;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>Stops answering; the link stays, so the program times out.</summary>
        public void Stop()
        {
            serving = false;
        }

        public void Dispose()
        {
            Stop();
            if (socat == null) return;
            // SIGTERM, so that socat removes its links.
            Process.Start("kill", socat.Id.ToString()).WaitForExit();
            socat.WaitForExit();
            socat = null;
        }

        int Get()
        {
            int b = rx.ReadByte();
            if (b < 0) throw new EndOfStreamException();
            return b;
        }

        void Put(params byte[] b)
        {
            tx.Write(b, 0, b.Length);
            tx.Flush();
        }

        static byte[] BigEndian(ulong v, int size)
        {
            byte[] b = new byte[size];
            for (int i = size - 1; i >= 0; i--, v >>= 8) b[i] = (byte)v;
            return b;
        }

        byte[,] Map8(int command)
        {
            switch (command)
            {
                case 0x04: case 0x43: return CompMap;
                case 0x05: case 0x44: return IgnMap;
                default: return CorrMap;
            }
        }

        void Serve()
        {
            try
            {
                while (true)
                {
                    byte c = (byte)Get();
                    if (!serving) break;
                    Answer(c);
                }
            }
            catch (IOException)
            {
            }
            rx.Dispose();
            tx.Dispose();
        }

        void Answer(byte c)
        {
            int r, a, v;
            var buff = new List<byte>();

            switch (c)
            {
                case 0x01: Put(Disp()); break;
                case 0x02: Put(BigEndian(InjTotal, 8)); break;
                case 0x03:
                    foreach (ushort x in InjMap) buff.AddRange(BigEndian(x, 2));
                    Put(buff.ToArray());
                    break;
                case 0x04:
                case 0x05:
                case 0x06:
                    foreach (byte x in Map8(c)) buff.Add(x);
                    Put(buff.ToArray());
                    break;
                case 0x42:
                    Put(c);
                    r = Get(); a = Get();
                    v = Get() << 8;
                    v |= Get();
                    InjMap[r, a] = (ushort)v;
                    Put(BigEndian(InjMap[r, a], 2));
                    break;
                case 0x43:
                case 0x44:
                case 0x5a:
                    Put(c);
                    r = Get(); a = Get();
                    Map8(c)[r, a] = (byte)Get();
                    Put(Map8(c)[r, a]);
                    break;
                case 0x4c: case 0x4d: case 0x4e: case 0x4f: case 0x50:
                    Put(c);
                    v = Get() << 8;
                    v |= Get();
                    if (v != 0) Param[c] = (ushort)v;
                    Put(BigEndian(Param[c], 2));
                    break;
                case 0x51: case 0x52: case 0x53: case 0x54: case 0x55: case 0x56: case 0x59:
                    Put(c);
                    v = Get();
                    if (v != 0) Param[c] = (ushort)v;
                    Put((byte)Param[c]);
                    break;
                case 0x40: Status &= ~0x80u; Put(c); break;
                case 0x41: Status |= 0x80; Put(c); break;
                case 0x45: InjDefaults(); Put(c); break;
                case 0x47: IgnDefaults(); Put(c); break;
                case 0x48: Status &= ~0xe00u; Put(c); break;
                case 0x49: ParamDefaults(); Put(c); break;
                case 0x5b: CorrDefaults(); Put(c); break;
                case 0x30: case 0xaa: case 0x46: case 0x4a: case 0x4b: Put(c); break;
            }
        }

        /// <summary>The 23 bytes of DISP (0x01), from the operating point and the maps there.</summary>
        byte[] Disp()
        {
            int r1 = Math.Min(Math.Max(Rpm / 500 - 1, 0), 15), r2 = Math.Min(r1 + 1, 15);
            int a1 = Math.Min(Math.Max((240 - Load) / 10, 0), 24), a2 = Math.Min(a1 + 1, 24);
            int inj = InjMap[r1, a1], ign = IgnMap[r1, a1];
            uint status = Status | (Rpm > Param[0x4c] ? 1u : 0u);
            double now = clock.Elapsed.TotalSeconds;

            Distance += Speed / 3.6 * (now - lastDisp);
            lastDisp = now;
            InjTotal += (ulong)inj;
            var b = new List<byte>();
            b.AddRange(BigEndian(status, 2));
            b.AddRange(BigEndian((ulong)Rpm, 2));
            b.AddRange(new byte[] { (byte)Load, (byte)a1, (byte)a2, (byte)r1, (byte)r2 });
            b.AddRange(BigEndian((ulong)inj, 2));
            // KNOCK rises with the ignition advance: an over-advanced cell knocks.
            b.AddRange(new byte[] { (byte)ign, (byte)O2, (byte)ign, (byte)(WaterTemp + 50), (byte)(AirTemp + 50),
                                    (byte)OilTemp, (byte)Param[0x56], (byte)Speed });
            b.AddRange(BigEndian((ulong)Distance, 4));
            return b.ToArray();
        }
        static void Main(string[] args)
        {
            var ecu = new Ecu(args.Length > 1 ? int.Parse(args[1]) : 3000, args.Length > 2 ? int.Parse(args[2]) : 100,
                              args.Length > 3 ? int.Parse(args[3]) : 60);
            ecu.Start(args.Length > 0 ? args[0] : "/dev/ttyUSB0");
            Console.WriteLine("ECU stand-in on " + ecu.Port + " (rpm " + ecu.Rpm + ", load " + ecu.Load + ", speed " + ecu.Speed + ")");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
