/*
 * Drives a serial-port device from a Windows form. The user opens a COM port, and the form can
 * then read the device's configuration and show it in the controls, write three command frames
 * back, switch video sources, and upload an EDID or firmware file. Replies on the main port all
 * pass through serialPort_DataReceived into Data_ReceiveFinishEvent. That parser changes controls,
 * bumps the counters that the UI timers check to report Read and Program results, and sets flags.
 * The EDID path sends its frame on a second port object, SendPort, whose own receive handler sets
 * RX_State and UP_State for UpEdid's wait loop; UpFirmware instead reads acknowledgements straight
 * from a reopened main port. Settings are loaded from an XML file beside the executable at
 * start-up and written back on close or exit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;
using System.Diagnostics;
using System.IO.Ports;
using System.Timers;

namespace Garvozo
{


    public partial class Form1 : Form
    {
        /// <summary>
        /// Holds the settings that ConfigSave reads and writes. It is filled at load, replaced by
        /// File/Open, and updated from the controls on close, exit and File/Save.
        /// </summary>
        private OrderInfo orderInfo = new OrderInfo();
        /// <summary>
        /// Set in Form1_Load to the config XML in the application folder. Closing and Exit save to
        /// this path; Open and Save use paths picked in dialogs instead.
        /// </summary>
        string FilePath = "";
        int i = 1;
        private delegate void ReceiveFinishHandler(byte[] ReceCache);
        /// <summary>
        /// Command text put in front of the EDID bytes. UpDateBtn_Click sets it according to which
        /// update box is ticked, and UpEdid encodes it as the start of the frame.
        /// </summary>
        private string EdidCmd = "";         
        /// <summary>
        /// Firmware is sent in blocks of this many bytes. The file length is split into full blocks
        /// and a remainder, and the remainder is padded with zeros to one full block.
        /// </summary>
        private static int SECTOR_SIZE = 2048;

        /// <summary>
        /// Counts configuration replies parsed since Read was clicked. Each &amp;SETL, &amp;1C or
        /// &amp;2C reply adds one, and timer_read_Tick reports success only when the count is
        /// exactly 3.
        /// </summary>
        private int CountOrderRead =0;
        /// <summary>
        /// Step counter for timerOrderSend. Steps 1 to 3 each send one frame and step 4 stops that
        /// timer. timer_Tick shows the success message once the counter reaches 4.
        /// </summary>
        private  int CountOrderSend =0;
        /// <summary>
        /// Second port object used for the EDID upload. It opens the same COM port after the main
        /// connection is closed, and its replies go to SendPort_DataReceived rather than the main
        /// parser.
        /// </summary>
        SerialPort SendPort = null;  
        /// <summary>
        /// Main connection. Null means not connected, and most handlers test for null before
        /// writing. UpFirmware closes it and replaces it with a port fixed at 115200.
        /// </summary>
        private SerialPort serialPort = null;
        /// <summary>
        /// The three frames built by BindData2Write when Program is clicked. timerOrderSend_Elapsed
        /// sends them in the order undetect, detect, settings.
        /// </summary>
        byte[] detectOrder = null;
        byte[] undetectOrder = null;
        byte[] settingsOrder = null;
        /// <summary>
        /// Stays null until Browse picks a file. UpDateBtn_Click will not start any upload while it
        /// is null.
        /// </summary>
        string UpdateFileName;
        /// <summary>
        /// Shared file stream. Each upload method opens a new one on UpdateFileName and reads it
        /// through a BinaryReader.
        /// </summary>
        FileStream fs = null;
        bool RXbool = false;
        bool SwitchVGAbool = false;
        bool SwitchHDMIbool = false;
        /// <summary>
        /// Set true by SendPort_DataReceived when "OK\r" arrives. UpEdid clears it before sending
        /// its frame and then polls it.
        /// </summary>
        bool RX_State = false;
        /// <summary>
        /// Set true by SendPort_DataReceived when "FW\r" arrives. Code waiting for the device's
        /// "FW" answer polls this flag.
        /// </summary>
        bool UP_State = false;         
        bool breakBool = false;     
        bool upbool = false;
        bool SleepBool = false;
        /// <summary>
        /// Offset in the update file where sent data begins. Because it is 0, sectors are read from
        /// the start of the file and subtracting it from the length changes nothing.
        /// </summary>
        int FWADD = 0;
        string portname;
        int value;
        int baudrate;
        /// <summary>
        /// Set true by every "OK\r" reply on the main port. timer_Tick clears it and skips that
        /// tick, so the success message waits for a tick with no new OK.
        /// </summary>
        bool orderSenderBool = false;
        private int ReadTimes = 0;
        /// <summary>
        /// Static reference to the latest upload thread. Each Update click replaces it, and
        /// disconnecting with the port button aborts whatever thread it holds.
        /// </summary>
        static Thread thread = null;
        /// <summary>
        /// Setting this property also copies the same value into breakBool. The parser sets it to
        /// true when "FW\r" arrives on the main port.
        /// </summary>
        public bool Upbool
        {
            get { return upbool; }
            set
            {
                upbool = value;
                breakBool = value;
            }
        }
        int nn =0;


        /// <summary>
        /// Both lists carry the same value codes "0" to "6" with different labels, so changing the
        /// language keeps the delay code that is sent. cbLanguage_CheckedChanged switches between
        /// them as the DataSource.
        /// </summary>
        ArrayList delayListEnglish = null;
        ArrayList delayListGerman = null;

        public Form1()
        {
            InitializeComponent();
            // Attached here in code, in addition to the handlers wired in InitializeComponent.
            cbEdidHDMI.Click += new EventHandler(cbEdidHDMI_Click);     
            // Saves the current settings to FilePath when the form closes.
            FormClosing += Form1_FormClosing;
            
            // A new timer replaces the one InitializeComponent created. btnProgram_Click starts it
            // and timer_Tick checks once a second whether programming has finished.
            timer1 = new System.Windows.Forms.Timer();
            timer1.Interval = 1000;//设置时间为1000ms，也就是1s
            timer1.Tick += new EventHandler(timer_Tick);//设置一个事件，这个事件会随着计时器的开启而不断进行

            // Started by BtnRead_Click. timer_read_Tick stops it on its first tick, so it fires
            // once, two seconds after Read.
            timer_read = new System.Windows.Forms.Timer();
            timer_read.Interval = 2000;//设置时间为2000ms，也就是2s
            timer_read.Tick += new EventHandler(timer_read_Tick);//设置一个事件，这个事件会随着计时器的开启而不断进行
        }

        /// <summary>
        /// Judges the Read request two seconds after it was sent. It re-enables Read, then checks
        /// whether all three replies (settings, detect text, undetect text) were parsed. For
        /// example, if only &amp;SETL and &amp;1C arrived, CountOrderRead is 2 and the failure
        /// message appears.
        /// </summary>
        private void timer_read_Tick(object sender, EventArgs e)
        {
            timer_read.Stop();
            BtnRead.Enabled = true;
            if (CountOrderRead == 3)
            {
                if (cbLanguage.Checked)
                {
                    MessageBox.Show("Read Success");
                }
                else
                {
                    MessageBox.Show("Eingelesen");
                }
           
            }
            else
            {
                if (cbLanguage.Checked)
                {
                    MessageBox.Show("Read Failes");
                }
                else
                {
                    MessageBox.Show("Lesefehler");
                }
            }
        }



        /// <summary>
        /// Runs every second after Program is clicked. If an "OK" arrived since the last tick, it
        /// only clears the flag. Otherwise, once CountOrderSend is 4, it stops itself, re-enables
        /// Program and reports success. Example: the OK for the settings frame arrives, one tick
        /// clears the flag, and the next tick with count 4 shows the message.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            
            if (orderSenderBool == true)
            {
                orderSenderBool = false;
            }
            else if (CountOrderSend == 4 && orderSenderBool == false)
            {
                timer1.Stop();                
                btnProgram.Enabled = true;
                if (cbLanguage.Checked)
                {
                    MessageBox.Show("Program Success");
                }
                else
                {
                    MessageBox.Show("Gespeichert");
                }
            }                     
        }


        private void cbEdidHDMI_Click(object sender, EventArgs e)
        {
            if (cbEdidHDMI.Checked)
            {                
                cbEdidHDMI.Text = "HDMI Internal Edid";              
            }
            else
            {              
                cbEdidHDMI.Text = "HDMI Internal Edid";                         
            }
        }


        private void Form1_Load(object sender, EventArgs e)
        {
            // Turns off the cross-thread check so the serial receive handler, the send timer and
            // the upload threads can set control properties directly. Several of them do so
            // without Invoke.
            Control.CheckForIllegalCrossThreadCalls = false;
            string exeFile=string.Empty;
            // BaseDirectory normally ends in a backslash. It is removed here so that appending
            // "\Config..." leaves a single separator.
            string fileFolder= AppDomain.CurrentDomain.BaseDirectory;
            if (fileFolder.EndsWith(@"\"))
            {
                exeFile = fileFolder.Substring(0,fileFolder.Length-1);              
            }             
            FilePath = exeFile + @"\Config_V1.0.1.xml";
            // Must run before the saved settings are applied and before cbLanguage_CheckedChanged.
            // That handler assigns the delay lists, which are created here.
            BindData2Cbox();
            // Attaches the key filters to the two command text boxes.
            LimitTBoxCount();
            // When Read returns false (no file or unreadable), the controls keep their default
            // values.
            if (ConfigSave.Read(FilePath, ref orderInfo))
            {
                // The hex mode is set before the texts. Its CheckedChanged handler therefore
                // converts the old box contents, and the saved texts then overwrite them
                // unchanged.
                checkBox1.Checked = orderInfo.IsHex;
                tbVideoDetect.Text = orderInfo.PowerOn;
                tbVideoUndetect.Text = orderInfo.PowerOnReturn;
                cbEdidVGA.Checked = orderInfo.DCC_VGA;
                cbEdidHDMI.Checked = orderInfo.DCC_HDMI;
            }
            // Called directly with null arguments to apply the texts for the checkbox's starting
            // state. The designer starts it ticked, which means English.
            cbLanguage_CheckedChanged(null, null);
            btnSportSwi.Text = "Open";
        }


        private void LimitTBoxCount()
        {
            // Matches one typed character. The class admits the hex digits in either case, a
            // space, and also the apostrophe.
            string pattern = @"[0-9a-fA-F' ']$";
            tbVideoDetect.KeyPress += (sender1, e1) =>
            {
                // Backspace (char 8) is always let through, so text can be shortened even when it
                // is over the limit or contains non-hex characters.
                if (e1.KeyChar == (char)8)
                {
                    e1.Handled = false;
                    return;
                }
                // The length is checked before the key is added. With 40 characters the 41st is
                // still accepted; at 41 every further key is refused with a message. The limit
                // applies only to typed keys.
                if (tbVideoDetect.TextLength > 40)
                {
                    e1.Handled = true;
                    MessageBox.Show("You can't input more than 40 characters");
                }
                // The hex filter applies only while hex mode is ticked. In text mode any printable
                // key is accepted.
                if (checkBox1.Checked)
                {
                    if (!Regex.IsMatch(e1.KeyChar.ToString(), pattern))
                    {
                        e1.Handled = true;
                    }
                }
            };
            // Same rules as for tbVideoDetect: Backspace allowed, more than 40 characters refused,
            // hex-only while hex mode is on.
            tbVideoUndetect.KeyPress += (sender2, e2) =>
            {
                if (e2.KeyChar == (char)8)
                {
                    e2.Handled = false;
                    return;
                }
                if (tbVideoUndetect.TextLength > 40)
                {
                    e2.Handled = true;
                    MessageBox.Show("You can't input more than 40 characters");
                }
                if (checkBox1.Checked)
                {
                    if (!Regex.IsMatch(e2.KeyChar.ToString(), pattern))
                    {
                        e2.Handled = true;
                    }
                }
            };            
        }


        /// <summary>
        /// Releases the main port, then copies the hex flag, both command texts and both EDID
        /// checkboxes into orderInfo and writes them to FilePath. Delay, display baud and the
        /// automation checkboxes are not stored.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (serialPort != null)
                serialPort.Dispose();
            orderInfo.IsHex = checkBox1.Checked;
            orderInfo.PowerOn = tbVideoDetect.Text;
            orderInfo.PowerOnReturn = tbVideoUndetect.Text;
            orderInfo.DCC_VGA = cbEdidVGA.Checked;
            orderInfo.DCC_HDMI = cbEdidHDMI.Checked;            
            ConfigSave.Write(FilePath, orderInfo);
        }


        /// <summary>
        /// Parses one received buffer by looking at its leading bytes; i stays 0, so every reply is
        /// expected at the start of the buffer. The caller always passes a fresh 1024-byte zeroed
        /// buffer, so the fixed-offset tests up to index 16 stay inside the array and read zeros
        /// past the end of a short reply.
        /// </summary>
        private void Data_ReceiveFinishEvent(byte[] ReceCache, int DataLength)
        {
            int i = 0;
            // Version reply: the text starts at index 4, after "VER" and one separator byte, and
            // runs up to but not including the first CR. For example, "VER abc\r" puts "abc" in
            // versionL.
            if (ReceCache[i] == 'V' && ReceCache[i + 1] == 'E' && ReceCache[i + 2] == 'R')
            {
                int a = i + 4;
                List<byte> cacheTmp = new List<byte>();
                while (ReceCache[a] != 13)
                {
                    cacheTmp.Add(ReceCache[a]);
                    a++;
                }
                  // Invoke runs the label update on the UI thread, because this method runs on the
                  // serial port's event thread.
                  versionL.Invoke((MethodInvoker)(() =>
                  {
                      versionL.Text = string.Empty;
                      versionL.Text = StringHelper.Byte2TextStr(cacheTmp);
                  }));                      
            }            
            if (ReceCache[i] == '&')
            {
                // Settings reply with fixed positions: byte 6 is the HDMI EDID flag, 7 the VGA
                // EDID flag, 8 the display baud code, 9 automation, 10 the delay code and 11
                // analyse-return-code. Example: "&SETL,001130" ticks both EDID boxes, selects code
                // "1" (9600), ticks automation, selects delay code "3" (10 Minute) and leaves
                // analyse unticked.
                if (ReceCache[i + 1] == 'S' && ReceCache[i + 2] == 'E' && ReceCache[i + 3] == 'T' && ReceCache[i + 4] == 'L')
                {                                     
                    cbEdidHDMI.Invoke(new MethodInvoker(() =>
                    {
                        
                        // For the two EDID flags, '0' means ticked. For automation and analyse,
                        // any character other than '0' means ticked.
                        cbEdidHDMI.Checked = ReceCache[i + 6] == '0';
                        cbEdidVGA.Checked = ReceCache[i + 7] == '0';
                     
                        // The digit is used directly as cbbDBaudRate's ValueMember. That mapping
                        // is not in speed order; for example "0" is 19200 and "6" is 115200 (see
                        // BindData2Cbox).
                        switch ((char)ReceCache[i + 8])
                        {
                            case ('0'):                              
                                cbbDBaudRate.SelectedValue = "0";                                                                  
                                break;
                            case ('1'):                              
                                cbbDBaudRate.SelectedValue = "1";                                                            
                                break;
                            case ('2'):                              
                                cbbDBaudRate.SelectedValue = "2";                                                             
                                break;
                            case ('3'):                                
                                cbbDBaudRate.SelectedValue = "3";                                                               
                                break;
                            case ('4'):                               
                                cbbDBaudRate.SelectedValue = "4";                                                                
                                break;
                            case ('5'):                               
                                cbbDBaudRate.SelectedValue = "5";                                                             
                                break;
                            case ('6'):                               
                                cbbDBaudRate.SelectedValue = "6";                                                              
                                break;
                            case ('7'):                         
                                cbbDBaudRate.SelectedValue = "7";                                                                 
                                break;
                            case ('8'):                                
                                cbbDBaudRate.SelectedValue = "8";                                                              
                                break;
                        }                       
                        cbEnableAllAutomated.Checked = ReceCache[i + 9] != '0';                  
                        // Delay digits '0' to '6' select the same codes in either language list.
                        // Any other byte leaves the current selection unchanged.
                        switch ((char)ReceCache[i + 10])
                        {
                            case ('0'):                            
                                    cbbDelayTime.SelectedValue = "0";                                                                  
                                break;
                            case ('1'):                            
                                    cbbDelayTime.SelectedValue = "1";                                                                
                                break;
                            case ('2'):                              
                                cbbDelayTime.SelectedValue ="2";                              
                                break;
                            case ('3'):                               
                                cbbDelayTime.SelectedValue = "3";                               
                                break;
                            case ('4'):                              
                                cbbDelayTime.SelectedValue = "4";                               
                                break;
                            case ('5'):                             
                                cbbDelayTime.SelectedValue = "5";                                                 
                                break;
                            case ('6'):                             
                                cbbDelayTime.SelectedValue = "6";                               
                                break;
                        }                      
                        cbAnalyseReturnCode.Checked = ReceCache[i + 11] != '0';                   
                    }));
                    // Counted once for each &SETL reply, whatever its contents, toward the three
                    // replies timer_read_Tick expects.
                    CountOrderRead++;
                }
                else if (ReceCache[i + 1] == '1' && ReceCache[i + 2] == 'C')
                {
                    // Detect-text reply: bytes 4 and 5 are the two decimal digits of the payload
                    // length, and the payload starts at index 7. The loop bound is an absolute
                    // index, so a length of "05" copies indexes 7 to 11, which is 5 bytes.
                    int a1 = ReceCache[i + 4] - '0';
                    int a2 = ReceCache[i + 5] - '0';
                    int index = i + 7;
                    List<byte> cacheTmp = new List<byte>();
                    while (index < 7 + a2 + a1 * 10)
                    {
                        cacheTmp.Add(ReceCache[index]);
                        index++;
                    }
                    // The payload is shown as hex or as text, depending on the hex mode at the
                    // time the reply arrives.
                    tbVideoDetect.Invoke(new MethodInvoker(() =>
                    {
                        tbVideoDetect.Text = "";
                        if (checkBox1.Checked)
                        {
                            tbVideoDetect.Text = StringHelper.Byte2HexStr(cacheTmp);
                        }
                        else
                        {
                            tbVideoDetect.Text = StringHelper.Byte2TextStr(cacheTmp);
                        }
                    }));
                    CountOrderRead++;
                }
                else if (ReceCache[i + 1] == '2' && ReceCache[i + 2] == 'C')
                {
                    // Undetect-text reply: same layout as &1C (two length digits at 4 and 5,
                    // payload from 7), but it fills tbVideoUndetect.
                    int a1 = ReceCache[i + 4] - '0';
                    int a2 = ReceCache[i + 5] - '0';
                    int index = i + 7;
                    List<byte> cacheTmp = new List<byte>();
                    while (index < (7 + a2 + a1 * 10))
                    {
                        cacheTmp.Add(ReceCache[index]);
                        index++;
                    }
                    tbVideoUndetect.Invoke(new MethodInvoker(() =>
                    {
                        tbVideoUndetect.Text = "";
                        if (checkBox1.Checked)
                        {
                            tbVideoUndetect.Text = StringHelper.Byte2HexStr(cacheTmp);
                        }
                        else
                        {
                            tbVideoUndetect.Text = StringHelper.Byte2TextStr(cacheTmp);
                        }
                    }));
                    CountOrderRead++;
                }
            }           
            else
            {
                // Acknowledgement of a Program frame. orderSenderBool makes timer_Tick wait one
                // more tick before it reports success.
                if (ReceCache[i] == 'O' && ReceCache[i + 1] == 'K' && ReceCache[i + 2] == 13)
                {
                    RXbool = true;
                    orderSenderBool = true;                   
                }
                else if (ReceCache[i] == 'F' && ReceCache[i + 1] == 'W' && ReceCache[i + 2] == 13)
                {
                    // Goes through the Upbool setter, so breakBool is set to true as well.
                    Upbool = true;                                          
                }
                else if (ReceCache[i] == '^' && ReceCache[i + 1] == 'V' && ReceCache[i + 2] == 'G' && ReceCache[i + 3] == 'A' && ReceCache[i + 4] == ' ' && ReceCache[i + 5] == 's' &&
                  ReceCache[i + 6] == 'i' && ReceCache[i + 7] == 'g' && ReceCache[i + 8] == 'n' && ReceCache[i + 9] == 'a' && ReceCache[i + 10] == 'l' && ReceCache[i + 11] == '!')
                {
                        // The device reports VGA as the active source. The VGA button is disabled
                        // and HDMI stays available. These controls are set without Invoke.
                        VGAbtn.Enabled = false;
                        HDMIbtn.Enabled = true;
                        SwitchVGAbool = true;
                        SwitchHDMIbool = false;                                                                                                                                      
                }
                else if (ReceCache[i] == '^' && ReceCache[i + 1] == 'H' && ReceCache[i + 2] == 'D' && ReceCache[i + 3] == 'M' && ReceCache[i + 4] == 'I' && ReceCache[i + 5] == ' ' &&
                ReceCache[i + 6] == 's' && ReceCache[i + 7] == 'i' && ReceCache[i + 8] == 'g' && ReceCache[i + 9] == 'n' && ReceCache[i + 10] == 'a' && ReceCache[i + 11] == 'l' && ReceCache[i + 12] == '!')
                {
                        // The mirror case for HDMI: the HDMI button is disabled and the VGA button
                        // is enabled.
                        VGAbtn.Enabled = true;
                        HDMIbtn.Enabled = false;
                        SwitchVGAbool = false;
                        SwitchHDMIbool = true;                                                                                                       
                }
                else if (ReceCache[i] == '^' && ReceCache[i + 1] == 'N' && ReceCache[i + 2] == 'o' && ReceCache[i + 3] == ' ' && ReceCache[i + 4] == 'S' && ReceCache[i + 5] == 'i' &&
                ReceCache[i + 6] == 'g' && ReceCache[i + 7] == 'n' && ReceCache[i + 8] == 'a' && ReceCache[i + 9] == 'l' && ReceCache[i + 10] == ' ' && ReceCache[i + 11] == 'I' &&
                ReceCache[i + 12] == 'n' && ReceCache[i + 13] == 'p' && ReceCache[i + 14] == 'u' && ReceCache[i + 15] == 't' && ReceCache[i + 16] == '!')
                {
                        // With no input signal, both source buttons are enabled so either source
                        // can be chosen.
                        VGAbtn.Enabled = true;
                        HDMIbtn.Enabled = true;                                    
                }
                // Any other reply starting with '^' is a mode answer and updates checkBox5: 'M'
                // next means manual, anything else means automatic. The source-switch messages
                // above also start with '^' and leave it alone.
                else if (ReceCache[i] == '^')
                {
                    if (ReceCache[1] == 'M')
                    {
                        checkBox5.Checked = false;
                    }
                    else
                    {
                        checkBox5.Checked = true;
                    }
                }
            }                                                                   
        }

        private byte[] tfOrderSource(TextBox tbox)
        {
            List<byte> list1 = HexStrOrTextStr2Byte(tbox.Text);
            byte[] buffer1 = new byte[list1.Count + 3];
            buffer1[0] = (byte)'[';
            buffer1[list1.Count + 1] = (byte)'\r';
            buffer1[list1.Count + 2] = (byte)'\n';
            for (int i = 0; i < list1.Count; i++)
                buffer1[i + 1] = list1[i];
            return buffer1;
        }


        /// <summary>
        /// Opens or closes the main connection, depending on whether serialPort is null. Opening
        /// uses the port and PC baud rate chosen in the combo boxes. Closing also aborts the upload
        /// thread and restores the controls for choosing a port.
        /// </summary>
        private void btnSportSwi_Click(object sender, EventArgs e)
        { 
            // SelectedItem is null when no COM port exists; there is nothing to open then.
            if (CboxPortName.SelectedItem == null)
                return;
            portname = CboxPortName.SelectedItem.ToString();
            // SelectedValue is the string value from the PC baud list, for example "19200", which
            // equals its label.
            baudrate = Convert.ToInt32(CboxBaudRate.SelectedValue.ToString());           
            if (serialPort == null)
            {
                // No parity, 8 data bits and one stop bit, matching the ",N,8,1" status text shown
                // after a successful open.
                serialPort = new SerialPort(portname, baudrate, Parity.None, 8, StopBits.One);
                 try
                {                      
                    serialPort.Open();
                    if (serialPort.IsOpen)
                    {                       
                        // Asks for the version on connect. timer2 sends AutoModeCheck one second
                        // later so both replies do not land in the same 200 ms read window.
                        serialPort.Write(OrderClass.Versioncmd(), 0, OrderClass.Versioncmd().Length);
                        timer2.Start();
                    }
                }
                catch (Exception)
                {
                    // Open throws when the port is in use or cannot be opened. serialPort goes
                    // back to null so the next click tries to open again.
                    if (cbLanguage.Checked)
                    {
                        MessageBox.Show("A serial port are occupied");
                    }
                    else
                    { MessageBox.Show("COM Port ist blockiert");}                                 
                    serialPort = null;
                    return;
                }
                if (serialPort.IsOpen)
                {
                    
                        if (cbLanguage.Checked)
                        {
                            btnSportSwi.Text = "Close"; 
                        }
                        else
                        { btnSportSwi.Text = "Trennen"; }
                    
                    
                    // Attached to each new SerialPort object once, after a successful open.
                    // Replies from then on reach Data_ReceiveFinishEvent.
                    serialPort.DataReceived += new SerialDataReceivedEventHandler(serialPort_DataReceived);
                    toolStripStatusLabel1.Text = portname;
                    toolStripStatusLabel2.Text = baudrate.ToString() + ",N,8,1";
                    // Program and Read are enabled only while connected. The port and baud choices
                    // are locked until the port is closed.
                    btnProgram.Enabled = true;
                    BtnRead.Enabled = true;
                    CboxPortName.Enabled = false;
                    CboxBaudRate.Enabled = false;
                }
            }
            else if (serialPort.IsOpen)
            {
                // Close and Dispose release the COM port, and setting the field to null returns
                // the button to its open branch.
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
                if (thread != null)
                {
                    // Stops any EDID or firmware upload still running on the static thread.
                    thread.Abort();
                    thread = null;
                }
                toolStripStatusLabel1.Text = "";
                toolStripStatusLabel2.Text = "";
                if (cbLanguage.Checked)
                {
                    btnSportSwi.Text = "Open";
                }
                else
                { btnSportSwi.Text = "Verbinden"; }
                btnProgram.Enabled = false;
                BtnRead.Enabled = false;
                CboxPortName.Enabled = true;
                CboxBaudRate.Enabled = true;
              
            }              
        }
      

        /// <summary>
        /// Runs on a thread the serial port raises events on. It waits 200 ms so a whole reply can
        /// arrive, reads up to 1024 bytes once, parses them from the start, then discards whatever
        /// is left in both buffers. Only the first reply in each 200 ms window is parsed.
        /// </summary>
        private void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            Thread.Sleep(200);
            // Any exception from reading or parsing is ignored, and the event simply ends.
            try
            {                
                ReadTimes++;
                // A new zeroed buffer is used each time, so bytes past the reply are zero and
                // never left over from an earlier reply.
                byte[] ReceTemp = new byte[1024];
                serialPort.Read(ReceTemp, 0, ReceTemp.Length);               
                // BytesToRead is read after the Read call, so it is the count still waiting, not
                // the length just parsed. Data_ReceiveFinishEvent does not use it.
                Data_ReceiveFinishEvent(ReceTemp, serialPort.BytesToRead);   
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
            }
            catch (Exception)
            { }
        }

        // Switch to HDMI Source
        private void HDMIbtn_Click(object sender, EventArgs e)
        {
            if (serialPort != null)
            {
                // The reply "^HDMI signal!" is handled in Data_ReceiveFinishEvent and disables
                // this button.
                serialPort.Write(OrderClass.VideoStyleofHDMI(), 0, OrderClass.VideoStyleofHDMI().Length);
            }          
        }

        // Switch to VGA Source
        private void VGAbtn_Click(object sender, EventArgs e)
        {
            if (serialPort != null)
            {
                // The reply "^VGA signal!" disables the VGA button and enables HDMI.
                serialPort.Write(OrderClass.VideoStyleofVGA(), 0, OrderClass.VideoStyleofVGA().Length);
            }         
        }


        private void BtnRead_Click(object sender, EventArgs e)
        {      
            // Reset before the request so only replies to this Read are counted.
            CountOrderRead =0;
            SleepBool = true;          
            if (serialPort != null)
            {
                // Read stays disabled until timer_read_Tick re-enables it two seconds later.
                BtnRead.Enabled = false;                
                serialPort.Write(OrderClass.ReadingConfig(), 0, OrderClass.ReadingConfig().Length);
            }
            // Started even when not connected. In that case no replies arrive, the count stays 0,
            // and the tick reports a read failure.
            timer_read.Start();
        }



        /// <summary>
        /// Builds the three frames from the controls, then sends them one per second from a
        /// System.Timers.Timer while timer1 watches for completion. Invalid hex text makes
        /// BindData2Write throw before any timer starts. The exception is shown and Program stays
        /// enabled.
        /// </summary>
        private  void btnProgram_Click(object sender, EventArgs e) 
        {                  
            SleepBool = true;
            try
            {
                // Reset first so the first Elapsed tick sends the undetect frame.
                this.CountOrderSend = 0;
                BindData2Write();
                // A new timer is made on each click; one left from an earlier click is disposed
                // first, so no two timers share CountOrderSend.
                if (timerOrderSend != null)
                    timerOrderSend.Dispose();
                // Ticks every second on a thread-pool thread until step 4 closes it. The frames go
                // out about 1, 2 and 3 seconds after the click.
                timerOrderSend = new System.Timers.Timer(1000);
                timerOrderSend.AutoReset = true;
                timerOrderSend.Enabled = true;
                timerOrderSend.Elapsed += new System.Timers.ElapsedEventHandler(timerOrderSend_Elapsed);
                // Disabled here, re-enabled on each send tick and again by timer_Tick on success.
                btnProgram.Enabled = false;            
                timer1.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }

        }



        private void tProgram_Elapsed(object sender, ElapsedEventArgs e)
        {
           
        }

        /// <summary>
        /// The current send timer. It is null before the first Program click and after step 4 has
        /// closed it.
        /// </summary>
        System.Timers.Timer timerOrderSend;
        /// <summary>
        /// Runs on a thread-pool thread. Each tick while connected advances CountOrderSend and
        /// performs that step, so one frame goes out per second. At step 4 the timer disposes
        /// itself and clears the field.
        /// </summary>
        private void timerOrderSend_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (serialPort != null)
            {
                CountOrderSend++;
                   
                switch (CountOrderSend)
                {
                    case 1: serialPort.Write(undetectOrder, 0, undetectOrder.Length); break;
                    case 2: serialPort.Write(detectOrder, 0, detectOrder.Length); break; 
                    case 3: serialPort.Write(settingsOrder, 0, settingsOrder.Length); break;
                    case 4: timerOrderSend.Close();
                            timerOrderSend.Dispose();
                            timerOrderSend = null;
                        break;
                }

                // Set from the timer thread without Invoke, relying on the cross-thread check
                // being off.
                btnProgram.Enabled = true;
            }
        }
     
        /// End Timer Function

        /// Ini Function
       
       
        private void BindData2Cbox()
        {
            // Delay choices shown in German. The values are the codes sent to the device and are
            // the same as in the English list.
            delayListGerman = new ArrayList();
            delayListGerman.Add(new DictionaryEntry("1 Minuten", "0"));
            delayListGerman.Add(new DictionaryEntry("2 Minuten", "1"));
            delayListGerman.Add(new DictionaryEntry("5 Minuten", "2"));
            delayListGerman.Add(new DictionaryEntry("10 Minuten", "3"));
            delayListGerman.Add(new DictionaryEntry("20 Minuten", "4"));
            delayListGerman.Add(new DictionaryEntry("30 Minuten", "5"));
            delayListGerman.Add(new DictionaryEntry("Niemals", "6"));
            delayListEnglish = new ArrayList();
            delayListEnglish.Add(new DictionaryEntry("1 Minute", "0"));
            delayListEnglish.Add(new DictionaryEntry("2 Minute", "1"));
            delayListEnglish.Add(new DictionaryEntry("5 Minute", "2"));
            delayListEnglish.Add(new DictionaryEntry("10 Minute", "3"));
            delayListEnglish.Add(new DictionaryEntry("20 Minute", "4"));
            delayListEnglish.Add(new DictionaryEntry("30 Minute", "5"));
            delayListEnglish.Add(new DictionaryEntry("Never", "6"));
            // The English list is bound first. The language handler then keeps or swaps it
            // according to cbLanguage.
            cbbDelayTime.DataSource = delayListEnglish;
            cbbDelayTime.DisplayMember = "Key";
            cbbDelayTime.ValueMember = "Value";
            // Display baud choices, listed from fastest to slowest with the device's own codes as
            // values.
            ArrayList list = new ArrayList();
            list.Add(new DictionaryEntry("115200", "6"));
            list.Add(new DictionaryEntry("57600", "5"));
            list.Add(new DictionaryEntry("56000", "4"));
            list.Add(new DictionaryEntry("38400", "3"));
            list.Add(new DictionaryEntry("19200", "0"));
            list.Add(new DictionaryEntry("14400", "2"));
            list.Add(new DictionaryEntry("9600", "1"));
            list.Add(new DictionaryEntry("4800", "8"));
            list.Add(new DictionaryEntry("2400", "7"));
            cbbDBaudRate.DataSource = list;
            cbbDBaudRate.DisplayMember = "Key";
            cbbDBaudRate.ValueMember = "Value";
            // Index 4 is the "19200" entry, whose code is "0". That is the default display baud.
            cbbDBaudRate.SelectedIndex = 4;

            try
            {
                CboxPortName.Controls.Clear();
               // Port names are collected only here, when the form loads. The first one is
               // selected if any exist, otherwise nothing is selected and Open does nothing.
               string[] portNames = System.IO.Ports.SerialPort.GetPortNames();
               CboxPortName.Items.AddRange(portNames);
               if ( CboxPortName.Items.Count> 0)
                        CboxPortName.SelectedIndex =0;
            }
            catch (Exception ex)
            { MessageBox.Show(ex.ToString()); }

            // PC baud choices, where each value equals its label. Index 1 makes 19200 the default.
            ArrayList list5_1 = new ArrayList();
            list5_1.Add(new DictionaryEntry("9600", "9600"));
            list5_1.Add(new DictionaryEntry("19200", "19200"));
            list5_1.Add(new DictionaryEntry("57600", "57600"));
            list5_1.Add(new DictionaryEntry("115200", "115200"));
            CboxBaudRate.DataSource = list5_1;
            CboxBaudRate.DisplayMember = "Key";
            CboxBaudRate.ValueMember = "Value";

            CboxBaudRate.SelectedIndex = 1;


        }


        /// <summary>
        /// In hex mode, spaces are removed and each pair of digits becomes one byte, so "41 4 2"
        /// becomes "4142" and then {0x41, 0x42}. A character that is not a hex digit makes
        /// Convert.ToByte throw FormatException. In text mode the string is ASCII-encoded, and
        /// characters outside ASCII become '?'.
        /// </summary>
        private List<byte> HexStrOrTextStr2Byte(string str)
        {
            List<byte> buffer1 = new List<byte>();
            if (checkBox1.Checked)
            {
                str = str.Replace(" ", "");
                // An odd count of digits gets a space appended so the length divides by two. The
                // last pair then holds that space.
                if ((str.Length % 2) != 0)
                    str = str + " ";
                byte[] buffer2 = new byte[str.Length / 2];
                for (int i = 0; i < buffer2.Length; i++)
                    buffer2[i] = Convert.ToByte(str.Substring(i * 2, 2), 16);
                buffer1.AddRange(buffer2);
                return buffer1;
            }
            else
            {
                byte[] buffer3 = Encoding.ASCII.GetBytes(str);
                buffer1.AddRange(buffer3);
                return buffer1;
            }
        }


        /// <summary>
        /// Reads the controls at the moment Program is clicked. The combo values are code strings
        /// turned into ints. For example, "10 Minute" gives delay 3 and a display baud of "9600"
        /// gives code 1.
        /// </summary>
        private void BindData2Write()
        {
           
            detectOrder = OrderClass.PowerOn(HexStrOrTextStr2Byte(tbVideoDetect.Text));
            undetectOrder = OrderClass.PowerOnReturn(HexStrOrTextStr2Byte(tbVideoUndetect.Text));           
            settingsOrder = OrderClass.AllSetCommand(cbEdidHDMI.Checked, cbEdidVGA.Checked, Convert.ToInt32(cbbDBaudRate.SelectedValue), cbEnableAllAutomated.Checked, Convert.ToInt32(cbbDelayTime.SelectedValue), cbAnalyseReturnCode.Checked);
        }



        /// <summary>
        /// STR-16进制显示-DEC
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // Converts the current box contents into the new mode so the same bytes are still
            // shown. For example, "AB" in text mode becomes its hex form when hex is ticked.
            if (checkBox1.Checked)
            {
                tbVideoDetect.Text = StringHelper.Textstr2HexStr(tbVideoDetect.Text);
                tbVideoUndetect.Text = StringHelper.Textstr2HexStr(tbVideoUndetect.Text);                
            }
            else
            {
                tbVideoDetect.Text = StringHelper.Hexstr2TextStr(tbVideoDetect.Text);
                tbVideoUndetect.Text = StringHelper.Hexstr2TextStr(tbVideoUndetect.Text);
            }
        }  


        /// <summary>
        ///xml文件
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loads a chosen XML file into orderInfo and shows its name in the group title. Only
            // the hex flag and the two command texts are applied to the controls here.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "xml document|*.xml";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                if (ConfigSave.Read(dialog.FileName, ref orderInfo))
                {
                    string fileName = string.Empty;
                    if (dialog.FileName.EndsWith(@"\"))
                    {
                        fileName = dialog.FileName.Substring(0,dialog.FileName.Length-1);
                    }
                    else { fileName = dialog.FileName; }
                    // Takes the part after the last backslash and drops 4 more characters for
                    // ".xml". For "C:\cfg\tv.xml" the last backslash is at 6 and the length is 13,
                    // so the substring starts at 7 with length 13 - 6 - 5 = 2, giving "tv".
                    fileName = fileName.Substring(fileName.LastIndexOf('\\')+1,fileName.Length-fileName.LastIndexOf('\\')-5);                 
                    groupBox1.Text = "DisPlay Control Commands(" + fileName + ")";
                    // Set before the texts, so the conversion handler works on the old contents
                    // and the loaded texts then replace them.
                    checkBox1.Checked= orderInfo.IsHex;
                    tbVideoDetect.Text = orderInfo.PowerOn;
                    tbVideoUndetect.Text = orderInfo.PowerOnReturn;               
                }
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Creates the chosen file, then writes the hex flag and both texts. The EDID fields in
            // orderInfo keep whatever values were last loaded or saved.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "xml document|*.xml";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                ConfigSave.CreateCfg(dialog.FileName );
                orderInfo.IsHex = checkBox1.Checked;
                orderInfo.PowerOn = tbVideoDetect.Text;
                orderInfo.PowerOnReturn = tbVideoUndetect.Text;
                ConfigSave.Write(dialog.FileName, orderInfo);
            }
        }


        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the same fields as Form1_FormClosing, then ends the process with
            // Environment.Exit.
            if (serialPort != null)
                serialPort.Dispose();
            orderInfo.IsHex = checkBox1.Checked;
            orderInfo.PowerOn = tbVideoDetect.Text;
            orderInfo.PowerOnReturn = tbVideoUndetect.Text;
            orderInfo.DCC_VGA = cbEdidVGA.Checked;
            orderInfo.DCC_HDMI = cbEdidHDMI.Checked;

            ConfigSave.Write(FilePath, orderInfo);
            Environment.Exit(Environment.ExitCode);
        }



        private void resetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restores default values. Index 1 of the display baud list is "57600" (code "5"), and
            // delay index 0 is one minute.
            tbVideoUndetect.Text ="";
            tbVideoDetect.Text = "";
            checkBox1.Checked = true;
            cbEnableAllAutomated.Checked = true;
            cbAnalyseReturnCode.Checked = false;
            cbbDelayTime.SelectedIndex = 0;
            cbbDBaudRate.SelectedIndex = 1;
        }



        private   void lBKP8ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PictureForm psf = new PictureForm();
            psf.StartPosition = FormStartPosition.CenterParent;
            psf.ShowDialog();
        }

        /// <summary>
        /// Any file type may be chosen. The name is kept until another file is picked.
        /// </summary>
        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "UpDate file|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                UpdateFileName = dialog.FileName;  
            }
        }  


        /// <summary>
        /// Chooses the upload from the two boxes: VGA EDID, HDMI EDID, or firmware when neither is
        /// ticked. Each upload runs on a background thread so the form stays responsive while it
        /// waits, and the thread does not keep the process alive. Each click starts a new thread
        /// and stores it in the static field.
        /// </summary>
        private void UpDateBtn_Click(object sender, EventArgs e)
        {
            SleepBool = false;

            if (UpdateFileName != null)
            {
                if (VGAbox.Checked)
                {               
                        EdidCmd = "HD+EdidW1";
                        thread = new Thread(UpEdid);
                        thread.IsBackground = true;
                        thread.Start();                   
                    
                }
                else if (HDMIbox.Checked)
                {                
                        EdidCmd = "HD+EdidW3";
                        thread = new Thread(UpEdid);
                        thread.IsBackground = true;
                        thread.Start();                                      
                }
                else
                {
                    thread = new Thread(UpFirmware);                   
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            if (UpdateFileName == null)
            {
                if (cbLanguage.Checked)
                {
                    MessageBox.Show("Browse your file to load");
                }
                else
                { MessageBox.Show("Datei auswählen"); }              
            }
        }


        /// <summary>
        /// Sends one EDID frame: the command text, the whole file, then CR, on SendPort after the
        /// main port has been closed. It then waits for "OK\r". For a 128-byte VGA file the frame
        /// is 9 + 128 + 1 = 138 bytes. Accepted sizes are 128 and 256 bytes.
        /// </summary>
        private void UpEdid()
        {          
            string scmd;
            UpDateBtn.Text = "Stop";                                   
            int length = 0;
            BinaryReader br = null;
            byte[] sendbuffer = new byte[0];
            try
            {
                // A missing or locked file throws here. The message is shown and the method
                // returns before any port is touched.
                fs = new FileStream(UpdateFileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                length = (int)br.BaseStream.Length;
                if ((length != 128) && (length != 256))//HDMI EDID和DP EDID是256 VGA EDID是128字节
                {
                    if(cbLanguage.Checked)
                    {
                        MessageBox.Show("The firmware error.");        
                    }
                    else
                    { MessageBox.Show("Firmware-Fehler"); }                              
                }
                if ((HDMIbox.Checked == true) && (length == 128))//选择HDMI 但文件大小不足256
                {
                    MessageBox.Show("Error:HDMI and DP EDID Should be 256bit.");     
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                UpDateBtn.Text = "Update";
                return;
            }
            if (serialPort != null)
            {
                // The main port is closed so SendPort can open the same COM port, because Windows
                // lets only one handle own a COM port at a time.
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;          
                CboxPortName.Enabled = false;
                CboxBaudRate.Enabled = false;
                btnSportSwi.Enabled = true;
                btnSportSwi.Text = "Open";                                                                       
            }
            try
            {
                // SendPort uses the port and PC baud rate chosen in the combo boxes, not a fixed
                // rate.
                portname = CboxPortName.SelectedItem.ToString();
                baudrate = Convert.ToInt32(CboxBaudRate.SelectedValue.ToString());                 
                SendPort = new SerialPort(portname, baudrate, Parity.None, 8, StopBits.One);              
                SendPort.Open();
                SendPort.DiscardOutBuffer();
                SendPort.DiscardInBuffer();  
                SendPort.DataReceived += new SerialDataReceivedEventHandler(SendPort_DataReceived);          
            }
            catch (Exception ex)
            {              
                MessageBox.Show(ex.ToString());                                            
                br.Close();
                UpDateBtn.Text = "Update";
                return;
            }
            progressBar1.Value = 0;              
            var cmddata = Encoding.UTF8.GetBytes(EdidCmd);          
            // Rewound to the start before ReadBytes(length) reads the whole file into the frame.
            br.BaseStream.Position = 0;
            sendbuffer = copyData(cmddata, br.ReadBytes(length));
            scmd = Convert.ToChar(13).ToString();
            cmddata = Encoding.UTF8.GetBytes(scmd);
            sendbuffer = copyData(sendbuffer, cmddata);                  
            RX_State = false;
            SendPort.Write(sendbuffer, 0, sendbuffer.Length);
            int Timeout = 0;
            // Waits about 1 s (100 × 10 ms) for "OK\r". RX_State is set by SendPort_DataReceived
            // and is cleared before the frame goes out.
            while (RX_State == false)
            {
                Thread.Sleep(10);
                Timeout++;
                if (Timeout == 100)
                {
                    SendPort.Close();
                    SendPort.Dispose();
                    br.Close();
                    UpDateBtn.Text = "Update";
                    if (cbLanguage.Checked)
                    {                        
                        MessageBox.Show("Download the timeout! Please download it again");                                                        
                    }
                    else
                    { MessageBox.Show("Zeitüberschreitung! Erneut versuchen."); }
                    return;
                }
            } 
            // Success path: the port choices are unlocked, the file is closed, and the bar jumps
            // straight to 100.
            CboxPortName.Enabled = true;
            CboxBaudRate.Enabled = true;
            br.Close();
            br = null;
            fs.Close();
            fs = null;
            progressBar1.Value = 100;
            UpDateBtn.Text = "Update";
            if (SendPort != null)
            {
                SendPort.Close();
                SendPort.Dispose();
            }
          
        }


        /// <summary>
        /// Firmware upload over SendPort. It sends the reset command, reopens at 115200, sends 'd'
        /// until "FW\r", sends the padded length, then sends full sectors and a zero-padded tail.
        /// Each stage waits up to 5 s (500 × 10 ms) for the RX_State flag set by
        /// SendPort_DataReceived.
        /// </summary>
        private void sendBin()
        {
            UpDateBtn.Text = "Stop";
            int length = 0;
            BinaryReader br = null;
            byte[] sendbuffer = new byte[0];
            int Overtime = 0;          
            try
            {
                fs = new FileStream(UpdateFileName, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                length = (int)br.BaseStream.Length;

            }
            catch (Exception ex)
            {
            }
            if ((length > FWADD) && (length > SECTOR_SIZE))
            {
                length -= FWADD;
            }
            
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
                
                CboxPortName.Enabled = false;
                CboxBaudRate.Enabled = false;
                btnSportSwi.Enabled = true;
                btnSportSwi.Text = "Open";                                 
                                   
            }
            try
            {
                portname = CboxPortName.SelectedItem.ToString();       
                baudrate = Convert.ToInt32(CboxBaudRate.SelectedValue.ToString());                                           
                SendPort = new SerialPort(portname, baudrate, Parity.None, 8, StopBits.One);
                SendPort.Open();
                SendPort.DiscardOutBuffer();
                SendPort.DiscardInBuffer();                                     
                SendPort.DataReceived += new SerialDataReceivedEventHandler(SendPort_DataReceived);                                            
            }
            catch (Exception ex)
            {              
                MessageBox.Show("A serial port are occupied");
                return;
            }
          
           // m is the number of full sectors and n is the remainder. For example, 5000 bytes gives
           // m = 2 and n = 904.
           int m = length / SECTOR_SIZE;
           int n = length % SECTOR_SIZE;
           var cmddata = new byte[] { 72, 68, 43, 82, 69, 83, 69, 84, 13 };//"HD+RESET"
           SendPort.Write(cmddata, 0, cmddata.Length);         
           // Waits 2 s after the reset command before reopening the port at the fixed rate of
           // 115200.
           Thread.Sleep(1000 * 2);         
           SendPort.Close();
           SendPort.Dispose();                             
           try
           {
               SendPort = new SerialPort(portname, 115200, Parity.None, 8, StopBits.One);
               SendPort.Open();  
               SendPort.DiscardOutBuffer();
               SendPort.DiscardInBuffer();    
               SendPort.DataReceived += new SerialDataReceivedEventHandler(SendPort_DataReceived);
           }
           catch (Exception ex)
           {                          
               MessageBox.Show("A serial port are occupied");
               return;
           }
           UP_State = false;
           cmddata = new byte[] { 100, 68 };//d D
           // Waits for "FW\r", which SendPort_DataReceived turns into UP_State. It sends 'd' every
           // 200 ms with no time limit.
           while (UP_State == false)
           {
               SendPort.Write(cmddata, 0, 1);
               Thread.Sleep(200);
           }

           // Same length rule as in UpFirmware: length + (2048 - n) + 6, sent most significant
           // byte first below.
           byte[] filelength = BitConverter.GetBytes(length + (SECTOR_SIZE - n) + 6);
           // Reverses the little-endian bytes from BitConverter on little-endian machines. For
           // 5000 bytes the value is 5000 + 1144 + 6 = 6150 (0x1806), sent as 00 00 18 06.
           byte[] filelength2 = new byte[4];
           filelength2[0] = filelength[3];
           filelength2[1] = filelength[2];
           filelength2[2] = filelength[1];
           filelength2[3] = filelength[0];
           SendPort.Write(filelength2, 0, filelength2.Length);
           RX_State = false;
           Thread.Sleep(1000);
           Overtime = 0;
           while (RX_State == false)
           {
               Thread.Sleep(10);
               Overtime++;
               if (Overtime == 500)
               {
                   SendPort.Close();
                   SendPort.Dispose();
                   UpDateBtn.Text = "Update";                  
                   MessageBox.Show("update failes");                   
                   return;
               }

           }
           // Integer percentage per sector, so three sectors give 33 each and the bar reads 99
           // before the final 100.
           int step = 100 / m;
           progressBar1.Value = 0;        
   
             for(int i =0; i<m; i++)
             {
                 // Each sector is read from offset i × 2048 + FWADD.
                 br.BaseStream.Position = i * SECTOR_SIZE+FWADD;       
                 sendbuffer = br.ReadBytes(SECTOR_SIZE);                  
                 SendPort.Write(sendbuffer, 0, SECTOR_SIZE);        
                progressBar1.Value += step;
                 RX_State = false;                 
                 Overtime = 0;
                 while (RX_State == false)
                 {
                     Thread.Sleep(10);
                     Overtime++;
                     if (Overtime == 500)
                     {
                         
                         SendPort.Close();
                         SendPort.Dispose();
                         UpDateBtn.Text = "Update"; 
                         MessageBox.Show("update failes");                    
                         return;
                     }
                 }

             }          
                    // The tail is the remaining n bytes followed by zeros up to 2048. For 5000
                    // bytes that is 904 data bytes and 1144 zeros.
                    br.BaseStream.Position = m * SECTOR_SIZE+FWADD;            
                    sendbuffer = br.ReadBytes(n);                                  
                    SendPort.Write(sendbuffer, 0, n);
                    sendbuffer = new byte[SECTOR_SIZE - n];
                    SendPort.Write(sendbuffer, 0, SECTOR_SIZE - n);
                
                    // RX_State is not cleared before this wait, so an "OK" left over from the last
                    // full sector can satisfy it at once.
                    Overtime = 0;
                    while (RX_State == false)
                    {
                        Thread.Sleep(10);
                        Overtime++;
                        if (Overtime == 500)
                        {                       
                            SendPort.Close();
                            SendPort.Dispose();
                            UpDateBtn.Text = "Update";
                            MessageBox.Show("update failes");                            
                            return;
                        }
                    }
                  
           CboxPortName.Enabled = true;
           CboxBaudRate.Enabled = true;                  
           br.Close();
           br = null;
           progressBar1.Value = 100;
           UpDateBtn.Text = "Update";            
           if (SendPort != null)
           {
               SendPort.Close();
               SendPort = null;
           }
        }


        //发送固件
        private void UpFirmware()
        { 
            if (serialPort != null)
            {               
                UpDateBtn.Text = "Stop";
                int length = 0;               
                BinaryReader br = null;
                byte[] sendbuffer = new byte[0];
                try
                {
                    fs = new FileStream(UpdateFileName, FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(fs);
                    length = (int)br.BaseStream.Length;

                }
                catch (Exception ex)
                {
                    CloseSerialPort();
                    return;
                }
                // The file must be longer than 2048 bytes. A file of 2048 bytes or less ends the
                // upload quietly and closes the port.
                if ((length > FWADD) && (length > SECTOR_SIZE))
                {
                    length -= FWADD;
                }
                else
                {
                    br.Close();
                    CloseSerialPort();
                    UpDateBtn.Text = "Update";
                    return;
                }

                // For example, 10000 bytes gives 4 full sectors and a 1808-byte remainder.
                int totalSectorCount = length / SECTOR_SIZE;
                int LSectorSize = length % SECTOR_SIZE;
                // The reset command goes out at the current connection's rate. After 1 s the port
                // is closed and reopened at the fixed rate of 115200.
                byte[] cmddata = new byte[] { 72, 68, 43, 82, 69, 83, 69, 84, 13 };//"HD+RESET\r"
                serialPort.Write(cmddata, 0, cmddata.Length);
                Thread.Sleep(1000);
                CloseSerialPort();
                try
                {
                    string PortName = CboxPortName.SelectedItem.ToString();
                    serialPort = new SerialPort(PortName, 115200, Parity.None, 8, StopBits.One);
                    serialPort.Open();
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                }
                catch (Exception e)
                {
                    CloseSerialPort();
                    return;
                }
                UP_State = false;
                cmddata = new byte[] { 100, 68 };//d D
                // The 50 ms read timeout keeps each probe pass short. A missing reply throws
                // TimeoutException, which is swallowed so the loop sends another 'd', up to 100
                // passes (about 11 s).
                serialPort.ReadTimeout = 50;
                int Overtime = 0;
                while (true)
                {
                    if (serialPort.ReadTimeout == 0)
                    {
                        while (true)
                        {
                            Thread.Sleep(10000);
                        }
                    }

                    try
                    {
                        // Both buffers are cleared before each probe so an old byte is not taken
                        // as the device's answer.
                        serialPort.DiscardInBuffer();
                        serialPort.DiscardOutBuffer();
                        serialPort.Write(cmddata, 0, 1);
                    }
                    catch { }
                    try
                    {
                        var recv = new byte[3];
                        // Waits 60 ms, then reads up to 3 bytes with the 50 ms timeout. Read may
                        // return fewer bytes than requested.
                        Thread.Sleep(60);
                        serialPort.Read(recv, 0, 3);
                        // One match of 'F' in the first byte or 'W' in the second is enough to
                        // leave the probe loop.
                        if (recv[0] == 'F' || 'W' == recv[1])
                        {
                            break;
                        }
                    }
                    catch
                    {
                    }
                    Overtime++;
                    if (Overtime == 100)
                    {
                        br.Close();
                        CloseSerialPort();
                        UpDateBtn.Text = "Update";
                        MessageBox.Show("Connection timeout.");
                        return;
                    }
                }
                // A one-second pause after the probe answer, before the length is sent.
                Thread.Sleep(1000);

                // Value sent is the length padded to whole sectors plus 6. For 10000 bytes: 10000
                // + 240 + 6 = 10246 (0x2806), sent below as 00 00 28 06. A length that is an exact
                // multiple of 2048 adds one whole extra zero sector, for example 4096 gives 4096 +
                // 2048 + 6.
                byte[] filelength = BitConverter.GetBytes(length + (SECTOR_SIZE - LSectorSize) + 6);
                byte[] LeftLength = new byte[4];
                LeftLength[0] = filelength[3];
                LeftLength[1] = filelength[2];
                LeftLength[2] = filelength[1];
                LeftLength[3] = filelength[0];

                RX_State = false;
                // Each acknowledgement may take up to 10 s. A longer wait makes Read throw
                // TimeoutException, which leads to the "Connection timeout." message.
                serialPort.ReadTimeout = 10000;//ms
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                serialPort.Write(LeftLength, 0, LeftLength.Length);

                try
                {
                    Thread.Sleep(100);
                    var recv = new byte[3];
                    serialPort.Read(recv, 0, 3);
                    // Each stage must be acknowledged with the exact three bytes "OK\r". Any other
                    // reply or a timeout ends the upload and closes the file and the port.
                    if (recv[0] != 'O' || recv[1] != 'K' || recv[2] != 13)
                    {
                        br.Close();
                        CloseSerialPort();
                        UpDateBtn.Text = "Update";
                        return;
                    }
                }
                catch (Exception e1)
                {
                    br.Close();
                    CloseSerialPort();
                    UpDateBtn.Text = "Update";
                    MessageBox.Show("Connection timeout.");
                    return;
                }

                // A double step keeps rounding from adding up. Three sectors give 33.3 each and
                // the bar shows 33 and 66, with 100 set after the tail.
                double step = 100.0 / totalSectorCount;
                double value = 0;
                progressBar1.Value = (int)value;

                for (int i = 0; i < totalSectorCount; i++)
                {
                    // Full sector i is read from offset i × 2048 + FWADD and sent in one write
                    // before waiting for its "OK\r".
                    br.BaseStream.Position = i * SECTOR_SIZE + FWADD;
                    sendbuffer = br.ReadBytes(SECTOR_SIZE);
                    RX_State = false;
                    serialPort.DiscardInBuffer();
                    serialPort.DiscardOutBuffer();
                    serialPort.Write(sendbuffer, 0, SECTOR_SIZE);
                    value += step;
                    progressBar1.Value = (int)value;
                    try
                    {
                        // A short pause before reading. Read then blocks up to the 10 s timeout
                        // until data arrives.
                        Thread.Sleep(100);
                        var recv = new byte[3];
                        serialPort.Read(recv, 0, 3);
                        if (recv[0] != 'O' || recv[1] != 'K' || recv[2] != 13)
                        {
                            br.Close();
                            CloseSerialPort();
                            UpDateBtn.Text = "Update";
                            MessageBox.Show("Connection timeout.");
                            return;
                        }
                    }
                    catch (Exception e1)
                    {
                        br.Close();
                        CloseSerialPort();
                        UpDateBtn.Text = "Update";
                        MessageBox.Show("Connection timeout.");
                        return;
                    }
                }
                // The tail is the remaining bytes plus enough zeros to fill one sector, sent in
                // two writes with one acknowledgement. For 10000 bytes that is 1808 data bytes and
                // 240 zeros.
                br.BaseStream.Position = totalSectorCount * SECTOR_SIZE + FWADD;
                sendbuffer = br.ReadBytes(LSectorSize);
                
                serialPort.DiscardInBuffer();
                serialPort.DiscardOutBuffer();
                
                serialPort.Write(sendbuffer, 0, LSectorSize);
                
                sendbuffer = new byte[SECTOR_SIZE - LSectorSize];
                RX_State = false;
                
                serialPort.Write(sendbuffer, 0, SECTOR_SIZE - LSectorSize);
                try
                {
                    Thread.Sleep(100);
                    var recv = new byte[3];
                    serialPort.Read(recv, 0, 3);
                    if (recv[0] != 'O' || recv[1] != 'K' || recv[2] != 13)
                    {
                        br.Close();
                        CloseSerialPort();
                        UpDateBtn.Text = "Update";
                        MessageBox.Show("Connection timeout.");
                        return;
                    }
                }
                catch (Exception e1)
                {
                    br.Close();
                    CloseSerialPort();
                    UpDateBtn.Text = "Update";
                    MessageBox.Show("Connection timeout.");
                    return;
                }

                br.Close();
                br = null;
                progressBar1.Value = 100;
                UpDateBtn.Text = "Update";
                if (cbLanguage.Checked)
                {
                    MessageBox.Show("Update is successful.");
                }
                else
                { MessageBox.Show("Update erfolgreich."); }
                
                // After success the main port is closed and the port controls are unlocked, so the
                // user must reconnect.
                CloseSerialPort(); thread.Abort();
            }
        }


      
        /// <summary>
        /// Reads up to ReadBufferSize bytes into a new buffer and looks only at the first three.
        /// "OK\r" sets RX_State and "FW\r" sets UP_State for the waiting upload code. Then the rest
        /// of the input is discarded. A reply is recognised only if its first three bytes are in
        /// the buffer when this event reads.
        /// </summary>
        private void SendPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {          
            int LengthTemp = SendPort.ReadBufferSize;
            byte[] ReceTemp = new byte[LengthTemp];    
            SendPort.Read(ReceTemp, 0, LengthTemp);
            if (ReceTemp[0] == 'O' && ReceTemp[1] == 'K' && ReceTemp[2] == 13)
            {
                RX_State = true;
            }
            else if (ReceTemp[0] == 'F' && ReceTemp[1] == 'W' && ReceTemp[2] == 13)
            {                
                UP_State = true;
            }
            SendPort.DiscardInBuffer();                                    
        }


        /// <summary>
        /// VGAbox and HDMIbox clear each other so at most one is ticked. Only ticking a box clears
        /// the other, so the box just ticked stays ticked.
        /// </summary>
        private void VGAbox_CheckedChanged(object sender, EventArgs e)
        {
            // Called when either box changes. Unticking does nothing, so both boxes may be clear,
            // which selects the firmware upload.
            if (VGAbox.Checked)
                HDMIbox.Checked = false;
        }

        private void HDMIbox_CheckedChanged(object sender, EventArgs e)
        {
            if (HDMIbox.Checked)
                VGAbox.Checked = false;
        }


        /// <summary>
        /// Joins two arrays into a new one, a first. For example, 9 command bytes followed by a
        /// 128-byte EDID gives 137 bytes.
        /// </summary>
        public static byte[] copyData(byte[] a, byte[] b)
        {
            byte[] buffer = new byte[a.Length + b.Length];
            a.CopyTo(buffer, 0);
            b.CopyTo(buffer, a.Length);
            return buffer;
        }

        /// <summary>
        /// Closes and forgets the main port, then unlocks the port controls through Invoke. It is
        /// called from the upload thread, and Invoke runs each change on the UI thread.
        /// </summary>
        private void CloseSerialPort()
        {
            if (serialPort != null)
            {
                serialPort.Close();
                serialPort.Dispose();
                serialPort = null;
                CboxBaudRate.Invoke((MethodInvoker)(() =>
                {
                    CboxBaudRate.Enabled = true;
                }));
                CboxPortName.Invoke((MethodInvoker)(() =>
                {
                    CboxPortName.Enabled = true;
                }));
                btnSportSwi.Invoke((MethodInvoker)(() =>
                {
                    btnSportSwi.Enabled = true;
                    
                }));
          
            }
        }


        private void CboxBaudRate_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Switches every visible label between English (ticked) and German. The port button text
        /// depends on whether serialPort is null. The delay list is swapped as well.
        /// </summary>
        private void cbLanguage_CheckedChanged(object sender, EventArgs e)
        {
            string s1 = cbbDelayTime.SelectedText.Replace("1 Minute","1 Minuten");
            if ( cbLanguage.Checked )
            {
          
                groupBox4.Text = "PC Serial Port Settings";
                label11.Text = "PortName";
                label12.Text = "Baud Rate  ";
                
                if (serialPort != null)
                {
                    btnSportSwi.Text = "Close";
                }
                else { btnSportSwi.Text = "Open"; }
                groupBox1.Text = "Display Control Commands";
                checkBox1.Text = "Display and Enter Commands in Hex";
                checkBox5.Text = "Automatic";
                cbEdidVGA.Text = "VGA Internal Edid";
                cbEdidHDMI.Text = "HDMI Internal Edid";
                label1.Text = "Video Detect";
                label2.Text = "Video Undetect";
                label8.Text = "No Input Signal Delay";
                label9.Text = "Display Baud Rate";
                cbEnableAllAutomated.Text = "Enable All Automated Display Functions (RS232)";
                cbAnalyseReturnCode.Text  = "Analyse Return Code from Receiver" ;
                btnProgram.Text = "Program";
                BtnRead.Text = "Read";
                groupBox3.Text = "Switcher Commands";
                groupBox5.Text = "Update EDID And Firmware";
                BrowseBtn.Text = "Browse";
                UpDateBtn.Text = "Update";
                label6.Text = "Update Progress";
                fileToolStripMenuItem.Text = "File";
                openToolStripMenuItem.Text = "Open";
                saveToolStripMenuItem.Text = "Save";
                exitToolStripMenuItem.Text = "Exit";
                resetToolStripMenuItem.Text = "Reset";
                // Both delay lists carry the same value codes, so BindData2Write sends the same
                // delay code in either language.
                cbbDelayTime.DataSource = delayListEnglish;
            }
            else
            {
                groupBox4.Text = "RS232 Einstellungen";
                label11.Text = "Port";
                label12.Text = "Baudrate";
                lbVersion.Text = "Version";
                if (serialPort != null)
                {
                    btnSportSwi.Text = "Trennen";
                }
                else { btnSportSwi.Text = "Verbinden"; }
                groupBox1.Text = "Steuerbefehle für Anzeigegerät";
                checkBox1.Text = "Befehle in HEX eingeben und anzeigen";
                checkBox5.Text = "Automatik";
                cbEdidVGA.Text = "EDID (VGA) intern";
                cbEdidHDMI.Text = "EDID (HDMI) intern";
                label1.Text = "Videosignal erkannt";
                label2.Text = "kein Videosignal erkannt";
                label8.Text = "Ausschaltverzögerung";
                label9.Text = "Baudrate";
                cbEnableAllAutomated.Text = "Autom. Anzeige-Steuerung aktiviert (RS232)";
                cbAnalyseReturnCode.Text = "Return-Code vom Empfänger auswerten";
                btnProgram.Text = "Schreiben";
                BtnRead.Text = "Lesen";
                groupBox3.Text = "Quellenwahl";
                groupBox5.Text = "Interne EDID und Firmware aktualisieren";
                BrowseBtn.Text = "Öffnen …";
                UpDateBtn.Text = "Update";
                label6.Text = "Fortschritt";
                fileToolStripMenuItem.Text = "Datei";
                openToolStripMenuItem.Text = "Öffnen";
                saveToolStripMenuItem.Text = "Speichern";
                exitToolStripMenuItem.Text = "Schließen";
                resetToolStripMenuItem.Text = "Reset";
                cbbDelayTime.DataSource = delayListGerman;
            }
           
        }

        /// <summary>
        /// Ticking sends the automatic-mode command and unticking sends the manual one, each only
        /// while connected. The handler also runs when a mode reply from the device changes the
        /// box. In that case the mode is written back to the device.
        /// </summary>
        private void checkBox5_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox5.Checked )
            {
                if (serialPort != null)
                {
                   // Exactly 6 bytes of AutoModeSet's result are written.
                   serialPort.Write(OrderClass.AutoModeSet(true), 0, 6);                
                }
            }
            else
            {
                if (serialPort != null)
                {
                    serialPort.Write(OrderClass.AutoModeSet(false), 0, 6);                   
                }               
            }     
        }

        private void cbEnableAllAutomated_CheckedChanged(object sender, EventArgs e)
        {
      
        }

        /// <summary>
        /// Fires once, one second after connecting. It stops itself and asks the device for its
        /// mode, and the '^' reply sets checkBox5. Any exception, for example when the port was
        /// closed within that second, is ignored.
        /// </summary>
        private void timer2_Tick(object sender, EventArgs e)
        {
            try
            {
            timer2.Stop();
         serialPort.Write(OrderClass.AutoModeCheck(), 0, OrderClass.AutoModeCheck().Length); 
            }
            catch
            { }
        }
    }
}
