/*
 * Reads and writes a device's configuration over an IBarsConnection as text blocks of name=value
 * lines, and uploads firmware images in checksummed packets. ReadParameters fetches block CA0 and
 * parses each field into BarsParameters with ParsValue, then reads the interface settings and
 * block CA1. WriteParameters builds the same layout with MakeBlock, writes it back and finishes by
 * sending the PC clock. Every public operation that talks to the device first sets the
 * connection's EndSymbol to '$'. WriteOS sends a header with the image length and CRC, then
 * streams packets until each one is acknowledged, then resets the device.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.ComponentModel;
using System.Windows.Forms;

namespace GPRSSetupV2
{
    public class Bars09 : BarsBase
    {
        /// <summary>
        /// Command names passed to ReadValue and WriteValue: CA0 carries the main name=value block
        /// and CA1 the discrete input block.
        /// </summary>
        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";

        protected const string cmdSynhroTime = "T";
        protected const string cmdOS = "S";
        protected const string cmdReset = "CR";
        protected const string cmdResetPassword = "CRS";
        protected const string cmdChangePassword = "CBS";


        /// <summary>
        /// Keys of the name=value lines inside the CA0 block; each field uses the same key for
        /// reading and writing.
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

        protected const string parDPName = "CBN";
        protected const string parTransparentTimeout = "CTT";
        protected const string parConnectTimeout = "CTM";
        protected const string parReconnectionTimeout = "CTW";
        protected const string parTelefonDisp1 = "CD0";
        protected const string parTelefonDisp2 = "CD1";
        protected const string parHardVer = "CHV";
        protected const string parSoftVer = "CSV";
        protected const string parCRCVer = "CCRC";
        protected const string parWakeUpTime = "CTU";
        protected const string parDownTime = "CTD";
        /// <summary>
        /// Only a prefix: the key for each input is formed by appending its index, as in CI0 or
        /// CI1.
        /// </summary>
        protected const string parInputDIO = "CI";
        protected const string parWaitPacket = "CTC0";
        protected const string parWaitPacket2 = "CTC1";

        protected const string parAllOk = "BTO";
        protected const string parRemoutOn1 = "BCH0";
        protected const string parRemoutOn2 = "BCH1";
        protected const string BarsSerialNumber = "BSN";

        public Bars09(IBarsConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Bitwise CRC-16 with polynomial 0x1021, initial value 0 and no final XOR, over len bytes
        /// of inp starting at off. Each byte is XORed into the high byte of the register, and eight
        /// shifts then apply the polynomial whenever the top bit was set. An empty range (len 0)
        /// returns 0. WriteOS uses it for the whole image and again for each packet payload.
        /// </summary>
        public ushort GetCRC16(byte[] inp, int off, long len)
        {
            ushort Reg = 0;
            int i;

            int k = off;
            for (long iLen = len; iLen > 0; iLen--)
            {
                ushort d = inp[k];
                d <<= 8;
                Reg ^= d;
                for (i = 8; i > 0; i--)
                {
                    ushort Reg1 = (ushort)(Reg << 1);
                    if ((Reg & 0x8000) != 0) Reg1 ^= 0x1021;
                    Reg = Reg1;
                }
                k++;
            }
            return Reg;
        }

        /// <summary>
        /// Splits buf on CR and LF and returns the text after the first "par=" found in any line,
        /// or an empty string if no line contains it. The key is matched as a substring anywhere in
        /// the line, so with par "CI0" the line "XCI0=5" also yields "5". Only the first matching
        /// line counts.
        /// </summary>
        public string ParsValue(string buf, string par)
        {
            char[] separator = new char[] { '\r', '\n' };
            string Val = "";
            string param_equal = par + '=';

            string[] RxPars = buf.Split(separator, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in RxPars)
            {
                if (s.Contains(param_equal))
                {
                    int Index = s.IndexOf(param_equal) + param_equal.Length;
                    Val = s.Remove(0, Index);
                    break;
                }
            }
            return Val;
        }

        /// <summary>
        /// Appends one "par=val" line ending in CRLF to buf; ParsValue reads this same layout back.
        /// </summary>
        public string MakeBlock(string buf, string par, string val)
        {
            string res = buf + par + '=' + val + '\r' + '\n';
            return res;
        }


        /// <summary>
        /// Fills pars from the device in this order: block CA0, then the spd and sum values, then
        /// block CA1.
        /// </summary>
        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            // Sets the response terminator for the exchanges that follow.
            connection.EndSymbol = '$';
            string buf = ReadValue(cmdBlockParams0);

            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(buf, parSoftVer);
            pars.HardVer = ParsValue(buf, parHardVer);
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

            pars.ReconnectionTimeout = ParsValue(buf, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(buf, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(buf, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(buf, parTelefonDisp2);
            pars.WaitPacket = ParsValue(buf, parWaitPacket);
            pars.WaitPacket2 = ParsValue(buf, parWaitPacket2);

            // These two values have no default, unlike the fields below: a missing key gives an
            // empty string, and byte.Parse throws on it.
            pars.GPRS_ON = byte.Parse(ParsValue(buf, parGPRSON));
            pars.SMS_ON = byte.Parse(ParsValue(buf, parSMSON));
            pars.CON_OFF = ParsValue(buf, parConnectTimeout);

            // long.Parse normalizes the serial number, so "00123" becomes "123"; an empty or
            // non-numeric value becomes "0".
            string bsn = ParsValue(buf, BarsSerialNumber);
            try
            {
                pars.Bsn = long.Parse(bsn).ToString(); 

            }
            catch
            {
                pars.Bsn = "0";
            }
            // A missing or non-numeric remote-channel flag falls back to 0.
            try
            {
                pars.Rem_Ch1 = byte.Parse(ParsValue(buf, parRemoutOn1));
            }
            catch
            {
                pars.Rem_Ch1 = 0;
            }
            try
            {
                pars.Rem_Ch2 = byte.Parse(ParsValue(buf, parRemoutOn2));
            }
            catch
            {
                pars.Rem_Ch2 = 0;
            }
            pars.ALL_OK = ParsValue(buf, parAllOk);
            if (pars.ALL_OK == "") // если нет такой  записи в конфигурации, выставляем в "0"
            {
                pars.ALL_OK = "0";
            }
            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            // Wake-up and down times are stored as "hour<TAB>minute", so "6\t30" sets hour "6" and
            // minute "30". Split always returns at least one element, so the hour is always
            // assigned, and is empty if the key is absent. A value without a tab leaves the minute
            // unchanged.
            string tmpVal = ParsValue(buf, parWakeUpTime);
            string[] mas = tmpVal.Split('\t');
            int i = 0;
            if (i < mas.Length)
                pars.WakeUpHour = mas[i++];
            if (i < mas.Length)
                pars.WakeUpMinute = mas[i++];

            tmpVal = ParsValue(buf, parDownTime);
            mas = tmpVal.Split('\t');
            i = 0;
            if (i < mas.Length)
                pars.DownHour = mas[i++];
            if (i < mas.Length)
                pars.DownMinute = mas[i++];



            // Speed and interface type are read with their own commands, not from the CA0 block.
            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);



            // CI0..CI3 are stored in reverse into DInput[7] down to DInput[4], so DInput needs at
            // least eight slots.
            buf = ReadValue(cmdBlockParams1);
            int input = 7;
            for (int j = 0, lim = 4; j < lim; j++)
            {
                pars.DInput[input--] = ParsValue(buf, parInputDIO + j.ToString());
            }
        }



        /// <summary>
        /// Writes the CA0 block, then block CA1, then the spd and sum values, and finally the
        /// current time.
        /// </summary>
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string buf = "";
            WK.ReportProgress(5, "ПОДГОТОВКА...");

            buf = MakeBlock(buf, parDPName, pars.DataPointName);
            buf = MakeBlock(buf, parAPName, pars.APName);
            buf = MakeBlock(buf, parAPPsw, pars.APPsw);

            buf = MakeBlock(buf, parServerAddr1, pars.ServerAddr1);
            buf = MakeBlock(buf, parServerAddr2, pars.ServerAddr2);
            buf = MakeBlock(buf, parServerAddr11, pars.ServerAddr11);
            buf = MakeBlock(buf, parServerAddr21, pars.ServerAddr21);
            buf = MakeBlock(buf, parServerPort1, pars.ServerPort1);
            buf = MakeBlock(buf, parServerPort2, pars.ServerPort2);

            buf = MakeBlock(buf, parReconnectionTimeout, pars.ReconnectionTimeout);
            buf = MakeBlock(buf, parTransparentTimeout, pars.TransparentTimeout);

            buf = MakeBlock(buf, parTelefonDisp1, pars.TelefonDisp1);
            buf = MakeBlock(buf, parTelefonDisp2, pars.TelefonDisp2);

            // Hour and minute are joined with a tab, which matches the split in ReadParameters.
            buf = MakeBlock(buf, parWakeUpTime, pars.WakeUpHour + '\t' + pars.WakeUpMinute);
            buf = MakeBlock(buf, parDownTime, pars.DownHour + '\t' + pars.DownMinute);

            buf = MakeBlock(buf, parWaitPacket, pars.WaitPacket);
            buf = MakeBlock(buf, parWaitPacket2, pars.WaitPacket2);


            buf = MakeBlock(buf, parGPRSON, pars.GPRS_ON.ToString());
            buf = MakeBlock(buf, parSMSON, pars.SMS_ON.ToString());
            buf = MakeBlock(buf, parAllOk, pars.ALL_OK);
            buf = MakeBlock(buf, parRemoutOn1, pars.Rem_Ch1.ToString());
            buf = MakeBlock(buf, parRemoutOn2, pars.Rem_Ch2.ToString());
            buf = MakeBlock(buf, parConnectTimeout, pars.CON_OFF);

            buf = MakeBlock(buf, BarsSerialNumber, pars.Bsn);
            WK.ReportProgress(50, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, buf);

            buf = "";

            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");
            // CI0 and CI1 are written from DInput[7] and DInput[6], the same reverse mapping that
            // reading uses.
            int input = 7;

            for (int i = 0, lim = 2; i < lim; i++)
            {
                buf = MakeBlock(buf, parInputDIO + i.ToString(), pars.DInput[input--]);
            }
            WriteValue(cmdBlockParams1, buf);

            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);

            //синхронизация времени

            WK.ReportProgress(90, "ЗАПИСЬ ВРЕМЕНИ...");
            // Local time is sent as day-month-year-hour-minute-second, joined by dashes, with no
            // zero padding.
            System.DateTime now = System.DateTime.Now;
            WriteValue(cmdSynhroTime, now.Day.ToString()
                + "-" + now.Month.ToString()
                + "-" + now.Year.ToString()
                + "-" + now.Hour.ToString()
                + "-" + now.Minute.ToString()
                + "-" + now.Second.ToString());
        }

        /// <summary>
        /// Returns 1 when every packet was acknowledged and a reset was sent, and 2 when the upload
        /// header was refused. It returns 0 when a packet was refused, when more than five timeouts
        /// occurred in a row, or when the image is empty.
        /// </summary>
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            byte res = 0;
            ushort crc = GetCRC16(buf, 0, buf.Length);
            // The header is the password followed directly by the image length and its CRC in
            // decimal; password "p", 1000 bytes and CRC 4660 give "p1000-4660".
            string com = password + buf.Length.ToString() + '-' + crc.ToString();

            int errCount = 0;

            connection.EndSymbol = '$';
            if (WriteValue(cmdOS, com))
            {
                int dataSend = 0;
                ushort iSend = 0;
                string val = "";
                // Each pass sends the next packet of at most 256 bytes, so a 600-byte image goes
                // out as 256, 256 and 88.
                while (buf.Length - dataSend != 0)
                {
                    WK.ReportProgress(dataSend * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    int packetLen = buf.Length - dataSend;
                    if (packetLen > 256)
                    {
                        packetLen = 256;
                    }
                    // Packet layout is a two-byte sequence number, then the payload, then a
                    // two-byte CRC that covers only the payload.
                    byte[] dataTx = new byte[packetLen + 4];
                    Array.Copy(buf, dataSend, dataTx, 2, packetLen);
                    // Both 16-bit values are copied byte by byte in the machine's native order,
                    // which is low byte first on little-endian hosts.
                    unsafe
                    {
                        ushort word = iSend;
                        byte* p = (byte*)&word;
                        dataTx[0] = *p++;
                        dataTx[1] = *p++;

                        word = GetCRC16(dataTx, 2, packetLen);
                        p = (byte*)&word;
                        dataTx[dataTx.Length - 2] = *p++;
                        dataTx[dataTx.Length - 1] = *p++;
                    }

                    val = "";
                    try
                    {
                        val = WriteBlock(dataTx);
                        // Only the exact reply "#Y$" advances to the next packet; any other reply
                        // ends the upload.
                        if (val == "#Y$")
                        {
                            dataSend += packetLen;
                            iSend++;
                            errCount = 0;
                            if (dataSend == buf.Length)
                                break;
                        }
                        else
                        {
                            break;
                        }
                    }
                    catch (TimeoutException)//ловим ошибку если нет ответа
                    {
                        // After a timeout the same packet is resent with the same sequence number,
                        // and the sixth timeout in a row gives up. Each acknowledged packet resets
                        // this count.
                        if (++errCount > 5)
                        {
                            break;
                        }
                    }
                }

                // val holds the last reply, so it equals "#Y$" only if the final packet was
                // acknowledged.
                if (val == "#Y$")
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    WriteReset();
                    res = 1;
                }
            }
            else
            {
                res = 2;
            }
            return res;
        }

        /// <summary>
        /// Always resets the password first. A new password is written only when the reset
        /// succeeded and pars.Password is not empty, so an empty password leaves the reset in
        /// place. Returns the result of the last command sent.
        /// </summary>
        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            bool res = true;
            connection.EndSymbol = '$';

            {
                WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
                if ((res = WriteValue(cmdResetPassword, "")) && pars.Password != "")
                {
                    WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                    res = WriteValue(cmdChangePassword, pars.Password);
                }
            }
            return res;
        }

        /// <summary>
        /// Performs the same reset as the first step of WritePassword but sets no new password.
        /// </summary>
        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
    }
}
