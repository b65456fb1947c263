/*
 * Runs each BarsNN class against FakeConnection and checks both the parameters parsed from stored
 * answers and the exact frames written back. Create builds a class from its number by reflection,
 * so one theory covers several controller types, and Worker supplies the BackgroundWorker the
 * methods take.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GPRSSetupV2.Tests
{
    public class ProtocolTests
    {
        /// <summary>
        /// Matches a #W;T; frame with six dash-separated numbers ending in $; tests append \r$ or $
        /// to pin down what follows it.
        /// </summary>
        private const string TimeFrame = @"^#W;T;\d{1,2}-\d{1,2}-\d{4}-\d{1,2}-\d{1,2}-\d{1,2}\$";
        // 300 bytes: blocks of 256 and 44; CRC16 of the image, the first and the second block
        private static readonly byte[] Image = Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();
        private static readonly ushort ImageCrc = 55292, Crc0 = 49126, Crc1 = 29259;

        internal static BackgroundWorker Worker()
        {
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is
            // true.
            return new BackgroundWorker { WorkerReportsProgress = true };
        }

        internal static BarsBase Create(int type, IBarsConnection c)
        {
            // Type 7 gives GPRSSetupV2.Bars07; each class must have a constructor taking the
            // connection.
            Type t = typeof(BarsBase).Assembly.GetType("GPRSSetupV2.Bars" + type.ToString("00"));
            return (BarsBase)Activator.CreateInstance(t, c);
        }

        [Fact]
        public void Bars00_ReadsAndWritesTabConfig()
        {
            var c = new FakeConnection();
            // A single tab-separated answer to the C read carries the whole configuration; the
            // assertions show its last two fields land in DInput[6] and DInput[5].
            c.Values["C"] = "Барс\tapn\tpsw\t127.0.0.1\t+79001234567\t2780\t60\t5\t6";
            var p = new BarsParameters();
            new Bars00(c).ReadParameters(p, Worker());
            Assert.Equal(new[] { "Барс", "+79001234567", "60", "5", "6" },
                new[] { p.DataPointName, p.TelefonDisp1, p.TransparentTimeout, p.DInput[6], p.DInput[5] });

            c.Written.Clear();
            new Bars00(c).WriteParameters(p, Worker());
            // The written configuration gets a tab before $ and is followed by a time frame ending
            // in \r.
            Assert.Equal("#W;C;Барс\tapn\tpsw\t127.0.0.1\t+79001234567\t2780\t60\t5\t6\t$", c.Written[0]);
            Assert.Matches(TimeFrame + "\r$", c.Written[1]);
        }

        [Fact]
        public void Bars01_ReadsAndWritesOldCommands()
        {
            var c = new FakeConnection();
            c.Values["C"] = "Барс\tapn\tpsw\t127.0.0.1\t \t2780\t60\t0\t0\t";
            // Besides the C configuration, Bars01 reads plain commands, each answered as name:
            // value.
            c.Values["at+disp2"] = "+79001234567";
            c.Values["spd"] = "7";
            c.Values["sum"] = "1";
            c.Values["at+in1"] = "IN1=5 On=1 SMS=Авария";
            for (int i = 2; i <= 7; i++) c.Values["at+in" + i] = "IN" + i + "=0 On=0 SMS=";
            var p = new BarsParameters();
            new Bars01(c).ReadParameters(p, Worker()); // at+in8 answers an empty line
            // An IN line becomes number, on flag and SMS text joined by tabs; the input with no
            // stored answer stays empty.
            Assert.Equal(new[] { "Барс", "60", "+79001234567", "7", "1", "5\t1\tАвария", "0\t0\t", "" },
                new[] { p.DataPointName, p.TransparentTimeout, p.TelefonDisp2, p.Speed, p.Summator, p.DInput[0], p.DInput[1], p.DInput[7] });

            c.Written.Clear();
            new Bars01(c).WriteParameters(p, Worker());
            Assert.Equal("#W;C;Барс\tapn\tpsw\t127.0.0.1\t \t2780\t60\t5\t1\tАвария\t0\t0\t\t$\r", c.Written[0]);
            Assert.Matches(TimeFrame + "\r$", c.Written[1]);
            Assert.Contains("at+disp2=+79001234567\r", c.Written);
            Assert.Contains("spd=7\r", c.Written);
            Assert.Contains("at+in1=5 1 Авария\r", c.Written);
            // An input whose on flag is 0 is written with its number only.
            Assert.Contains("at+in2=0\r", c.Written);
        }

        // ci0: the DInput that the input CI0 of block CA1 stands for
        [Theory]
        [InlineData(2, 0)]
        [InlineData(3, 0)]
        [InlineData(4, 0)]
        [InlineData(5, 7)]
        [InlineData(6, 7)]
        [InlineData(7, 7)]
        [InlineData(8, 7)]
        [InlineData(9, 7)]
        [InlineData(10, 7)]
        [InlineData(11, 7)]
        public void BlockClasses_ReadThenWriteKeyValueBlocks(int type, int ci0)
        {
            var c = new FakeConnection();
            c.Values["CA0"] = "CSV=4.2\r\nCHV=1.0\r\nCCRC=123\r\nCBN=Барс\r\nCSI0=127.0.0.1\r\nCGG=1\r\nCBR=0\r\nBSN=77\r\nBIE=3569\r\n";
            c.Values["CA1"] = "CI0=5\t1\tАвария\r\nCI1=0\t0\t\r\nCI2=0\t0\t\r\nCI3=0\t0\t\r\n";
            c.Values["CA2"] = "CBI=192.168.1.10\r\n";
            c.Values["spd"] = "7";
            c.Values["sum"] = "0";
            var p = new BarsParameters();
            BarsBase b = Create(type, c);
            b.ReadParameters(p, Worker());
            Assert.Equal(new[] { "Барс", "4.2", "127.0.0.1", "7", "5\t1\tАвария" },
                new[] { p.DataPointName, p.SoftVer, p.ServerAddr1, p.Speed, p.DInput[ci0] });
            // Only types 4 and above, except 5, copy CCRC into strCRC16, and only 10 and 11 copy
            // BIE into IMEI.
            if (type >= 4 && type != 5) Assert.Equal("123", p.strCRC16);
            if (type >= 10) Assert.Equal("3569", p.IMEI);

            c.Written.Clear();
            b.WriteParameters(p, Worker());
            Assert.StartsWith("#W;CA0;", c.Written[0]);
            Assert.Contains("CBN=Барс\r\n", c.Written[0]);
            Assert.Contains(c.Written, s => s.StartsWith("#W;CA1;CI0=5\t1\tАвария\r\n"));
            Assert.Contains("#W;spd;7$", c.Written);
            // The block write ends with the time frame, here with no trailing \r.
            Assert.Matches(TimeFrame + "$", c.Written.Last());
        }

        [Theory]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(10)]
        [InlineData(11)]
        public void WriteOS_SendsCommandThenNumberedBlocksWithCrc(int type)
        {
            // With every write refused, WriteOS must return 2 before sending a single block.
            var c = new FakeConnection { WriteAnswer = "#N$" };
            BarsBase b = Create(type, c);
            Assert.Equal(2, b.WriteOS(Image, Worker(), "pw", -1));
            Assert.Empty(c.Blocks);

            c.WriteAnswer = "#Y$";
            c.Written.Clear();
            byte res = b.WriteOS(Image, Worker(), "pw", -1);
            // The start command is #W;S; followed by the password, the length 300, a dash and the
            // image CRC; #W;CR is the only other string frame.
            Assert.Equal(new[] { "#W;S;pw300-" + ImageCrc + "$", "#W;CR" }, c.Written);
            // 300 bytes split into 256 and 44, and each block gains 2 header bytes and 2 CRC
            // bytes: 260 and 48.
            Assert.Equal(new[] { 260, 48 }, c.Blocks.Select(x => x.Length));
            // The header is the block number followed by 0; the data follows it, here image bytes
            // 0 and 7.
            Assert.Equal(new byte[] { 0, 0, 0, 7 }, c.Blocks[0].Take(4));
            Assert.Equal(new byte[] { 1, 0, 0, 7 }, c.Blocks[1].Take(4));
            // The block's CRC comes last, low byte first.
            Assert.Equal(new[] { (byte)Crc0, (byte)(Crc0 >> 8) }, c.Blocks[0].Skip(258));
            Assert.Equal(new[] { (byte)Crc1, (byte)(Crc1 >> 8) }, c.Blocks[1].Skip(46));
            Assert.Equal(1, res);
        }

        [Theory]
        [InlineData(10)]
        [InlineData(11)]
        public void WriteOS_SameImageGivesNoChanges(int type)
        {
            var c = new FakeConnection();
            BarsBase b = Create(type, c);
            // When oldCRC equals the image CRC, WriteOS returns 3 without writing anything.
            Assert.Equal(3, b.WriteOS(Image, Worker(), "", ImageCrc));
            Assert.Empty(c.Written);
            // Without the fourth argument the same image is uploaded and 1 is returned.
            Assert.Equal(1, b.WriteOS(Image, Worker(), ""));
        }

        [Fact]
        public void GetCRC16_IsCcittFromZero()
        {
            // Polynomial 0x1021 starting from 0 over 123456789 gives the well-known check value
            // 0x31C3.
            Assert.Equal(0x31C3, new Bars04(null).GetCRC16(Encoding.ASCII.GetBytes("123456789"), 0, 9));
        }

        [Theory]
        [InlineData(4)]
        [InlineData(6)]
        [InlineData(7)]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(10)]
        [InlineData(11)]
        public void Password_ClearsThenSets(int type)
        {
            var c = new FakeConnection();
            BarsBase b = Create(type, c);
            Assert.True(b.WritePassword(new BarsParameters { Password = "1234" }, Worker()));
            Assert.True(b.WriteNullPassword(Worker()));
            // WritePassword first clears with CRS and then sets with CBS; WriteNullPassword only
            // clears.
            Assert.Equal(new[] { "#W;CRS;$", "#W;CBS;1234$", "#W;CRS;$" }, c.Written);

            c.Written.Clear();
            c.WriteAnswer = "#N$";
            Assert.False(b.WritePassword(new BarsParameters { Password = "1234" }, Worker()));
            // A refused clear stops WritePassword before the CBS frame is sent.
            Assert.Equal(new[] { "#W;CRS;$" }, c.Written);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(5)]
        public void Password_NotSupportedBeforeBars04(int type)
        {
            var c = new FakeConnection();
            BarsBase b = Create(type, c);
            // Types 0 to 3 and 5 return false and send nothing.
            Assert.False(b.WritePassword(new BarsParameters { Password = "1234" }, Worker()));
            Assert.False(b.WriteNullPassword(Worker()));
            Assert.Empty(c.Written);
        }

        [Theory]
        [InlineData(10)]
        [InlineData(11)]
        public void ReadTime_ParsesDeviceClock(int type)
        {
            var c = new FakeConnection();
            BarsBase b = Create(type, c);
            string t = "";
            c.Values["T"] = "9-1-2026-5-4-3";
            b.ReadTime(ref t, Worker());
            // A day-month-year-hour-minute-second answer comes back zero-padded as dd.MM.yyyy
            // HH:mm:ss.
            Assert.Equal("09.01.2026 05:04:03", t);
            c.Values["T"] = "нет";
            b.ReadTime(ref t, Worker());
            // An answer that does not parse is returned unchanged.
            Assert.Equal("нет", t);
        }

        [Fact]
        public void ReadTime_BeforeBars10LeavesTimeAsItIs()
        {
            var c = new FakeConnection();
            string t = "x";
            new Bars09(c).ReadTime(ref t, Worker());
            Assert.Equal("x", t);
            Assert.Empty(c.Written);
        }
    }
}
