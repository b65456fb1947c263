/*
 * Holds the settings that the Bars classes read from and write to a device, as string,
 * string-array and byte properties, plus public fields for the serial port. The constructor gives
 * most properties a default, so a fresh object can be written without first reading a device. The
 * Bars classes overwrite properties position by position from device replies.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.IO.Ports;

namespace GPRSSetupV2
{
    /// <summary>
    /// Marked Serializable so the object, including auto-property backing fields and the port
    /// fields, can be saved and restored with .NET serialization.
    /// </summary>
    [Serializable()]
    public class BarsParameters
    {
        public BarsParameters()
        {
            ServerAddr11 = "0.0.0.0";
            ServerAddr21 = "0.0.0.0";
            ServerAddr31 = "0.0.0.0";
            ServerAddr41 = "0.0.0.0";

            ServerAddr1 = "203.0.113.10";
            ServerPort1 = "2780";

            ServerAddr2 = "203.0.113.10";
            ServerPort2 = "2780";

            ServerAddr3 = "203.0.113.10";
            ServerPort3 = "2780";

            ServerAddr4 = "203.0.113.10";
            ServerPort4 = "2780";


            IP = "0.0.0.0";
            Mask = "255.255.255.0";
            GetWay = "192.168.1.1";

            MAC = "0.8.220.0.0.1";

            APName = "internet.beeline.ru";
            APPsw = "beeline";
            DataPointName = String.Empty;

            TransparentTimeout = "200";
            ReconnectionTimeout = "2";



            WaitPacket = "0";
            WaitPacket2= "0";
            // Bars00 and Bars01 send an empty telephone number as a single space rather than as an
            // empty field.
            TelefonDisp1 = "";
            TelefonDisp2 = "";

            WakeUpHour = "0";
            WakeUpMinute = "0";

            DownHour = "0";
            DownMinute = "0";

            Summator = "0";
            Speed = "7";

            HardVer = "";
            SoftVer = "";

            strCRC16 = "";

            Password = "";

            GPRS_ON = 1;
            SMS_ON = 0;
            CON_OFF = "";
            // All four per-input arrays have 8 entries, which is the count Bars01 loops over and
            // covers the indexes 5 and 6 used by Bars00. DInput entries start as '0', which
            // BackTransCodNS passes through unchanged.
            DInput = new string[8];

            din = new string[8];
            sms = new string[8];
            OnOff = new byte[8];

            for (int i = 0; i < 8; i++)
            {
                DInput[i] = "0";
                din[i] = "0";
                sms[i] = "";
                OnOff[i] = 0;
            }

            ALL_OK = "0";
            Rem_Ch1 = 0;
            Rem_Ch2 = 0;

            Bsn = "0";
            BPP = 0;

            // The backslashes are doubled for C#, so the stored text contains single backslashes.
            commInitModem = "AT\\F\\Q&K+IFC=0,0+ICF=3&W";
        }

        // --------------------------------------------------------
        public string ServerAddr1 { get; set; }
        public string ServerPort1 { get; set; }

        public string ServerAddr2 { get; set; }
        public string ServerPort2 { get; set; }

        public string ServerAddr3 { get; set; }
        public string ServerPort3 { get; set; }

        public string ServerAddr4 { get; set; }
        public string ServerPort4 { get; set; }


        public string ServerAddr11 { get; set; }
        public string ServerAddr21 { get; set; }
        public string ServerAddr31 { get; set; }
        public string ServerAddr41 { get; set; }



        public string APName { get; set; }
        public string APPsw { get; set; }

        public string DataPointName { get; set; }

        public string TransparentTimeout { get; set; }
        public string ReconnectionTimeout { get; set; }

        public string TelefonDisp1 { get; set; }
        public string TelefonDisp2 { get; set; }

        public string WakeUpHour { get; set; }
        public string DownHour { get; set; }

        public string WakeUpMinute { get; set; }
        public string DownMinute { get; set; }

        public string Summator { get; set; }
        public string Speed { get; set; }

        public string HardVer { get; set; }
        public string SoftVer { get; set; }


        public string[] din { get; set; }
        public string[] sms { get; set; }
        public byte[] OnOff { get; set; }

        public string[] DInput { get; set; }

        public string IP { get; set; }
        public string MAC { get; set; }
        public string GetWay { get; set; }
        public string Mask { get; set; }

        public string WaitPacket { get; set; }
        public string WaitPacket2 { get; set; }

        public byte GPRS_ON { get; set; }
        public byte SMS_ON { get; set; }
        public string Password { get; set; }
        public string strCRC16 { get; set; }
        public string CON_OFF { get; set; }
        public string Bsn { get; set; }
        public string ALL_OK { get; set; }
        public byte Rem_Ch1 { get; set; }
        public byte Rem_Ch2 { get; set; }
        public string commInitModem { get; set; }

        public byte BPP { get; set; }
        /// <summary>
        /// BPT and IMEI get no value in the constructor, so they stay null until set.
        /// </summary>
        public string BPT { get; set; }
        public string IMEI { get; set; }
        // ---------------------------------------------------------
        public String ComName;
        /// <summary>
        /// ComRate, par and waitTime are not set in the constructor, so they start at 0,
        /// Parity.None and 0, and ComName starts as null.
        /// </summary>
        public int ComRate;
        public System.IO.Ports.Parity par;
        public int waitTime;
    }

}
