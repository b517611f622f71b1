using System;
using System.Collections.Generic;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Status reply of ФП33. Body: cmd, gas, sysflags, syserrors, aderrors, thresholds,
    /// conferrors, X2; each flag byte is read from bit 0 (0x01) up into its queue. Any valid reply
    /// is accepted; the queues are empty where the body is too short to hold them.
    /// </summary>
    public class FP33PackedParser : PackedParser
    {
        public enum ID_Gas : byte { None = 0, Methane = 1, Propane = 2, Oxygen = 3, Carbon = 4 }

        public enum SysFlag { PumpOn = 0, CHSensorOn, Charging, ChargeOn, BatterLow, DataReading, SettingsChanged, Signalisation }

        public enum SysError { Flash = 0, Pump, Temper }

        public enum ADError { CH_Error = 0, CO_Error, O2_Error, CH_Gnd, CH_Sen }

        /// <summary>
        /// Ok is queued when no threshold is set.
        /// </summary>
        public enum Threshold { CH_1 = 0, CH_2, CO_1, CO_2, O2_1, O2_2, Ok }

        public enum ConfError { NoCo = 0, NoMetan, NoOxygen, NoPropan, NoSettings, NonSelectedGas }

        public FP33PackedParser(Packed pack) : base(pack)
        {
        }

        public ID_Gas Gas
        {
            get { return (ID_Gas)Body.Data[1]; }
        }

        public Queue<SysFlag> SysFlags
        {
            get { return Bits<SysFlag>(2, 8); }
        }

        public Queue<SysError> SysErrors
        {
            get { return Bits<SysError>(3, 3); }
        }

        public Queue<ADError> AdeErrors
        {
            get { return Bits<ADError>(4, 5); }
        }

        public Queue<Threshold> Thresholds
        {
            get
            {
                Queue<Threshold> q = Bits<Threshold>(5, 6);
                if (q.Count == 0)
                    q.Enqueue(Threshold.Ok);
                return q;
            }
        }

        public Queue<ConfError> ConfErrors
        {
            get { return Bits<ConfError>(6, 6); }
        }

        private Queue<T> Bits<T>(int index, int count)
        {
            Queue<T> q = new Queue<T>();
            // The last body byte is the checksum, not a flag byte.
            if (index >= Body.Count - 1)
                return q;
            for (byte bit = 0; bit < count; bit++)
                if (Body.BitCheck(index, bit))
                    q.Enqueue((T)Enum.ToObject(typeof(T), bit));
            return q;
        }
    }
}
