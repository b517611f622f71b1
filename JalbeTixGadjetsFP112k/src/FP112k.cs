/*
 * Drives one gas analyser of type 0x12 through an infrared adapter. Search probes an adapter at
 * 9600 baud and keeps it, with the device's two ID bytes, only when a valid headline of the
 * matching type answers. Init then opens an MDI child form tied back to this object. Each command
 * method wraps a Comands code and its payload with MakeComandPack and sends it through the SendCmd
 * override, which retries until a reply parses as valid.
 */
using System;
using System.Windows.Forms;

namespace JalbeTix.Gadjets.FP112k
{
    /// <summary>
    /// Газоанализатор ФП 11.2К: тип 0x12, 9600 бод, через любой из адаптеров
    /// </summary>
    public class FP112k : aGadjets
    {
        /// <summary>
        /// Command byte values; each method below passes one of them, cast to byte, to
        /// MakeComandPack.
        /// </summary>
        public enum Comands : int
        {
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
            PumpOnOff = 0x5A
        }

        public FP112k()
        {
            baudRate = 9600;
            // dType is the value Search compares against byte 2 of the reply headline.
            dType = 0x12;
            Name = "ФП 11.2К";
        }

        /// <summary>
        /// A failure to set the speed, an empty reply, an invalid headline or a different type all
        /// return false and leave this.adapter untouched.
        /// </summary>
        public override bool Search(Connector.aIrdaAdapter adapter)
        {
            try
            {
                // The COM adapter refuses any set, so the speed is set only when it differs.
                if (adapter.BaudRate != baudRate)
                    adapter.BaudRate = baudRate;
            }
            catch (Exception)
            {
                return false;
            }
            Packed response = adapter.Send(new InitPack());
            if (response.Count == 0)
                return false;
            // Only the first PackedParser.HeadlineLength bytes are checked; bytes 3 and 4 then
            // hold the ID high and low bytes.
            response = response.Split(0, PackedParser.HeadlineLength);
            if (response.IsValid && response.Data[2] == dType)
            {
                IDH = response.Data[3];
                IDL = response.Data[4];
                // The adapter is kept only after a match, so commands go to the adapter the device
                // answered on.
                this.adapter = adapter;
                return true;
            }
            return false;
        }

        #region Функции для работы с прибором
        /// <summary>
        /// Инициализация интерфейса
        /// </summary>
        public override void Init(Form owner)
        {
            // A new form is made on every call; DeviceControl is set before Show so the form's
            // handlers reach this device.
            FP112kForm form = new FP112kForm();
            form.MdiParent = owner;
            form.Name = "FP112k";
            form.DeviceControl = this;
            form.Show();
        }

        /// <summary>
        /// Сказать привет
        /// </summary>
        public void Ping()
        {
            SendCmd(MakeComandPack((byte)Comands.QueryData, 100, new byte[0]));
        }

        /// <summary>
        /// Гудок
        /// </summary>
        public void Beep()
        {
            SendCmd(MakeComandPack((byte)Comands.SoundBeep, 100, new byte[] { 0x32 }));
        }

        /// <summary>
        /// Вкл/выкл насос
        /// </summary>
        public void Pump(bool status)
        {
            // Convert.ToByte gives 1 for true and 0 for false, the only payload byte.
            SendCmd(MakeComandPack((byte)Comands.PumpOnOff, 100, new byte[] { Convert.ToByte(status) }));
        }

        /// <summary>
        /// Вкл/выкл термокаталитический датчик
        /// </summary>
        public void TermocatalicSensor(bool status)
        {
            SendCmd(MakeComandPack((byte)Comands.SensorOnOff, 100, new byte[] { Convert.ToByte(status) }));
        }

        /// <summary>
        /// Выключить прибор
        /// </summary>
        public void Off()
        {
            SendCmd(MakeComandPack((byte)Comands.PowerOff, 100, new byte[0]));
        }

        public void CloseConnection()
        {
        }

        /// <summary>
        /// Выбор газа
        /// </summary>
        public void SetGas(FP112kPackedParser.ID_Gas gas)
        {
            SendCmd(MakeComandPack((byte)Comands.SelectGas, 100, new byte[] { (byte)gas, 0x01 }));
        }

        public void AcceptZero()
        {
            SendCmd(MakeComandPack((byte)Comands.ZeroAdjust, 100, new byte[0]));
        }

        public void SaveAir()
        {
            SendCmd(MakeComandPack((byte)Comands.SaveAir, 100, new byte[0]));
        }

        public void SaveGas()
        {
            SendCmd(MakeComandPack((byte)Comands.SaveGas, 100, new byte[0]));
        }

        /// <summary>
        /// Concentrations and thresholds go out in hundredths of a percent, low byte first.
        /// </summary>
        public void SetConcetrat(double val)
        {
            SendCmd(MakeComandPack((byte)Comands.SaveConc, 100, Hundredths(val)));
        }

        public void SetThreshold1(double val)
        {
            SendCmd(MakeComandPack((byte)Comands.SaveAlarm1, 100, Hundredths(val)));
        }

        public void SetThreshold2(double val)
        {
            SendCmd(MakeComandPack((byte)Comands.SaveAlarm2, 100, Hundredths(val)));
        }

        private static byte[] Hundredths(double val)
        {
            // For 12.34 the product is 1234, sent as 0xD2 0x04 on a little-endian machine;
            // Math.Round rounds halves to even, so 0.125 gives 12, and only 0 to 655.35 fits the
            // 16-bit field.
            return BitConverter.GetBytes((UInt16)Math.Round(val * 100));
        }
        #endregion

        /// <summary>
        /// The only ways out are a valid reply or a GadjetException from the base call; a null or
        /// unparsable reply recurses with the attempt number raised by one.
        /// </summary>
        protected override Packed SendCmd(Packed pack, bool quiet, int maxAttempts, int atempt)
        {
            Packed resp = null;
            try
            {
                resp = base.SendCmd(pack, quiet, maxAttempts, atempt);
                if (resp == null)
                    return SendCmd(pack, quiet, maxAttempts, ++atempt);
                FP112kPackedParser packedParser = new FP112kPackedParser(resp);

                if (packedParser.Headline.IsValid && packedParser.Body.IsValid)
                {
                    // With quiet set, the reply is returned without notifying data subscribers.
                    if (!quiet)
                        base.ExecuteOnDataReceive(resp);
                    return resp;
                }
                else
                    return SendCmd(pack, quiet, maxAttempts, ++atempt);
            }
            catch (GadjetException)
            {
                // On a GadjetException the failure is reported once, unless quiet, and the caller
                // gets null.
                if (!quiet)
                    base.ExecuteOnConnectionFail(pack);
                return null;
            }
        }
    }
}
