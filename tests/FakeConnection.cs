/*
 * Each write sets one pending answer that every later read returns until the next write, so
 * repeated reads repeat it. EndSymbol is set by the code under test and decides where
 * ReadStringFrom cuts that answer.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Text.RegularExpressions;
using GPRSSetupV2;

namespace GPRSSetupV2.Tests
{
    // Test double of IBarsConnection: records what is written and answers like a device from Values.
    class FakeConnection : IBarsConnection
    {
        public Dictionary<string, string> Values = new Dictionary<string, string>();
        public List<string> Written = new List<string>();
        public List<byte[]> Blocks = new List<byte[]>();
        public string WriteAnswer = "#Y$";
        private string answer = "";

        public char EndSymbol { get; set; }

        public void WriteString(string s)
        {
            // Plain commands end in \r and are looked up without it: with Values["spd"] = "7",
            // writing spd\r sets the answer spd: 7\r\n.
            Written.Add(s);
            // A read frame such as #R;C;$ is answered with #R;, the value stored under its key and
            // $; a key missing from Values throws.
            Match m = Regex.Match(s, @"^#R;([^;]*);\$");
            if (m.Success) answer = "#R;" + Values[m.Groups[1].Value] + "$";
            else if (s.StartsWith("#")) answer = WriteAnswer;
            else answer = Values.ContainsKey(s.TrimEnd('\r')) ? s.TrimEnd('\r') + ": " + Values[s.TrimEnd('\r')] + "\r\n" : "\r\n"; // else an empty line
        }

        public void WriteBlock(byte[] data)
        {
            Blocks.Add(data);
            // Blocks are kept whole for the tests to inspect, and each one is answered with
            // WriteAnswer.
            answer = WriteAnswer;
        }

        // as BarsConnection: up to EndSymbol, after the first c unless it stands first, EndSymbol appended
        public string ReadStringFrom(char c)
        {
            // The answer must contain EndSymbol. With the answer spd: 7\r\n, EndSymbol \n and c
            // ':', the cut gives spd: 7\r, pos is 3, and the result is " 7\r\n".
            string s = answer.Substring(0, answer.IndexOf(EndSymbol));
            int pos = s.IndexOf(c);
            if (c != '\0' && pos > 0) s = s.Remove(0, pos + 1);
            return s + EndSymbol;
        }

        public string ReadString() { return ReadStringFrom('\0'); }
        public void ClearBuffer() { }
        public void Close() { }
        public string Open(string portname, int timeOut, Parity parity, int baudRate) { return "OK"; }
        /// <summary>
        /// Leaves data exactly as it was passed in.
        /// </summary>
        public void ReadBlock(ref byte[] data) { }
        public int BaudRate { get { return 115200; } }
        public int DataBits { get { return 8; } }
        public bool IsOpen { get { return true; } }
        public Parity Parity { get { return Parity.None; } }
        public string PortName { get { return "fake"; } }
        public int ReadTimeout { get { return 9999; } }
        public StopBits StopBits { get { return StopBits.One; } }
    }
}
