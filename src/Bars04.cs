/*
 * Reads and writes the settings of a device model whose settings are spread over three blocks, and
 * also loads firmware and sets its password. ReadParameters parses CA0 for versions, CRC, server
 * and timeout keys, CA2 for the network keys and CA1 for the inputs, plus speed and summator as
 * whole replies. WriteParameters sends CA0, then CA2, then CA1, then speed, summator and the PC
 * clock. WriteOS announces an image with its length and CRC-16, sends it in numbered blocks of at
 * most 256 bytes, each with its own CRC, and triggers a reset after the last block is
 * acknowledged. GetCRC16 serves both the whole image and each block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public class Bars04 : BarsBase
    {
        /// <summary>
        /// Three blocks: CA0 holds the server and timeout settings, CA2 the network settings and
        /// CA1 the digital inputs.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";
        protected const string cmdBlockParams2 = "CA2";

        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdSynhroTime = "T";

        protected const string parBarsIP = "CBI";
        protected const string parGetWay = "CBG";
        protected const string parMask = "CBM";
        protected const string parMAC = "CBA";
        protected const string parDPName = "CBN";
        protected const string parTransparentTimeout = "CTT";
        protected const string parReconnectionTimeout = "CTW";
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parInputDIO = "CI";
        /// <summary>
        /// Two wait keys here, CTC0 and CTC1, instead of a single CTC.
        /// </summary>
        protected const string parWaitPacket = "CTC0";
        protected const string parWaitPacket2 = "CTC1";

        /// <summary>
        /// Commands for firmware loading, resetting the device, clearing the password and setting a
        /// new one.
        /// </summary>
        protected const string cmdOS = "S";//загрузка ос
        protected const string cmdReset = "CR";
        protected const string cmdResetPassword = "CRS";
        protected const string cmdChangePassword = "CBS";

        /// <summary>
        /// The numeric suffixes are not in field order: ServerAddr2 is CSI2 and ServerAddr11 is
        /// CSI1.
        /// </summary>
        protected const string parServerAddr1 = "CSI0";
        protected const string parServerAddr2 = "CSI2";
        protected const string parServerAddr11 = "CSI1";
        protected const string parServerAddr21 = "CSI3";
        protected const string parServerPort1 = "CSP0";
        protected const string parServerPort2 = "CSP1";

        protected const string parAPName = "CGA";
        protected const string parAPPsw = "CGP";
        protected const string parGPRSON = "CGG";
        protected const string parSMSON = "CBR";
        protected const string parConnectTimeout = "CTM";
        protected const string parTelefonDisp1 = "CD0";
        protected const string parTelefonDisp2 = "CD1";
        protected const string parCRCVer = "CCRC";
        protected const string parWakeUpTime = "CTU";
        protected const string parDownTime = "CTD";


        public Bars04(IBarsConnection connection)
            : base(connection)
        { }

        /// <summary>
        /// Computes a 16-bit CRC over len bytes of inp starting at off. It starts from 0, XORs each
        /// byte into the high byte, then shifts left eight times, XORing in 0x1021 whenever the top
        /// bit was set before the shift. A len of 0 returns 0. The bytes from off to off + len - 1
        /// must be inside inp.
        /// </summary>
        public ushort GetCRC16(byte[] inp, int off, long len) 
        {
            ushort crc16 = 0;
            int i; int o = off;
            for (; len > 0; len--)
            {
                ushort blkResult = (ushort)(inp[o++] << 8);
                crc16 ^= blkResult;
                for (i = 8; i > 0; i--)
                {	// меняем бит только если старший бит crc = 1
                    ushort tmp = (ushort)(crc16 << 1);
                    if ((crc16 & 0x8000) != 0) tmp ^= 0x1021;
                    crc16 = tmp;
                }
                // обрабатываем следующий байт
            }
            return crc16;
        }

        /// <summary>
        /// Returns the text after "par=" in the first CR- or LF-separated line that contains it, or
        /// "" if there is none. For example, "CCRC=1234" with par "CCRC" gives "1234".
        /// </summary>
        public string ParsValue(string buf, string par)
        {
            char[] delimiterChars = { '\r', '\n' };           
            string val = "";
            string pr = par + "=";
            string[] mass = buf.Split(delimiterChars, StringSplitOptions.RemoveEmptyEntries);
            foreach (string str in mass)
            {
                if (str.Contains(pr))
                {
                    int ind = str.IndexOf(pr) + pr.Length;
                    val = str.Remove(0, ind);
                    break;
                }
            }
            return val;
        }

        /// <summary>
        /// Appends "par=val" and CR LF to buf and returns the new string.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            string res = buf + par + "=" + val + "\r\n";
            return res;
        }

        public override void ReadParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            connection.EndSymbol = '$';
            string buf;
            buf = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(buf, parSoftVer);
            pars.HardVer = ParsValue(buf, parHardVer);
            // The device reports its own CRC value as text; it is stored as is, not checked
            // against GetCRC16.
            pars.strCRC16 = ParsValue(buf, parCRCVer);
            pars.DataPointName = ParsValue(buf, parDPName);
            pars.APName = ParsValue(buf, parAPName);
            pars.APPsw = ParsValue(buf, parAPPsw);
            pars.ServerAddr1 = ParsValue(buf, parServerAddr1);
            pars.ServerAddr2 = ParsValue(buf, parServerAddr2);
            pars.ServerAddr11 = ParsValue(buf, parServerAddr11);
            pars.ServerAddr21 = ParsValue(buf, parServerAddr21);
            pars.ServerPort1 = ParsValue(buf, parServerPort1);
            pars.ServerPort2 = ParsValue(buf, parServerPort2);
            pars.TransparentTimeout = ParsValue(buf, parTransparentTimeout);
            pars.WaitPacket = ParsValue(buf, parWaitPacket);
            pars.WaitPacket2 = ParsValue(buf, parWaitPacket2);
            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            // The network keys come from CA2, so buf is replaced only after all CA0 fields above
            // have been parsed.
            buf = ReadValue(cmdBlockParams2);
            pars.IP = ParsValue(buf, parBarsIP);
            pars.MAC = ParsValue(buf, parMAC);
            pars.Mask = ParsValue(buf, parMask);
            pars.GetWay = ParsValue(buf, parGetWay);
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);
            buf = ReadValue(cmdBlockParams1);
            // Reads input keys CI0 through CI3 from CA1.
            for (int i = 0; i < 4; i++)
            {
                pars.DInput[i] = ParsValue(buf, parInputDIO + i.ToString());
            }
        }

        public override void WriteParameters(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string buf = "";

            pars.ServerAddr11 = "0.0.0.0";
            pars.ServerAddr21 = "0.0.0.0";
            pars.ServerAddr31 = "0.0.0.0";
            pars.ServerAddr41 = "0.0.0.0";

            WK.ReportProgress(5, "ПОДГОТОВКА...");
            buf = MakeBlock(buf, parDPName, pars.DataPointName);
            buf = MakeBlock(buf, parServerAddr1, pars.ServerAddr1);
            buf = MakeBlock(buf, parServerAddr2, pars.ServerAddr2);
            buf = MakeBlock(buf, parServerAddr11, pars.ServerAddr11);
            buf = MakeBlock(buf, parServerAddr21, pars.ServerAddr21);
            buf = MakeBlock(buf, parServerPort1, pars.ServerPort1);
            buf = MakeBlock(buf, parServerPort2, pars.ServerPort2);
            buf = MakeBlock(buf, parTransparentTimeout, pars.TransparentTimeout);
            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            buf = MakeBlock(buf, parWaitPacket2, pars.WaitPacket2);
            WK.ReportProgress(35, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, buf);
            buf = "";
            // buf was cleared after the CA0 write, so this block holds only the four network keys
            // and goes out as CA2.
            buf = MakeBlock(buf, parBarsIP, pars.IP);
            buf = MakeBlock(buf, parGetWay, pars.GetWay);
            buf = MakeBlock(buf, parMask, pars.Mask);
            buf = MakeBlock(buf, parMAC, pars.MAC);
            WK.ReportProgress(55, "ЗАПИСЬ 2 БЛОКА...");
            WriteValue(cmdBlockParams2, buf);
            buf = "";
            WK.ReportProgress(65, "ЗАПИСЬ 3 БЛОКА...");
            // Builds CA1 from input keys CI0 and CI1 only.
            for (int i = 0; i < 2; i++)
            {
                buf = MakeBlock(buf, parInputDIO + i.ToString(), pars.DInput[i]);
            }
            WriteValue(cmdBlockParams1, buf);
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);
            WK.ReportProgress(95, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            // Local time as day-month-year-hour-minute-second, joined with '-' and not
            // zero-padded.
            WriteValue(cmdSynhroTime, now.Day.ToString() + "-" +
                                        now.Month.ToString() + "-" +
                                        now.Year.ToString() + "-" +
                                        now.Hour.ToString() + "-" +
                                        now.Minute.ToString() + "-" +
                                        now.Second.ToString());
        }

        /// <summary>
        /// Returns 2 when the device rejects the announcement, 1 when every block is acknowledged
        /// and the reset has been sent, and 0 otherwise: a block reply other than "#Y$", more than
        /// five timeouts in a row, or an empty buf.
        /// </summary>
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            byte res = 0;
            ushort crc = GetCRC16(buf, 0, buf.Length);
            // The announcement is password, then the image length, then '-', then the CRC in
            // decimal. For example, password "p", 600 bytes and CRC 4660 give "p600-4660".
            string str = password + buf.Length.ToString() + "-" + crc.ToString();
            // Counts consecutive timeouts on the current block and is reset to 0 after every
            // acknowledged block.
            int er = 0;
            connection.EndSymbol = '$';
            if (WriteValue(cmdOS, str))
            {
                int i = 0;
                ushort num = 0;
                string answer = "";
                while (buf.Length - i != 0)
                {                    
                    // Progress is the share of bytes already acknowledged. For 600 bytes the
                    // blocks are 256, 256 and 88, and the progress reported is 0, 42 and 85.
                    WK.ReportProgress(i * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    int blkLen = buf.Length - i;
                    if (blkLen > 256) blkLen = 256;
                    // The frame is 2 bytes of block number, up to 256 data bytes, then 2 bytes of
                    // CRC over the data only.
                    byte[] nbuf = new byte[blkLen + 4];
                    Array.Copy(buf, i, nbuf, 2, blkLen);
                    ushort j = num;
                    unsafe
                    {
                        // The block number and the CRC are copied byte by byte from memory, so
                        // both go out in the machine's native byte order.
                        byte* ch = (byte*)&j;
                        nbuf[0] = *ch;
                        ch++;
                        nbuf[1] = *ch;
                        ushort crc16 = GetCRC16(nbuf, 2, blkLen);
                        ch = (byte*)&crc16;
                        nbuf[nbuf.Length - 2] = *ch;
                        ch++;
                        nbuf[nbuf.Length - 1] = *ch;
                    }
                    // Cleared before each attempt, so a timeout on the last block cannot leave an
                    // earlier "#Y$" that would look like success after the loop.
                    answer = "";
                    try
                    {
                        answer = WriteBlock(nbuf);
                        if (answer == "#Y$")
                        {
                            // Only an acknowledged block advances the offset and the block number.
                            // After a timeout the same block, with the same number, is sent again.
                            i = i + blkLen;
                            num++;
                            er = 0;
                            if (i != buf.Length) 
                                continue;
                            else
                                break;
                        }
                        else
                            break;
                    }
                    catch (TimeoutException)
                    {
                        // The sixth consecutive timeout ends the upload, and the result stays 0.
                        if (++er > 5) break;               
                    }      
                }
                if (answer == "#Y$") // OK
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    // The device is reset only after the final block has been acknowledged.
                    WriteReset();
                    res = 1;
                }
            }
            else
                res = 2;
            return res;
        }
        /// <summary>
        /// Clears the password first and returns false if that fails. An empty new password stops
        /// after the clear and returns its result; otherwise the new password is written and that
        /// result is returned.
        /// </summary>
        public override bool WritePassword(BarsParameters pars, System.ComponentModel.BackgroundWorker WK)
        {
            bool res = true;
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            if ((res = WriteValue(cmdResetPassword, "")) && (pars.Password != ""))
            {
                WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                res = WriteValue(cmdChangePassword, pars.Password);
            }
            return res;
        }
        /// <summary>
        /// Only clears the password and returns whether the device accepted the command.
        /// </summary>
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
    }
}
