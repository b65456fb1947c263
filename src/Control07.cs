/*
 * Binds a controller's settings object to the page's controls, in both directions. SetData fills
 * the controls from a BarsParameters; its type byte decides whether discrete input 6 and the RS232
 * priority group can be used. GetData copies the controls back, validates them, and returns true
 * when a check fails. The serial settings live in the spd and sum bytes. The combo handler
 * re-encodes them whenever a serial combo changes, and GetData stores them as decimal strings.
 * Each discrete input's code, contact mode and SMS text are packed into one tab-separated string
 * per input in param.DInput.
 */
using System;
using System.Windows.Forms;

namespace GPRSSetupV2
{
    public partial class Control07 : UserControl
    {
        /// <summary>
        /// Encoded serial byte: the low nibble is the speed list index, bits 4–5 hold the parity,
        /// and bit 6 (0x40) selects two stop bits.
        /// </summary>
        public byte spd;
        /// <summary>
        /// Bit 0 set means RS485 (comboRS index 1); cleared means RS232.
        /// </summary>
        public byte sum;
        /// <summary>
        /// SMS texts indexed by input number 0–7; only entries 6 and 7 can be edited on this page.
        /// </summary>
        public string[] sms = new string[8];
        private int comboRTS;

        /// <summary>
        /// The sms entries start as empty strings rather than null, because they are trimmed and
        /// compared before SetData may ever run.
        /// </summary>
        public Control07()
        {
            InitializeComponent();
            for(int i = 0; i < 8; i++)
            {
                this.sms[i] = "";
            }
            // The Validating handler only shows or clears the error icon. It never sets e.Cancel,
            // so focus can always leave the box.
            this.SerNumtexBox.Validating += new System.ComponentModel.CancelEventHandler(this.SerNumtexBoxValidating);
            this.SerNumtexBox.KeyPress += new KeyPressEventHandler(this.SerNumtexBox_KeyPress);
            
        }
        private void SerNumtexBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Int64.Parse(this.SerNumtexBox.Text);
                errorProvider1.SetError(SerNumtexBox, "");
            }
            catch (Exception)
            {
                errorProvider1.SetError(SerNumtexBox, "Должно быть число.");
            }
        }

        /// <summary>
        /// Marks the serial-number box as invalid when the key is not a digit, control or
        /// punctuation character. It never sets e.Handled, so the key is still inserted.
        /// </summary>
        public void digitonly(KeyPressEventArgs e)
        {
            try
            {
                if (!Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar) && !Char.IsPunctuation(e.KeyChar))
                {
                    errorProvider1.SetError(SerNumtexBox, "Должно быть число.");
                    
                }
                else
                {
                    try
                    {
                        // KeyPress is raised before the character is inserted, so this parses the
                        // text as it was before the current key.
                        Int64.Parse(this.SerNumtexBox.Text);
                        errorProvider1.SetError(SerNumtexBox, "");
                    }
                    catch (Exception)
                    {
						errorProvider1.SetError(SerNumtexBox, "Должно быть число.");

                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Same dialog logic as checkBox6_Click and checkBox7_Click, keyed by the digit in the
        /// sender's name.
        /// </summary>
        private void checkBoxSMS_Click( object sender, EventArgs e )
        {
            CheckBox cb = (CheckBox)sender;
            // The ninth character of the checkbox name is the input number:
            // "checkBox7".Substring(8,1) gives "7".
            int number = int.Parse(cb.Name.Substring(8,1));

            SMSForm smsform = new SMSForm("Текст SMS");
            smsform.textBox1.Text = this.sms[number];

            if (smsform.ShowDialog() == DialogResult.OK)
                this.sms[number] = smsform.textBox1.Text;
            smsform.Dispose();

            // The click has already toggled Checked, so it is set again here: checked exactly when
            // a non-empty text is stored.
            if (this.sms[number] == string.Empty)
                cb.Checked = false;
            else
                cb.Checked = true;
        }
        /// <summary>
        /// Unpacks each DInput entry of the form "code\tmode\ttext" into din, OnOff and sms, and
        /// mirrors the texts into this.sms. For example, "12\t1\tAlarm" yields din "12", OnOff 1
        /// and sms "Alarm".
        /// </summary>
        private void CheckCodsControls(BarsParameters param)
        {
            for (int i = 0; i < 8; i++)
            {
                string[] s = param.DInput[i].Split('\t');
                int j = 0;
                param.din[i] = s[j++].Trim();
                // A shorter entry such as "12" leaves OnOff[i] unchanged and gives an empty SMS
                // text.
                if (j < s.Length)
                    param.OnOff[i] = byte.Parse(s[j++]);
                if (j < s.Length)
                    param.sms[i] = s[j].Trim();
                else
                    param.sms[i] = "";
                this.sms[i] = param.sms[i];
            }    
        }
        /// <summary>
        /// Reads din, sms and OnOff, so it must run after CheckCodsControls has filled them.
        /// </summary>
        private void CheckSMSControls(BarsParameters param)
        {
            textIn6.Text = param.din[6];
            if (string.IsNullOrEmpty(param.sms[6]))
                checkBox6.Checked = false;
            else
                checkBox6.Checked = true;
            checkOn6.Checked = (param.OnOff[6] > 0);
            textIn7.Text = param.din[7];
            if (string.IsNullOrEmpty(param.sms[7]))
                checkBox7.Checked = false;
            else
                checkBox7.Checked = true;
            checkOn7.Checked = (param.OnOff[7] > 0);
        }
        /// <summary>
        /// Rebuilds param.DInput from the controls: inputs 0–5 are reset to code "0", and input 6
        /// is kept only for type 0x09. Returns true when any input has both a non-zero code and a
        /// non-empty SMS text.
        /// </summary>
        private bool CheckControlsSMS(byte type, BarsParameters param)
        {
            bool bCheckDinCodNC = false;
            for( int i = 0; i < 6; i++)
            {
                param.din[i] = "0";
                param.OnOff[i] = 0;
                param.sms[i] = "";
            }
            if (type == 0x09)
            {
                param.din[6] = this.textIn6.Text;
                param.OnOff[6] = (byte)(this.checkOn6.Checked ? 0x01 : 0x00);
                param.sms[6] = this.sms[6];
            }
            else
            {
                param.din[6] = "0";
                param.OnOff[6] = 0x00;
                param.sms[6] = "";
            }
            param.din[7] = this.textIn7.Text;
            param.OnOff[7] = (byte)(this.checkOn7.Checked ? 0x01 : 0x00);
            param.sms[7] = this.sms[7];
            for (int i = 0; i < 8; i++)
            {
                // The text is dropped when the code is "0". Code "5", mode 1 and text "Door" give
                // "5\t1\tDoor"; code "0" gives "0\t0\t".
                param.DInput[i] = param.din[i] + "\t" + param.OnOff[i].ToString() + "\t" + ("0" == param.din[i].Trim() ? "" : param.sms[i].Trim());
                if (!("" == param.sms[i].Trim() || "0" == param.din[i].Trim()))
                    bCheckDinCodNC = true;
            }
            return bCheckDinCodNC;
        }
        /// <summary>
        /// Decodes the stored bytes into the combo selections. Each SelectedIndex change fires
        /// comboRS_SelectionChangeCommitted, which recomputes spd and sum from the combos. The raw
        /// values assigned at the top survive only if no index changes.
        /// </summary>
        private void CheckSerialInterface(byte b_spd, byte b_sum)
        {
            spd = b_spd;
            sum = b_sum;

            if ((b_sum & 0x01) == 0x01)    
            { 
                this.comboRS.SelectedIndex = 1;
            }
            else
            {
                this.comboRS.SelectedIndex = 0;
            }
            this.comboSpeed.SelectedIndex = b_spd & 0x0F;
            if((b_spd & 0x30) != 0)
            {
                // The parity field 2 maps to index 1 ("even") and 3 to index 2 ("odd"). For
                // example, 0x63 gives (0x63/16)&3 = 2, so index 1; field value 1 gives index 0.
                this.comboParity.SelectedIndex = ((b_spd / 16) & 0x03) - 1;  
            }
            else 
            {
                this.comboParity.SelectedIndex = 0 ;
            }

            // Bit 0x40 selects two stop bits (index 1); otherwise one stop bit (index 0).
            if ((b_spd & 0x40) == 0x40)
            {
                this.comboStop.SelectedIndex = 1;
            }
            else
            {
                this.comboStop.SelectedIndex = 0;
            }
            return;
        }
        /// <summary>
        /// Inverse of CheckSerialInterface. Speed index 3 with even parity and two stop bits gives
        /// 3 + 0x40 + (1+1)*0x10 = 0x63.
        /// </summary>
        private void comboRS_SelectionChangeCommitted( object sender, EventArgs e)
        {
            sum = 0;
            if (this.comboRS.SelectedIndex == 1)
                sum++;
            spd = (byte)this.comboSpeed.SelectedIndex;
            if (this.comboStop.SelectedIndex == 1)
                spd += 0x40;
            if (this.comboParity.SelectedIndex != 0)
                spd += (byte)((this.comboParity.SelectedIndex + 1) * 0x10);
        }

        /// <summary>
        /// Loads every control from param. The type byte gates input 6 (0x09 only) and the RS232
        /// priority group (0x08 only).
        /// </summary>
        public void SetData(byte type,BarsParameters param)
        {
            textIn6.Enabled = false;
            checkBox6.Enabled = false;
            checkOn6.Enabled = false;
            label9.Enabled = false;
            if (type == 0x09)
            {
                textIn6.Enabled = true;
                checkBox6.Enabled = true;
                checkOn6.Enabled = true;
                label9.Enabled = true;
            }
            textIn7.Enabled = true;
            checkBox7.Enabled = true;
            checkOn7.Enabled = true;

            // Speed and Summator must be decimal strings of 0–255, otherwise byte.Parse throws out
            // of SetData.
            CheckSerialInterface(byte.Parse(param.Speed), byte.Parse(param.Summator));
            // Order matters: CheckCodsControls fills din, OnOff and sms, which CheckSMSControls
            // then reads.
            CheckCodsControls(param);
            CheckSMSControls(param);
            // Enables or disables the priority group and resets the radio buttons. The second
            // switch below then applies the stored BPP value.
            switch (type)
            {
                case 8:
                    GroupRS_R.Enabled = true;                
                    radioButton1.Checked = true;
                    radioButton2.Checked = false;
                    break;
                default:
                    GroupRS_R.Enabled = false;
                    radioButton1.Checked = true;
                    radioButton2.Checked = false; 
                    break;
                
            }
            txtIPServ1.Enabled = true;
            txtPortServ1.Enabled = true;
            label1.Enabled = true;
            txtWaitPacket2.Enabled = true;
            CHgroupBox2.Enabled = true;
            txtDispTel2.Enabled = true;
            txtDispTel1.Enabled = true;
            txtReconnectionTimeout.Enabled = true;//Тайм аут переподключения
            txtUpH.Enabled = true;
            txtUpM.Enabled = true;
            txtDnH.Enabled = true;
            txtDnM.Enabled = true;
            checkGPRS.Enabled = true;
            checkSMS.Enabled = true;
            txtConOff.Enabled = true;

            txtBarsName.Text = param.DataPointName;
            txtAPN.Text = param.APName;
            txtPSW.Text = param.APPsw;
            txtIPServ1.Text = param.ServerAddr1;
            txtPortServ1.Text = param.ServerPort1;
            txtIPServ2.Text = param.ServerAddr2;
            txtPortServ2.Text = param.ServerPort2;
            txtReconnectionTimeout.Text = param.ReconnectionTimeout;
            txtTransparentTimeout.Text = param.TransparentTimeout;
            txtDispTel1.Text = param.TelefonDisp1;
            txtDispTel2.Text = param.TelefonDisp2;
            txtUpH.Text = param.WakeUpHour;
            txtUpM.Text = param.WakeUpMinute;
            txtDnH.Text = param.DownHour;
            txtDnM.Text = param.DownMinute;
            txtConOff.Text = param.CON_OFF;
            txtWaitPacket1.Text = param.WaitPacket;
            txtWaitPacket2.Text = param.WaitPacket2;

            if (param.GPRS_ON == 1)
                checkGPRS.Checked = true;
            else
                checkGPRS.Checked = false;
            if (param.SMS_ON == 1)
                checkSMS.Checked = true;
            else
                checkSMS.Checked = false;
            if (param.Rem_Ch1 == 1)
                checkRem1.Checked = true;
            else
                checkRem1.Checked = false;
            if (param.Rem_Ch2 == 1)
                checkRem2.Checked = true;
            else
                checkRem2.Checked = false;
            txtAllOK.Text = param.ALL_OK;
            SerNumtexBox.Text = param.Bsn;
            // Setting checkGPRS.Checked raises CheckedChanged only when the value changes, so the
            // CSD group state is set explicitly here.
            this.CSDgroup.Enabled = !this.checkGPRS.Checked;
            switch (type)
            {
                // For type 0x08, BPP 0 selects the first radio button and any other value selects
                // the second.
                case 0x08:
                    if (param.BPP == 0x00)
                    {
                        radioButton1.Checked = true;
                        radioButton2.Checked = false;
                    }
                    else
                    {
                        radioButton1.Checked = false;
                        radioButton2.Checked = true;
                    }
                    break;
                default:
                    radioButton1.Checked = true;
                    radioButton2.Checked = false;
                    break;
            }
        }
        //Запись настроек
        public bool GetData(byte type,BarsParameters param)
        {
            // This local is never set, so on success GetData returns false. It returns true only
            // after a validation message. Fields written before a failed check stay updated in
            // param.
            bool bCheckDinCodNC = false;
            // True when some input carries an SMS text. It enables the stricter phone-number
            // format check below.
            bool bErrorChek = CheckControlsSMS(type, param);
            param.DataPointName =  this.txtBarsName.Text.Trim();
            param.APName = this.txtAPN.Text.Trim();
            param.APPsw = this.txtPSW.Text.Trim();
            param.ServerAddr1 =  this.txtIPServ1.Text.Trim();
            param.ServerPort1 = this.txtPortServ1.Text.Trim();
            param.ServerAddr2 = this.txtIPServ2.Text.Trim();
            param.ServerPort2 = this.txtPortServ2.Text.Trim();
            param.ReconnectionTimeout = this.txtReconnectionTimeout.Text.Trim();
            param.TransparentTimeout = this.txtTransparentTimeout.Text.Trim();
            param.TelefonDisp1 = this.txtDispTel1.Text.Trim();
            param.TelefonDisp2 = this.txtDispTel2.Text.Trim();
            
            param.CON_OFF = this.txtConOff.Text.Trim();
            int Conof;
            try
            {
                // Accepts 0–1440 minutes. A non-numeric or overflowing value throws and is
                // reported by the same message.
                Conof = Int32.Parse(param.CON_OFF);
                if (Conof < 0 || (Conof > 1440))
                {
                    MessageBox.Show("Введите целое число минут 0 - 1440 в параметре СМС уведомления \"Нет соединения\"! 0 - отключить", "Внимание!");
                    return true;
                }
            }
            catch
            {
                MessageBox.Show("Введите целое число минут 0 - 1440 в параметре СМС уведомления \"Нет соединения\"! 0 - отключить", "Внимание!");
                return true;
            }
                
            // Empty numbers are allowed. Int64.Parse accepts a leading '+', so "+79161234567"
            // passes this step.
            try
            {
                if(!("" == param.TelefonDisp1))
                    Int64.Parse(param.TelefonDisp1);
                if (!("" == param.TelefonDisp2))
                    Int64.Parse(param.TelefonDisp2);
            }
            catch 
            { 
                MessageBox.Show("Проверьте правильность номеров телефонов!", "Внимание!");
                return true;
            }


            if (bErrorChek)
            {
                // With SMS inputs in use, each non-empty phone must be 12–13 characters and
                // contain "+7". For example, "+79161234567" has length 12 and passes.
                if ((param.TelefonDisp1.Length != 0 && (param.TelefonDisp1.Length < 12 || param.TelefonDisp1.Length > 13 || !param.TelefonDisp1.Contains("+7")))
                    || (param.TelefonDisp2.Length != 0 && (param.TelefonDisp2.Length < 12 || param.TelefonDisp2.Length > 13 || !param.TelefonDisp2.Contains("+7"))))
                {
                    MessageBox.Show("Проверьте правильность настроек с блоком СМС и номерами телефонов, код начинается с +7!", "Внимание!");
                    return true;
                }
            }

          
            param.WakeUpHour = this.txtUpH.Text.Trim();
            param.WakeUpMinute = this.txtUpM.Text.Trim();
            param.DownHour = this.txtDnH.Text.Trim();
            param.DownMinute = this.txtDnM.Text.Trim();
            param.WaitPacket = this.txtWaitPacket1.Text.Trim();
            param.WaitPacket2 = this.txtWaitPacket2.Text.Trim();
            if (this.checkGPRS.Checked)
                param.GPRS_ON = 0x01;
            else
                param.GPRS_ON = 0x00;
            if(this.checkSMS.Checked)
               param.SMS_ON = 0x01;
            else
               param.SMS_ON =0x00;
            if (this.checkRem1.Checked)
                param.Rem_Ch1 = 1;
            else
                param.Rem_Ch1 = 0;
            if (this.checkRem2.Checked)
                param.Rem_Ch2 = 1;
            else
                param.Rem_Ch2 = 0;
            param.ALL_OK = this.txtAllOK.Text.Trim();
            int AllOK;
            try
            {
                // Accepts 0–30 days; 0 turns the notification off.
                AllOK = Int32.Parse(param.ALL_OK);
                if (AllOK < 0 || AllOK > 30)
                {
                    MessageBox.Show("Введите целое число суток 0 - 30 в параметре СМС уведомления \"Все ОК\"! 0 - отключить", "Внимание!");
                    return true;
                }
            }
            catch
            {
                MessageBox.Show("Введите целое число суток 0 - 30 в параметре СМС уведомления \"Все ОК\"! 0 - отключить", "Внимание!");
                return true;
            }
            // BPP is taken from the radio buttons only for type 0x08; every other type stores 0.
            switch (type)
            {
                case 0x08:
                    if (radioButton2.Checked)
                        param.BPP = 0x01;
                    else
                        param.BPP = 0x00;                   
                    break;
                default:
                    param.BPP = 0x00;
                    break;
                  
            }

            // Stored as decimal strings, the same form SetData parses back with byte.Parse.
            param.Speed = spd.ToString();
            param.Summator = sum.ToString();

            string str = this.SerNumtexBox.Text;
            if (string.IsNullOrEmpty(str))
            {
                MessageBox.Show("Проверьте правильность заводского номера.\nНомер должен состоять только из цифр.", "Внимание!" );
                return true;
            }
            try
            {
                // Round-tripping through Int64 normalises the number, so "000123" is stored as
                // "123".
                long bsn = Int64.Parse(str);
                param.Bsn = bsn.ToString();
            }
            catch
            {
                MessageBox.Show("Проверьте правильность заводского номера.\nНомер должен состоять только из цифр.", "Внимание!" );
                return true;
            }
            return bCheckDinCodNC;
        }

        private void SerNumtexBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            digitonly(e);
        }


        /// <summary>
        /// With GPRS off, the CSD group is enabled and, in both channel boxes, only the phone label
        /// and phone box stay usable. With GPRS on, everything in the channel boxes is enabled and
        /// the CSD group is disabled.
        /// </summary>
        private void checkGPRS_CheckedChanged(object sender, EventArgs e)
        {
            CSDgroup.Enabled = !checkGPRS.Checked;
            GPRSgroup.Enabled = checkGPRS.Checked;
            foreach (Control c in CHgroupBox1.Controls)
            {
                if (!checkGPRS.Checked)
                {
                    if (c.Name == "labelDispTel1" || c.Name == "txtDispTel1")
                    {
                        c.Enabled = true;
                    }
                    else c.Enabled = false;
                }
                else c.Enabled = true;
            }
            foreach (Control c in CHgroupBox2.Controls)
            {
                if (!checkGPRS.Checked)
                {
                    if (c.Name == "labelDispTel2" || c.Name == "txtDispTel2")
                    {
                        c.Enabled = true;
                    }
                    else c.Enabled = false;
                }
                else c.Enabled = true;
            }
            
        }

        private void checkBox7_Click(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Gives 7 for "checkBox7", so this edits sms[7], the text GetData packs into input 7.
            int number = int.Parse(cb.Name.Substring(8,1));

            SMSForm smsform = new SMSForm("Текст SMS");
            smsform.textBox1.Text = this.sms[number];

            // Cancelling the dialog keeps the previous text.
            if (smsform.ShowDialog() == DialogResult.OK)
                this.sms[number] = smsform.textBox1.Text;
            smsform.Dispose();

            if (this.sms[number] == string.Empty)
                cb.Checked = false;
            else
                cb.Checked = true;
        }

        private void checkBox6_Click(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // Gives 6 for "checkBox6". GetData stores sms[6] only for type 0x09.
            int number = int.Parse(cb.Name.Substring(8,1));

            SMSForm smsform = new SMSForm("Текст SMS");
            smsform.textBox1.Text = this.sms[number];

            if (smsform.ShowDialog() == DialogResult.OK)
                this.sms[number] = smsform.textBox1.Text;
            smsform.Dispose();
            if (this.sms[number] == string.Empty)
                cb.Checked = false;
            else
                cb.Checked = true;
        }
    }
}
