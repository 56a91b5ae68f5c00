using System.Collections.Generic;
using System.Text;

namespace Garvozo
{
    /// <summary>
    /// Builds each command frame that Form1 sends to the device. All text is ASCII and
    /// every frame ends with CR.
    /// </summary>
    public static class OrderClass
    {
        public static byte[] Versioncmd()
        {
            return Encoding.ASCII.GetBytes("HD+VER?\r");
        }

        public static byte[] AutoModeCheck()
        {
            return Encoding.ASCII.GetBytes("HD+AUTO?\r");
        }

        /// <summary>
        /// Automatic (true) or manual (false) switching; both frames are 6 bytes, as Form1 writes.
        /// </summary>
        public static byte[] AutoModeSet(bool auto)
        {
            return Encoding.ASCII.GetBytes(auto ? "HD+AU\r" : "HD+MA\r");
        }

        public static byte[] VideoStyleofHDMI()
        {
            return Encoding.ASCII.GetBytes("HD+HDMI\r");
        }

        public static byte[] VideoStyleofVGA()
        {
            return Encoding.ASCII.GetBytes("HD+VGA\r");
        }

        public static byte[] ReadingConfig()
        {
            return Encoding.ASCII.GetBytes("HD+READ\r");
        }

        /// <summary>
        /// Command-1 frame "&amp;1C,NN," + command + CR, NN the byte count in two decimal digits.
        /// </summary>
        public static byte[] PowerOn(List<byte> cmd)
        {
            return CommandFrame("&1C,", cmd);
        }

        /// <summary>
        /// Command-2 frame "&amp;2C,NN," + command + CR.
        /// </summary>
        public static byte[] PowerOnReturn(List<byte> cmd)
        {
            return CommandFrame("&2C,", cmd);
        }

        /// <summary>
        /// Settings frame "&amp;SETL," + six digits + CR, at the offsets Data_ReceiveFinishEvent reads: the
        /// internal EDID digits are '0' when on, the automated and analyse digits '1' when on.
        /// </summary>
        public static byte[] AllSetCommand(bool edidHdmi, bool edidVga, int baudCode, bool automated, int delayCode, bool analyse)
        {
            string setl = "&SETL," + (edidHdmi ? "0" : "1") + (edidVga ? "0" : "1") + baudCode
                + (automated ? "1" : "0") + delayCode + (analyse ? "1" : "0") + "\r";
            return Encoding.ASCII.GetBytes(setl);
        }

        private static byte[] CommandFrame(string head, List<byte> cmd)
        {
            List<byte> frame = new List<byte>(Encoding.ASCII.GetBytes(head + cmd.Count.ToString("D2") + ","));
            frame.AddRange(cmd);
            frame.Add(13);
            return frame.ToArray();
        }
    }
}
