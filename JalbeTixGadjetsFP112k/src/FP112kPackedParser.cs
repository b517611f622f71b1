namespace JalbeTix.Gadjets.FP112k
{
    /// <summary>
    /// Status reply of ФП 11.2К. Body: cmd, gas, flags, then 16-bit values high byte first: CH
    /// concentration (hundredths of %), CH sensor voltage (mV), supply voltage (hundredths of V),
    /// then for methane and for propane: zero voltage (mV), gas voltage (mV), calibration
    /// concentration, threshold 1, threshold 2 (hundredths of %); X2.
    /// Flags, bit 0 = 0x01: PumpOn 0, SensorOn 1, Charging 2, Threshold1 3, Threshold2 4,
    /// BatteryLow 5, SensorFault 6.
    /// </summary>
    public class FP112kPackedParser : PackedParser
    {
        public enum ID_Gas : byte
        {
            None = 0,
            Methane = 1,
            Propane = 2
        }

        /// <summary>
        /// Калибровка по одному газу: напряжения в вольтах, концентрации в процентах
        /// </summary>
        public class GasCalibration
        {
            public double Zero, Blend, Conc, Threshold1, Threshold2;

            internal GasCalibration(FP112kPackedParser p, int index)
            {
                Zero = p.Value(index) / 1000.0;
                Blend = p.Value(index + 2) / 1000.0;
                Conc = p.Value(index + 4) / 100.0;
                Threshold1 = p.Value(index + 6) / 100.0;
                Threshold2 = p.Value(index + 8) / 100.0;
            }
        }

        public FP112kPackedParser(Packed pack) : base(pack)
        {
        }

        private int Value(int index)
        {
            return PicFloat.ToInt16(Body.Data[index], Body.Data[index + 1]) & 0xFFFF;
        }

        public ID_Gas Gas
        {
            get { return (ID_Gas)Body.Data[1]; }
        }

        public bool PumpOn { get { return Body.BitCheck(2, 0); } }
        public bool SensorOn { get { return Body.BitCheck(2, 1); } }
        public bool Charging { get { return Body.BitCheck(2, 2); } }
        public bool Threshold1 { get { return Body.BitCheck(2, 3); } }
        public bool Threshold2 { get { return Body.BitCheck(2, 4); } }
        public bool BatteryLow { get { return Body.BitCheck(2, 5); } }
        public bool SensorFault { get { return Body.BitCheck(2, 6); } }

        /// <summary>
        /// Концентрация, %
        /// </summary>
        public double CH_Conc
        {
            get { return Value(3) / 100.0; }
        }

        /// <summary>
        /// Напряжение датчика, В
        /// </summary>
        public double CH_Gnd
        {
            get { return Value(5) / 1000.0; }
        }

        /// <summary>
        /// Напряжение питания, В
        /// </summary>
        public double P_Sen
        {
            get { return Value(7) / 100.0; }
        }

        public GasCalibration Methane
        {
            get { return new GasCalibration(this, 9); }
        }

        public GasCalibration Propane
        {
            get { return new GasCalibration(this, 19); }
        }
    }
}
