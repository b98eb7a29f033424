namespace SM_GPS_Konverter
{
    partial class Form1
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

        private void InitializeComponent()
        {
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPageKonverter = new System.Windows.Forms.TabPage();
            this.zg1 = new ZedGraph.ZedGraphControl();
            this.trackBarRange = new System.Windows.Forms.TrackBar();
            this.radioButton_Hoehe_Graph = new System.Windows.Forms.RadioButton();
            this.radioButton_Speed_Graph = new System.Windows.Forms.RadioButton();
            this.radioButton_Motorsensor_Graph = new System.Windows.Forms.RadioButton();
            this.btnKonvertieren = new System.Windows.Forms.Button();
            this.tabPageCOM = new System.Windows.Forms.TabPage();
            this.comboBoxCOMPort = new System.Windows.Forms.ComboBox();
            this.btnListPorts = new System.Windows.Forms.Button();
            this.btnOpenPort = new System.Windows.Forms.Button();
            this.btnClosePort = new System.Windows.Forms.Button();
            this.textBoxComMessage = new System.Windows.Forms.TextBox();
            this.textBoxDisplay = new System.Windows.Forms.TextBox();
            this.richTextBox_Hinweis_Stromversorgung = new System.Windows.Forms.RichTextBox();
            this.btnPlus = new System.Windows.Forms.Button();
            this.btnMinus = new System.Windows.Forms.Button();
            this.btnEnt = new System.Windows.Forms.Button();
            this.btnEsc = new System.Windows.Forms.Button();
            this.btnBeenden = new System.Windows.Forms.Button();
            this.tabControl.SuspendLayout();
            this.tabPageKonverter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRange)).BeginInit();
            this.tabPageCOM.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPageKonverter);
            this.tabControl.Controls.Add(this.tabPageCOM);
            this.tabControl.Location = new System.Drawing.Point(12, 12);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(760, 500);
            // 
            // tabPageKonverter
            // 
            this.tabPageKonverter.Controls.Add(this.zg1);
            this.tabPageKonverter.Controls.Add(this.trackBarRange);
            this.tabPageKonverter.Controls.Add(this.radioButton_Hoehe_Graph);
            this.tabPageKonverter.Controls.Add(this.radioButton_Speed_Graph);
            this.tabPageKonverter.Controls.Add(this.radioButton_Motorsensor_Graph);
            this.tabPageKonverter.Controls.Add(this.btnKonvertieren);
            this.tabPageKonverter.Name = "tabPageKonverter";
            this.tabPageKonverter.Text = "Konverter";
            // 
            // zg1
            // 
            this.zg1.Location = new System.Drawing.Point(6, 6);
            this.zg1.Name = "zg1";
            this.zg1.Size = new System.Drawing.Size(740, 360);
            // 
            // trackBarRange
            // 
            this.trackBarRange.Location = new System.Drawing.Point(6, 370);
            this.trackBarRange.Name = "trackBarRange";
            this.trackBarRange.Size = new System.Drawing.Size(740, 45);
            // 
            // radioButton_Hoehe_Graph
            // 
            this.radioButton_Hoehe_Graph.Checked = true;
            this.radioButton_Hoehe_Graph.Location = new System.Drawing.Point(6, 425);
            this.radioButton_Hoehe_Graph.Name = "radioButton_Hoehe_Graph";
            this.radioButton_Hoehe_Graph.Size = new System.Drawing.Size(120, 24);
            this.radioButton_Hoehe_Graph.Text = "Höhe";
            this.radioButton_Hoehe_Graph.CheckedChanged += new System.EventHandler(this.radioButton_Speed_Graph_CheckedChanged);
            // 
            // radioButton_Speed_Graph
            // 
            this.radioButton_Speed_Graph.Location = new System.Drawing.Point(130, 425);
            this.radioButton_Speed_Graph.Name = "radioButton_Speed_Graph";
            this.radioButton_Speed_Graph.Size = new System.Drawing.Size(140, 24);
            this.radioButton_Speed_Graph.Text = "Geschwindigkeit";
            this.radioButton_Speed_Graph.CheckedChanged += new System.EventHandler(this.radioButton_Speed_Graph_CheckedChanged);
            // 
            // radioButton_Motorsensor_Graph
            // 
            this.radioButton_Motorsensor_Graph.Location = new System.Drawing.Point(274, 425);
            this.radioButton_Motorsensor_Graph.Name = "radioButton_Motorsensor_Graph";
            this.radioButton_Motorsensor_Graph.Size = new System.Drawing.Size(120, 24);
            this.radioButton_Motorsensor_Graph.Text = "Motorsensor";
            this.radioButton_Motorsensor_Graph.CheckedChanged += new System.EventHandler(this.radioButton_Speed_Graph_CheckedChanged);
            // 
            // btnKonvertieren
            // 
            this.btnKonvertieren.Location = new System.Drawing.Point(596, 422);
            this.btnKonvertieren.Name = "btnKonvertieren";
            this.btnKonvertieren.Size = new System.Drawing.Size(150, 30);
            this.btnKonvertieren.Text = "Datei konvertieren";
            this.btnKonvertieren.Click += new System.EventHandler(this.btnKonvertieren_Click);
            // 
            // tabPageCOM
            // 
            this.tabPageCOM.Controls.Add(this.comboBoxCOMPort);
            this.tabPageCOM.Controls.Add(this.btnListPorts);
            this.tabPageCOM.Controls.Add(this.btnOpenPort);
            this.tabPageCOM.Controls.Add(this.btnClosePort);
            this.tabPageCOM.Controls.Add(this.textBoxComMessage);
            this.tabPageCOM.Controls.Add(this.textBoxDisplay);
            this.tabPageCOM.Controls.Add(this.richTextBox_Hinweis_Stromversorgung);
            this.tabPageCOM.Controls.Add(this.btnPlus);
            this.tabPageCOM.Controls.Add(this.btnMinus);
            this.tabPageCOM.Controls.Add(this.btnEnt);
            this.tabPageCOM.Controls.Add(this.btnEsc);
            this.tabPageCOM.Name = "tabPageCOM";
            this.tabPageCOM.Text = "COM";
            // 
            // comboBoxCOMPort
            // 
            this.comboBoxCOMPort.Location = new System.Drawing.Point(6, 10);
            this.comboBoxCOMPort.Name = "comboBoxCOMPort";
            this.comboBoxCOMPort.Size = new System.Drawing.Size(160, 24);
            // 
            // btnListPorts
            // 
            this.btnListPorts.Location = new System.Drawing.Point(176, 8);
            this.btnListPorts.Name = "btnListPorts";
            this.btnListPorts.Size = new System.Drawing.Size(110, 28);
            this.btnListPorts.Text = "Port suchen";
            this.btnListPorts.Click += new System.EventHandler(this.btnListPorts_Click);
            // 
            // btnOpenPort
            // 
            this.btnOpenPort.Location = new System.Drawing.Point(292, 8);
            this.btnOpenPort.Name = "btnOpenPort";
            this.btnOpenPort.Size = new System.Drawing.Size(90, 28);
            this.btnOpenPort.Text = "öffnen";
            this.btnOpenPort.Click += new System.EventHandler(this.btnOpenPort_Click);
            // 
            // btnClosePort
            // 
            this.btnClosePort.Location = new System.Drawing.Point(388, 8);
            this.btnClosePort.Name = "btnClosePort";
            this.btnClosePort.Size = new System.Drawing.Size(90, 28);
            this.btnClosePort.Text = "schließen";
            this.btnClosePort.Click += new System.EventHandler(this.btnClosePort_Click);
            // 
            // textBoxComMessage
            // 
            this.textBoxComMessage.Location = new System.Drawing.Point(488, 10);
            this.textBoxComMessage.Name = "textBoxComMessage";
            this.textBoxComMessage.ReadOnly = true;
            this.textBoxComMessage.Size = new System.Drawing.Size(258, 24);
            // 
            // textBoxDisplay
            // 
            this.textBoxDisplay.Location = new System.Drawing.Point(6, 46);
            this.textBoxDisplay.Multiline = true;
            this.textBoxDisplay.Name = "textBoxDisplay";
            this.textBoxDisplay.ReadOnly = true;
            this.textBoxDisplay.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxDisplay.Size = new System.Drawing.Size(520, 340);
            // 
            // richTextBox_Hinweis_Stromversorgung
            // 
            this.richTextBox_Hinweis_Stromversorgung.Location = new System.Drawing.Point(536, 46);
            this.richTextBox_Hinweis_Stromversorgung.Name = "richTextBox_Hinweis_Stromversorgung";
            this.richTextBox_Hinweis_Stromversorgung.ReadOnly = true;
            this.richTextBox_Hinweis_Stromversorgung.Size = new System.Drawing.Size(210, 120);
            this.richTextBox_Hinweis_Stromversorgung.Text = "Bitte den GPS-Logger mit Strom versorgen (Akku oder Empfänger anschließen) und per USB verbinden, dann den Comport suchen oder öffnen.";
            // 
            // btnPlus
            // 
            this.btnPlus.Location = new System.Drawing.Point(6, 396);
            this.btnPlus.Name = "btnPlus";
            this.btnPlus.Size = new System.Drawing.Size(80, 30);
            this.btnPlus.Text = "+";
            this.btnPlus.Click += new System.EventHandler(this.btnPlus_Click);
            // 
            // btnMinus
            // 
            this.btnMinus.Location = new System.Drawing.Point(92, 396);
            this.btnMinus.Name = "btnMinus";
            this.btnMinus.Size = new System.Drawing.Size(80, 30);
            this.btnMinus.Text = "-";
            this.btnMinus.Click += new System.EventHandler(this.btnMinus_Click);
            // 
            // btnEnt
            // 
            this.btnEnt.Location = new System.Drawing.Point(178, 396);
            this.btnEnt.Name = "btnEnt";
            this.btnEnt.Size = new System.Drawing.Size(80, 30);
            this.btnEnt.Text = "Ent";
            this.btnEnt.Click += new System.EventHandler(this.btnEnt_Click);
            // 
            // btnEsc
            // 
            this.btnEsc.Location = new System.Drawing.Point(264, 396);
            this.btnEsc.Name = "btnEsc";
            this.btnEsc.Size = new System.Drawing.Size(80, 30);
            this.btnEsc.Text = "Esc";
            this.btnEsc.Click += new System.EventHandler(this.btnEsc_Click);
            // 
            // btnBeenden
            // 
            this.btnBeenden.Location = new System.Drawing.Point(672, 520);
            this.btnBeenden.Name = "btnBeenden";
            this.btnBeenden.Size = new System.Drawing.Size(100, 30);
            this.btnBeenden.Text = "Beenden";
            this.btnBeenden.Click += new System.EventHandler(this.btnBeenden_Click);
            // 
            // Form1
            // 
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.btnBeenden);
            this.Name = "Form1";
            this.Text = "SM GPS Konverter";
            this.tabControl.ResumeLayout(false);
            this.tabPageKonverter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.trackBarRange)).EndInit();
            this.tabPageCOM.ResumeLayout(false);
            this.tabPageCOM.PerformLayout();
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tabPageKonverter;
        private ZedGraph.ZedGraphControl zg1;
        private System.Windows.Forms.TrackBar trackBarRange;
        internal System.Windows.Forms.RadioButton radioButton_Hoehe_Graph;
        internal System.Windows.Forms.RadioButton radioButton_Speed_Graph;
        internal System.Windows.Forms.RadioButton radioButton_Motorsensor_Graph;
        private System.Windows.Forms.Button btnKonvertieren;
        internal System.Windows.Forms.TabPage tabPageCOM;
        internal System.Windows.Forms.ComboBox comboBoxCOMPort;
        internal System.Windows.Forms.Button btnListPorts;
        internal System.Windows.Forms.Button btnOpenPort;
        internal System.Windows.Forms.Button btnClosePort;
        internal System.Windows.Forms.TextBox textBoxComMessage;
        internal System.Windows.Forms.TextBox textBoxDisplay;
        private System.Windows.Forms.RichTextBox richTextBox_Hinweis_Stromversorgung;
        internal System.Windows.Forms.Button btnPlus;
        internal System.Windows.Forms.Button btnMinus;
        internal System.Windows.Forms.Button btnEnt;
        internal System.Windows.Forms.Button btnEsc;
        internal System.Windows.Forms.Button btnBeenden;
    }
}
