/*
 * Finds the serial port an adapter is attached to by opening each system port in turn at 9600
 * baud, 8 data bits, no parity and one stop bit. On each port it pulses DTR and checks that the
 * bytes then read match a fixed six-byte reply. The first port that answers stays open in the
 * inherited port field. A port that fails to open is skipped, and one that answers wrongly is
 * closed. The speed is fixed: reading BaudRate reports the open port's rate, and setting it always
 * throws.
 */
using System;
using System.IO.Ports;
using System.Threading;

namespace JalbeTix.Connector
{
    class ComJalbeTix : aIrdaAdapter
    {
        private void ApplySettings(SerialPort p)
        {
            p.Parity = Parity.None;
            p.StopBits = StopBits.One;
            p.DataBits = 8;
            p.BaudRate = 9600;
        }

        /// <summary>
        /// Fixed reply that Search compares against what GetBuffer returns right after the DTR
        /// pulse.
        /// </summary>
        private class InitPack : Packed
        {
            public InitPack() : base(6)
            {
                Data[0] = 0x0D;
                Data[1] = 0x0A;
                Data[2] = 0x01;
                Data[3] = 0x01;
                Data[4] = 0x0D;
                Data[5] = 0x0A;
            }
        }

        public ComJalbeTix() : base()
        {
        }

        public override int BaudRate
        {
            get
            {
                return port.BaudRate;
            }
            set
            {
                throw new Exception("This adapter don`t support this speed");
            }
        }

        public override bool Search()
        {
            String[] portNames = System.IO.Ports.SerialPort.GetPortNames();

            for (int j = 0; j < portNames.Length; j++)
            {
                port = new SerialPort(portNames[j]);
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

                    port.DtrEnable = false;
                    Thread.Sleep(50);
                    port.DtrEnable = true;
                    Thread.Sleep(150);

                    InitPack baseOK = new InitPack();

                    Packed tPack = GetBuffer();

                    if (tPack.Compare(baseOK) == Packed.CompareVal.OK)
                        return true;
                    port.Close();
                }
            }
            
            return false;
        }


    }
}
