// Stand-in for the IrDA adapter and the gas detector in front of it, on a pty whose slave is
// linked at the path given:
//   --com LINK  the COM adapter: greets with 0D 0A 01 01 0D 0A each time the port is opened;
//   --usb LINK  the USB adapter: echoes every chunk that is not a device frame (command mode);
//   --device fp33|fp112k, --id N  the detector that answers device frames (11 bytes, 0D 0A,
//   valid XOR) addressed to it or to all (type and ID 0).
// Prints one line when the link is ready; ends on SIGINT or SIGTERM, removing the link.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Mono.Unix;
using Mono.Unix.Native;

namespace IrdaSim
{
    static class Program
    {
        const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;
        const short POLLIN = 1, POLLHUP = 0x10;

        [StructLayout(LayoutKind.Sequential)]
        struct PollFd
        {
            public int fd;
            public short events;
            public short revents;
        }

        [DllImport("libc", SetLastError = true)] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern int cfmakeraw(byte[] termios);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int when, byte[] termios);
        [DllImport("libc")] static extern int symlink(string target, string link);
        [DllImport("libc")] static extern int poll(ref PollFd fds, uint n, int timeout);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);

        static readonly UnixSignal[] stopSignals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };

        static int Main(string[] args)
        {
            string link = null, device = null;
            bool usb = false;
            int id = 0;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--com": link = args[i + 1]; break;
                    case "--usb": link = args[i + 1]; usb = true; break;
                    case "--device": device = args[i + 1]; break;
                    case "--id": id = int.Parse(args[i + 1]); break;
                }
            }
            if (link == null || device == null)
            {
                Console.Error.WriteLine("usage: IrdaSim (--com LINK | --usb LINK) --device fp33|fp112k --id N");
                return 2;
            }
            Device dev = device == "fp33" ? (Device)new Fp33Device(id) : new Fp112kDevice(id);

            int master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
            grantpt(master);
            unlockpt(master);
            string slave = Marshal.PtrToStringAnsi(ptsname(master));
            // Raw mode, so CR and LF pass as they are before the program sets the port up.
            int s = open(slave, O_RDWR | O_NOCTTY);
            byte[] termios = new byte[256];
            tcgetattr(s, termios);
            cfmakeraw(termios);
            tcsetattr(s, 0, termios);
            close(s);
            File.Delete(link);
            if (symlink(slave, link) != 0)
            {
                Console.Error.WriteLine("cannot link " + link);
                return 1;
            }
            Console.WriteLine((usb ? "usb" : "com") + " adapter with " + device + " ready at " + link);

            try
            {
                Run(master, usb, dev);
            }
            finally
            {
                File.Delete(link);
            }
            return 0;
        }

        static void Run(int master, bool usb, Device dev)
        {
            bool hup = true;
            byte[] buf = new byte[4096];
            List<byte> frame = new List<byte>();
            PollFd pfd = new PollFd { fd = master, events = POLLIN };
            while (!stopSignals[0].IsSet && !stopSignals[1].IsSet)
            {
                pfd.revents = 0;
                poll(ref pfd, 1, 20);
                bool nowHup = (pfd.revents & POLLHUP) != 0;
                if (hup && !nowHup && !usb)
                {
                    // The port was opened: the greeting follows once the program has set it up.
                    Thread.Sleep(60);
                    Send(master, new byte[] { 0x0D, 0x0A, 0x01, 0x01, 0x0D, 0x0A });
                }
                hup = nowHup;
                if (hup)
                {
                    frame.Clear();
                    Thread.Sleep(20);
                    continue;
                }
                if ((pfd.revents & POLLIN) == 0)
                    continue;
                int n = (int)read(master, buf, (IntPtr)buf.Length);
                if (n <= 0)
                    continue;
                byte[] chunk = new byte[n];
                Array.Copy(buf, chunk, n);
                if (frame.Count == 0 && !(n >= 2 && chunk[0] == 0x0D && chunk[1] == 0x0A))
                {
                    if (usb)
                        Send(master, chunk);
                    continue;
                }
                frame.AddRange(chunk);
                while (frame.Count >= 11)
                {
                    byte[] f = frame.GetRange(0, 11).ToArray();
                    frame.RemoveRange(0, 11);
                    byte[] reply = Xor(f, 10) == f[10] ? dev.Answer(f) : null;
                    if (reply != null)
                        Send(master, reply);
                }
            }
        }

        static void Send(int fd, byte[] data)
        {
            write(fd, data, (IntPtr)data.Length);
        }

        public static byte Xor(byte[] data, int count)
        {
            byte x = 0;
            for (int i = 0; i < count; i++)
                x ^= data[i];
            return x;
        }
    }
}
