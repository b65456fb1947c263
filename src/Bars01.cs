/*
 * Exchanges a device's settings in two parts. The first is a '$'-terminated, tab-separated block,
 * read with cmdRCfg and written with cmdWCfg. The second is a set of single values, queried as
 * 'name' and written as 'name=value' with '\n' as EndSymbol. ReadParameters fills a BarsParameters
 * from both parts, turning each of the eight input replies into tab-joined fields with TransCodNS.
 * WriteParameters sends the block, the clock and then the single values, turning inputs back with
 * BackTransCodNS.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;

namespace GPRSSetupV2
{
    public class Bars01 : BarsBase
    {
        protected const string cmdRCfg = "#R;C;$";
        protected const string cmdWCfg = "#W;C;";
        protected const string cmdTypeInterface = "sum";
        protected const string cmdParInterface = "spd";
        protected const string cmdTelefDisp2 = "at+disp2";
        protected const string cmdDinput = "at+in";

        protected const string cmdSynhroTime = "#W;T;";

        public Bars01(IBarsConnection connection) : base(connection){}

        /// <summary>
        /// Splits an input reply into three tab-joined fields: the text between the first '=' and
        /// 'On', the text between the next '=' and 'SMS', and everything after the next '='. For
        /// example, 'X=1 On=2 SMS=3' gives '1\t2\t3'. If '=' is missing or is the first character,
        /// the result is an empty string.
        /// </summary>
        protected string TransCodNS(string data)
        {
            string result = "";

            int i = data.IndexOf("=");

            if (i > 0)
            {
                data = data.Remove(0, i + 1);
                data.Trim();
                i =  data.IndexOf("On");
                result += data.Substring(0, i).Trim() + "\t";

                i = data.IndexOf("=");
                data = data.Remove(0, i + 1);
                data.Trim();
                i = data.IndexOf("SMS");
                result += data.Substring(0, i).Trim() + "\t";

                i = data.IndexOf("=");
                data = data.Remove(0, i + 1);
                data = data.Trim();
                result += data;
            }

            return result;
        }

        /// <summary>
        /// Reverses TransCodNS into space-separated text, so '1\t2\t3' gives '1 2 3'. If the first
        /// field parses to 0, only that field is kept, so '0\t5\t6' gives '0'. Text with no tab is
        /// returned trimmed, so the default '0' stays '0'. The first field must be an integer for
        /// Int32.Parse, and a leading tab gives an empty string.
        /// </summary>
        protected string BackTransCodNS(string data)
        {
            string result = "";

            int i = data.IndexOf("\t");
            if (i > 0)
            {
                result += data.Substring(0, i).Trim();

                if (Int32.Parse(result) != 0)
                {
                    data = data.Remove(0, i + 1);

                    i = data.IndexOf("\t");
                    // The second and third fields are added only if some text follows the second
                    // tab. Otherwise the result is just the first field.
                    if (data.Length > i + 1)
                    {
                        result += " ";
                        result += data.Substring(0, i).Trim() + " ";

                        data = data.Remove(0, i + 1);
                        result += data;
                    }
                }
            }
            else if (i < 0) result = data.Trim();

            return result;
        }


        // ----------------------------------------------------------------------------
        //                             ЧТЕНИЕ ПАРАМЕТРОВ
        // ----------------------------------------------------------------------------
        public override void ReadParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ЧТЕНИЕ ДАННЫХ...");

            connection.EndSymbol = '$';
            // читаем конфигурацию
            string data = ReadOldValue(cmdRCfg);

            WK.ReportProgress(35, "РАЗБОР ДАННЫХ...");
            string[] parses = data.Split('\t');

            int i = 0;
            // разбираем конфигурацию
            #region
            if (i < parses.Length) pars.DataPointName = parses[i].Substring(2, parses[i++].Length - 2);
            if (i < parses.Length) pars.APName = parses[i++];
            if (i < parses.Length) pars.APPsw = parses[i++];
            if (i < parses.Length) pars.ServerAddr1 = parses[i++];
            if (i < parses.Length) pars.TelefonDisp1 = parses[i++];
            if (i < parses.Length) pars.ServerPort1 = parses[i++];
            if (i < parses.Length) pars.TransparentTimeout = parses[i++];
            #endregion
            // The single-value queries run with '\n' as EndSymbol, so the switch happens only
            // after the block has been read.
            connection.EndSymbol = '\n';

            WK.ReportProgress(65, "РАЗБОР ДАННЫХ...");

            pars.TelefonDisp2 = ReadOldValue(cmdTelefDisp2);
            pars.Speed = ReadOldValue(cmdParInterface);
            pars.Summator = ReadOldValue(cmdTypeInterface);

            for (i = 0; i < 8; i++)
            {
                // The inputs are queried as at+in1 to at+in8, with index i holding input i+1.
                pars.DInput[i] = TransCodNS(ReadOldValue(cmdDinput + (i + 1).ToString()));
            }
        }


        // ----------------------------------------------------------------------------
        //                             ЗАПИСЬ ПАРАМЕТОВ
        // ----------------------------------------------------------------------------
        public override void WriteParameters(BarsParameters pars, BackgroundWorker WK)
        {
            WK.ReportProgress(5, "ПОДГОТОВКА...");

            StringBuilder str1 = new StringBuilder();

            str1.Append(pars.DataPointName); str1.Append('\t');
            str1.Append(pars.APName); str1.Append('\t');
            str1.Append(pars.APPsw); str1.Append('\t');
            str1.Append(pars.ServerAddr1); str1.Append('\t');
            str1.Append( (pars.TelefonDisp1 == String.Empty) ? " " : pars.TelefonDisp1 ); str1.Append('\t');
            str1.Append(pars.ServerPort1); str1.Append('\t');
            str1.Append(pars.TransparentTimeout); str1.Append('\t');
            str1.Append(pars.DInput[0]); str1.Append('\t'); // вход 1
            str1.Append(pars.DInput[1]); str1.Append('\t'); // вход 2
            // The '$' is appended here because cmdWCfg, unlike cmdRCfg, does not end with it.
            str1.Append( '$' );

            WK.ReportProgress(35, "ЗАПИСЬ 1 БЛОКА...");
            connection.EndSymbol = '$';
            WriteOldValue(cmdWCfg, str1.ToString());

            WK.ReportProgress(55, "ЗАПИСЬ ВРЕМЕНИ...");
            DateTime now = DateTime.Now;
            string text = now.Day + "-" + now.Month + "-" + now.Year + "-" + now.Hour + "-" + now.Minute + "-" + now.Second + "$";
            WriteOldValue(cmdSynhroTime, text);

            WK.ReportProgress(75, "ЗАПИСЬ 2 БЛОКА...");
            connection.EndSymbol = '\n';
            WriteOldValue(cmdTelefDisp2 + "=", (pars.TelefonDisp2 == String.Empty) ? " " : pars.TelefonDisp2);
            WriteOldValue(cmdParInterface + "=", pars.Speed);
            WriteOldValue(cmdTypeInterface + "=", pars.Summator);

            WK.ReportProgress(85, "ЗАПИСЬ 2 БЛОКА...");
            for (int i = 0; i < 8; i++)
            {
                // For example, a DInput of '1\t2\t3' is sent as 'at+in1=' followed by '1 2 3'.
                WriteOldValue(cmdDinput + (i + 1).ToString() + "=", BackTransCodNS(pars.DInput[i]));
            }
       }

        // ------------------------------------------------------------------
        //               ЗАПИСЬ ПАРОЛЯ ДОСТУПА
        // ------------------------------------------------------------------
        public override byte WriteOS(byte[] buf, BackgroundWorker WK, string password)
        {
            return 0x00;
        }

        public override bool WritePassword(BarsParameters pars, BackgroundWorker WK)
        {
            return false;
        }

        public override bool WriteNullPassword(BackgroundWorker WK)
        {
            return false;
        }

    }
}
