/*
 * Tests ReadData on bare frames, without a device. GetData accepts a frame only when its last byte
 * matches the checksum. IncCounter steps just the low four bits. The two acknowledgement builders
 * fill a fixed header around the caller's counter byte.
 */
using Программатор_DALDARA;
using Xunit;

namespace DALDARA.Tests
{
    public class FrameTests
    {
        [Fact]
        public void ChecksumDecidesAcceptance()
        {
            using (Form1 form = Ui.NewForm())
            {
                form.bGetInfoSystem = true;
                byte[] frame = Frames.Info(0, 16, 2);
                // Byte 7 is the loop count that Frames.Info placed in the data. Changing it
                // without recomputing the last byte makes the checksum fail, so the frame is
                // refused and the info flag stays set.
                frame[7] = 12;
                Assert.False(form.Data.GetData(frame, form, ref form.Passport, ref form.CodeDevise));
                Assert.True(form.bGetInfoSystem);

                frame[frame.Length - 1] = (byte)form.Data.GetCrc(frame);
                Assert.True(form.Data.GetData(frame, form, ref form.Passport, ref form.CodeDevise));
                Assert.False(form.bGetInfoSystem);
                // The accepted frame's patched loop count, 12, is what CountShDevise now reports.
                Assert.Equal(12, CountShDevise.GetCountSHDevice());
            }
        }

        [Fact]
        public void CounterCountsLowFourBitsAndWraps()
        {
            ReadData data = new ReadData();
            // Only the low nibble counts and wraps, from F to 0. The high nibble is kept: 0x2F
            // gives 0x20, 0x10 gives 0x11, and 0x81 gives 0x82.
            Assert.Equal(6, data.IncCounter(5));
            Assert.Equal(0, data.IncCounter(15));
            Assert.Equal(0x20, data.IncCounter(0x2F));
            Assert.Equal(17, data.IncCounter(16));
            Assert.Equal(0x42, data.IncCounter(0x41));
            Assert.Equal(0x82, data.IncCounter(0x81));
        }

        [Fact]
        public void AcknowledgementsKeepCounterAndChecksum()
        {
            ReadData data = new ReadData();
            byte[] ok = new byte[6];
            ok[3] = 9;
            data.CrcOk(ref ok);
            Assert.Equal(new byte[] { 0xAA, 0x00, 0x32, 9, 0 }, new[] { ok[0], ok[1], ok[2], ok[3], ok[4] });
            // The last byte is the low byte of the same CRC_16 call Frames.Make uses, taken over
            // the filled buffer.
            Assert.Equal((byte)new CRC().CRC_16(0, ok, 0), ok[5]);

            data.CrcSMSOk(ref ok);
            Assert.Equal(new byte[] { 0xAA, 0x33, 0x00, 9, 0 }, new[] { ok[0], ok[1], ok[2], ok[3], ok[4] });
            Assert.Equal((byte)new CRC().CRC_16(0, ok, 0), ok[5]);
        }
    }
}
