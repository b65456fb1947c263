using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace GPRSSetupV2
{
    /// <summary>
    /// Класс для контроллеров Бар-07
    /// </summary>
    public class Bars07 : BarsBase
    {
        #region Команды и Параметры

        protected const string cmdBlockParams0 = "CA0";
        protected const string cmdBlockParams1 = "CA1";
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdSynhroTime = "T";
        protected const string cmdOS = "S";
        protected const string cmdReset = "CR";
        protected const string cmdResetPassword = "CRS";
        protected const string cmdChangePassword = "CBS";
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
        protected const string parInputDIO = "CI";
        protected const string parWaitPacket = "CTC0";
        protected const string parWaitPacket2 = "CTC1";
        protected const string parAllOk = "BTO";
        protected const string parRemoutOn1 = "BCH0";
        protected const string parRemoutOn2 = "BCH1";

        protected const string BarsSerialNumber = "BSN";

        #endregion

        public Bars07(IBarsConnection connection) : base(connection) { }

        public UInt16 GetCRC16(byte[] inp, Int32 off, Int64 len)
        {
            UInt16 answ = 0;
            Int32 i;
            UInt16 v;
            int c = off;
            while (len-- > 0)
            {
                UInt16 j;
                j = inp[c];
                j <<= 8;
                answ ^= j;
                for (i = 8; i > 0; i--)
                {
                    v = (UInt16)(answ << 1);
                    if ((answ & 0x8000) != 0)
                        v ^= 0x1021;
                    answ = v;
                }
                c += 1;
            }
            return answ;
        }

        public string ParsValue(string buf, string par)
        {
            char[] separ = { '\r', '\n' };
            string ss = "";
            string smm = par + "=";
            string[] sss = buf.Split(separ, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in sss)
            {
                if (s.Contains(smm))
                {
                    int a = s.IndexOf(smm) + smm.Length;
                    ss = s.Remove(0, a);
                    break;
                }

            }
            return ss;

        }

        public string MakeBlock(string buf, string par, string val)
        {
            string ss = buf + par + "=" + val + "\r\n";
            return ss;
        }

        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");
            connection.EndSymbol = '$';

            string ss = ReadValue(cmdBlockParams0);
            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            pars.SoftVer = ParsValue(ss, parSoftVer);
            pars.HardVer = ParsValue(ss, parHardVer);
            pars.strCRC16 = ParsValue(ss, parCRCVer);
            pars.DataPointName = ParsValue(ss, parDPName);
            pars.APName = ParsValue(ss, parAPName);
            pars.APPsw = ParsValue(ss, parAPPsw);
            pars.ServerAddr1 = ParsValue(ss, parServerAddr1);
            pars.ServerAddr2 = ParsValue(ss, parServerAddr2);
            pars.ServerAddr11 = ParsValue(ss, parServerAddr11);
            pars.ServerAddr21 = ParsValue(ss, parServerAddr21);
            pars.ServerPort1 = ParsValue(ss, parServerPort1);
            pars.ServerPort2 = ParsValue(ss, parServerPort2);
            pars.ReconnectionTimeout = ParsValue(ss, parReconnectionTimeout);
            pars.TransparentTimeout = ParsValue(ss, parTransparentTimeout);
            pars.TelefonDisp1 = ParsValue(ss, parTelefonDisp1);
            pars.TelefonDisp2 = ParsValue(ss, parTelefonDisp2);
            pars.WaitPacket = ParsValue(ss, parWaitPacket);
            pars.WaitPacket2 = ParsValue(ss, parWaitPacket2);
            pars.GPRS_ON = Byte.Parse(ParsValue(ss, parGPRSON));
            pars.SMS_ON = Byte.Parse(ParsValue(ss, parSMSON));
            pars.CON_OFF = ParsValue(ss, parConnectTimeout);

            string str = ParsValue(ss, BarsSerialNumber);
            try
            {
                pars.Bsn = Int64.Parse(str).ToString();
            }
            catch { pars.Bsn = "0"; }
            try
            {
                pars.Rem_Ch1 = Byte.Parse(ParsValue(ss, parRemoutOn1));
            }
            catch { pars.Rem_Ch1 = 0; }
            try
            {
                pars.Rem_Ch2 = Byte.Parse(ParsValue(ss, parRemoutOn2));
            }
            catch { pars.Rem_Ch2 = 0; }
            pars.ALL_OK = ParsValue(ss, parAllOk);
            if (pars.ALL_OK == "") pars.ALL_OK = "0";

            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");
            string asd = ParsValue(ss, parWakeUpTime);
            string[] ssa = asd.Split('\t');
            int sa = 0;
            if (sa < ssa.Length) pars.WakeUpHour = ssa[sa++];
            if (sa < ssa.Length) pars.WakeUpMinute = ssa[sa++];

            asd = ParsValue(ss, parDownTime);
            ssa = asd.Split('\t');
            sa = 0;
            if (sa < ssa.Length) pars.DownHour = ssa[sa++];
            if (sa < ssa.Length) pars.DownMinute = ssa[sa++];

            pars.Speed = ReadValue(cmdParInterface);
            pars.Summator = ReadValue(cmdTypeInterface);

            ss = ReadValue(cmdBlockParams1);
            int y = 7, N = 4;
            for (int a = 0; a < N; a++)
            {
                pars.DInput[y--] = ParsValue(ss, parInputDIO + a.ToString());
            }
        }
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            string ss = "";
            WK.ReportProgress(5, "ПОДГОТОВКА...");
            ss = MakeBlock(ss, parDPName, pars.DataPointName);
            ss = MakeBlock(ss, parAPName, pars.APName);
            ss = MakeBlock(ss, parAPPsw, pars.APPsw);
            ss = MakeBlock(ss, parServerAddr1, pars.ServerAddr1);
            ss = MakeBlock(ss, parServerAddr2, pars.ServerAddr2);
            ss = MakeBlock(ss, parServerAddr11, pars.ServerAddr11);
            ss = MakeBlock(ss, parServerAddr21, pars.ServerAddr21);
            ss = MakeBlock(ss, parServerPort1, pars.ServerPort1);
            ss = MakeBlock(ss, parServerPort2, pars.ServerPort2);
            ss = MakeBlock(ss, parReconnectionTimeout, pars.ReconnectionTimeout);
            ss = MakeBlock(ss, parTransparentTimeout, pars.TransparentTimeout);
            ss = MakeBlock(ss, parTelefonDisp1, pars.TelefonDisp1);
            ss = MakeBlock(ss, parTelefonDisp2, pars.TelefonDisp2);
            ss = MakeBlock(ss, parWakeUpTime, pars.WakeUpHour + '\t' + pars.WakeUpMinute);
            ss = MakeBlock(ss, parDownTime, pars.DownHour + '\t' + pars.DownMinute);
            ss = MakeBlock(ss, parWaitPacket, pars.WaitPacket);
            ss = MakeBlock(ss, parWaitPacket2, pars.WaitPacket2);
            ss = MakeBlock(ss, parGPRSON, pars.GPRS_ON.ToString());
            ss = MakeBlock(ss, parSMSON, pars.SMS_ON.ToString());
            ss = MakeBlock(ss, parAllOk, pars.ALL_OK);
            ss = MakeBlock(ss, parRemoutOn1, pars.Rem_Ch1.ToString());
            ss = MakeBlock(ss, parRemoutOn2, pars.Rem_Ch2.ToString());
            ss = MakeBlock(ss, parConnectTimeout, pars.CON_OFF);
            ss = MakeBlock(ss, BarsSerialNumber, pars.Bsn);
            WK.ReportProgress(50, "ЗАПИСЬ 1 БЛОКА...");
            WriteValue(cmdBlockParams0, ss);

            ss = "";

            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");
            int y = 7, N = 2;
            for (int a = 0; a < N; a++)
            {
                ss = MakeBlock(ss, parInputDIO + a.ToString(), pars.DInput[y--]);
            }
            WriteValue(cmdBlockParams1, ss);
            WriteValue(cmdParInterface, pars.Speed);
            WriteValue(cmdTypeInterface, pars.Summator);
            WK.ReportProgress(90, "ЗАПИСЬ ВРЕМЕНИ...");
            System.DateTime now = System.DateTime.Now;
            WriteValue(cmdSynhroTime, now.Day.ToString() + '-' + now.Month.ToString() + '-' + now.Year.ToString() + '-' + now.Hour.ToString() + '-' + now.Minute.ToString() + '-' + now.Second.ToString());
        }

        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            byte retw = 0;
            UInt16 crc = GetCRC16(buf, 0, buf.Length);
            String sarg = password + buf.Length.ToString() + '-' + crc.ToString();
            int trycount = 0;
            connection.EndSymbol = '$';
            if (WriteValue(cmdOS, sarg))
            {
                int pl = 0;
                UInt16 num = 0;
                String str = "";

                while ((buf.Length - pl) != 0)
                {
                    WK.ReportProgress(pl * 100 / buf.Length, "ЗАГРУЗКА ПО");
                    int s = buf.Length - pl;
                    if (s > 256) s = 256;
                    byte[] blk = new byte[s + 4];
                    Array.Copy(buf, pl, blk, 2, s);
                    unsafe
                    {
                        UInt16 nn = num;
                        byte* p = (byte*)&nn;
                        blk[0] = *p;
                        blk[1] = *(p + 1);
                        UInt16 ic = GetCRC16(blk, 2, s);
                        p = (byte*)&ic;
                        blk[blk.Length - 2] = *p;
                        blk[blk.Length - 1] = *(p + 1);
                    }
                    str = "";
                    try
                    {
                        str = WriteBlock(blk);
                        if (str == "#Y$")
                        {
                            pl += s;
                            num++;
                            trycount = 0;
                            if (pl == buf.Length) break;
                        }
                        else break;
                    }
                    catch (TimeoutException)
                    {
                        if (++trycount > 5) break;
                    }
                }
                if (str == "#Y$")
                {
                    WK.ReportProgress(100, "ПЕРЕЗАГРУЗКА...");
                    WriteReset();
                    retw = 1;
                }

            }
            else retw = 2;
            return retw;
        }

        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            bool sss = true;
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            if ((sss = WriteValue(cmdResetPassword, "")) && pars.Password != "")
            {
                WK.ReportProgress(95, "ЗАПИСЬ ПАРОЛЯ...");
                sss = WriteValue(cmdChangePassword, pars.Password);
            }
            return sss;
        }

        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            connection.EndSymbol = '$';
            WK.ReportProgress(50, "СБРОС ПАРОЛЯ...");
            return WriteValue(cmdResetPassword, "");
        }
    }
}
