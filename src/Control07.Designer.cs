namespace GPRSSetupV2
{
    partial class Control07
    {
        /// <summary> 
        /// Требуемая переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtReconnectionTimeout = new System.Windows.Forms.TextBox();
            this.txtAllOK = new System.Windows.Forms.TextBox();
            this.txtTransparentTimeout = new System.Windows.Forms.TextBox();
            this.txtConOff = new System.Windows.Forms.TextBox();
            this.txtDnM = new System.Windows.Forms.TextBox();
            this.txtDnH = new System.Windows.Forms.TextBox();
            this.txtUpM = new System.Windows.Forms.TextBox();
            this.txtUpH = new System.Windows.Forms.TextBox();
            this.checkOn6 = new System.Windows.Forms.CheckBox();
            this.checkBox6 = new System.Windows.Forms.CheckBox();
            this.textIn6 = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.checkOn7 = new System.Windows.Forms.CheckBox();
            this.checkBox7 = new System.Windows.Forms.CheckBox();
            this.textIn7 = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.checkGPRS = new System.Windows.Forms.CheckBox();
            this.checkSMS = new System.Windows.Forms.CheckBox();
            this.SerNumtexBox = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtBarsName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider( this.components );
            this.GPRSgroup = new System.Windows.Forms.GroupBox();
            this.txtPSW = new System.Windows.Forms.TextBox();
            this.txtAPN = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.CSDgroup = new System.Windows.Forms.GroupBox();
            this.comboParity = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.comboStop = new System.Windows.Forms.ComboBox();
            this.label17 = new System.Windows.Forms.Label();
            this.comboSpeed = new System.Windows.Forms.ComboBox();
            this.comboRS = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.CHgroupBox1 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.txtWaitPacket1 = new System.Windows.Forms.TextBox();
            this.txtDispTel1 = new System.Windows.Forms.TextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.checkRem1 = new System.Windows.Forms.CheckBox();
            this.labelDispTel1 = new System.Windows.Forms.Label();
            this.txtPortServ1 = new System.Windows.Forms.TextBox();
            this.txtIPServ1 = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.CHgroupBox2 = new System.Windows.Forms.GroupBox();
            this.label19 = new System.Windows.Forms.Label();
            this.txtWaitPacket2 = new System.Windows.Forms.TextBox();
            this.txtDispTel2 = new System.Windows.Forms.TextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.checkRem2 = new System.Windows.Forms.CheckBox();
            this.labelDispTel2 = new System.Windows.Forms.Label();
            this.txtPortServ2 = new System.Windows.Forms.TextBox();
            this.txtIPServ2 = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.toolTip2 = new System.Windows.Forms.ToolTip( this.components );
            this.GroupRS_R = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.errorProvider1 ) ).BeginInit();
            this.GPRSgroup.SuspendLayout();
            this.CSDgroup.SuspendLayout();
            this.CHgroupBox1.SuspendLayout();
            this.CHgroupBox2.SuspendLayout();
            this.GroupRS_R.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add( this.txtReconnectionTimeout );
            this.groupBox1.Controls.Add( this.txtAllOK );
            this.groupBox1.Controls.Add( this.txtTransparentTimeout );
            this.groupBox1.Controls.Add( this.txtConOff );
            this.groupBox1.Controls.Add( this.txtDnM );
            this.groupBox1.Controls.Add( this.txtDnH );
            this.groupBox1.Controls.Add( this.txtUpM );
            this.groupBox1.Controls.Add( this.txtUpH );
            this.groupBox1.Controls.Add( this.checkOn6 );
            this.groupBox1.Controls.Add( this.checkBox6 );
            this.groupBox1.Controls.Add( this.textIn6 );
            this.groupBox1.Controls.Add( this.label9 );
            this.groupBox1.Controls.Add( this.checkOn7 );
            this.groupBox1.Controls.Add( this.checkBox7 );
            this.groupBox1.Controls.Add( this.textIn7 );
            this.groupBox1.Controls.Add( this.label8 );
            this.groupBox1.Controls.Add( this.label7 );
            this.groupBox1.Controls.Add( this.label6 );
            this.groupBox1.Controls.Add( this.label5 );
            this.groupBox1.Controls.Add( this.label4 );
            this.groupBox1.Controls.Add( this.label3 );
            this.groupBox1.Controls.Add( this.checkGPRS );
            this.groupBox1.Controls.Add( this.checkSMS );
            this.groupBox1.Controls.Add( this.SerNumtexBox );
            this.groupBox1.Controls.Add( this.label2 );
            this.groupBox1.Controls.Add( this.txtBarsName );
            this.groupBox1.Controls.Add( this.label1 );
            this.groupBox1.Location = new System.Drawing.Point( 4, 4 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 728, 169 );
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // txtReconnectionTimeout
            // 
            this.txtReconnectionTimeout.Location = new System.Drawing.Point( 208, 115 );
            this.txtReconnectionTimeout.MaxLength = 4;
            this.txtReconnectionTimeout.Name = "txtReconnectionTimeout";
            this.txtReconnectionTimeout.Size = new System.Drawing.Size( 50, 20 );
            this.txtReconnectionTimeout.TabIndex = 5;
            this.txtReconnectionTimeout.Text = "1";
            this.txtReconnectionTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtAllOK
            // 
            this.txtAllOK.Location = new System.Drawing.Point( 648, 97 );
            this.txtAllOK.MaxLength = 4;
            this.txtAllOK.Name = "txtAllOK";
            this.txtAllOK.Size = new System.Drawing.Size( 32, 20 );
            this.txtAllOK.TabIndex = 12;
            this.txtAllOK.Text = "0";
            this.txtAllOK.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtTransparentTimeout
            // 
            this.txtTransparentTimeout.Location = new System.Drawing.Point( 208, 93 );
            this.txtTransparentTimeout.MaxLength = 3;
            this.txtTransparentTimeout.Name = "txtTransparentTimeout";
            this.txtTransparentTimeout.Size = new System.Drawing.Size( 50, 20 );
            this.txtTransparentTimeout.TabIndex = 4;
            this.txtTransparentTimeout.Text = "60";
            this.txtTransparentTimeout.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtConOff
            // 
            this.txtConOff.Location = new System.Drawing.Point( 648, 69 );
            this.txtConOff.MaxLength = 4;
            this.txtConOff.Name = "txtConOff";
            this.txtConOff.Size = new System.Drawing.Size( 32, 20 );
            this.txtConOff.TabIndex = 11;
            this.txtConOff.Text = "0";
            this.txtConOff.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtDnM
            // 
            this.txtDnM.Location = new System.Drawing.Point( 267, 138 );
            this.txtDnM.MaxLength = 2;
            this.txtDnM.Name = "txtDnM";
            this.txtDnM.Size = new System.Drawing.Size( 25, 20 );
            this.txtDnM.TabIndex = 9;
            this.txtDnM.Text = "00";
            this.txtDnM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtDnH
            // 
            this.txtDnH.Location = new System.Drawing.Point( 225, 138 );
            this.txtDnH.MaxLength = 2;
            this.txtDnH.Name = "txtDnH";
            this.txtDnH.Size = new System.Drawing.Size( 25, 20 );
            this.txtDnH.TabIndex = 8;
            this.txtDnH.Text = "00";
            this.txtDnH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUpM
            // 
            this.txtUpM.Location = new System.Drawing.Point( 152, 138 );
            this.txtUpM.MaxLength = 2;
            this.txtUpM.Name = "txtUpM";
            this.txtUpM.Size = new System.Drawing.Size( 25, 20 );
            this.txtUpM.TabIndex = 7;
            this.txtUpM.Text = "00";
            this.txtUpM.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // txtUpH
            // 
            this.txtUpH.Location = new System.Drawing.Point( 109, 138 );
            this.txtUpH.MaxLength = 2;
            this.txtUpH.Name = "txtUpH";
            this.txtUpH.Size = new System.Drawing.Size( 25, 20 );
            this.txtUpH.TabIndex = 6;
            this.txtUpH.Text = "00";
            this.txtUpH.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkOn6
            // 
            this.checkOn6.AutoSize = true;
            this.checkOn6.Location = new System.Drawing.Point( 614, 140 );
            this.checkOn6.Name = "checkOn6";
            this.checkOn6.Size = new System.Drawing.Size( 99, 17 );
            this.checkOn6.TabIndex = 0;
            this.checkOn6.Text = "на замыкание";
            this.checkOn6.UseVisualStyleBackColor = true;
            // 
            // checkBox6
            // 
            this.checkBox6.AutoSize = true;
            this.checkBox6.Location = new System.Drawing.Point( 554, 140 );
            this.checkBox6.Name = "checkBox6";
            this.checkBox6.Size = new System.Drawing.Size( 58, 17 );
            this.checkBox6.TabIndex = 0;
            this.checkBox6.Text = "SMS 2";
            this.checkBox6.UseVisualStyleBackColor = true;
            this.checkBox6.Click += new System.EventHandler( this.checkBox6_Click );
            // 
            // textIn6
            // 
            this.textIn6.Location = new System.Drawing.Point( 523, 138 );
            this.textIn6.Name = "textIn6";
            this.textIn6.Size = new System.Drawing.Size( 22, 20 );
            this.textIn6.TabIndex = 0;
            this.textIn6.Text = "0";
            this.textIn6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point( 426, 141 );
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size( 96, 13 );
            this.label9.TabIndex = 15;
            this.label9.Text = "Вход Di 2: Код НС";
            // 
            // checkOn7
            // 
            this.checkOn7.AutoSize = true;
            this.checkOn7.Location = new System.Drawing.Point( 614, 121 );
            this.checkOn7.Name = "checkOn7";
            this.checkOn7.Size = new System.Drawing.Size( 99, 17 );
            this.checkOn7.TabIndex = 15;
            this.checkOn7.Text = "на замыкание";
            this.checkOn7.UseVisualStyleBackColor = true;
            // 
            // checkBox7
            // 
            this.checkBox7.AutoSize = true;
            this.checkBox7.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.checkBox7.Location = new System.Drawing.Point( 554, 121 );
            this.checkBox7.Name = "checkBox7";
            this.checkBox7.Size = new System.Drawing.Size( 49, 17 );
            this.checkBox7.TabIndex = 14;
            this.checkBox7.Text = "SMS";
            this.checkBox7.UseVisualStyleBackColor = true;
            this.checkBox7.Click += new System.EventHandler( this.checkBox7_Click );
            // 
            // textIn7
            // 
            this.textIn7.Location = new System.Drawing.Point( 523, 119 );
            this.textIn7.MaxLength = 3;
            this.textIn7.Name = "textIn7";
            this.textIn7.Size = new System.Drawing.Size( 22, 20 );
            this.textIn7.TabIndex = 13;
            this.textIn7.Text = "0";
            this.textIn7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point( 425, 122 );
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size( 96, 13 );
            this.label8.TabIndex = 11;
            this.label8.Text = "Вход Di:    Код НС";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point( 8, 117 );
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size( 188, 13 );
            this.label7.TabIndex = 10;
            this.label7.Text = "Пауза переподключения в минутах:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point( 425, 100 );
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size( 287, 13 );
            this.label6.TabIndex = 9;
            this.label6.Text = "SMS оповещение \"CONNECT OK\" через:                  сут.";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point( 425, 77 );
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size( 289, 13 );
            this.label5.TabIndex = 8;
            this.label5.Text = "SMS оповещение \"NO CONNECT\" через:                 мин.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point( 8, 96 );
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size( 204, 13 );
            this.label4.TabIndex = 7;
            this.label4.Text = "Тайм-аут \"Прозрачного\" канала (сек.):";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point( 8, 141 );
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size( 315, 13 );
            this.label3.TabIndex = 6;
            this.label3.Text = "График работы: с             ч.           мин.  по           ч.           мин.";
            // 
            // checkGPRS
            // 
            this.checkGPRS.AutoSize = true;
            this.checkGPRS.Checked = true;
            this.checkGPRS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkGPRS.Location = new System.Drawing.Point( 10, 73 );
            this.checkGPRS.Name = "checkGPRS";
            this.checkGPRS.Size = new System.Drawing.Size( 94, 17 );
            this.checkGPRS.TabIndex = 3;
            this.checkGPRS.Text = "Режим GPRS";
            this.checkGPRS.UseVisualStyleBackColor = true;
            this.checkGPRS.CheckedChanged += new System.EventHandler( this.checkGPRS_CheckedChanged );
            // 
            // checkSMS
            // 
            this.checkSMS.AutoSize = true;
            this.checkSMS.Location = new System.Drawing.Point( 428, 50 );
            this.checkSMS.Name = "checkSMS";
            this.checkSMS.Size = new System.Drawing.Size( 181, 17 );
            this.checkSMS.TabIndex = 10;
            this.checkSMS.Text = "SMS управление настройками";
            this.checkSMS.UseVisualStyleBackColor = true;
            // 
            // SerNumtexBox
            // 
            this.SerNumtexBox.Location = new System.Drawing.Point( 171, 47 );
            this.SerNumtexBox.MaxLength = 6;
            this.SerNumtexBox.Name = "SerNumtexBox";
            this.SerNumtexBox.Size = new System.Drawing.Size( 87, 20 );
            this.SerNumtexBox.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point( 7, 46 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 100, 13 );
            this.label2.TabIndex = 2;
            this.label2.Text = "Заводской номер:";
            // 
            // txtBarsName
            // 
            this.txtBarsName.Location = new System.Drawing.Point( 171, 20 );
            this.txtBarsName.MaxLength = 128;
            this.txtBarsName.Name = "txtBarsName";
            this.txtBarsName.Size = new System.Drawing.Size( 551, 20 );
            this.txtBarsName.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point( 7, 22 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 158, 13 );
            this.label1.TabIndex = 0;
            this.label1.Text = "Идентификатор контроллера:";
            // 
            // errorProvider1
            // 
            this.errorProvider1.BlinkRate = 1000;
            this.errorProvider1.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProvider1.ContainerControl = this;
            this.errorProvider1.RightToLeft = true;
            // 
            // GPRSgroup
            // 
            this.GPRSgroup.Controls.Add( this.txtPSW );
            this.GPRSgroup.Controls.Add( this.txtAPN );
            this.GPRSgroup.Controls.Add( this.label24 );
            this.GPRSgroup.Controls.Add( this.label23 );
            this.GPRSgroup.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.GPRSgroup.Location = new System.Drawing.Point( 5, 186 );
            this.GPRSgroup.Name = "GPRSgroup";
            this.GPRSgroup.Size = new System.Drawing.Size( 257, 73 );
            this.GPRSgroup.TabIndex = 1;
            this.GPRSgroup.TabStop = false;
            this.GPRSgroup.Text = "Параметры подключения GPRS";
            // 
            // txtPSW
            // 
            this.txtPSW.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtPSW.Location = new System.Drawing.Point( 89, 43 );
            this.txtPSW.MaxLength = 15;
            this.txtPSW.Name = "txtPSW";
            this.txtPSW.Size = new System.Drawing.Size( 164, 20 );
            this.txtPSW.TabIndex = 17;
            this.txtPSW.Text = "beeline";
            // 
            // txtAPN
            // 
            this.txtAPN.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtAPN.Location = new System.Drawing.Point( 89, 20 );
            this.txtAPN.MaxLength = 29;
            this.txtAPN.Name = "txtAPN";
            this.txtAPN.Size = new System.Drawing.Size( 164, 20 );
            this.txtAPN.TabIndex = 16;
            this.txtAPN.Text = "internet.beeline.ru";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label24.Location = new System.Drawing.Point( 6, 46 );
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size( 77, 13 );
            this.label24.TabIndex = 11;
            this.label24.Text = "Имя (пароль):";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label23.Location = new System.Drawing.Point( 6, 24 );
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size( 83, 13 );
            this.label23.TabIndex = 10;
            this.label23.Text = "Точка доступа:";
            // 
            // CSDgroup
            // 
            this.CSDgroup.Controls.Add( this.comboParity );
            this.CSDgroup.Controls.Add( this.label18 );
            this.CSDgroup.Controls.Add( this.comboStop );
            this.CSDgroup.Controls.Add( this.label17 );
            this.CSDgroup.Controls.Add( this.comboSpeed );
            this.CSDgroup.Controls.Add( this.comboRS );
            this.CSDgroup.Controls.Add( this.label16 );
            this.CSDgroup.Controls.Add( this.label14 );
            this.CSDgroup.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.CSDgroup.Location = new System.Drawing.Point( 0, 301 );
            this.CSDgroup.Name = "CSDgroup";
            this.CSDgroup.Size = new System.Drawing.Size( 732, 66 );
            this.CSDgroup.TabIndex = 4;
            this.CSDgroup.TabStop = false;
            this.CSDgroup.Text = "CSD";
            // 
            // comboParity
            // 
            this.comboParity.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.comboParity.FormattingEnabled = true;
            this.comboParity.Items.AddRange( new object[] {
            "none",
            "even",
            "odd"} );
            this.comboParity.Location = new System.Drawing.Point( 452, 28 );
            this.comboParity.Name = "comboParity";
            this.comboParity.Size = new System.Drawing.Size( 97, 21 );
            this.comboParity.TabIndex = 30;
            this.comboParity.SelectedIndexChanged += new System.EventHandler( this.comboRS_SelectionChangeCommitted );
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label18.Location = new System.Drawing.Point( 387, 31 );
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size( 63, 13 );
            this.label18.TabIndex = 8;
            this.label18.Text = "Проверка :";
            // 
            // comboStop
            // 
            this.comboStop.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.comboStop.FormattingEnabled = true;
            this.comboStop.Items.AddRange( new object[] {
            "1",
            "2"} );
            this.comboStop.Location = new System.Drawing.Point( 659, 28 );
            this.comboStop.Name = "comboStop";
            this.comboStop.Size = new System.Drawing.Size( 63, 21 );
            this.comboStop.TabIndex = 31;
            this.comboStop.SelectedIndexChanged += new System.EventHandler( this.comboRS_SelectionChangeCommitted );
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label17.Location = new System.Drawing.Point( 579, 31 );
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size( 79, 13 );
            this.label17.TabIndex = 6;
            this.label17.Text = "Стоповых бит:";
            // 
            // comboSpeed
            // 
            this.comboSpeed.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.comboSpeed.FormattingEnabled = true;
            this.comboSpeed.Items.AddRange( new object[] {
            "1200",
            "2400",
            "4800",
            "9600",
            "19200",
            "38400",
            "76800",
            "115200"} );
            this.comboSpeed.Location = new System.Drawing.Point( 280, 28 );
            this.comboSpeed.Name = "comboSpeed";
            this.comboSpeed.Size = new System.Drawing.Size( 97, 21 );
            this.comboSpeed.TabIndex = 29;
            this.comboSpeed.SelectedIndexChanged += new System.EventHandler( this.comboRS_SelectionChangeCommitted );
            // 
            // comboRS
            // 
            this.comboRS.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.comboRS.FormattingEnabled = true;
            this.comboRS.Items.AddRange( new object[] {
            "RS232",
            "RS485"} );
            this.comboRS.Location = new System.Drawing.Point( 113, 28 );
            this.comboRS.Name = "comboRS";
            this.comboRS.Size = new System.Drawing.Size( 87, 21 );
            this.comboRS.TabIndex = 28;
            this.comboRS.SelectedIndexChanged += new System.EventHandler( this.comboRS_SelectionChangeCommitted );
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label16.Location = new System.Drawing.Point( 219, 31 );
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size( 58, 13 );
            this.label16.TabIndex = 4;
            this.label16.Text = "Скорость:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label14.Location = new System.Drawing.Point( 11, 31 );
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size( 93, 13 );
            this.label14.TabIndex = 0;
            this.label14.Text = "Тип интерфейса:";
            // 
            // CHgroupBox1
            // 
            this.CHgroupBox1.Controls.Add( this.label12 );
            this.CHgroupBox1.Controls.Add( this.txtWaitPacket1 );
            this.CHgroupBox1.Controls.Add( this.txtDispTel1 );
            this.CHgroupBox1.Controls.Add( this.label13 );
            this.CHgroupBox1.Controls.Add( this.checkRem1 );
            this.CHgroupBox1.Controls.Add( this.labelDispTel1 );
            this.CHgroupBox1.Controls.Add( this.txtPortServ1 );
            this.CHgroupBox1.Controls.Add( this.txtIPServ1 );
            this.CHgroupBox1.Controls.Add( this.label10 );
            this.CHgroupBox1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.CHgroupBox1.Location = new System.Drawing.Point( 264, 186 );
            this.CHgroupBox1.Name = "CHgroupBox1";
            this.CHgroupBox1.Size = new System.Drawing.Size( 232, 106 );
            this.CHgroupBox1.TabIndex = 10;
            this.CHgroupBox1.TabStop = false;
            this.CHgroupBox1.Text = "Канал1";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point( 168, 19 );
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size( 11, 13 );
            this.label12.TabIndex = 9;
            this.label12.Text = ":";
            // 
            // txtWaitPacket1
            // 
            this.txtWaitPacket1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtWaitPacket1.Location = new System.Drawing.Point( 162, 82 );
            this.txtWaitPacket1.MaxLength = 5;
            this.txtWaitPacket1.Name = "txtWaitPacket1";
            this.txtWaitPacket1.Size = new System.Drawing.Size( 64, 20 );
            this.txtWaitPacket1.TabIndex = 22;
            this.txtWaitPacket1.Text = "0";
            this.txtWaitPacket1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip1.SetToolTip( this.txtWaitPacket1, "Период должен быть кратен 35мс" );
            // 
            // txtDispTel1
            // 
            this.txtDispTel1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtDispTel1.Location = new System.Drawing.Point( 65, 39 );
            this.txtDispTel1.MaxLength = 12;
            this.txtDispTel1.Name = "txtDispTel1";
            this.txtDispTel1.Size = new System.Drawing.Size( 161, 20 );
            this.txtDispTel1.TabIndex = 20;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label13.Location = new System.Drawing.Point( 8, 85 );
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size( 148, 13 );
            this.label13.TabIndex = 6;
            this.label13.Text = "Период сборки пакета (мс):";
            // 
            // checkRem1
            // 
            this.checkRem1.AutoSize = true;
            this.checkRem1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.checkRem1.Location = new System.Drawing.Point( 9, 64 );
            this.checkRem1.Name = "checkRem1";
            this.checkRem1.Size = new System.Drawing.Size( 106, 17 );
            this.checkRem1.TabIndex = 21;
            this.checkRem1.Text = "Удаленное вкл.";
            this.checkRem1.UseVisualStyleBackColor = true;
            // 
            // labelDispTel1
            // 
            this.labelDispTel1.AutoSize = true;
            this.labelDispTel1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.labelDispTel1.Location = new System.Drawing.Point( 6, 41 );
            this.labelDispTel1.Name = "labelDispTel1";
            this.labelDispTel1.Size = new System.Drawing.Size( 58, 13 );
            this.labelDispTel1.TabIndex = 3;
            this.labelDispTel1.Text = "Телефон :";
            // 
            // txtPortServ1
            // 
            this.txtPortServ1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtPortServ1.Location = new System.Drawing.Point( 180, 15 );
            this.txtPortServ1.MaxLength = 5;
            this.txtPortServ1.Name = "txtPortServ1";
            this.txtPortServ1.Size = new System.Drawing.Size( 46, 20 );
            this.txtPortServ1.TabIndex = 19;
            this.txtPortServ1.Text = "2780";
            // 
            // txtIPServ1
            // 
            this.txtIPServ1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtIPServ1.Location = new System.Drawing.Point( 65, 16 );
            this.txtIPServ1.MaxLength = 15;
            this.txtIPServ1.Name = "txtIPServ1";
            this.txtIPServ1.Size = new System.Drawing.Size( 100, 20 );
            this.txtIPServ1.TabIndex = 18;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label10.Location = new System.Drawing.Point( 8, 18 );
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size( 53, 13 );
            this.label10.TabIndex = 0;
            this.label10.Text = "IP адрес:";
            // 
            // CHgroupBox2
            // 
            this.CHgroupBox2.Controls.Add( this.label19 );
            this.CHgroupBox2.Controls.Add( this.txtWaitPacket2 );
            this.CHgroupBox2.Controls.Add( this.txtDispTel2 );
            this.CHgroupBox2.Controls.Add( this.label20 );
            this.CHgroupBox2.Controls.Add( this.checkRem2 );
            this.CHgroupBox2.Controls.Add( this.labelDispTel2 );
            this.CHgroupBox2.Controls.Add( this.txtPortServ2 );
            this.CHgroupBox2.Controls.Add( this.txtIPServ2 );
            this.CHgroupBox2.Controls.Add( this.label22 );
            this.CHgroupBox2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.CHgroupBox2.Location = new System.Drawing.Point( 500, 186 );
            this.CHgroupBox2.Name = "CHgroupBox2";
            this.CHgroupBox2.Size = new System.Drawing.Size( 232, 106 );
            this.CHgroupBox2.TabIndex = 11;
            this.CHgroupBox2.TabStop = false;
            this.CHgroupBox2.Text = "Канал2";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point( 169, 19 );
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size( 11, 13 );
            this.label19.TabIndex = 9;
            this.label19.Text = ":";
            // 
            // txtWaitPacket2
            // 
            this.txtWaitPacket2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtWaitPacket2.Location = new System.Drawing.Point( 162, 82 );
            this.txtWaitPacket2.MaxLength = 5;
            this.txtWaitPacket2.Name = "txtWaitPacket2";
            this.txtWaitPacket2.Size = new System.Drawing.Size( 64, 20 );
            this.txtWaitPacket2.TabIndex = 27;
            this.txtWaitPacket2.Text = "0";
            this.txtWaitPacket2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.toolTip2.SetToolTip( this.txtWaitPacket2, "Период должен быть кратен 35мс" );
            // 
            // txtDispTel2
            // 
            this.txtDispTel2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtDispTel2.Location = new System.Drawing.Point( 65, 39 );
            this.txtDispTel2.MaxLength = 12;
            this.txtDispTel2.Name = "txtDispTel2";
            this.txtDispTel2.Size = new System.Drawing.Size( 161, 20 );
            this.txtDispTel2.TabIndex = 25;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label20.Location = new System.Drawing.Point( 8, 85 );
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size( 148, 13 );
            this.label20.TabIndex = 6;
            this.label20.Text = "Период сборки пакета (мс):";
            // 
            // checkRem2
            // 
            this.checkRem2.AutoSize = true;
            this.checkRem2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.checkRem2.Location = new System.Drawing.Point( 9, 64 );
            this.checkRem2.Name = "checkRem2";
            this.checkRem2.Size = new System.Drawing.Size( 106, 17 );
            this.checkRem2.TabIndex = 26;
            this.checkRem2.Text = "Удаленное вкл.";
            this.checkRem2.UseVisualStyleBackColor = true;
            // 
            // labelDispTel2
            // 
            this.labelDispTel2.AutoSize = true;
            this.labelDispTel2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.labelDispTel2.Location = new System.Drawing.Point( 6, 41 );
            this.labelDispTel2.Name = "labelDispTel2";
            this.labelDispTel2.Size = new System.Drawing.Size( 58, 13 );
            this.labelDispTel2.TabIndex = 3;
            this.labelDispTel2.Text = "Телефон :";
            // 
            // txtPortServ2
            // 
            this.txtPortServ2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtPortServ2.Location = new System.Drawing.Point( 180, 15 );
            this.txtPortServ2.MaxLength = 5;
            this.txtPortServ2.Name = "txtPortServ2";
            this.txtPortServ2.Size = new System.Drawing.Size( 46, 20 );
            this.txtPortServ2.TabIndex = 24;
            this.txtPortServ2.Text = "2780";
            // 
            // txtIPServ2
            // 
            this.txtIPServ2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.txtIPServ2.Location = new System.Drawing.Point( 65, 16 );
            this.txtIPServ2.MaxLength = 15;
            this.txtIPServ2.Name = "txtIPServ2";
            this.txtIPServ2.Size = new System.Drawing.Size( 100, 20 );
            this.txtIPServ2.TabIndex = 23;
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.label22.Location = new System.Drawing.Point( 8, 18 );
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size( 53, 13 );
            this.label22.TabIndex = 0;
            this.label22.Text = "IP адрес:";
            // 
            // GroupRS_R
            // 
            this.GroupRS_R.Controls.Add( this.radioButton2 );
            this.GroupRS_R.Controls.Add( this.radioButton1 );
            this.GroupRS_R.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.GroupRS_R.Location = new System.Drawing.Point( 5, 261 );
            this.GroupRS_R.Name = "GroupRS_R";
            this.GroupRS_R.Size = new System.Drawing.Size( 257, 34 );
            this.GroupRS_R.TabIndex = 12;
            this.GroupRS_R.TabStop = false;
            this.GroupRS_R.Text = "Приоритет для RS232";
            // 
            // radioButton2
            // 
            this.radioButton2.AutoSize = true;
            this.radioButton2.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.radioButton2.Location = new System.Drawing.Point( 150, 12 );
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.Size = new System.Drawing.Size( 60, 17 );
            this.radioButton2.TabIndex = 1;
            this.radioButton2.TabStop = true;
            this.radioButton2.Text = "Модем";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            this.radioButton1.AutoSize = true;
            this.radioButton1.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ( ( byte ) ( 204 ) ) );
            this.radioButton1.Location = new System.Drawing.Point( 51, 13 );
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.Size = new System.Drawing.Size( 50, 17 );
            this.radioButton1.TabIndex = 0;
            this.radioButton1.TabStop = true;
            this.radioButton1.Text = "Барс";
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // Control07
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.GroupRS_R );
            this.Controls.Add( this.CHgroupBox2 );
            this.Controls.Add( this.CHgroupBox1 );
            this.Controls.Add( this.CSDgroup );
            this.Controls.Add( this.GPRSgroup );
            this.Controls.Add( this.groupBox1 );
            this.errorProvider1.SetIconAlignment( this, System.Windows.Forms.ErrorIconAlignment.MiddleLeft );
            this.Name = "Control07";
            this.Size = new System.Drawing.Size( 735, 373 );
            this.groupBox1.ResumeLayout( false );
            this.groupBox1.PerformLayout();
            ( ( System.ComponentModel.ISupportInitialize ) ( this.errorProvider1 ) ).EndInit();
            this.GPRSgroup.ResumeLayout( false );
            this.GPRSgroup.PerformLayout();
            this.CSDgroup.ResumeLayout( false );
            this.CSDgroup.PerformLayout();
            this.CHgroupBox1.ResumeLayout( false );
            this.CHgroupBox1.PerformLayout();
            this.CHgroupBox2.ResumeLayout( false );
            this.CHgroupBox2.PerformLayout();
            this.GroupRS_R.ResumeLayout( false );
            this.GroupRS_R.PerformLayout();
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox txtBarsName;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox SerNumtexBox;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        private System.Windows.Forms.CheckBox checkGPRS;
        private System.Windows.Forms.CheckBox checkSMS;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.CheckBox checkOn7;
        private System.Windows.Forms.CheckBox checkBox7;
        private System.Windows.Forms.TextBox textIn7;
        private System.Windows.Forms.CheckBox checkOn6;
        private System.Windows.Forms.CheckBox checkBox6;
        private System.Windows.Forms.TextBox textIn6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtReconnectionTimeout;//Тайм аут переподключения
        private System.Windows.Forms.TextBox txtAllOK;//"CONNECT OK" 
        private System.Windows.Forms.TextBox txtTransparentTimeout;//"Тайм аут "прозразчного" канала
        private System.Windows.Forms.TextBox txtConOff;//"NO CONNECT" 
        private System.Windows.Forms.TextBox txtDnM;
        private System.Windows.Forms.TextBox txtDnH;
        private System.Windows.Forms.TextBox txtUpM;
        private System.Windows.Forms.TextBox txtUpH;
        private System.Windows.Forms.GroupBox GPRSgroup;
        private System.Windows.Forms.GroupBox CSDgroup;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ComboBox comboRS;
        private System.Windows.Forms.ComboBox comboSpeed;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.ComboBox comboStop;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.ComboBox comboParity;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.GroupBox CHgroupBox1;
        private System.Windows.Forms.TextBox txtWaitPacket1;
        private System.Windows.Forms.TextBox txtDispTel1;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.CheckBox checkRem1;
        private System.Windows.Forms.Label labelDispTel1;
        private System.Windows.Forms.TextBox txtPortServ1;
        private System.Windows.Forms.TextBox txtIPServ1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.TextBox txtPSW;
        private System.Windows.Forms.TextBox txtAPN;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.GroupBox CHgroupBox2;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TextBox txtWaitPacket2;
        private System.Windows.Forms.TextBox txtDispTel2;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.CheckBox checkRem2;
        private System.Windows.Forms.Label labelDispTel2;
        private System.Windows.Forms.TextBox txtPortServ2;
        private System.Windows.Forms.TextBox txtIPServ2;
        private System.Windows.Forms.Label label22;
        public System.Windows.Forms.Label label8;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolTip toolTip2;
        private System.Windows.Forms.GroupBox GroupRS_R;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
    }
}
