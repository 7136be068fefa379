/*
 * DeviceStub: a plain stand-in for the alarm panel (device type 0) or its SMS module (device type 6),
 * run on one end of a pseudo-terminal pair made by socat (see stubs/device.sh) so that the program's
 * code can talk to something real. It is NOT a rebuilt device: it keeps a little state in memory and
 * follows the protocol choices below, nothing more.
 *
 * The PTYPATH end is opened as two FileStreams (Mono's SerialPort refuses a pty).
 * Usage: mono DeviceStub.exe TYPE LOOPS FWNUMBER FWREVISION PTYPATH [--clock-offset SECONDS] [--empty-log]
 *
 * ============================ PROTOCOL CHOICES (binding) ============================
 * Frame: [0]=0xAA [1],[2] addresses [3] counter [4] data count n [5] code (or checksum) ... checksum.
 *  - n = 0: no data, [5] is the checksum, 6 bytes (the acknowledgement).
 *  - n > 0: [5] code, n data bytes at [6 .. 5+n], checksum at [6+n]; 7+n bytes.
 *    (The program's one-byte commands are AA 00 32 cnt 01 CMD 00 crc: n=1, 8 bytes.)
 *  - Checksum: low 8 bits of CRC_16(0, frame, 0) over every byte but the last: per bit, low bit first,
 *    if ((data ^ crc) & 1) crc = ((crc >> 1) ^ 0x0C) | 0x80 else crc >>= 1.
 *  - Frame end: a receiver discards bytes until 0xAA, takes the length from [4], and drops a partial
 *    frame after 500 ms with nothing arriving. A frame with a bad checksum is ignored (not answered).
 *  - Addresses are not checked here. The panel sends [1]=0x32 [2]=0x00, the SMS module [1]=0x33
 *    [2]=0x00. [3] is the device's own counter (0..15, wrapping); the PC's counter is not checked.
 * Who speaks: the device speaks first. Whenever 300 ms passed since it last sent a frame it sends its
 *  idle frame: the clock, code 0x85, n=4, [6..9] = seconds since 1970-01-01 00:00 local time, lowest
 *  byte first (plus the clock offset). The program answers every frame with the acknowledgement or its
 *  next command. A command is answered at once; the acknowledgement is not answered. An event (see
 *  the log) is queued as a live 0x86 record and sent in place of the next idle frame (never right
 *  after a reply), so each command gets exactly one frame back before anything else.
 * Requests (PC -> device) and replies:
 *  - 0x9F info, n=1 [6]=0 -> 0x9F n=6: [6] type, [7] loops, [8] fw revision, [9] fw number,
 *    [10] device revision 1, [11] hardware revision 1.
 *  - 0x8D load N: n=1 [6]=N -> 0x8D n=14: [6]=N, [7..19] the 13 stored bytes of record N.
 *  - 0x8C save N: n=14 [6]=N [7..19] 13 bytes (where the load reply has them) -> stored; reply as to
 *    a load of N.
 *  - 0x9B TM key get: n=2 [6] loop 1..24 [7] position 1..8 -> 0x9C n=9: [6] loop [7] position [8]=0
 *    [9..14] the 6 key bytes (all zero = no key).
 *  - 0x90 TM key add: n=9 [6] loop [7] position [8]=0 [9..14] key -> stored; reply 0x9C as a get.
 *  - 0x91 TM key delete: n=2 [6] loop [7] position -> zeroed; reply 0x9C as a get (all zero).
 *  - 0x87 log request: n=2 [6] address low [7] address high, 0 = newest -> 0x86 n=10: [6] district 1,
 *    [7] event 0..51, [8] loop or key number (0 none), [9] source 0, [10..13] event time (as the
 *    clock), [14..15] the record's own address (low byte first). No record there (or empty log):
 *    0x86 n=1 [6]=0 (short record, 8 bytes). Address above 1023: 0x87 n=1 [6]=0 (error).
 *  - 0x85 time set: n=4 [6..9] seconds as the clock -> sets the clock; the panel logs event 16 and
 *    that event's 0x86 record is the reply (not queued). The SMS module replies with its idle frame.
 *  - 0x92 factory settings: n=1 -> defaults back (panel: settings and keys; SMS module: its records);
 *    the panel logs event 31; reply: the idle clock frame.
 *  - 0xA0 reset: n=1 -> logs event 9; reply: the idle clock frame.
 *  - Any other code, or a load/save/key request for a number the device does not have (or too short):
 *    0x81 n=1 [6]=code of the refused request.
 * Event log (panel only; the SMS module answers 0x87 with the short record): ring of addresses
 *  1..1023 (0 means "newest", never a record); each event takes the address after the newest (1023
 *  wraps to 1). Events: power on at start = 9 (not with --empty-log), a 0x8C of number 0 = 31 (once per
 *  write session: one per 0x8C of number 0), TM key added or deleted = 12 with [8]=loop (only when the key changes), factory settings = 31, clock set = 16,
 *  reset = 9. Each is queued as a live 0x86 record (its own address) for the next idle slot, except
 *  the clock-set event, which is the reply itself.
 * Records (13 bytes, [7..19]) and factory defaults:
 *  - Panel: numbers 0..23 (loops), 32, 33, 34..37, 38..41 (nothing shown), 42..45, 46, 47; others
 *    -> 0x81.
 *    loop n: all 0 (type 0 guard, [14] siren output 0). 32: all 0. 33: [7]=26 [8]=78 (MIN 2600,
 *    MAX 7800). 34..41: all 0. 42..45: [7] = 2, 1, 4, 9. 46: [7] = 8 if fw number > 1 else 6.
 *    47: [7] = 10 if fw number > 1 else 9. Rest 0. TM keys: 24 loops x 8 positions, all zero.
 *  - SMS module: 0..7 (fw number 1) or 0..15 (fw number > 1), 33, 34, 35, 36..87 (52 code-message
 *    texts); others -> 0x81. All zero by default.
 * ====================================================================================
 * Settled here where the choices leave room: loop records 0..23 and keys of loops 1..24 exist
 * whatever LOOPS is; the SMS module has no TM keys (0x9B/0x90/0x91 -> 0x81) and logs nothing
 * (0xA0 and 0x92 just reply with the clock); its 0x85 sets its clock too; a request whose data is
 * shorter than its layout gets 0x81; an address above 1023 gets the 0x87 error on both devices.
 */
using System;
using System.Globalization;
using System.Threading;

namespace DeviceStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.Error.WriteLine("usage: mono DeviceStub.exe TYPE LOOPS FWNUMBER FWREVISION PTYPATH [--clock-offset SECONDS] [--empty-log]");
                return 2;
            }

            int type, loops, fwNumber, fwRevision;
            if (!int.TryParse(args[0], out type) || (type != 0 && type != 6)
                || !int.TryParse(args[1], out loops) || loops < 0 || loops > 24
                || !int.TryParse(args[2], out fwNumber) || fwNumber < 0 || fwNumber > 255
                || !int.TryParse(args[3], out fwRevision) || fwRevision < 0 || fwRevision > 255)
            {
                Console.Error.WriteLine("bad arguments: TYPE is 0 or 6, LOOPS 0..24, FWNUMBER and FWREVISION 0..255");
                return 2;
            }
            string path = args[4];

            long clockOffset = 0;
            bool emptyLog = false;
            for (int i = 5; i < args.Length; i++)
            {
                if (args[i] == "--empty-log")
                {
                    emptyLog = true;
                }
                else if (args[i] == "--clock-offset" && i + 1 < args.Length
                    && long.TryParse(args[i + 1], NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out clockOffset))
                {
                    i++;
                }
                else
                {
                    Console.Error.WriteLine("unknown option: " + args[i]);
                    return 2;
                }
            }

            Device device = new Device(type, loops, fwNumber, fwRevision, clockOffset, emptyLog);
            Link link = new Link(path, device);
            try
            {
                link.Open();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("cannot open " + path + ": " + ex.Message);
                return 1;
            }

            Console.WriteLine("DeviceStub: " + (type == 0 ? "panel" : "SMS module") + ", loops " + loops
                + ", firmware " + fwNumber + " rev " + fwRevision + ", clock offset " + clockOffset
                + " s" + (emptyLog ? ", empty log" : "") + ", on " + path);
            Console.Out.Flush();

            Console.CancelKeyPress += (sender, e) =>
            {
                link.Close();
                Environment.Exit(0);
            };

            link.Run();
            return 0;
        }
    }
}
