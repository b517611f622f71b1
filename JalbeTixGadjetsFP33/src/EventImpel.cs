/*
 * Turns one parsed device packet into text messages and static event notifications, in a fixed
 * order: gas selection, system flags, system errors, A/D errors, thresholds, then configuration
 * errors. The results of the system flags pass (pump running, CH sensor on, data reading) decide
 * which summary events fire afterwards and whether a pump error counts. Messages build up in a
 * per-instance list, while the events are static and so shared by every instance. Each step runs
 * inside its own empty catch, so a failure while handling one item, such as raising an event
 * nobody subscribed to, does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.CompilerServices;

namespace JalbeTix.Gadjets.FP33
{
    /// <summary>
    /// Holds no packet state between calls apart from the message list; everything else is computed
    /// inside GetEvents for each packet.
    /// </summary>
    internal class EventImpel
    {
        #region Properties

        /// <summary>
        /// Returns the list object itself, so callers see later additions and can clear or change
        /// it directly.
        /// </summary>
        public ArrayList Messages
        {
          get { return messages; }
        }

       #endregion 

        #region Events Handlers

        /// <summary>
        /// This nested parameterless delegate hides System.EventHandler inside this class, so every
        /// event typed EventHandler here takes no arguments.
        /// </summary>
        public delegate void EventHandler();
        /// <summary>
        /// Used by events that report a true or false outcome for each packet rather than firing
        /// only when a condition holds.
        /// </summary>
        public delegate void StateEventHandler(bool status);
 
        #region Sensors

        public static event EventHandler OnSensorThermalCatalyticOn;
        public static event EventHandler OnSensorThermalCatalyticOff;

        #endregion

        #region ConfError

        public static event EventHandler OnConfErrorNoGas;
        public static event EventHandler OnConfErrorNoCo;
        public static event EventHandler OnConfErrorNoOxy;
        public static event EventHandler OnConfErrorNoPropan;
        public static event EventHandler OnConfErrorMethan;

        #endregion

        #region SysError

        /// <summary>
        /// Fires once for each packet with true if any Flash error was queued, otherwise false.
        /// </summary>
        public static event StateEventHandler OnSysErrorFlash;
        public static event EventHandler OnSysErrorTemper;
        public static event EventHandler OnSysErrorPump;

        #endregion

        #region SysFlags

        public static event EventHandler OnSysFlagsLowPower;
        /// <summary>
        /// Fires once for each packet with true when the DataReading flag was present, otherwise
        /// false.
        /// </summary>
        public static event StateEventHandler OnSysFlagsReadOnly;
        public static event EventHandler OnSysFlagsChOff;
        public static event EventHandler OnSysFlagsChargingOn;
        public static event EventHandler OnSysFlagsPumpOn;
        public static event EventHandler OnSignalsOff;
        #endregion

        #region ADCodeError

        public static event EventHandler OnAdErrorChEr;
        public static event EventHandler OnAdErrorO2Er;
        public static event EventHandler OnAdErrorCoEr;
        public static event EventHandler OnAdErrorChSen;
        public static event EventHandler OnAdErrorChGnd;

        #endregion

        #region ThresholdEvents

        public static event EventHandler OnThresholdCHLev1;
        public static event EventHandler OnThresholdCHLev2;
        public static event EventHandler OnThresholdCOLev1;
        public static event EventHandler OnThresholdCOLev2;
        public static event EventHandler OnThresholdO2Lev1;
        public static event EventHandler OnThresholdO2Lev2;
        public static event EventHandler OnThresholdOk;

        #endregion

        #region OtherGas
        public static event EventHandler OnGasCarbon;
        public static event EventHandler OnGasMethane;
        public static event EventHandler OnGasOxygen;
        public static event EventHandler OnGasPropane;
        public static event EventHandler OnGasNoneSelected;
        #endregion

        #region Pump

        /// <summary>
        /// Fires when no PumpOn flag arrived in the packet's system flags.
        /// </summary>
        public static event EventHandler OnPumpOff;
        #endregion

        #endregion 

        /// <summary>
        /// GetEvents only ever appends to this list and nothing here empties it, so messages from
        /// successive packets pile up until a caller clears it.
        /// </summary>
        ArrayList messages = new ArrayList();

        /// <summary>
        /// Dequeues every item from the queues the packet exposes; the system flags must come
        /// before the system errors because the pump error is filtered using the pump state found
        /// in the flags.
        /// </summary>
        public void GetEvents(FP33PackedParser pack)
        {
            #region SwitchGas

            // Raises the gas events without a null check; if the matching event has no subscribers
            // the NullReferenceException is swallowed by the empty catch and processing goes on.
            try
            {
                switch (pack.Gas)
                {
                    case FP33PackedParser.ID_Gas.Carbon:
                        OnGasCarbon();
                        break;
                    case FP33PackedParser.ID_Gas.Methane:
                        OnGasMethane();
                        break;
                    case FP33PackedParser.ID_Gas.Oxygen:
                        OnGasOxygen();
                        break;
                    case FP33PackedParser.ID_Gas.Propane:
                        OnGasPropane();
                        break;
                    case FP33PackedParser.ID_Gas.None:
                        OnGasNoneSelected();
                        break;
                    // Any gas value not listed is handled the same way as None.
                    default:
                        OnGasNoneSelected();
                        break;
                }
            }
            catch { }
            #endregion
            #region Messages

            // These start from the "absent" state and are flipped only by their flags. For
            // example, a packet whose flags are only BatterLow leaves pump off and sensor off true
            // and reading false, so OnPumpOff and OnSysFlagsChOff fire and
            // OnSysFlagsReadOnly(false) is raised.
            bool IsPumpOff = true;
            bool IsCHSensorOff = true;
            bool IsDataReading = false;

            Queue<FP33PackedParser.SysFlag> sf = pack.SysFlags;
            while (sf.Count > 0)
            {
                // The try sits inside the loop, so an exception while handling one flag skips only
                // that flag; the item was already dequeued, so the loop still ends.
                try
                {

                    switch (sf.Dequeue())
                    {
                        case FP33PackedParser.SysFlag.BatterLow:
                            messages.Add(FP33Messages.Default.SysFlaBatterLow);
                            break;
                        case FP33PackedParser.SysFlag.ChargeOn:
                            messages.Add(FP33Messages.Default.SysFlaChargeOn);
                            break;
                        case FP33PackedParser.SysFlag.Charging:
                            messages.Add(FP33Messages.Default.SysFlaCharging);
                            break;
                        // No message for this flag; it only stops OnSysFlagsChOff from firing
                        // after the loop.
                        case FP33PackedParser.SysFlag.CHSensorOn:
                            IsCHSensorOff = false;
                            break;
                        // Records the state for OnSysFlagsReadOnly as well as adding its message.
                        case FP33PackedParser.SysFlag.DataReading:
                             messages.Add(FP33Messages.Default.SysFlaDataReading);
                            IsDataReading = true;
                            break;
                        // Marks the pump as running, which suppresses OnPumpOff and lets Pump
                        // system errors through below.
                        case FP33PackedParser.SysFlag.PumpOn:
                            IsPumpOff = false;
                            break;
                        case FP33PackedParser.SysFlag.SettingsChanged:
                            messages.Add(FP33Messages.Default.SysFlaSettingsChanged);
                            break;
                        // The message is added before the event, so it stays even if raising
                        // the event throws.
                        case FP33PackedParser.SysFlag.Signalisation:
                            messages.Add(FP33Messages.Default.Signals);
                            OnSignalsOff();
                            break;
                    }
                }
                catch { }
            }

            // These summary events are null-checked, unlike the events raised per item, so a
            // missing subscriber is simply skipped.
            if (IsPumpOff == true && OnPumpOff != null)
            {
                OnPumpOff();
            }

            if (IsCHSensorOff == true && OnSysFlagsChOff != null)
            {
                OnSysFlagsChOff();
            }

            if (OnSysFlagsReadOnly != null)
            {
                OnSysFlagsReadOnly(IsDataReading);
            }

            // Collected across the whole error queue so OnSysErrorFlash is raised once with the
            // combined result.
            bool isSysErrorFlash = false;

            Queue<FP33PackedParser.SysError> se = pack.SysErrors;
            while (se.Count > 0)
            {
                try
                {
                    switch (se.Dequeue())
                    {
                        case FP33PackedParser.SysError.Flash:
                            messages.Add(FP33Messages.Default.SysErFlash);
                            isSysErrorFlash = true;
                            break;
                        case FP33PackedParser.SysError.Pump:
                            // A pump error is reported only when a PumpOn flag was seen in this
                            // packet; with the pump off it is dropped without a message or an
                            // event.
                            if (IsPumpOff == false)
                            {
                                messages.Add(FP33Messages.Default.SysErPump);
                                OnSysErrorPump();
                            }
                            break;
                        // As with Signalisation, the message comes first.
                        case FP33PackedParser.SysError.Temper:
                            messages.Add(FP33Messages.Default.SysErTemper);
                            OnSysErrorTemper();
                            break;

                    }
                }
                catch { }
            }

            // Raised even when no Flash error was queued, so subscribers can clear a previously
            // shown flash error state.
            if (OnSysErrorFlash != null)
            {
                OnSysErrorFlash(isSysErrorFlash);
            }

            // Each A/D error adds its message first and then raises its own event, so the message
            // stays even if the event has no subscriber.
            Queue<FP33PackedParser.ADError> aderr = pack.AdeErrors;

            while (aderr.Count > 0)
            {
                try
                {
                    switch (aderr.Dequeue())
                    {
                        case FP33PackedParser.ADError.CH_Error:
                            messages.Add(FP33Messages.Default.ADErCH_Er);
                            OnAdErrorChEr();
                            break;
                        case FP33PackedParser.ADError.CO_Error:
                            messages.Add(FP33Messages.Default.ADErCO_Er);
                            OnAdErrorCoEr();
                            break;
                        case FP33PackedParser.ADError.O2_Error:
                            messages.Add(FP33Messages.Default.ADErO2_Er);
                            OnAdErrorO2Er();
                            break;
                        case FP33PackedParser.ADError.CH_Gnd:
                            messages.Add(FP33Messages.Default.ADErCH_Gnd);
                            OnAdErrorChGnd();
                            break;
                        case FP33PackedParser.ADError.CH_Sen:
                            messages.Add(FP33Messages.Default.ADErCH_Sen);
                            OnAdErrorChSen();
                            break;

                    }
                }
                catch { }
            }

            // Threshold messages for CH depend on the gas already read from the packet.
            Queue<FP33PackedParser.Threshold> thr = pack.Thresholds;

            while (thr.Count > 0)
            {
                try
                {
                    switch (thr.Dequeue())
                    {
                        case FP33PackedParser.Threshold.CH_1:
                            // Only Methane selects the methane text; any other gas, including
                            // Carbon, Oxygen or None, gets the propane text. For example, gas
                            // Propane with CH_1 adds ThresholdChPro_1 and raises
                            // OnThresholdCHLev1.
                            if (pack.Gas == FP33PackedParser.ID_Gas.Methane) messages.Add(FP33Messages.Default.ThresholdChMet_1);
                            else messages.Add(FP33Messages.Default.ThresholdChPro_1);
                            OnThresholdCHLev1();
                            break;
                        case FP33PackedParser.Threshold.CH_2:
                            if (pack.Gas == FP33PackedParser.ID_Gas.Methane) messages.Add(FP33Messages.Default.ThresholdChMet_2);
                            else messages.Add(FP33Messages.Default.ThresholdChPro_2);
                            OnThresholdCHLev2();
                            break;
                        case FP33PackedParser.Threshold.CO_1:
                            messages.Add(FP33Messages.Default.ThresholdCO_1);
                            OnThresholdCOLev1();
                            break;
                        case FP33PackedParser.Threshold.CO_2:
                            messages.Add(FP33Messages.Default.ThresholdCO_2);
                            OnThresholdCOLev2();
                            break;
                        case FP33PackedParser.Threshold.O2_1:
                            messages.Add(FP33Messages.Default.ThresholdO2_1);
                            OnThresholdO2Lev1();
                            break;
                        case FP33PackedParser.Threshold.O2_2:
                            messages.Add(FP33Messages.Default.ThresholdO2_2);
                            OnThresholdO2Lev2();
                            break;
                        // Any threshold value other than the six level cases counts as OK and
                        // raises OnThresholdOk without adding a message.
                        default:
                            OnThresholdOk();
                            break;
                    }
                }
                catch { }
            }

            // Configuration errors are processed last, so their messages follow all the others in
            // the list for the same packet.
            Queue<FP33PackedParser.ConfError> conferr = pack.ConfErrors;
            while (conferr.Count > 0)
            {
                try
                {
                    switch (conferr.Dequeue())
                    {
                        case FP33PackedParser.ConfError.NoCo:
                            messages.Add(FP33Messages.Default.ConfErNoCO);
                            OnConfErrorNoCo();
                            break;
                        case FP33PackedParser.ConfError.NoMetan:
                            messages.Add(FP33Messages.Default.ConfErNoMethan);
                            OnConfErrorMethan();
                            break;
                        case FP33PackedParser.ConfError.NoOxygen:
                            messages.Add(FP33Messages.Default.ConfErNoOxy);
                            OnConfErrorNoOxy();
                            break;
                        case FP33PackedParser.ConfError.NoPropan:
                            messages.Add(FP33Messages.Default.ConfErNoPropane);
                            OnConfErrorNoPropan();
                            break;
                        // Adds a message only; no event corresponds to a missing settings error.
                        case FP33PackedParser.ConfError.NoSettings:
                            messages.Add(FP33Messages.Default.ConfErNoDevSettings);
                            break;
                        // Reported through OnConfErrorNoGas, separately from the OnGasNoneSelected
                        // event raised earlier from the gas field.
                        case FP33PackedParser.ConfError.NonSelectedGas:
                            messages.Add(FP33Messages.Default.ConfErNoGas);
                            OnConfErrorNoGas();
                            break;
                    }
                }
                catch { }
            }
            #endregion
        }
    }
}
