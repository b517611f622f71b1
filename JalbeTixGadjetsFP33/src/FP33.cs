/*
 * Drives the 0x33 device through a Connector.aIrdaAdapter and reads its archive. Search probes the
 * device with an InitPack and keeps the adapter once the reply carries the matching type byte.
 * Each control method builds a packet with MakeComandPack from a Comands code, a time value and a
 * payload, and sends it through the SendCmd override, which resends until both header and body
 * validate. DataStorageMode(true) must run first, because it fills startPage and startDataPointer
 * from the device's reply. StartDataStorageSession then walks pages backwards with ReadBlock, cuts
 * the records into blocks, trims each block to the requested time range and reports it through the
 * static OnDataReceive event, so every FP33 instance shares the same subscribers.
 */
using JalbeTix;
using JalbeTix.Gadjets;

using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;

namespace JalbeTix.Gadjets.FP33{
    public class FP33 : aGadjets{
        /// <summary>
        /// Command bytes passed as the first argument of MakeComandPack.
        /// </summary>
        public enum Comands : int {
            QueryData = 0x00,
            PowerOff = 0x50,
            SelectGas = 0x51,
            SaveAlarm1 = 0x52,
            SaveAlarm2 = 0x53,
            SaveConc = 0x54,
            SaveAir = 0x55,
            SaveGas = 0x56,
            ZeroAdjust = 0x57,
            SensorOnOff = 0x58,
            SoundBeep = 0x59,
            PumpOnOff = 0x5A,
            ChargeOnOff = 0x5B,
            Language = 0x01,
            SetDate = 0x02,
            SetTime = 0x03,
            DataStorage = 0xDD,
            Signals = 0x5C,
            ReadPage = 0xD0
        }
        
         public delegate void DataStorageReading(DateTime start, DateTime finish);
        #region Events...

        /// <summary>
        /// Delagate for receive ПИК
        /// </summary>
        public delegate void EventConnectionHandler(byte cmd);

        /// <summary>
        /// Delagate for receive ПИК
        /// </summary>
        public delegate void EventHandler(FP33PackedParser pack);

        /// <summary>
        /// Delagate for receive data storage
        /// </summary>
        public delegate void EventDataStorageHandle(ArrayList ar, DateTime startTime);
        /// <summary>
        /// Backing delegate for OnDataReceive. Because it is static, IsStorageModeOn tests it
        /// without needing an instance.
        /// </summary>
        private static EventDataStorageHandle OnDataReceiveEvent;

        /// <summary>
        /// Delagate for receive data storage
        /// </summary>
        public static event EventDataStorageHandle OnDataReceive
        {
            add { OnDataReceiveEvent += value; }
            remove { OnDataReceiveEvent -= value; }
        }

        /// <summary>
        /// Delagate for receive data storage
        /// </summary>
        public delegate void EventDataStorage();
        /// <summary>
        /// Backing delegate for OnDataStorageFinish, raised at the end of each
        /// StartDataStorageSession.
        /// </summary>
        private static EventDataStorage OnDataStorageFinishEvent;

        /// <summary>
        /// Delagate for receive data storage
        /// </summary>
        public static event EventDataStorage OnDataStorageFinish
        {
            add { OnDataStorageFinishEvent += value; }
            remove { OnDataStorageFinishEvent -= value; }
        }
        #endregion
        /// <summary>
        /// Page that ReadBlock reads next. It counts down and wraps from page 1 to 4095.
        /// </summary>
        private int currentPage;
        /// <summary>
        /// Page reported by DataStorageMode(true). The walk starts here and treats a return to it
        /// as the end of the ring.
        /// </summary>
        private int startPage;   
        private int startDataPointer = DataStoragePackParser.PageSize;
        /// <summary>
        /// Set when the device marks a page as last, when the walk comes back to startPage, or on a
        /// GadjetException. It ends both the ReadBlock loop and the session loop.
        /// </summary>
        private bool lastPackReceive;
        private bool storageModeOn;
        DateTime startTime = new DateTime();
        /// <summary>
        /// Upper bound of the session's time range, set by StartDataStorageSession.
        /// </summary>
        DateTime endTime = new DateTime();

        /// <summary>
        /// Search compares the reply's type byte against dType, so this value selects which device
        /// answers as an FP33.
        /// </summary>
        public FP33(){
            baudRate = 115200;
            dType = 0x33;
            Name = "ФП33";
        }

        /// <summary>
        /// Returns false when the adapter rejects the speed or nothing comes back. Otherwise IDH
        /// and IDL are taken from Data[3] and Data[4], and the adapter is kept for every later
        /// command.
        /// </summary>
        public override bool Search(Connector.aIrdaAdapter adapter){
            try{
                adapter.BaudRate = baudRate;
            } catch (Exception){
                return false;
            }
            Packed response = adapter.Send(new InitPack());
            if (response.Count == 0)
                return false;
            // Only the header part of the reply is validated and checked here.
            response = response.Split(0, PackedParser.HeadlineLength);
            if (response.IsValid && response.Data[2] == dType){
                IDH = response.Data[3];
                IDL = response.Data[4];
                this.adapter = adapter;
                return true;
            }
            return false;
        }

        #region Функции для работы с прибором
        /// <summary>
        /// Инициализация интерфейса
        /// </summary>
        public override void Init(System.Windows.Forms.Form owner)
        {
	        // The form becomes an MDI child of owner and receives this instance, so its controls
	        // send their commands through this object.
	        FP33Form form = new FP33Form();
	        form.MdiParent = owner;	        
            form.Name = "FP33";
            form.DeviceControl = this;
            form.Show();
        }

        /// <summary>
        /// Гудок
        /// </summary>
        public void Beep()
        {
            int time = 100;	// 1 сек
            byte[] data = { 0x32 };	// 50 пискуновов если считать, что 1 отработка на прибор равняется примерно 10 ms
            SendCmd(MakeComandPack((byte)Comands.SoundBeep, time, data));
        }

        /// <summary>
        /// Сказать привет
        /// </summary>
        public void Ping()
        {
            // Sends a QueryData command with an empty payload. A valid reply reaches subscribers
            // through ExecuteOnDataReceive inside SendCmd.
            SendCmd(MakeComandPack((byte)Comands.QueryData, 25, new byte[0]));
        }

        /// <summary>
        /// Вкл/выкл измерения
        /// </summary>
        public void Signals(bool status)
        {
            // Payload byte 1 means on and 0 means off. Pump, TermocatalicSensor and
            // DataStorageMode use the same scheme.
            if (status)
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x01 };
                SendCmd(MakeComandPack((byte)Comands.Signals, time, data));
            }
            else
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x00 };
                SendCmd(MakeComandPack((byte)Comands.Signals, time, data));
            }
        }

        /// <summary>
        /// Вкл/выкл насос
        /// </summary>
        public void Pump(bool status)
        {
            if (status)
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x01 };
                SendCmd(MakeComandPack((byte)Comands.PumpOnOff, time, data));
            }
            else
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x00 };
                SendCmd(MakeComandPack((byte)Comands.PumpOnOff, time, data));
            }
        }

        /// <summary>
        /// Вкл/выкл термокатализатлиматорный датчик
        /// </summary>
        public void TermocatalicSensor(bool status)
        {
            if (status)
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x01 };  // on
                SendCmd(MakeComandPack((byte)Comands.SensorOnOff, time, data));
            }
            else
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x00 };	// off
                SendCmd(MakeComandPack((byte)Comands.SensorOnOff, time, data));
            }
        }

        /// <summary>
        /// Выключить прибор
        /// </summary>
        public void Off()
        {
            SendCmd(MakeComandPack((byte)Comands.PowerOff, 100, new byte[0]));
        }

        /// <summary>
        /// установить время и дату
        /// </summary>
        public void SynchronizeTime()
        {
            // Both commands use one DateTime.Now reading so the time and date agree. Each field
            // passes through PicFloat.DateTimePC2PIC, and the year is sent as the year minus 2000.
            DateTime dtn = DateTime.Now;
            int time = 100;	// 1 сек
            byte[] data = { PicFloat.DateTimePC2PIC(dtn.Hour), PicFloat.DateTimePC2PIC(dtn.Minute),PicFloat.DateTimePC2PIC(dtn.Second) };
            SendCmd(MakeComandPack((byte)Comands.SetTime, time, data));

            byte[] data2 = { PicFloat.DateTimePC2PIC(dtn.Year-2000), PicFloat.DateTimePC2PIC(dtn.Month),PicFloat.DateTimePC2PIC(dtn.Day) };
            SendCmd(MakeComandPack((byte)Comands.SetDate, time, data2));
        }

        /// <summary>
        /// Выбор датчика
        /// </summary>
        public void SetGas(FP33PackedParser.ID_Gas gas)
        {
            int time = 100;	// 1 сек
            // The payload is the gas id followed by a 0x01 byte.
            byte[] data = { (byte)gas, 0x01 };
            SendCmd(MakeComandPack((byte)Comands.SelectGas, time, data));
        }

        public void AcceptZero()
        {
            SendCmd(MakeComandPack((byte)Comands.ZeroAdjust, 50, new byte[0]));
        }

        public void SaveAir()
        {
            SendCmd(MakeComandPack((byte)Comands.SaveAir, 50, new byte[0]));
        }
        
        public void SaveGas()
        {
            SendCmd(MakeComandPack((byte)Comands.SaveGas, 50, new byte[0]));
        }

        public void SetThreshold1(double val)
        {
            // The value is truncated to an unsigned 16-bit integer and sent as BitConverter bytes,
            // low byte first on little-endian hosts. For example, 12.9 is sent as 0x0C 0x00.
            SendCmd(MakeComandPack((byte)Comands.SaveAlarm1, 50, BitConverter.GetBytes((UInt16)val)));
        }

        public void SetThreshold2(double val)
        {
            SendCmd(MakeComandPack((byte)Comands.SaveAlarm2, 50, BitConverter.GetBytes((UInt16)val)));
        }

        public void SetConcetrat(double val)
        {
            // Unlike the thresholds, this value is rounded before the cast. Math.Round rounds
            // halves to even, so 12.6 becomes 13 but 12.5 becomes 12.
            SendCmd(MakeComandPack((byte)Comands.SaveConc, 50, BitConverter.GetBytes((UInt16)Math.Round(val))));
        }
        /// <summary>
        /// Builds a single four-byte SaveConc payload: the two bytes of val come first, then the
        /// two bytes of val2, each truncated to 16 bits. For example, val 300 and val2 20 give 0x2C
        /// 0x01 0x14 0x00 on a little-endian host.
        /// </summary>
        public void SetOxyConcetrat(double val,double val2)
        {
            byte[] oxygen = BitConverter.GetBytes((UInt16)val2);
            byte[] gas = BitConverter.GetBytes((UInt16)val);
            byte[] buffer = new byte[4];
            buffer[0] = gas[0];
            buffer[1] = gas[1];
            buffer[2] = oxygen[0];
            buffer[3] = oxygen[1];
            SendCmd(MakeComandPack((byte)Comands.SaveConc, 50, buffer));
        }

        public void CloseConnection()
        {
        }
        #endregion

        #region Функции для считывания архива 
        /// <summary>
        /// A null reply, or one whose header or body fails validation, is sent again with the
        /// attempt counter raised. A valid reply is passed to ExecuteOnDataReceive unless quiet is
        /// set. When the base call throws a GadjetException, this reports ExecuteOnConnectionFail
        /// (unless quiet) and returns null.
        /// </summary>
        protected override Packed SendCmd(Packed pack, bool quiet, int maxAttempts, int atempt)
        {
            Packed resp = null;
            try
            {
                resp = base.SendCmd(pack, quiet, maxAttempts, atempt);
                if (resp == null)
                    return SendCmd(pack, quiet, maxAttempts, ++atempt);
                FP33PackedParser packedParser = new FP33PackedParser(resp);

                if (packedParser.Headline.IsValid && packedParser.Body.IsValid)
                {
                    if (!quiet)
                        base.ExecuteOnDataReceive(resp);
                    return resp;
                }
                else
                    return SendCmd(pack, quiet, maxAttempts, ++atempt);
            }
            catch (GadjetException)
            {
                if (!quiet)
                    base.ExecuteOnConnectionFail(pack);
                return null;
            }
        }

        /// <summary>
        /// Включение записи на прибор
        /// </summary>
	    public void DataStorageMode(bool status)
        {
            // The reply gives the archive position: Data[7..8] form startPage and Data[9..10] form
            // startDataPointer, each passed to PicFloat.ToInt16 with the higher index first. A
            // null reply is reported as a connection failure and leaves both fields unchanged.
            if (status)
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x01 };
                Packed pack = SendCmdQuiet(MakeComandPack((byte)Comands.DataStorage, time, data));
                if (pack == null)
                {
                    base.ExecuteOnConnectionFail(MakeComandPack((byte)Comands.DataStorage, time, data));
                    return;
                }
                startPage = PicFloat.ToInt16(pack.Data[8], pack.Data[7]);
                startDataPointer = PicFloat.ToInt16(pack.Data[10], pack.Data[9]);
            }
            else
            {
                int time = 100;	// 1 сек
                byte[] data = { 0x00 };
                // Switching storage off sends the command quietly and ignores the reply.
                SendCmdQuiet(MakeComandPack((byte)Comands.DataStorage, time, data));
            }    
        }

        #region Считывание и сохранение архива в базу

        /// <summary>
        /// Получить текущую страницу памяти ПИК
        /// </summary>
        public int CurrentPage
        {
            get { return currentPage; }
        }


        /// <summary>
        /// Получить начальную страницу памяти ПИК
        /// </summary>
        public int StartPage
        {
            get { return startPage; }
        }

	    public void StartDataStorageSession()
	    {
	    }

        /// <summary>
        /// Builds one block of records by reading pages from currentPage downward. A block ends
        /// right after an event whose DescriptionCod is 0; the rest of that page is handed back
        /// through tail, so the next call starts with those records. Without such an event, records
        /// pile up across pages until lastPackReceive is set, and tail then becomes null. The list
        /// is returned in reverse of the order gathered, or null after a failure.
        /// </summary>
        private ArrayList ReadBlock(ref ArrayList tail)
        {
            ArrayList records = new ArrayList();
            ArrayList data = null;
            do
            {
                // Leftover records from the previous call are used first, instead of reading a new
                // page.
                if (tail != null && tail.Count > 0)
                    data = tail;
                else
                {
                    DataStoragePackParser pack = null;
                   try
                   {
                       try
                       {
                            int time = 130;	 
                            // The page number is sent as the four BitConverter bytes of an int.
                            pack = new DataStoragePackParser(SendCmdQuiet(MakeComandPack((byte)Comands.ReadPage, time, BitConverter.GetBytes(currentPage))));
                       }
                       catch (PackedParser.InvalidPackedException)
                       {
                           // If the parser can't be built, a connection failure is reported and
                           // null is returned, leaving lastPackReceive unchanged.
                           base.ExecuteOnConnectionFail(MakeComandPack((byte)Comands.ReadPage, 130, BitConverter.GetBytes(currentPage)));
                           return null;
                       }

                       //в первый проход данные начинаем читать с начального указателя startDataPointer, потом - с 528
                       pack.StartByteToRead = startDataPointer;
                       data = pack.GetRecords();
                   }
                   catch (PackedParser.InvalidPackedException)
                   {
                       // A page whose records can't be parsed is passed over, since reading it
                       // again gives the same bytes; the walk goes on with the next page.
                       data = new ArrayList();
                   }
                   catch (GadjetException)
                   {
                       // A link failure ends the walk: lastPackReceive is set and tail is nulled,
                       // so the session loop stops.
                       lastPackReceive = true;
                       tail = null;
                       return null;
                   }

                   startDataPointer = DataStoragePackParser.PageSize; //на второй проход - начинаем данные читать с 528-го байта

                   lastPackReceive = pack.IsLast;
                   // Pages are walked downward, for example 3, 2, 1, 4095, 4094.
                   currentPage = currentPage > 1 ? (currentPage - 1) : 4095;

                   // Reaching the start page again means the whole ring has been walked, so the
                   // records of this page are the last ones read.
                   if (currentPage == startPage)
                   {
                       lastPackReceive = true;
                   }
                }

                //сохраняем данные
                for (int i = 0; i < data.Count; i++)
                {
                    records.Add(data[i]);
                    // The event with DescriptionCod 0 is kept as the last record of this block.
                    if ((data[i] is EventData)
                        && ((EventData)data[i]).DescriptionCod == 0)   //сработка
                    {
                        // If the event is the page's last record, nothing is left over and tail
                        // becomes null. Otherwise everything up to and including the event is
                        // removed and the rest becomes tail: a five-record page with the event at
                        // index 1 leaves three records in tail.
                        if (i + 1 == data.Count)
                            data = null;
                        else
                            data.RemoveRange(0, i + 1);
                        tail = data;
                        records.Reverse();
                        return records;
                    }
                }
            
                // An empty tail makes the next pass read a new page, while records keep growing
                // across pages.
                tail = new ArrayList();               
            } 
            while (!lastPackReceive);
            tail = null;
            records.Reverse();
            return records;
        }

        /// <summary>
        /// Resets the walk to startPage, then reads blocks until ReadBlock signals the end or
        /// returns nothing. Each block is trimmed and reported at most once.
        /// </summary>
        public void StartDataStorageSession(DateTime start, DateTime finish)
        {
            DateTime time = start;
            endTime = finish;

            currentPage = startPage;
            lastPackReceive = false;

            DateTime testTime1;
            DateTime testTime2;
            ArrayList tail = null;

            // The loop keeps running while leftovers remain, even after the last page has been
            // read.
            while (!lastPackReceive || tail != null)
            {
                ArrayList data = ReadBlock(ref tail);

                // The last block is handled like the others; the loop condition ends the session
                // after it, and OnDataStorageFinish fires once, after the loop.
                if (data == null || data.Count == 0)
                {
                    break;
                }

                // Set once the block has been reported, which ends the trimming loop.
                bool goToBottom = false;
                int la = -1;
                int lb = data.Count;
                // Trims the block from both ends until its estimated time span lies inside [start,
                // finish], then raises OnDataReceive once. The first pass runs for any block; the
                // loop stops when trimming leaves fewer than three records.
                while (!goToBottom && (la + 1) < lb)
                {
                    la = 0;
                    while ((la < data.Count) && (!(data[la] is EventData) || !((EventData)data[la]).TestTime()))   //поиск первого записи с коректной датой
                        la++;
                    // A block with no event of a valid time can't be placed in the range.
                    if (la == data.Count)
                        break;
                    testTime1 = ((EventData)(data[la])).Time;
                    // The block's start time is estimated from the first event with a valid time,
                    // plus three seconds for each record before it. For example, a valid event at
                    // index 2 with time T gives T plus 6 seconds.
                    testTime1 = testTime1.AddSeconds(3 * la);

                    lb = data.Count-1;
                    // Because la already found a valid event, this scan always stops on one at or
                    // after la. The end estimate then adds three seconds for each record after lb.
                    while ((lb > 0) && (!(data[lb] is EventData) || !((EventData)data[lb]).TestTime()))  //поиск последнего записи с коректной датой
                        lb--;
                    testTime2 = ((EventData)(data[lb])).Time;
                    testTime2 = testTime2.AddSeconds(3 * (data.Count - 1 - lb));

                    // When both estimates fall inside the range, the whole block goes to
                    // OnDataReceive with testTime1 as its start.
                    if ((testTime1 >= time) && (testTime2 <= endTime))
                    {
                        if (OnDataReceiveEvent != null)
                            OnDataReceiveEvent(data, testTime1);
                        goToBottom = true;
                    }
                    else
                    {
                        // If the start is too early, records up to and including the first valid
                        // event are dropped and lb is shifted to match; if the end is too late,
                        // records from lb onward are dropped. For example, 10 records with la 2
                        // and lb 8: three records are removed, lb becomes 5, then indices 5 and 6
                        // go, leaving five records.
                        if (testTime1 <= time && data.Count != 0)  //выходит за начало диапазона
                        {
                            data.RemoveRange(0, la + 1);
                            lb -= (la + 1);
                        }
                        if (testTime2 >= endTime && data.Count != 0)
                            data.RemoveRange(lb, data.Count - lb);
                    }
                }
            }
            // Fires after every session, including one ended by a failure or an empty block.
            if (OnDataStorageFinishEvent != null)
                OnDataStorageFinishEvent();
        }
        #endregion
        #endregion

        #region Statik
        /// <summary>
        /// Reports only whether anything is subscribed to OnDataReceive; the device itself is not
        /// queried.
        /// </summary>
        public static bool IsStorageModeOn()
        {
            if (OnDataReceiveEvent == null)
                return false;
            else
                return true;
        }
        #endregion

        
    }
}
