using System;
using Программатор_DALDARA;

namespace DALDARA.Tests
{
    /// <summary>
    /// Builds device frames as the protocol lays them out: AA from to counter n code data crc.
    /// </summary>
    static class Frames
    {
        public static byte[] Make(byte byCode, params byte[] byData)
        {
            byte[] frame = new byte[7 + byData.Length];
            frame[0] = 0xAA;
            frame[1] = 0x32;
            frame[4] = (byte)byData.Length;
            frame[5] = byCode;
            Array.Copy(byData, 0, frame, 6, byData.Length);
            frame[frame.Length - 1] = (byte)new CRC().CRC_16(0, frame, 0);
            return frame;
        }

        public static byte[] Info(byte byType, byte byLoops, byte byFirmware, byte byRevision = 7)
        {
            return Make(0x9F, byType, byLoops, byRevision, byFirmware, 1, 1);
        }
    }
}
