// Stand-in for the controller (a PAC on the network), which is a device and can't be had here.
// It listens on an address and port, speaks the protocol of Form1's Thread_NetWork_SendFile and
// Thread_NetWork_RecvFile and of PAC_Time, keeps the last settings sent in memory, and keeps a
// clock: this machine's time plus an offset. Its CRC-16 (0xA001, start 0xFFFF) is its own.
// Start: mono PAC_StandIn.exe [address] [port] [password] [clock offset in seconds]
// (defaults: 127.0.0.1 49495 0 0)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace PAC_StandIn
{
    public class Controller
    {
        const int PacketSize = 2000;

        readonly TcpListener listener;
        readonly int password;
        readonly Random random = new Random();

        /// <summary>The settings last sent, or null while none is kept.</summary>
        public byte[] Settings;
        public TimeSpan ClockOffset;
        public DateTime Clock { get { return DateTime.Now + ClockOffset; } }

        public Controller(IPAddress address, int port, int password, TimeSpan clockOffset)
        {
            listener = new TcpListener(address, port);
            this.password = password;
            ClockOffset = clockOffset;
        }

        public static void Main(string[] args)
        {
            Controller controller = new Controller(
                IPAddress.Parse(args.Length > 0 ? args[0] : "127.0.0.1"),
                args.Length > 1 ? int.Parse(args[1]) : 49495,
                args.Length > 2 ? int.Parse(args[2]) : 0,
                TimeSpan.FromSeconds(args.Length > 3 ? double.Parse(args[3]) : 0));
            controller.Start();
            Console.WriteLine("Controller stand-in listening on " + controller.listener.LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                using (client)
                {
                    try { Handle(client.GetStream()); }
                    catch (IOException) { }
                }
            }
        }

        /// <summary>
        /// One request: four bytes of its own, then the PC's size field and the CRC of the block
        /// that mixes the password, the size field and those four bytes.
        /// </summary>
        void Handle(NetworkStream stream)
        {
            stream.ReadTimeout = 10000;
            byte[] key = new byte[4];
            random.NextBytes(key);
            stream.Write(key, 0, 4);

            byte[] request = Read(stream, 6);
            int size = BitConverter.ToInt32(request, 0);
            byte[] block = { (byte)password, (byte)(password >> 8), key[0],
                             request[0], request[1], request[2], request[3],
                             key[1], key[2], key[3], (byte)(password >> 16), (byte)(password >> 24) };
            bool passwordRight = Crc16(block, 0, block.Length) == (request[4] | request[5] << 8);

            if (size > 0)
            {
                // Send: the file, then one CRC for each packet. A wrong password or a bad CRC
                // gets no answer.
                if (!passwordRight) return;
                int packets = (size - 1) / PacketSize + 1;
                byte[] data = Read(stream, size + packets * 2);
                for (int i = 0; i < packets; i++)
                {
                    int start = i * PacketSize;
                    if (Crc16(data, start, Math.Min(PacketSize, size - start)) != (data[size + i * 2] | data[size + i * 2 + 1] << 8))
                        return;
                }
                Settings = new byte[size];
                Array.Copy(data, Settings, size);
                stream.Write(request, 0, 6);
            }
            else if (!passwordRight)
                Write(stream, BitConverter.GetBytes(-1));
            else if (size == 0)
            {
                // Get: the size alone, since the PC reads it with one receive, then the file and
                // its packet CRCs.
                int length = Settings == null ? 0 : Settings.Length;
                Write(stream, BitConverter.GetBytes(length));
                if (length == 0) return;
                Thread.Sleep(200);
                int packets = (length - 1) / PacketSize + 1;
                byte[] data = new byte[length + packets * 2];
                Array.Copy(Settings, data, length);
                for (int i = 0; i < packets; i++)
                {
                    int crc = Crc16(Settings, i * PacketSize, Math.Min(PacketSize, length - i * PacketSize));
                    data[length + i * 2] = (byte)crc;
                    data[length + i * 2 + 1] = (byte)(crc >> 8);
                }
                Write(stream, data);
            }
            else if (size == -2)
                Write(stream, TimeBytes(Clock));
            else if (size == -3)
            {
                byte[] t = Read(stream, 7);
                ClockOffset = new DateTime(t[0] | t[1] << 8, t[2], t[3], t[4], t[5], t[6]) - DateTime.Now;
                Write(stream, TimeBytes(Clock));
            }
        }

        static byte[] TimeBytes(DateTime time)
        {
            return new byte[] { (byte)time.Year, (byte)(time.Year >> 8), (byte)time.Month, (byte)time.Day,
                                (byte)time.Hour, (byte)time.Minute, (byte)time.Second };
        }

        static int Crc16(byte[] data, int start, int length)
        {
            int crc = 0xFFFF;
            for (int i = start; i < start + length; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return crc;
        }

        static byte[] Read(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int done = 0, n; done < count; done += n)
                if ((n = stream.Read(buffer, done, count - done)) == 0) throw new IOException("closed");
            return buffer;
        }

        static void Write(Stream stream, byte[] data)
        {
            stream.Write(data, 0, data.Length);
        }
    }
}
