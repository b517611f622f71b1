/*
 * Reads one FP112kPackedParser status packet, raises the matching static events and then appends
 * text to Messages for the flags that are set. Events are static, so every instance reaches the
 * same listeners. Messages belongs to one instance and grows across calls, since nothing here
 * clears it. Each event is checked for a subscriber before it is raised.
 */
using System.Collections;

namespace JalbeTix.Gadjets.FP112k
{
    /// <summary>
    /// Maps one parsed status packet to static events and adds user-facing text to Messages.
    /// </summary>
    internal class EventImpel
    {
        #region Properties

        public ArrayList Messages
        {
            get { return messages; }
        }

        #endregion

        #region Events Handlers

        public delegate void EventHandler();
        public delegate void StateEventHandler(bool status);

        /// <summary>
        /// Raised on every packet with true when the device is not charging.
        /// </summary>
        public static event StateEventHandler OnChargingMode;
        public static event StateEventHandler OnPump;
        public static event EventHandler OnSensorOn;
        public static event EventHandler OnSensorOff;
        public static event EventHandler OnGasMethane;
        public static event EventHandler OnGasPropane;
        public static event EventHandler OnGasNoneSelected;
        public static event EventHandler OnThreshold1;
        public static event EventHandler OnThreshold2;

        #endregion

        ArrayList messages = new ArrayList();

        public void GetEvents(FP112kPackedParser pack)
        {
            if (OnChargingMode != null)
                OnChargingMode(!pack.Charging);
            // OnPump gets the pump bit on every packet, true or false, so listeners can both set
            // and clear the state.
            if (OnPump != null)
                OnPump(pack.PumpOn);

            // Any gas byte other than 1 or 2, including 0, raises OnGasNoneSelected.
            switch (pack.Gas)
            {
                case FP112kPackedParser.ID_Gas.Methane:
                    if (OnGasMethane != null) OnGasMethane();
                    break;
                case FP112kPackedParser.ID_Gas.Propane:
                    if (OnGasPropane != null) OnGasPropane();
                    break;
                default:
                    if (OnGasNoneSelected != null) OnGasNoneSelected();
                    break;
            }

            // At most one of OnSensorOn and OnSensorOff is raised for each packet.
            if (pack.SensorOn)
            {
                if (OnSensorOn != null) OnSensorOn();
            }
            else if (OnSensorOff != null)
                OnSensorOff();

            // Charging, BatteryLow and SensorFault add text only and raise no event.
            if (pack.Charging)
                messages.Add(FP112kMessages.Default.Charging);
            if (pack.BatteryLow)
                messages.Add(FP112kMessages.Default.BatteryLow);
            if (pack.SensorFault)
                messages.Add(FP112kMessages.Default.SensorFault);

            // Threshold 2 comes last, so its colour wins when both are set.
            if (pack.Threshold1)
            {
                // The text is added before the event, so it is already in Messages if a listener
                // throws. The exception then leaves GetEvents, and Threshold2 is not checked.
                messages.Add(FP112kMessages.Default.Threshold1);
                if (OnThreshold1 != null) OnThreshold1();
            }
            if (pack.Threshold2)
            {
                messages.Add(FP112kMessages.Default.Threshold2);
                if (OnThreshold2 != null) OnThreshold2();
            }
        }
    }
}
