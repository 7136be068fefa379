using System;
using System.Collections.Generic;

namespace DeviceStub
{
    // The device's state in memory and the replies built from it (layouts: see Program.cs).
    public class Device
    {
        private const int RecordSize = 13;
        private const int LogSize = 1023;

        private const byte CodeError = 0x81;
        private const byte CodeClock = 0x85;
        private const byte CodeLogRecord = 0x86;
        private const byte CodeLogRequest = 0x87;
        private const byte CodeSave = 0x8C;
        private const byte CodeLoad = 0x8D;
        private const byte CodeKeyAdd = 0x90;
        private const byte CodeKeyDelete = 0x91;
        private const byte CodeFactory = 0x92;
        private const byte CodeKeyGet = 0x9B;
        private const byte CodeKey = 0x9C;
        private const byte CodeInfo = 0x9F;
        private const byte CodeReset = 0xA0;

        private const byte EventPowerOn = 9;
        private const byte EventKey = 12;
        private const byte EventClock = 16;
        private const byte EventSettings = 31;

        private readonly int m_type;
        private readonly int m_loops;
        private readonly int m_fwNumber;
        private readonly int m_fwRevision;

        // Device clock = PC local clock + m_clockOffset seconds.
        private long m_clockOffset;
        private readonly Dictionary<int, byte[]> m_records = new Dictionary<int, byte[]>();
        private readonly byte[][] m_keys = new byte[24 * 8][];

        // Log ring: m_log[address] for addresses 1..1023, null where nothing was written yet.
        private readonly LogRecord[] m_log = new LogRecord[LogSize + 1];
        private int m_newest;
        private readonly Queue<int> m_live = new Queue<int>();

        private class LogRecord
        {
            public byte Event;
            public byte Loop;
            public uint Time;
        }

        public Device(int type, int loops, int fwNumber, int fwRevision, long clockOffset, bool emptyLog)
        {
            m_type = type;
            m_loops = loops;
            m_fwNumber = fwNumber;
            m_fwRevision = fwRevision;
            m_clockOffset = clockOffset;
            SetDefaults();
            if (IsPanel && !emptyLog)
            {
                AddEvent(EventPowerOn, 0);
            }
        }

        private bool IsPanel
        {
            get { return m_type == 0; }
        }

        public byte Address
        {
            get { return (byte)(IsPanel ? 0x32 : 0x33); }
        }

        // Factory defaults: the set of record numbers and their contents, and (panel) the keys.
        private void SetDefaults()
        {
            m_records.Clear();
            if (IsPanel)
            {
                for (int n = 0; n < 24; n++)
                {
                    m_records[n] = new byte[RecordSize];
                }
                m_records[32] = new byte[RecordSize];
                m_records[33] = new byte[RecordSize];
                m_records[33][0] = 26;
                m_records[33][1] = 78;
                // 34..37 groups; 38..41 hold nothing the program shows, but the read and the write
                // walk through every number from 32 to 47.
                for (int n = 34; n <= 41; n++)
                {
                    m_records[n] = new byte[RecordSize];
                }
                byte[] keyColumns = { 2, 1, 4, 9 };
                for (int n = 42; n <= 45; n++)
                {
                    m_records[n] = new byte[RecordSize];
                    m_records[n][0] = keyColumns[n - 42];
                }
                m_records[46] = new byte[RecordSize];
                m_records[46][0] = (byte)(m_fwNumber > 1 ? 8 : 6);
                m_records[47] = new byte[RecordSize];
                m_records[47][0] = (byte)(m_fwNumber > 1 ? 10 : 9);
                for (int i = 0; i < m_keys.Length; i++)
                {
                    m_keys[i] = new byte[6];
                }
            }
            else
            {
                int phones = m_fwNumber > 1 ? 16 : 8;
                for (int n = 0; n < phones; n++)
                {
                    m_records[n] = new byte[RecordSize];
                }
                for (int n = 33; n <= 87; n++)
                {
                    m_records[n] = new byte[RecordSize];
                }
            }
        }

        private uint Now()
        {
            double seconds = (DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds + m_clockOffset;
            return (uint)(long)Math.Floor(seconds);
        }

        private static void PutUInt(byte[] data, int index, uint value)
        {
            data[index] = (byte)value;
            data[index + 1] = (byte)(value >> 8);
            data[index + 2] = (byte)(value >> 16);
            data[index + 3] = (byte)(value >> 24);
        }

        private Frame ClockFrame()
        {
            byte[] data = new byte[4];
            PutUInt(data, 0, Now());
            return new Frame(CodeClock, data);
        }

        // The frame sent when 300 ms passed in silence: a queued live event, else the clock.
        public Frame NextIdle()
        {
            if (m_live.Count > 0)
            {
                return LogFrame(m_live.Dequeue());
            }
            return ClockFrame();
        }

        private int AddEvent(byte eventIndex, byte loop)
        {
            m_newest = m_newest >= LogSize ? 1 : m_newest + 1;
            m_log[m_newest] = new LogRecord { Event = eventIndex, Loop = loop, Time = Now() };
            return m_newest;
        }

        private void QueueEvent(byte eventIndex, byte loop)
        {
            m_live.Enqueue(AddEvent(eventIndex, loop));
        }

        private Frame LogFrame(int address)
        {
            LogRecord record = address >= 1 && address <= LogSize ? m_log[address] : null;
            if (record == null)
            {
                return new Frame(CodeLogRecord, 0);
            }
            byte[] data = new byte[10];
            data[0] = 1;
            data[1] = record.Event;
            data[2] = record.Loop;
            data[3] = 0;
            PutUInt(data, 4, record.Time);
            data[8] = (byte)address;
            data[9] = (byte)(address >> 8);
            return new Frame(CodeLogRecord, data);
        }

        private Frame RecordFrame(int number)
        {
            byte[] data = new byte[1 + RecordSize];
            data[0] = (byte)number;
            Array.Copy(m_records[number], 0, data, 1, RecordSize);
            return new Frame(CodeLoad, data);
        }

        private Frame KeyFrame(int loop, int position)
        {
            byte[] data = new byte[9];
            data[0] = (byte)loop;
            data[1] = (byte)position;
            Array.Copy(m_keys[KeyIndex(loop, position)], 0, data, 3, 6);
            return new Frame(CodeKey, data);
        }

        private static int KeyIndex(int loop, int position)
        {
            return (loop - 1) * 8 + (position - 1);
        }

        private bool HasKey(byte[] frame, int n)
        {
            return IsPanel && n >= 2 && frame[6] >= 1 && frame[6] <= 24 && frame[7] >= 1 && frame[7] <= 8;
        }

        private static Frame Error(byte code)
        {
            return new Frame(CodeError, code);
        }

        // A command frame (checksum already checked, [4] > 0) in; the one reply frame out.
        public Frame Handle(byte[] frame)
        {
            int n = frame[4];
            byte code = frame[5];
            switch (code)
            {
                case CodeInfo:
                    return new Frame(CodeInfo, (byte)m_type, (byte)m_loops, (byte)m_fwRevision, (byte)m_fwNumber, 1, 1);

                case CodeLoad:
                    if (n < 1 || !m_records.ContainsKey(frame[6]))
                    {
                        return Error(code);
                    }
                    return RecordFrame(frame[6]);

                case CodeSave:
                    if (n < 1 + RecordSize || !m_records.ContainsKey(frame[6]))
                    {
                        return Error(code);
                    }
                    Array.Copy(frame, 7, m_records[frame[6]], 0, RecordSize);
                    if (IsPanel && frame[6] == 0)
                    {
                        QueueEvent(EventSettings, 0);
                    }
                    return RecordFrame(frame[6]);

                case CodeKeyGet:
                    if (!HasKey(frame, n))
                    {
                        return Error(code);
                    }
                    return KeyFrame(frame[6], frame[7]);

                case CodeKeyAdd:
                    if (n < 9 || !HasKey(frame, n))
                    {
                        return Error(code);
                    }
                {
                    // Only a key that changes is an event; writing back the same keys logs nothing.
                    byte[] key = m_keys[KeyIndex(frame[6], frame[7])];
                    bool changed = false;
                    for (int i = 0; i < 6; i++)
                    {
                        changed |= key[i] != frame[9 + i];
                    }
                    Array.Copy(frame, 9, key, 0, 6);
                    if (changed)
                    {
                        QueueEvent(EventKey, frame[6]);
                    }
                    return KeyFrame(frame[6], frame[7]);
                }

                case CodeKeyDelete:
                    if (!HasKey(frame, n))
                    {
                        return Error(code);
                    }
                {
                    byte[] key = m_keys[KeyIndex(frame[6], frame[7])];
                    if (Array.Exists(key, b => b != 0))
                    {
                        QueueEvent(EventKey, frame[6]);
                    }
                    Array.Clear(key, 0, 6);
                    return KeyFrame(frame[6], frame[7]);
                }

                case CodeLogRequest:
                {
                    if (n < 2)
                    {
                        return Error(code);
                    }
                    int address = frame[6] | (frame[7] << 8);
                    if (address > LogSize)
                    {
                        return new Frame(CodeLogRequest, 0);
                    }
                    if (!IsPanel)
                    {
                        return new Frame(CodeLogRecord, 0);
                    }
                    return LogFrame(address == 0 ? m_newest : address);
                }

                case CodeClock:
                {
                    if (n < 4)
                    {
                        return Error(code);
                    }
                    long wanted = frame[6] | ((long)frame[7] << 8) | ((long)frame[8] << 16) | ((long)frame[9] << 24);
                    double pc = Math.Floor((DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds);
                    m_clockOffset = wanted - (long)pc;
                    if (!IsPanel)
                    {
                        return ClockFrame();
                    }
                    return LogFrame(AddEvent(EventClock, 0));
                }

                case CodeFactory:
                    SetDefaults();
                    if (IsPanel)
                    {
                        QueueEvent(EventSettings, 0);
                    }
                    return ClockFrame();

                case CodeReset:
                    if (IsPanel)
                    {
                        QueueEvent(EventPowerOn, 0);
                    }
                    return ClockFrame();

                default:
                    return Error(code);
            }
        }
    }
}
