/*
 * Base for devices reached through an adapter. It keeps a device type and two ID bytes, builds
 * 10-byte command frames from them, sends frames through the adapter and passes packets to
 * registered clients. Before each send, SendCmd switches the adapter to the device's baud rate and
 * lengthens the packet delay by the attempt number. Clients register with Advise and receive
 * OnDataReceive or OnConnectionFail only when their Type, IdH and IdL equal bytes 2 to 4 of a
 * packet.
 */
using System;
using System.Collections.Generic;
using JalbeTix.Connector;
using JalbeTix.Properties;
using System.Windows.Forms;
using System.Collections;

namespace JalbeTix.Gadjets
{
  public abstract class aGadjets : IDisposable
    {
        /// <summary>
        /// Written into byte 2 of command frames. Nothing in this class assigns it, so it stays 0
        /// unless a subclass sets it.
        /// </summary>
        protected byte dType;
        private byte idH;
        private byte idL;

        #region AggiveServices
        protected aIrdaAdapter adapter;
        public byte Type
        {
            get
            {
                return dType;
            }
        }

        public byte IDL
        {
            get
            {
                return idL;
            }

            set
            {
                idL = value;
            }
        }

        private string name = "NoName";
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        public byte IDH
        {
            get
            {
                return idH;
            }

            set
            {
                idH = value;
            }
        }
        #endregion

        protected Packed headline;

        #region Methods

        abstract public void Init(Form owner);

        abstract public bool Search(aIrdaAdapter adapter);

        #region SendCmd

        public Packed SendCmdQuiet(Packed pack)
        {
            // Unlike SendCmd(Packed), this overload lets GadjetException reach the caller.
            return SendCmd(pack, true, Settings.Default.RepeatNum, 0);
        }
        public Packed SendCmd(Packed pack)
        {
            try
            {
                // Any exception, a lost adapter included, becomes a null return, so callers must
                // check for null.
                return SendCmd(pack, false, Settings.Default.RepeatNum, 0);
            }
            catch
            {
                return null;
            }

        }
        public Packed SendCmd(Packed pack, int maxAttempts)
        {
            return SendCmd(pack, false, maxAttempts, 0);
        }

        protected virtual Packed SendCmd(Packed pack, bool quiet, int maxAttempts, int atempt)
        {
            Packed rtPack = null;
            try
            {
                // The adapter's rate is changed only when it differs from this device's baudRate,
                // and always before the write.
                if (adapter.BaudRate != baudRate)
                {
                    adapter.BaudRate = baudRate;
                }

                // The product is written back into pack.Delay, so reusing the same pack compounds
                // it. Attempt 0 leaves it unchanged. With Delay 100, DelayUp 200 and attempt 1, it
                // becomes 100 + 1*(200/100)*100 = 300.
                pack.Delay = pack.Delay + atempt*(Settings.Default.DelayUp/100)*pack.Delay; 

                rtPack = adapter.Send(pack);
                // An invalid reply is dropped by flushing the input buffer, and control falls
                // through to the attempt check.
                if (rtPack.IsValid) return rtPack;
                else adapter.FlushBuffer();
            }
            catch (AdapterException ae)
            {
                // AdapterException from the send or the read is rethrown as GadjetException, with
                // the original kept as the inner exception.
                throw new GadjetException("Adapter disconnected", ae);
            } 

            // The public overloads pass atempt 0, so they get null here unless maxAttempts is 0 or
            // less, in which case this throws.
            if (atempt < maxAttempts)
            {
                return null;
            }
            else
            {
                throw new GadjetException("Max attempts finished");//если превышено кол-во попыток
            }
        }
        #endregion


        /// <summary>
        /// Frame layout: bytes 0-1 are 0x0D 0x0A, then type, IDH, IDL and cmd, then four value
        /// bytes. Values beyond four are ignored and missing ones become 0, so val {5,6} gives
        /// bytes 6-9 = 5,6,0,0. AddXor runs only after every byte is set.
        /// </summary>
        protected Packed MakeComandPack(byte cmd, int delay, params byte[] val)
        {
            Packed cPack = new Packed(10);
            cPack.Data[0] = 0x0D;
            cPack.Data[1] = 0x0A;
            cPack.Data[2] = dType;
            cPack.Data[3] = IDH;
            cPack.Data[4] = IDL;
            cPack.Data[5] = cmd;
            for(int i =  0; i < 4;i++)
            {
                if(val.Length > i)
                {
                    cPack.Data[i+6] = val[i];
                }
                else
                {
                    cPack.Data[i+6] = 0;
                }
            }
           
            cPack.AddXor();
            cPack.Delay = delay;
            return cPack;
        }

        /// <summary>
        /// Carries only the 0x0D 0x0A start, with type, IDs, command and values all 0, and a fixed
        /// 150 ms wait before the reply is read.
        /// </summary>
        protected class InitPack : Packed
        {
            public InitPack()
                : base(10)
            {
                this.Data[0] = 0x0D;
                this.Data[1] = 0x0A;
                this.Data[2] = 0;
                this.Data[3] = 0;
                this.Data[4] = 0;
                this.Data[5] = 0;
                this.Data[6] = 0;
                this.Data[7] = 0;
                this.Data[8] = 0;
                this.Data[9] = 0;
                this.AddXor();
                this.Delay = 150;
            }
        }
        #endregion

        #region Constructor

        public aGadjets()
        {
            // The header copies dType, idH and idL as they are while the constructor runs, so
            // later changes to IDH, IDL or dType do not update it.
            headline = new Packed(5);
            headline.Data[0] = 0x0d;
            headline.Data[1] = 0x0a;
            headline.Data[2] = dType;
            headline.Data[3] = idH;
            headline.Data[4] = idL;
            headline.AddXor();
        }
        #endregion

        #region EventServices

        protected int baudRate = 9600;
        /// <summary>
        /// Advise does not check for duplicates, so a client added twice gets each callback twice,
        /// and Unadvise removes only one entry per call.
        /// </summary>
        protected ArrayList iConnections = new ArrayList();

        public void Advise(iGadjetsEvents clientInst){
            iConnections.Add(clientInst);
        }

        public void Unadvise(iGadjetsEvents clientInst){
            iConnections.Remove(clientInst);
        }

        private bool CheckClient(iGadjetsEvents client, Packed pack)
        {
            if(client.IdH == pack.Data[3] && client.IdL == pack.Data[4] && client.Type == pack.Data[2]){
                return true;
            }
            return false;
        }

        protected void ExecuteOnDataReceive(Packed pack)
        {
            // Clients are called in registration order, and only those whose identity matches the
            // packet.
            for(int i = 0;i < iConnections.Count;i++)
            {
                if(CheckClient(iConnections[i] as iGadjetsEvents,pack))
                {
                    (iConnections[i] as iGadjetsEvents).OnDataReceive(pack);
                }
            }
        }

        protected void ExecuteOnConnectionFail(Packed pack)
        {
            for(int i = 0;i < iConnections.Count;i++)
            {
                if (CheckClient(iConnections[i] as iGadjetsEvents, pack))
                {
                    (iConnections[i] as iGadjetsEvents).OnConnectionFail(pack);
                }
            }
        }

        #endregion

        void IDisposable.Dispose()
        {
            // Disposing only shows the device name in a message box. It neither closes the adapter
            // nor clears the clients.
            MessageBox.Show(Name);
        }
    }
}
