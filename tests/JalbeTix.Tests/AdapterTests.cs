/*
 * Checks how Connector.Init finds adapters, with a Sim object kept open for each adapter and
 * device under test. Each adapter is named through the static OnAdapterConnected event. FP33 and
 * FP112k Search are then tried on each adapter: each device must be found only behind the adapter
 * that can reach it, and the baud rate that Search leaves set is checked. Two further cases cover
 * a port read after Close and a port that never greets.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using JalbeTix.Connector;
using JalbeTix.Gadjets.FP112k;
using JalbeTix.Gadjets.FP33;
using Xunit;

namespace JalbeTix.Tests
{
    public class AdapterTests
    {
        /// <summary>
        /// Subscribes to the static event only around Init and removes the handler in finally, so a
        /// throwing Init leaves no handler that would collect names during later tests. The list
        /// keeps the order in which the events were raised.
        /// </summary>
        private static List<string> InitConnector(Connector.Connector connector)
        {
            List<string> connected = new List<string>();
            Connector.Connector.EventHandler handler = a => connected.Add(a.Name);
            Connector.Connector.OnAdapterConnected += handler;
            try
            {
                connector.Init();
            }
            finally
            {
                Connector.Connector.OnAdapterConnected -= handler;
            }
            return connected;
        }

        [Fact]
        public void Init_finds_both_adapters_and_each_device_on_its_own()
        {
            using (new Sim("com", Sim.FreeTtyUsb(), "fp112k", 301))
            using (new Sim("usb", "COM5", "fp33", 300))
            {
                Connector.Connector connector = new Connector.Connector();
                // Adapters follow the same order as the events, so index 0 is the USB adapter and
                // index 1 the COM adapter.
                Assert.Equal(new[] { "UsbAdapter", "ComAdapter" }, InitConnector(connector));
                aIrdaAdapter usb = connector.Adapters[0], com = connector.Adapters[1];
                Assert.Equal(9600, usb.BaudRate);

                // ФП33 needs 115200 baud, which only the USB adapter can switch to.
                FP33 fp33 = new FP33();
                Assert.False(fp33.Search(com));
                Assert.True(fp33.Search(usb));
                // The device number is IDH * 256 + IDL: IDH 1 and IDL 44 give 256 + 44 = 300.
                Assert.Equal(300, fp33.IDH * 256 + fp33.IDL);
                // A successful FP33 search leaves the USB adapter at the raised rate.
                Assert.Equal(115200, usb.BaudRate);

                FP112k fp112k = new FP112k();
                Assert.False(fp112k.Search(usb));
                Assert.True(fp112k.Search(com));
                Assert.Equal(301, fp112k.IDH * 256 + fp112k.IDL);
                connector.Close();
            }
        }

        [Fact]
        public void FP112k_is_found_behind_the_USB_adapter()
        {
            using (new Sim("usb", "COM6", "fp112k", 301))
            {
                Connector.Connector connector = new Connector.Connector();
                Assert.Equal(new[] { "UsbAdapter" }, InitConnector(connector));
                FP112k fp112k = new FP112k();
                Assert.True(fp112k.Search(connector.Adapters[0]));
                // Finding FP112k through the USB adapter keeps it at 9600, unlike the FP33 case.
                Assert.Equal(9600, connector.Adapters[0].BaudRate);
                connector.Close();
            }
        }

        [Fact]
        public void A_closed_port_fails_each_read_and_holds_no_other_thread_up()
        {
            using (new Sim("usb", "COM8", "fp33", 300))
            {
                Connector.Connector connector = new Connector.Connector();
                connector.Init();
                aIrdaAdapter usb = connector.Adapters[0];
                connector.Close();
                Assert.Throws<AdapterException>(() => usb.GetBuffer());
                // The second read runs on a pool thread. A WaitOne that gives false after 5000 ms
                // means that read hung.
                Task<Packed> other = Task.Run(() => usb.GetBuffer());
                Assert.True(((IAsyncResult)other).AsyncWaitHandle.WaitOne(5000));
                // Task.Exception wraps the failure in an AggregateException, so the adapter's own
                // exception is the inner one.
                Assert.IsType<AdapterException>(other.Exception.InnerException);
            }
        }

        [Fact]
        public void A_port_whose_adapter_never_greets_is_not_taken()
        {
            // An echoing adapter on a serial port: it answers nothing on its own.
            using (new Sim("usb", Sim.FreeTtyUsb(), "fp112k", 301))
            {
                Connector.Connector connector = new Connector.Connector();
                // No event is raised, and the connector counts no adapter.
                Assert.Empty(InitConnector(connector));
                Assert.Equal(0, connector.Count);
            }
        }
    }
}
