namespace GPRSSetupV2
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.comboPort = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboType = new System.Windows.Forms.ComboBox();
            this.control071 = new GPRSSetupV2.Control07();
            this.btnRead = new System.Windows.Forms.Button();
            this.btnWrite = new System.Windows.Forms.Button();
            this.btnOS = new System.Windows.Forms.Button();
            this.btnPassword = new System.Windows.Forms.Button();
            this.btnNullPassword = new System.Windows.Forms.Button();
            this.btnTime = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.labelStatus = new System.Windows.Forms.Label();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Text = "Порт:";
            // 
            // comboPort
            // 
            this.comboPort.Location = new System.Drawing.Point(60, 12);
            this.comboPort.Name = "comboPort";
            this.comboPort.Size = new System.Drawing.Size(160, 21);
            this.comboPort.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(240, 15);
            this.label2.Name = "label2";
            this.label2.Text = "Тип контроллера:";
            // 
            // comboType
            // 
            this.comboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboType.Items.AddRange(new object[] {
            "Барс.00",
            "Барс.01",
            "Барс.02",
            "Барс.03",
            "Барс.04",
            "Барс.05",
            "Барс.06",
            "Барс.07",
            "Барс.08",
            "Барс.09",
            "Барс.10",
            "Барс.11"});
            this.comboType.Location = new System.Drawing.Point(350, 12);
            this.comboType.Name = "comboType";
            this.comboType.Size = new System.Drawing.Size(100, 21);
            this.comboType.TabIndex = 1;
            this.comboType.SelectedIndexChanged += new System.EventHandler(this.comboType_SelectedIndexChanged);
            // 
            // control071
            // 
            this.control071.AutoSize = true;
            this.control071.Location = new System.Drawing.Point(12, 40);
            this.control071.Name = "control071";
            this.control071.Size = new System.Drawing.Size(735, 373);
            this.control071.TabIndex = 2;
            // 
            // btnRead
            // 
            this.btnRead.Location = new System.Drawing.Point(12, 420);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new System.Drawing.Size(100, 28);
            this.btnRead.TabIndex = 3;
            this.btnRead.Text = "Прочитать";
            this.btnRead.Click += new System.EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.Location = new System.Drawing.Point(118, 420);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new System.Drawing.Size(100, 28);
            this.btnWrite.TabIndex = 4;
            this.btnWrite.Text = "Записать";
            this.btnWrite.Click += new System.EventHandler(this.btnWrite_Click);
            // 
            // btnOS
            // 
            this.btnOS.Location = new System.Drawing.Point(224, 420);
            this.btnOS.Name = "btnOS";
            this.btnOS.Size = new System.Drawing.Size(100, 28);
            this.btnOS.TabIndex = 5;
            this.btnOS.Text = "Загрузить ПО";
            this.btnOS.Click += new System.EventHandler(this.btnOS_Click);
            // 
            // btnPassword
            // 
            this.btnPassword.Location = new System.Drawing.Point(330, 420);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(100, 28);
            this.btnPassword.TabIndex = 6;
            this.btnPassword.Text = "Пароль";
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // btnNullPassword
            // 
            this.btnNullPassword.Location = new System.Drawing.Point(436, 420);
            this.btnNullPassword.Name = "btnNullPassword";
            this.btnNullPassword.Size = new System.Drawing.Size(100, 28);
            this.btnNullPassword.TabIndex = 7;
            this.btnNullPassword.Text = "Сброс пароля";
            this.btnNullPassword.Click += new System.EventHandler(this.btnNullPassword_Click);
            // 
            // btnTime
            // 
            this.btnTime.Location = new System.Drawing.Point(542, 420);
            this.btnTime.Name = "btnTime";
            this.btnTime.Size = new System.Drawing.Size(100, 28);
            this.btnTime.TabIndex = 8;
            this.btnTime.Text = "Время";
            this.btnTime.Click += new System.EventHandler(this.btnTime_Click);
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(648, 420);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(100, 28);
            this.btnSave.TabIndex = 9;
            this.btnSave.Text = "Сохранить";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 456);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(736, 20);
            // 
            // labelStatus
            // 
            this.labelStatus.Location = new System.Drawing.Point(12, 481);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(736, 18);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(760, 505);
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnTime);
            this.Controls.Add(this.btnNullPassword);
            this.Controls.Add(this.btnPassword);
            this.Controls.Add(this.btnOS);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.control071);
            this.Controls.Add(this.comboType);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboPort);
            this.Controls.Add(this.label1);
            this.Name = "MainForm";
            this.Text = "Настройка контроллеров Барс";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboPort;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboType;
        private Control07 control071;
        private System.Windows.Forms.Button btnRead;
        private System.Windows.Forms.Button btnWrite;
        private System.Windows.Forms.Button btnOS;
        private System.Windows.Forms.Button btnPassword;
        private System.Windows.Forms.Button btnNullPassword;
        private System.Windows.Forms.Button btnTime;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label labelStatus;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
    }
}
