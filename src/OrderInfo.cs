namespace Garvozo
{
    /// <summary>
    /// The hex flag, both display commands and the two internal EDID boxes, as ConfigSave
    /// keeps them in XML.
    /// </summary>
    public class OrderInfo
    {
        public bool IsHex { get; set; }
        public string PowerOn { get; set; }
        public string PowerOnReturn { get; set; }
        public bool DCC_VGA { get; set; }
        public bool DCC_HDMI { get; set; }
    }
}
