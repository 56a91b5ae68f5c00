/*
 * Converts between ASCII text, raw bytes and spaced two-digit hex strings, and keeps an OrderInfo
 * in an XML file whose OrderClass root holds IsHex, PowerOn, PowerOnReturn, DCC_VGA and DCC_HDMI
 * elements. Write creates the file with CreateCfg when it is missing, fills in the element texts
 * and saves. Read copies those texts back into the caller's OrderInfo. Booleans are stored as
 * bool.ToString text, "True" or "False", which is what Read tests for. Both methods show a message
 * box instead of throwing when an exception occurs.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Text;
using System.IO;

namespace Garvozo
{
    /// <summary>
    /// 字符串工具类 
    /// </summary>
    public static class StringHelper
    {
        #region 字符串编码转换

        /// <summary>
        /// Encodes as ASCII, so a character outside it becomes 3F ('?'). Each byte is written as
        /// two uppercase hex digits separated by single spaces, so "AB\n" gives "41 42 0A". Trim
        /// drops the trailing space left by the loop.
        /// </summary>
        public static string Textstr2HexStr(string str)
        {
            if (str == string.Empty)
            { return string.Empty; }
            byte[] bt = Encoding.ASCII.GetBytes(str);
            string sendstr = "";
            foreach (byte item in bt)
            {
                if (item < 0x10)
                {
                    sendstr += "0" + item.ToString("X") + " ";
                }
                else
                {
                    sendstr += item.ToString("X") + " ";
                }
            }
            return sendstr.Trim();
        }
        /// <summary>
        /// Same spaced two-digit format as Textstr2HexStr, but for raw bytes. An empty list gives an
        /// empty string.
        /// </summary>
        public static string Byte2HexStr(List<byte> bytes)
        {
            string sendstr = "";

            foreach (byte item in bytes)
            {
                if (item < 0x10)
                {
                    sendstr += "0" + item.ToString("X") + " ";
                }
                else
                {
                    sendstr += item.ToString("X") + " ";
                }
            }
            return sendstr.Trim();

        }
        /// <summary>
        /// Turns hex digit pairs back into ASCII text. A character that is not a hex digit makes
        /// Convert.ToByte throw FormatException, and a byte above 7F decodes as '?'.
        /// </summary>
        public static string Hexstr2TextStr(string str)
        {
            if (str == string.Empty)
            { return string.Empty; }
            // Spaces are dropped and the digits are read in pairs, so "41 42" and "4142" both give
            // "AB"; a lone last digit is read as a byte of its own.
            str = str.Replace(" ", "");
            // The zero goes before the last digit, so "414" becomes "4104" and yields 'A' and then
            // the byte 04.
            if (str.Length % 2 != 0)
            { str = str.Insert(str.Length - 1, "0"); }
            byte[] recdata = new byte[str.Length / 2];
            for (int i = 0; i < recdata.Length; i++)
            {
                recdata[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
            }
            return Encoding.ASCII.GetString(recdata);

        }
        /// <summary>
        /// Copies the list into an array and decodes it as ASCII, so a byte above 7F comes out as
        /// '?'.
        /// </summary>
        public static string Byte2TextStr(List<byte> bytes)
        {
            byte[] recdata = new byte[bytes.Count];
            for (int i = 0; i < bytes.Count; i++)
            {
                recdata[i] = bytes[i];
            }
            return Encoding.ASCII.GetString(recdata);
        }
        #endregion

    }
    /// <summary>
    /// 用于把配置写入xml
    /// </summary>
    public class ConfigSave
    {
        /// <summary>
        /// 创建xml文档
        /// </summary>
        /// <param name="Path">路径</param>
        public static void CreateCfg(string Path)
        {
            // Builds the skeleton with every value element empty and saves it over any file
            // already at Path. If Read runs on this file before Write fills it, bool.Parse meets
            // the empty IsHex text and throws.
            XmlDocument xmldoc = new XmlDocument();

            XmlDeclaration xmldecl = xmldoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmldoc.AppendChild(xmldecl);

            XmlElement root = xmldoc.CreateElement("OrderClass");
            xmldoc.AppendChild(root);

            XmlElement Ishex = xmldoc.CreateElement("IsHex");
            root.AppendChild(Ishex);

            XmlElement PowerOn = xmldoc.CreateElement("PowerOn");
            root.AppendChild(PowerOn);

            XmlElement PowerOnReturn = xmldoc.CreateElement("PowerOnReturn");
            root.AppendChild(PowerOnReturn);

            XmlElement DCC_VGA = xmldoc.CreateElement("DCC_VGA");
            root.AppendChild(DCC_VGA);

            XmlElement DCC_HDMI = xmldoc.CreateElement("DCC_HDMI");
            root.AppendChild(DCC_HDMI);

            xmldoc.Save(Path);
        }
        /// <summary>
        /// 读取文档
        /// </summary>
        /// <param name="Path">路径</param>
        public static bool Read(string Path,ref OrderInfo orderInfo)
        {
            try
            {
                // A missing file is the only case that returns false, and the caller's OrderInfo
                // is then left untouched.
                if (!File.Exists(Path))
                {
                    return false;
                }
                XmlDocument doc = new XmlDocument();
                // With no resolver, loading fetches no external DTDs or entities.
                doc.XmlResolver = null;
                // Loaded from the same file that File.Exists tested, not from a URL made of Path.
                using (FileStream stream = File.OpenRead(Path))
                    doc.Load(stream);
                // Without an OrderClass root, root is null and the next line throws into the catch
                // below.
                XmlNode root = doc.SelectSingleNode("OrderClass");//查找<OrderClass>
                XmlNodeList nodes = root.ChildNodes; //获取根节点的所有子节点
                // Elements are applied in file order. Unknown names are skipped, and an absent
                // element leaves its OrderInfo member as it was.
                foreach (XmlNode node in nodes)
                {
                    if (node.Name != null)
                    switch (node.Name)
                    {
                        case "IsHex":
                            // bool.Parse accepts true or false in any letter case and throws on
                            // other text. Members set before the throw keep their new values.
                            orderInfo.IsHex = bool.Parse(node.InnerText); break;
                        case "PowerOn":
                            orderInfo.PowerOn = node.InnerText; break;
                        case "PowerOnReturn":
                            orderInfo.PowerOnReturn = node.InnerText; break;
                        case "DCC_VGA":
                            // Only the exact text "True" gives true. Any other text, "true"
                            // included, gives false without an error.
                            orderInfo.DCC_VGA = node.InnerText == "True"; break;
                        case "DCC_HDMI":
                            orderInfo.DCC_HDMI = node.InnerText == "True"; break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // The method still returns true after this message, so true means only that the
                // file existed.
                MessageBox.Show("Read Config Document Failed!");
            }
           
            return true;
        }
        /// <summary>
        /// 写入配置
        /// </summary>
        /// <param name="Path">文件路径</param>
        /// <param name="orderInfo">写入的配置</param>
        public static void Write(string Path, OrderInfo orderInfo)
        {
            try
            {
                if (!File.Exists(Path))
                {
                    CreateCfg(Path);
                }
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                using (FileStream stream = File.OpenRead(Path))
                    doc.Load(stream);
                XmlNode root = doc.SelectSingleNode("OrderClass");//查找<OrderClass>
                XmlNodeList nodes = root.ChildNodes; //获取根节点的所有子节点
                // Only elements already in the file are updated. A setting whose element is
                // missing is not written, and no element is added.
                foreach (XmlNode node in nodes)//遍历所有子节点
                {
                    if (node.Name != null)
                        switch (node.Name)
                        {
                            case "IsHex":
                                node.InnerText = orderInfo.IsHex.ToString(); break;
                            case "PowerOn":
                                node.InnerText = orderInfo.PowerOn; break;
                            case "PowerOnReturn":
                                node.InnerText = orderInfo.PowerOnReturn; break;
                            case "DCC_VGA":
                                // Concatenating with "" calls bool.ToString, so the file holds
                                // "True" or "False", the exact text Read compares against.
                                node.InnerText = (orderInfo.DCC_VGA) + ""; break;
                            case "DCC_HDMI":
                                node.InnerText = (orderInfo.DCC_HDMI) + ""; break;
                            default:
                                break;
                        }
                    

                }
                // Rewrites the whole file. An exception from loading, a missing root or saving
                // goes to the message box below and is not rethrown.
                doc.Save(Path);
            }
            catch (Exception)
            {
                MessageBox.Show("Write Config Document Failed!");
            }

        }
    }
}
