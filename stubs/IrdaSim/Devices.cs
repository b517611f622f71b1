// The two detector models of the IrDA stand-in (see Program.cs); their replies follow the
// protocol of the project's design notes.
using System;
using System.Collections.Generic;

namespace IrdaSim
{
    abstract class Device
    {
        readonly byte type, idH, idL;
        bool off;

        protected Device(byte type, int id)
        {
            this.type = type;
            idH = (byte)(id >> 8);
            idL = (byte)id;
        }

        /// <summary>
        /// The reply to a valid frame: headline 0D 0A type IDH IDL X1, then body and X2; null when
        /// the frame is for another device or the device is off.
        /// </summary>
        public byte[] Answer(byte[] f)
        {
            bool all = f[2] == 0 && f[3] == 0 && f[4] == 0;
            if (off || !(all || (f[2] == type && f[3] == idH && f[4] == idL)))
                return null;
            byte cmd = all ? (byte)0 : f[5];
            if (cmd == 0x50)
                off = true;
            List<byte> body = Execute(cmd, f[6], f[7], f[8], f[9]);
            List<byte> reply = new List<byte> { 0x0D, 0x0A, type, idH, idL };
            reply.Add(Program.Xor(reply.ToArray(), 5));
            body.Add(Program.Xor(body.ToArray(), body.Count));
            reply.AddRange(body);
            return reply.ToArray();
        }

        protected abstract List<byte> Execute(byte cmd, byte a0, byte a1, byte a2, byte a3);

        protected static void Add16(List<byte> body, int value)
        {
            body.Add((byte)(value >> 8));
            body.Add((byte)value);
        }
    }

    /// <summary>
    /// ФП 11.2К: status cmd gas flags, then 16-bit values high byte first.
    /// </summary>
    class Fp112kDevice : Device
    {
        // Per gas (1 methane, 2 propane): zero mV, gas mV, calibration concentration, threshold 1,
        // threshold 2 (hundredths of %).
        readonly int[][] calibration = { null, new[] { 400, 1800, 250, 100, 200 }, new[] { 420, 1700, 100, 40, 80 } };
        readonly DateTime start = DateTime.Now;
        int gas;
        bool pump = true, sensor = true;

        public Fp112kDevice(int id) : base(0x12, id)
        {
        }

        /// <summary>
        /// The sensor voltage moves with time between 0.1 and 2.5 V.
        /// </summary>
        int SensorMilliVolts
        {
            get { return 1300 + (int)(1200 * Math.Sin((DateTime.Now - start).TotalSeconds / 8)); }
        }

        protected override List<byte> Execute(byte cmd, byte a0, byte a1, byte a2, byte a3)
        {
            int value = a0 | a1 << 8;
            int[] c = gas > 0 ? calibration[gas] : null;
            switch (cmd)
            {
                case 0x51: if (a0 <= 2) gas = a0; break;
                case 0x52: if (c != null) c[3] = value; break;
                case 0x53: if (c != null) c[4] = value; break;
                case 0x54: if (c != null) c[2] = value; break;
                case 0x55:
                case 0x57: if (c != null) c[0] = SensorMilliVolts; break;
                case 0x56: if (c != null) c[1] = SensorMilliVolts; break;
                case 0x58: sensor = a0 != 0; break;
                case 0x5A: pump = a0 != 0; break;
            }
            c = gas > 0 ? calibration[gas] : null;
            int mv = SensorMilliVolts, conc = 0;
            if (sensor && c != null && c[1] != c[0])
                conc = Math.Max(0, (mv - c[0]) * c[2] / (c[1] - c[0]));
            int flags = (pump ? 1 : 0) | (sensor ? 2 : 0);
            if (c != null && conc >= c[3])
                flags |= 8;
            if (c != null && conc >= c[4])
                flags |= 16;
            List<byte> body = new List<byte> { cmd, (byte)gas, (byte)flags };
            Add16(body, conc);
            Add16(body, mv);
            Add16(body, 410);
            for (int g = 1; g <= 2; g++)
                foreach (int v in calibration[g])
                    Add16(body, v);
            return body;
        }
    }

    /// <summary>
    /// ФП33: status cmd gas sysflags syserrors aderrors thresholds conferrors; the archive log.
    /// </summary>
    class Fp33Device : Device
    {
        const int PageSize = 528;
        readonly List<byte[]> pages = new List<byte[]>();
        readonly DateTime start = DateTime.Now;
        // Thresholds 1 and 2 of the CH concentration, hundredths of a percent.
        int gas, used, threshold1 = 100, threshold2 = 200;
        bool pump, sensor = true, signalsOff, settingsChanged, dataReading;

        public Fp33Device(int id) : base(0x33, id)
        {
            // Four power-on sessions two hours apart, the last one ending a minute ago; each has
            // a measurement every 3 s and the IR port event half way.
            DateTime end = DateTime.Now.AddMinutes(-1);
            // Before them, three measurements of an older session whose start has been written
            // over, and a power-on eight hours back that was switched off 3 s later.
            for (int i = 0; i < 3; i++)
                Write(new byte[] { 0, 5 });
            Write(Event(0, end.AddHours(-8)));
            Write(Event(1, end.AddHours(-8).AddSeconds(3)));
            for (int s = 3; s >= 0; s--)
            {
                DateTime on = end.AddHours(-2 * s).AddSeconds(-3 * 300);
                Write(Event(0, on));
                for (int i = 1; i <= 300; i++)
                {
                    if (i == 150)
                        Write(Event(7, on.AddSeconds(3 * i)));
                    Write(new byte[] { (byte)(i / 256 & 0x7F), (byte)i });
                }
                Write(Event(1, on.AddSeconds(3 * 300)));
            }
        }

        static byte[] Event(int code, DateTime t)
        {
            uint time = (uint)t.Second | (uint)t.Minute << 6 | (uint)t.Hour << 12 | (uint)t.Day << 17
                | (uint)t.Month << 22 | (uint)(t.Year - 2000) << 26;
            return new byte[] { (byte)(0x80 | code), (byte)(time >> 24), (byte)(time >> 16), (byte)(time >> 8), (byte)time };
        }

        /// <summary>
        /// Records never span pages: one that does not fit starts the next page.
        /// </summary>
        void Write(byte[] record)
        {
            if (pages.Count == 0 || used + record.Length > PageSize)
            {
                pages.Add(FreePage());
                used = 0;
            }
            Array.Copy(record, 0, pages[pages.Count - 1], used, record.Length);
            used += record.Length;
        }

        static byte[] FreePage()
        {
            byte[] page = new byte[PageSize];
            for (int i = 0; i < PageSize; i++)
                page[i] = 0xFF;
            return page;
        }

        /// <summary>
        /// The CH concentration moves with time between 0.30 and 2.70 % while a gas is chosen and
        /// the sensor is on; 0 otherwise.
        /// </summary>
        int Concentration
        {
            get { return gas != 0 && sensor ? 150 + (int)(120 * Math.Sin((DateTime.Now - start).TotalSeconds / 8)) : 0; }
        }

        protected override List<byte> Execute(byte cmd, byte a0, byte a1, byte a2, byte a3)
        {
            switch (cmd)
            {
                case 0xDD:
                    dataReading = a0 == 1;
                    List<byte> pointer = new List<byte> { cmd };
                    pointer.AddRange(new[] { (byte)pages.Count, (byte)(pages.Count >> 8), (byte)used, (byte)(used >> 8) });
                    return pointer;
                case 0xD0:
                    int number = a0 | a1 << 8 | a2 << 16 | a3 << 24;
                    List<byte> page = new List<byte> { cmd, (byte)(number == 1 ? 1 : 0) };
                    page.AddRange(number >= 1 && number <= pages.Count ? pages[number - 1] : FreePage());
                    return page;
                case 0x51: gas = a0; settingsChanged = true; break;
                case 0x52: threshold1 = a0 | a1 << 8; settingsChanged = true; break;
                case 0x53: threshold2 = a0 | a1 << 8; settingsChanged = true; break;
                case 0x54:
                case 0x55:
                case 0x56:
                case 0x57: settingsChanged = true; break;
                case 0x58: sensor = a0 != 0; break;
                case 0x5A: pump = a0 != 0; break;
                case 0x5C: signalsOff = a0 == 0; break;
            }
            int flags = (pump ? 1 : 0) | (sensor ? 2 : 0) | (dataReading ? 0x20 : 0) | (settingsChanged ? 0x40 : 0) | (signalsOff ? 0x80 : 0);
            int conc = Concentration;
            int thresholds = conc > 0 ? (conc >= threshold1 ? 1 : 0) | (conc >= threshold2 ? 2 : 0) : 0;
            // NonSelectedGas while no gas is chosen.
            return new List<byte> { cmd, (byte)gas, (byte)flags, 0, 0, (byte)thresholds, (byte)(gas == 0 ? 0x20 : 0) };
        }
    }
}
