/*
 * Drives a ФП33 served by Sim through the FP33 class. Replies reach an advised iGadjetsEvents
 * sink, archive pages arrive through FP33's static events, and EventImpel turns a parsed status
 * into messages. Fp33ModuleTests shares one Fp33Device, so settings one test sends stay on the
 * device for the next test. Fp33RuleTests parses hand-built packets without any device.
 * Fp33OffTests makes its own device because switching it off would silence the shared one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JalbeTix.Gadjets;
using JalbeTix.Gadjets.FP33;
using Xunit;

namespace JalbeTix.Tests
{
    /// <summary>
    /// Records what a device hands to an advised client.
    /// </summary>
    public class RecordingSink : iGadjetsEvents
    {
        /// <summary>
        /// The callbacks only append, so a test can read the count and order of packets after its
        /// calls return.
        /// </summary>
        public readonly List<Packed> Received = new List<Packed>(), Failed = new List<Packed>();

        public void OnDataReceive(Packed pack) { Received.Add(pack); }
        public void OnConnectionFail(Packed pack) { Failed.Add(pack); }
        public byte IdH { get { return 1; } }
        public byte IdL { get { return 44; } }
        public byte Type { get { return 0x33; } }
    }

    /// <summary>
    /// ФП33 found on a USB adapter stand-in, as the program's device search finds it.
    /// </summary>
    public sealed class Fp33Device : IDisposable
    {
        public readonly Sim Sim;
        public readonly Connector.Connector Connector = new Connector.Connector();
        public readonly FP33 Device = new FP33();

        public Fp33Device()
        {
            // The Sim is created before Connector.Init. The constructor fails if Search on
            // Adapters[0] returns false, so no test starts without a found device.
            Sim = new Sim("usb", "COM7", "fp33", 300);
            Connector.Init();
            Assert.True(Device.Search(Connector.Adapters[0]));
        }

        public void Dispose()
        {
            Connector.Close();
            Sim.Dispose();
        }
    }

    public class Fp33ModuleTests : IClassFixture<Fp33Device>
    {
        private readonly FP33 fp33;

        public Fp33ModuleTests(Fp33Device d)
        {
            fp33 = d.Device;
        }

        [Fact]
        public void A_reply_reaches_the_advised_sink_and_gives_the_messages()
        {
            RecordingSink sink = new RecordingSink();
            // Unadvise sits in finally so that a throwing call cannot leave this sink attached to
            // the shared device.
            fp33.Advise(sink);
            try
            {
                fp33.SetGas(FP33PackedParser.ID_Gas.None);
                fp33.Pump(true);
            }
            finally
            {
                fp33.Unadvise(sink);
            }
            // The count is checked first so that a missing reply fails here rather than at the
            // index. The second reply answers Pump(true).
            Assert.Equal(2, sink.Received.Count);
            FP33PackedParser status = new FP33PackedParser(sink.Received[1]);
            Assert.Equal(0x5A, status.Body.Data[0]);
            Assert.Contains(FP33PackedParser.SysFlag.PumpOn, status.SysFlags);
            EventImpel events = new EventImpel();
            events.GetEvents(status);
            Assert.Contains("Газ не выбран", events.Messages.Cast<string>());
            Assert.Contains("Настройки прибора изменены", events.Messages.Cast<string>());
        }

        private List<ArrayList> ReadArchive(DateTime from, DateTime to, out int finished)
        {
            List<ArrayList> blocks = new List<ArrayList>();
            int count = 0;
            // Both events are static, so the handlers are removed in finally. Each page is copied
            // into a new ArrayList as it arrives.
            FP33.EventDataStorageHandle onData = (ar, start) => blocks.Add(new ArrayList(ar));
            FP33.EventDataStorage onFinish = () => count++;
            FP33.OnDataReceive += onData;
            FP33.OnDataStorageFinish += onFinish;
            try
            {
                // Every page and the finish event must fire before StartDataStorageSession
                // returns, because the finish count is read right after it.
                fp33.DataStorageMode(true);
                fp33.StartDataStorageSession(from, to);
                fp33.DataStorageMode(false);
            }
            finally
            {
                FP33.OnDataReceive -= onData;
                FP33.OnDataStorageFinish -= onFinish;
            }
            finished = count;
            return blocks;
        }

        private static List<EventData> Events(ArrayList block)
        {
            return block.OfType<EventData>().ToList();
        }

        [Fact]
        public void The_archive_is_read_across_pages_and_trimmed_to_the_range()
        {
            // Sessions of 15 minutes end 1 min, 2 h 1 min, 4 h 1 min and 6 h 1 min ago.
            DateTime now = DateTime.Now;
            int finished;
            // A three-hour range holds the sessions that ended 1 min and 2 h 1 min ago. The
            // session that ended 4 h 1 min ago began 4 h 16 min ago, so it lies outside the range.
            List<ArrayList> blocks = ReadArchive(now.AddHours(-3), now, out finished);
            Assert.Equal(1, finished);
            Assert.Equal(2, blocks.Count);
            foreach (ArrayList block in blocks)
            {
                Assert.Equal(new byte[] { 0, 7, 1 }, Events(block).Select(e => e.DescriptionCod));
                // Each block has 303 items: the events 0, 7 and 1 plus 300 measurements.
                Assert.Equal(303, block.Count);
                Assert.InRange(Events(block)[0].Time, now.AddHours(-3), now);
            }
            // Newest first, each block once.
            Assert.True(Events(blocks[0])[0].Time > Events(blocks[1])[0].Time);

            // A range that starts inside the newest session keeps its records from the IR event on.
            blocks = ReadArchive(now.AddMinutes(-10), now, out finished);
            // The newest session began 16 min ago, before the 10-minute start. Its code 0 is
            // dropped, while codes 7 and 1 stay.
            Assert.Equal(1, finished);
            Assert.Single(blocks);
            Assert.Equal(new byte[] { 7, 1 }, Events(blocks[0]).Select(e => e.DescriptionCod));

            // The whole log: the oldest session too, and the one switched off 3 s after its start,
            // but not the measurements whose session start is written over.
            blocks = ReadArchive(now.AddDays(-1), now, out finished);
            Assert.Equal(1, finished);
            // The five blocks are the four 15-minute sessions plus the short one. The short one
            // comes last as the oldest and holds only its codes 0 and 1.
            Assert.Equal(5, blocks.Count);
            Assert.Equal(2, blocks[4].Count);
            Assert.Equal(new byte[] { 0, 1 }, Events(blocks[4]).Select(e => e.DescriptionCod));

            blocks = ReadArchive(new DateTime(2001, 1, 1), new DateTime(2001, 1, 2), out finished);
            // An empty range still ends with exactly one finish event and no blocks.
            Assert.Equal(1, finished);
            Assert.Empty(blocks);
        }
    }

    public class Fp33RuleTests
    {
        /// <summary>
        /// A status of ФП33 # 300: gas, sysflags, syserrors, aderrors, thresholds, conferrors.
        /// </summary>
        private static FP33PackedParser Status(params byte[] values)
        {
            // The arguments follow the order in the summary, so Status(1, 0x01, 0x02, 0, 0, 0)
            // means gas 1, sysflags 0x01 and syserrors 0x02. A zero byte leads the body, and head
            // and body each get AddXor before they are joined.
            Packed head = new Packed(new byte[] { 0x0D, 0x0A, 0x33, 0x01, 0x2C });
            head.AddXor();
            Packed body = new Packed(new byte[] { 0 }).Concatenate(new Packed(values));
            body.AddXor();
            return new FP33PackedParser(head.Concatenate(body));
        }

        private static List<string> Messages(FP33PackedParser pack)
        {
            EventImpel events = new EventImpel();
            events.GetEvents(pack);
            return events.Messages.Cast<string>().ToList();
        }

        [Fact]
        public void A_pump_error_counts_only_with_the_pump_on()
        {
            // The two packets differ only in the sysflags byte, 0x01 against 0x00, with syserrors
            // 0x02 both times.
            Assert.Contains("Неисправность насоса", Messages(Status(1, 0x01, 0x02, 0, 0, 0)));
            Assert.DoesNotContain("Неисправность насоса", Messages(Status(1, 0x00, 0x02, 0, 0, 0)));
        }

        [Fact]
        public void The_CH_threshold_is_worded_by_the_gas()
        {
            // The thresholds byte picks the level, 0x01 for 1 and 0x02 for 2. The gas byte picks
            // the wording: 1 gives methane, 2 gives propane, and 0 also gives propane.
            Assert.Contains("Превышен порог 1 по метану", Messages(Status(1, 0, 0, 0, 0x01, 0)));
            Assert.Contains("Превышен порог 2 по пропану", Messages(Status(2, 0, 0, 0, 0x02, 0)));
            Assert.Contains("Превышен порог 1 по пропану", Messages(Status(0, 0, 0, 0, 0x01, 0)));
        }

        [Fact]
        public void No_threshold_raises_OnThresholdOk()
        {
            int ok = 0;
            EventImpel.EventHandler handler = () => ok++;
            EventImpel.OnThresholdOk += handler;
            try
            {
                Messages(Status(1, 0, 0, 0, 0x00, 0));
                Messages(Status(1, 0, 0, 0, 0x04, 0));
            }
            finally
            {
                EventImpel.OnThresholdOk -= handler;
            }
            // Only the status with thresholds 0x00 raises the static event; the 0x04 status raises
            // nothing, so the count is one.
            Assert.Equal(1, ok);
        }

        [Fact]
        public void Signals_off_and_temperature_are_reported_without_a_listener()
        {
            // No handler is attached, yet sysflags 0x80 still yields the signals-off message and
            // syserrors 0x04 the temperature one.
            List<string> messages = Messages(Status(1, 0x80, 0x04, 0, 0, 0));
            Assert.Contains("Сигнализация отключена", messages);
            Assert.Contains("Недопустимый температурный режим", messages);
        }

        [Fact]
        public void A_page_cut_short_or_a_missing_reply_is_invalid()
        {
            Assert.Throws<PackedParser.InvalidPackedException>(() => new DataStoragePackParser(null));
            Packed head = new Packed(new byte[] { 0x0D, 0x0A, 0x33, 0x01, 0x2C });
            head.AddXor();
            Packed body = new Packed(new byte[100]);
            body.Data[0] = 0xD0;
            body.AddXor();
            Assert.Throws<PackedParser.InvalidPackedException>(() => new DataStoragePackParser(head.Concatenate(body)));
        }
    }

    public class Fp33OffTests
    {
        [Fact]
        public void After_power_off_the_device_is_silent_and_the_sink_hears_of_it()
        {
            // This test uses its own device, disposed by the using, since Off would silence the
            // device the other class shares.
            using (Fp33Device d = new Fp33Device())
            {
                RecordingSink sink = new RecordingSink();
                d.Device.Advise(sink);
                d.Device.Off();
                // Off is answered once with no failure. Only the following Ping lands in Failed,
                // and byte 5 of that packet is 0x00.
                Assert.Single(sink.Received);
                Assert.Empty(sink.Failed);
                d.Device.Ping();
                Assert.Single(sink.Failed);
                Assert.Equal(0x00, sink.Failed[0].Data[5]);
            }
        }
    }
}
