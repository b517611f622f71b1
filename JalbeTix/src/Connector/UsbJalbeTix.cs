/*
 * Drives an FTDI-based USB serial adapter whose speed is set by a command sent over the line.
 * Search asks WMI for FTDI devices with the 0403/6001 IDs, opens each one's COM port and tries to
 * switch it to 115200; the first port that accepts stays in the inherited port field. A speed
 * change resets the adapter with an RTS pulse and raises DTR for command mode. It then sends a
 * speed code plus 0x11 at 9600. On a matching echo the host port moves to the new speed, and eight
 * random bytes must come back unchanged before DTR is lowered again.
 */
using System;
using System.IO.Ports;
using System.Collections;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading;

namespace JalbeTix.Connector
{
    class UsbJalbeTix : aIrdaAdapter
    {
        private enum Mode : byte
        {
            Command = 0x01,
            Data = 0x00
        }

        /// <summary>
        /// Code byte sent first in the speed command; IntToAdapterBaud and AdapterBaudToInt
        /// translate it to and from bits per second.
        /// </summary>
        public enum AdapterBaudRate : byte
        {
            CBR_9600 = 0x87,
            CBR_19200 = 0x8B,
            CBR_38400 = 0x85,
            CBR_57600 = 0x83,
            CBR_115200 = 0x81
        }

        /// <summary>
        /// The speed is left to Reset and ChangeBaudRate.
        /// </summary>
        private void ApplySettings(SerialPort p)
        {
            p.DataBits = 8;
            p.Parity = Parity.None;
            p.StopBits = StopBits.Two;
            p.Handshake = Handshake.None;
            p.ReadTimeout = 0;
        }

        //---------------------------------------------------
        private class TestPack : Packed
        {
            /// <summary>
            /// Eight random bytes for ChangeBaudRate to send after a speed switch. A byte of 0x11,
            /// the second byte of the speed command, is bumped to 0x12, so it never appears in the
            /// test data.
            /// </summary>
            public TestPack () : base(8)
            {
                Random r = new Random();
    
                for (int i = 0; i < 8; i++)
                {
                    Byte res = Convert.ToByte(r.Next(256));
                    if (res == 0x11)
                        res++;
                    Data[i] = res;
                }
                Delay = JalbeTix.Properties.Settings.Default.DefaultDelay;
            }
        }

        /// <summary>
        /// Filled by GetPortNames with names such as COM5.
        /// </summary>
        private ArrayList portNames = new ArrayList();
        private AdapterBaudRate baudRate = AdapterBaudRate.CBR_9600;

        public UsbJalbeTix() : base()
        {
            
        }

        public override int BaudRate
        {
            get
            {
                return AdapterBaudToInt(baudRate);
            }
            // Two attempts are made. The field is updated so the getter reports the new speed.
            set
            {
                if (ChangeBaudRate(value, 2))
                {
                    port.BaudRate = value;
                    baudRate = IntToAdapterBaud(value);
                }
                else
                    throw new Exception("Can`t change Baud Rate");
            }
        }

        public override bool Search()
        {
            GetPortNames();
            
            if (portNames.Count < 1)
                return false;

            foreach (String portName in portNames)
            {
                port = new SerialPort(portName);
                ApplySettings(port);
                if (!port.IsOpen)
                {
                    try
                    {
                        port.Open();
                    }
                    catch
                    {
                        continue;
                    }

                    // Tries the switch at most RepeatNum + 1 times: with RepeatNum 3, attempts run
                    // at i = 0, 1, 2 and 3, and the loop breaks after the fourth failure.
                    int i = 0;
                    bool changed;
                    while (!(changed = ChangeBaudRate(115200)))
                    {
                        if (i >= JalbeTix.Properties.Settings.Default.RepeatNum) break;
                        i++;
                    }

                    if (!changed)
                        port.Close();
                    else
                    {
                        // Reset pulses RTS and sets the host port back to 9600 before the open
                        // port is handed back.
                        Reset();
                        return true;
                    }
                }
            }

            return false;
        }

        private bool ChangeBaudRate(int baud)
        {
            return ChangeBaudRate(baud, 1);
        }

        /// <summary>
        /// Each attempt starts with Reset, so the command always goes out at 9600, then raises DTR
        /// for command mode and flushes stale input. Both echoes must match for success. With
        /// attempts 0 nothing is sent and false is returned. DTR is lowered on every exit.
        /// </summary>
        private bool ChangeBaudRate(int baud, int attempts)
        {
            for (int i = 0; i < attempts; i++)
            {
                Reset();

                ChangeMode(Mode.Command);
                FlushBuffer();

                Packed pack = new Packed(2);

                // For 38400 the pack is 0x85, 0x11.
                pack.Data[0] = (Byte)IntToAdapterBaud(baud);
                pack.Data[1] = 0x11;
                pack.Delay = 50;

                if (pack.Compare(Send(pack)) == Packed.CompareVal.OK)
                {
                    // The host port switches speed only after the command echo; the random test
                    // pack must then come back unchanged at the new speed.
                    port.BaudRate = baud;
                    TestPack test = new TestPack();
                    if (test.Compare(Send(test)) == Packed.CompareVal.OK)
                    {
                        ChangeMode(Mode.Data);
                        return true;
                    }
                }
            }
            ChangeMode(Mode.Data);
            return false;
        }

        /// <summary>
        /// Convert.ToBoolean of the byte gives true for Command (1) and false for Data (0). The
        /// method then pauses 10 ms before the next step.
        /// </summary>
        private void ChangeMode(Mode mode)
        {
            port.DtrEnable = Convert.ToBoolean(mode);
            Thread.Sleep(10);
        }

        /// <summary>
        /// Pulses RTS high for 10 ms and waits 10 ms more. It then sets the host port to 9600, the
        /// speed ChangeBaudRate sends its command at.
        /// </summary>
        private void Reset()
        {
            port.RtsEnable = true;
            Thread.Sleep(10);
            port.RtsEnable = false;
            Thread.Sleep(10);

            port.BaudRate = 9600;
        }

        /// <summary>
        /// Unlisted speeds fall back to the 9600 code; for example, 14400 gives CBR_9600.
        /// </summary>
        private AdapterBaudRate IntToAdapterBaud(int baud)
        {
            switch (baud)
            {
                case 115200:
                    return AdapterBaudRate.CBR_115200;
                case 9600:
                    return AdapterBaudRate.CBR_9600;
                case 19200:
                    return AdapterBaudRate.CBR_19200;
                case 38400:
                    return AdapterBaudRate.CBR_38400;
                case 57600:
                    return AdapterBaudRate.CBR_57600;
                default:
                    return AdapterBaudRate.CBR_9600;
            }
        }

        private int AdapterBaudToInt(AdapterBaudRate baud)
        {
            switch (baud)
            {
                case AdapterBaudRate.CBR_115200:
                    return 115200;
                case AdapterBaudRate.CBR_9600:
                    return 9600;
                case AdapterBaudRate.CBR_19200:
                    return 19200;
                case AdapterBaudRate.CBR_38400:
                    return 38400;
                case AdapterBaudRate.CBR_57600:
                    return 57600;
                default:
                    return 9600;
            }
        }

        /// <summary>
        /// If the WMI searcher cannot be created, the method returns quietly and portNames keeps
        /// what it held. Errors from running the query propagate to Search.
        /// </summary>
        private void GetPortNames()
        {
            ManagementObjectSearcher WMIComPortSerialSearchQuery = null;
            try
            {
                WMIComPortSerialSearchQuery = new ManagementObjectSearcher();
            }
            catch
            {
                return;
            }

            if (WMIComPortSerialSearchQuery != null)
            {
                WMIComPortSerialSearchQuery.Query = new ObjectQuery("SELECT Name, DeviceID FROM Win32_PNPEntity WHERE Manufacturer = 'FTDI'");
                ManagementObjectCollection WMIComPortSerialSearchResults = null;
                
                try
                {
                  
                    WMIComPortSerialSearchResults = WMIComPortSerialSearchQuery.Get();
                
                    FillList(WMIComPortSerialSearchResults);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// A device qualifies only if its upper-cased DeviceID contains VID_0403+PID_6001 and its
        /// Name contains COM followed by digits. For Name "USB Serial Port (COM5)" the match is
        /// "COM5", since the bracket before it is not a word character.
        /// </summary>
        private void FillList(ManagementObjectCollection collection)
        {
            if (collection == null)
                return;
            foreach (ManagementObject obj in collection)
            {
                Match DeviceIDMatch = PropertyMatch(obj, "DeviceID", @"\w*VID_0403\+PID_6001\+*\w*");
                if (DeviceIDMatch.Success)
                {
                    Match ComPortMatch = PropertyMatch(obj, "Name", @"\w*COM\d+\w*");
                    if (ComPortMatch.Success)
                    {
                        portNames.Add(ComPortMatch.Value);
                    }
                }
            }
        }


        /// <summary>
        /// Returns Match.Empty, whose Success is false, for a null argument, an unlisted property
        /// or a null value. Otherwise the value is upper-cased before matching, so the patterns
        /// only need upper-case letters.
        /// </summary>
        private Match PropertyMatch(ManagementObject managementObject, string propertyName, string regexPattern)
        {
            if (managementObject == null) return Match.Empty;
            if (propertyName == null) return Match.Empty;
            if (regexPattern == null) return Match.Empty;
            if (!PropertyExist(managementObject, propertyName)) return Match.Empty;

            Object mobj = managementObject[propertyName];
            if (mobj == null) return Match.Empty;

            String strMobj = mobj.ToString();
            strMobj = strMobj.ToUpper();

            Regex rx = new Regex(regexPattern);
            return rx.Match(strMobj);
        }

        /// <summary>
        /// Case-sensitive scan of the object's property list, so PropertyMatch reads the indexer
        /// only for a listed name.
        /// </summary>
        private bool PropertyExist(ManagementObject managementObject, string propertyName)
        {
            if (managementObject == null) return false;
            if (propertyName == null) return false;

            foreach (PropertyData prop in managementObject.Properties)
            {
                if (prop.Name == propertyName) return true;
            }
            return false;
        }


    }
}
