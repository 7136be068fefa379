using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace DeviceStub
{
    // The wire side: opens the pseudo-terminal, splits the incoming bytes into frames, hands commands
    // to the device and sends its replies and idle frames. One lock guards everything.
    public class Link
    {
        private const int IdleMs = 300;
        private const int PartialDropMs = 500;

        private readonly string m_path;
        private readonly Device m_device;
        private readonly object m_lock = new object();
        private readonly List<byte> m_buffer = new List<byte>();
        private readonly Stopwatch m_clock = Stopwatch.StartNew();

        private FileStream m_input;
        private FileStream m_output;
        private long m_lastSentMs = -IdleMs;
        private long m_lastByteMs;
        private int m_counter;
        private volatile bool m_running = true;

        public Link(string path, Device device)
        {
            m_path = path;
            m_device = device;
        }

        public void Open()
        {
            // Mono's SerialPort cannot open a pseudo-terminal: Open sets the DTR line with an ioctl
            // that a pty refuses ("Inappropriate ioctl for device"). socat has already put both ends
            // in raw mode, so plain file streams do: one to read, one to write, so the reader thread
            // and the writer never share a buffer.
            m_input = new FileStream(m_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            m_output = new FileStream(m_path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
        }

        public void Close()
        {
            m_running = false;
            try
            {
                if (m_output != null)
                {
                    m_output.Close();
                }
                if (m_input != null)
                {
                    m_input.Close();
                }
            }
            catch (Exception)
            {
            }
        }

        // Runs until the port fails: a reader thread for the incoming bytes, this thread for the idle
        // frames and for dropping stale partial frames.
        public void Run()
        {
            Thread reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Start();

            while (m_running)
            {
                lock (m_lock)
                {
                    DropStalePartial();
                    if (m_clock.ElapsedMilliseconds - m_lastSentMs >= IdleMs)
                    {
                        Send(m_device.NextIdle());
                    }
                }
                Thread.Sleep(10);
            }
        }

        private void ReadLoop()
        {
            byte[] chunk = new byte[256];
            while (m_running)
            {
                int count;
                try
                {
                    count = m_input.Read(chunk, 0, chunk.Length);
                }
                catch (Exception ex)
                {
                    Log("-- read failed: " + ex.Message);
                    m_running = false;
                    break;
                }
                if (count <= 0)
                {
                    Thread.Sleep(10);
                    continue;
                }
                lock (m_lock)
                {
                    for (int i = 0; i < count; i++)
                    {
                        TakeByte(chunk[i]);
                    }
                }
            }
        }

        private void DropStalePartial()
        {
            if (m_buffer.Count > 0 && m_clock.ElapsedMilliseconds - m_lastByteMs > PartialDropMs)
            {
                Log("RX " + Hex(m_buffer.ToArray()) + "  partial frame dropped");
                m_buffer.Clear();
            }
        }

        private void TakeByte(byte value)
        {
            DropStalePartial();
            m_lastByteMs = m_clock.ElapsedMilliseconds;

            if (m_buffer.Count == 0 && value != 0xAA)
            {
                Log("RX " + value.ToString("X2") + "  discarded (waiting for AA)");
                return;
            }
            m_buffer.Add(value);
            if (m_buffer.Count < 5)
            {
                return;
            }
            int n = m_buffer[4];
            int length = n == 0 ? 6 : 7 + n;
            if (m_buffer.Count < length)
            {
                return;
            }

            byte[] frame = m_buffer.ToArray();
            m_buffer.Clear();

            if (frame[frame.Length - 1] != Crc.Compute(frame))
            {
                Log("RX " + Hex(frame) + "  bad checksum, ignored");
                return;
            }
            Log("RX " + Hex(frame) + "  " + Describe(frame));
            if (n == 0)
            {
                return;
            }
            Frame reply = m_device.Handle(frame);
            if (reply != null)
            {
                Send(reply);
            }
        }

        // Fills in the address, counter and checksum and writes the frame out. Caller holds the lock.
        private void Send(Frame reply)
        {
            byte[] frame = new byte[7 + reply.Data.Length];
            frame[0] = 0xAA;
            frame[1] = m_device.Address;
            frame[2] = 0x00;
            frame[3] = (byte)m_counter;
            frame[4] = (byte)reply.Data.Length;
            frame[5] = reply.Code;
            Array.Copy(reply.Data, 0, frame, 6, reply.Data.Length);
            frame[frame.Length - 1] = Crc.Compute(frame);
            m_counter = (m_counter + 1) & 0x0F;

            try
            {
                m_output.Write(frame, 0, frame.Length);
                m_output.Flush();
            }
            catch (Exception ex)
            {
                Log("-- write failed: " + ex.Message);
                m_running = false;
            }
            m_lastSentMs = m_clock.ElapsedMilliseconds;
            Log("TX " + Hex(frame) + "  " + Describe(frame));
        }

        private static string Describe(byte[] frame)
        {
            if (frame[4] == 0)
            {
                return "ack";
            }
            switch (frame[5])
            {
                case 0x81: return "error";
                case 0x85: return "clock";
                case 0x86: return "log record";
                case 0x87: return "log request";
                case 0x8C: return "save";
                case 0x8D: return "load";
                case 0x90: return "key add";
                case 0x91: return "key delete";
                case 0x92: return "factory settings";
                case 0x9B: return "key get";
                case 0x9C: return "key";
                case 0x9F: return "info";
                case 0xA0: return "reset";
                default: return "code " + frame[5].ToString("X2");
            }
        }

        private static string Hex(byte[] bytes)
        {
            StringBuilder text = new StringBuilder();
            foreach (byte value in bytes)
            {
                if (text.Length > 0)
                {
                    text.Append(' ');
                }
                text.Append(value.ToString("X2"));
            }
            return text.ToString();
        }

        private static void Log(string line)
        {
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + line);
            Console.Out.Flush();
        }
    }

    // The checksum of the protocol choices at the top of Program.cs: low 8 bits of CRC_16(0, frame, 0)
    // over every byte but the last.
    public static class Crc
    {
        public static byte Compute(byte[] frame)
        {
            long crc = 0;
            for (int i = 0; i < frame.Length - 1; i++)
            {
                long data = frame[i];
                for (int j = 0; j < 8; j++)
                {
                    if (((data ^ crc) & 1) == 1)
                    {
                        crc = ((crc >> 1) ^ 0x0C) | 0x80;
                    }
                    else
                    {
                        crc >>= 1;
                    }
                    data >>= 1;
                }
            }
            return (byte)(crc & 0xFF);
        }
    }

    // A frame to send: the code and the data bytes; Link adds the rest.
    public class Frame
    {
        public readonly byte Code;
        public readonly byte[] Data;

        public Frame(byte code, params byte[] data)
        {
            Code = code;
            Data = data;
        }
    }
}
