using System;
using System.Text;
using System.Windows.Forms;

namespace SelsaVan
{
	public partial class Form1
	{
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.label17 = new System.Windows.Forms.Label();
            this.tbPolepitch = new System.Windows.Forms.TextBox();
            this.label16 = new System.Windows.Forms.Label();
            this.rbtnLinear = new System.Windows.Forms.RadioButton();
            this.rbtnRotary = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPrevious = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lbResolutionUnit = new System.Windows.Forms.Label();
            this.tbResolution = new System.Windows.Forms.TextBox();
            this.cbxMotorEncType = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelQuadrature = new System.Windows.Forms.Panel();
            this.cbxDebounceFLT = new System.Windows.Forms.ComboBox();
            this.label44 = new System.Windows.Forms.Label();
            this.panelTamagawa = new System.Windows.Forms.Panel();
            this.tbMultiturn_Tama = new System.Windows.Forms.TextBox();
            this.tbSingleturn_Tama = new System.Windows.Forms.TextBox();
            this.cbIgnoreBattError = new System.Windows.Forms.CheckBox();
            this.cbxDummyBit_Tama = new System.Windows.Forms.ComboBox();
            this.rbBaud4MB = new System.Windows.Forms.RadioButton();
            this.rbBaud2_5MB = new System.Windows.Forms.RadioButton();
            this.label23 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.label35 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.panelSSI = new System.Windows.Forms.Panel();
            this.tbMultiturn_SSI = new System.Windows.Forms.TextBox();
            this.tbDataBit_SSI = new System.Windows.Forms.TextBox();
            this.cbxClockRate = new System.Windows.Forms.ComboBox();
            this.cbErrorBit = new System.Windows.Forms.CheckBox();
            this.cbIgnoreFirstBit = new System.Windows.Forms.CheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.rbCodingGray = new System.Windows.Forms.RadioButton();
            this.rbCodingBinary = new System.Windows.Forms.RadioButton();
            this.label29 = new System.Windows.Forms.Label();
            this.cbxAlignBit_SSI = new System.Windows.Forms.ComboBox();
            this.label21 = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label31 = new System.Windows.Forms.Label();
            this.cbErrorBitActiveLow = new System.Windows.Forms.CheckBox();
            this.panelSinusoidal = new System.Windows.Forms.Panel();
            this.tbNumCycle = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label27 = new System.Windows.Forms.Label();
            this.tbGrating = new System.Windows.Forms.TextBox();
            this.cbxDebounceFLT_Sine = new System.Windows.Forms.ComboBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.panelResolver = new System.Windows.Forms.Panel();
            this.cbxExcitationFreq = new System.Windows.Forms.ComboBox();
            this.cbxNumCycle = new System.Windows.Forms.ComboBox();
            this.label41 = new System.Windows.Forms.Label();
            this.label42 = new System.Windows.Forms.Label();
            this.panelBiSS = new System.Windows.Forms.Panel();
            this.tbMultiturn_BiSS = new System.Windows.Forms.TextBox();
            this.tbSingleturn_BiSS = new System.Windows.Forms.TextBox();
            this.cbErrorPos_BiSS = new System.Windows.Forms.CheckBox();
            this.cbSTpos_BiSS = new System.Windows.Forms.CheckBox();
            this.cbPolarity_BiSS = new System.Windows.Forms.CheckBox();
            this.cbxAlignBit_BiSS = new System.Windows.Forms.ComboBox();
            this.rbModeB = new System.Windows.Forms.RadioButton();
            this.label15 = new System.Windows.Forms.Label();
            this.rbModeC = new System.Windows.Forms.RadioButton();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.panelEnDat = new System.Windows.Forms.Panel();
            this.tbMultiturn_EnDat = new System.Windows.Forms.TextBox();
            this.tbSingleturn_EnDat = new System.Windows.Forms.TextBox();
            this.cbxDummybit_EnDat = new System.Windows.Forms.ComboBox();
            this.rb_EnDat2_1 = new System.Windows.Forms.RadioButton();
            this.rb_EnDat2_2 = new System.Windows.Forms.RadioButton();
            this.label24 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label39 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label20 = new System.Windows.Forms.Label();
            this.tbOptimeAtPeak = new System.Windows.Forms.TextBox();
            this.cbThermalsensor2 = new System.Windows.Forms.CheckBox();
            this.cbThermalsensor1 = new System.Windows.Forms.CheckBox();
            this.cbSoftprotection = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tbThemalTC = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.cbReverseDir = new System.Windows.Forms.CheckBox();
            this.label28 = new System.Windows.Forms.Label();
            this.tbScaleDen = new System.Windows.Forms.TextBox();
            this.tbScaleNum = new System.Windows.Forms.TextBox();
            this.cbxLoadEncType = new System.Windows.Forms.ComboBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label45 = new System.Windows.Forms.Label();
            this.panelSSI1 = new System.Windows.Forms.Panel();
            this.tbMultiturn_SSI1 = new System.Windows.Forms.TextBox();
            this.tbDataBit_SSI1 = new System.Windows.Forms.TextBox();
            this.cbxClockRate1 = new System.Windows.Forms.ComboBox();
            this.cbErrorBitActiveLow1 = new System.Windows.Forms.CheckBox();
            this.cbErrorBit1 = new System.Windows.Forms.CheckBox();
            this.cbIgnoreFirstBit1 = new System.Windows.Forms.CheckBox();
            this.label46 = new System.Windows.Forms.Label();
            this.rbCodingGray1 = new System.Windows.Forms.RadioButton();
            this.rbCodingBinary1 = new System.Windows.Forms.RadioButton();
            this.label47 = new System.Windows.Forms.Label();
            this.cbxAlignBit_SSI1 = new System.Windows.Forms.ComboBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.label50 = new System.Windows.Forms.Label();
            this.panelSinusoidal1 = new System.Windows.Forms.Panel();
            this.tbNumCycle1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.tbGrating1 = new System.Windows.Forms.TextBox();
            this.cbxDebounceFLT_Sine1 = new System.Windows.Forms.ComboBox();
            this.label54 = new System.Windows.Forms.Label();
            this.label55 = new System.Windows.Forms.Label();
            this.panelTamagawa1 = new System.Windows.Forms.Panel();
            this.tbMultiturn_Tama1 = new System.Windows.Forms.TextBox();
            this.tbSingleturn_Tama1 = new System.Windows.Forms.TextBox();
            this.cbIgnoreBattError1 = new System.Windows.Forms.CheckBox();
            this.cbxDummyBit_Tama1 = new System.Windows.Forms.ComboBox();
            this.rbBaud4MB1 = new System.Windows.Forms.RadioButton();
            this.rbBaud2_5MB1 = new System.Windows.Forms.RadioButton();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.panelQuadrature1 = new System.Windows.Forms.Panel();
            this.cbxDebounceFLT1 = new System.Windows.Forms.ComboBox();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.panelEnDat1 = new System.Windows.Forms.Panel();
            this.tbMultiturn_EnDat1 = new System.Windows.Forms.TextBox();
            this.tbSingleturn_EnDat1 = new System.Windows.Forms.TextBox();
            this.cbxDummybit_EnDat1 = new System.Windows.Forms.ComboBox();
            this.rb_EnDat2_11 = new System.Windows.Forms.RadioButton();
            this.rb_EnDat2_21 = new System.Windows.Forms.RadioButton();
            this.label60 = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.label63 = new System.Windows.Forms.Label();
            this.panelBiSS1 = new System.Windows.Forms.Panel();
            this.tbMultiturn_BiSS1 = new System.Windows.Forms.TextBox();
            this.tbSingleturn_BiSS1 = new System.Windows.Forms.TextBox();
            this.cbErrorPos_BiSS1 = new System.Windows.Forms.CheckBox();
            this.cbSTpos_BiSS1 = new System.Windows.Forms.CheckBox();
            this.cbPolarity_BiSS1 = new System.Windows.Forms.CheckBox();
            this.cbxAlignBit_BiSS1 = new System.Windows.Forms.ComboBox();
            this.rbModeB1 = new System.Windows.Forms.RadioButton();
            this.label56 = new System.Windows.Forms.Label();
            this.rbModeC1 = new System.Windows.Forms.RadioButton();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panelQuadrature.SuspendLayout();
            this.panelTamagawa.SuspendLayout();
            this.panelSSI.SuspendLayout();
            this.panelSinusoidal.SuspendLayout();
            this.panelResolver.SuspendLayout();
            this.panelBiSS.SuspendLayout();
            this.panelEnDat.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelSSI1.SuspendLayout();
            this.panelSinusoidal1.SuspendLayout();
            this.panelTamagawa1.SuspendLayout();
            this.panelQuadrature1.SuspendLayout();
            this.panelEnDat1.SuspendLayout();
            this.panelBiSS1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label17);
            this.panel1.Controls.Add(this.tbPolepitch);
            this.panel1.Controls.Add(this.label16);
            this.panel1.Controls.Add(this.rbtnLinear);
            this.panel1.Controls.Add(this.rbtnRotary);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panel1.Location = new System.Drawing.Point(33, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(351, 335);
            this.panel1.TabIndex = 0;
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label17.Location = new System.Drawing.Point(262, 144);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(58, 15);
            this.label17.TabIndex = 8;
            this.label17.Text = "x 0.01mm";
            // 
            // tbPolepitch
            // 
            this.tbPolepitch.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbPolepitch.Location = new System.Drawing.Point(174, 140);
            this.tbPolepitch.Name = "tbPolepitch";
            this.tbPolepitch.Size = new System.Drawing.Size(84, 23);
            this.tbPolepitch.TabIndex = 7;
            this.tbPolepitch.TextChanged += new System.EventHandler(this.tbPolepitch_TextChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label16.Location = new System.Drawing.Point(48, 144);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(113, 15);
            this.label16.TabIndex = 4;
            this.label16.Text = "magnetic pole pitch";
            // 
            // rbtnLinear
            // 
            this.rbtnLinear.AutoSize = true;
            this.rbtnLinear.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbtnLinear.Location = new System.Drawing.Point(50, 115);
            this.rbtnLinear.Name = "rbtnLinear";
            this.rbtnLinear.Size = new System.Drawing.Size(57, 19);
            this.rbtnLinear.TabIndex = 2;
            this.rbtnLinear.Text = "Linear";
            this.rbtnLinear.UseVisualStyleBackColor = true;
            this.rbtnLinear.CheckedChanged += new System.EventHandler(this.rbtnLinear_CheckedChanged);
            // 
            // rbtnRotary
            // 
            this.rbtnRotary.AutoSize = true;
            this.rbtnRotary.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbtnRotary.Location = new System.Drawing.Point(50, 86);
            this.rbtnRotary.Name = "rbtnRotary";
            this.rbtnRotary.Size = new System.Drawing.Size(59, 19);
            this.rbtnRotary.TabIndex = 1;
            this.rbtnRotary.Text = "Rotary";
            this.rbtnRotary.UseVisualStyleBackColor = true;
            this.rbtnRotary.CheckedChanged += new System.EventHandler(this.rbtnRotary_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(21, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 21);
            this.label1.TabIndex = 0;
            this.label1.Text = "Motor type select";
            // 
            // btnPrevious
            // 
            this.btnPrevious.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F);
            this.btnPrevious.Location = new System.Drawing.Point(52, 357);
            this.btnPrevious.Name = "btnPrevious";
            this.btnPrevious.Size = new System.Drawing.Size(80, 27);
            this.btnPrevious.TabIndex = 1;
            this.btnPrevious.Text = "Previous";
            this.btnPrevious.UseVisualStyleBackColor = true;
            this.btnPrevious.Click += new System.EventHandler(this.btnPrevious_Click);
            // 
            // btnNext
            // 
            this.btnNext.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F);
            this.btnNext.Location = new System.Drawing.Point(154, 357);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(80, 27);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "Next";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.lbResolutionUnit);
            this.panel2.Controls.Add(this.tbResolution);
            this.panel2.Controls.Add(this.cbxMotorEncType);
            this.panel2.Controls.Add(this.label18);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.panelQuadrature);
            this.panel2.Controls.Add(this.panelTamagawa);
            this.panel2.Controls.Add(this.panelSSI);
            this.panel2.Controls.Add(this.panelSinusoidal);
            this.panel2.Controls.Add(this.panelResolver);
            this.panel2.Controls.Add(this.panelBiSS);
            this.panel2.Controls.Add(this.panelEnDat);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panel2.Location = new System.Drawing.Point(33, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(351, 335);
            this.panel2.TabIndex = 1;
            // 
            // lbResolutionUnit
            // 
            this.lbResolutionUnit.AutoSize = true;
            this.lbResolutionUnit.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.lbResolutionUnit.Location = new System.Drawing.Point(304, 94);
            this.lbResolutionUnit.Name = "lbResolutionUnit";
            this.lbResolutionUnit.Size = new System.Drawing.Size(25, 15);
            this.lbResolutionUnit.TabIndex = 9;
            this.lbResolutionUnit.Text = "ppr";
            // 
            // tbResolution
            // 
            this.tbResolution.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbResolution.Location = new System.Drawing.Point(169, 90);
            this.tbResolution.Name = "tbResolution";
            this.tbResolution.Size = new System.Drawing.Size(126, 23);
            this.tbResolution.TabIndex = 7;
            this.tbResolution.TextChanged += new System.EventHandler(this.tbResolution_TextChanged);
            // 
            // cbxMotorEncType
            // 
            this.cbxMotorEncType.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.cbxMotorEncType.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxMotorEncType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cbxMotorEncType.FormattingEnabled = true;
            this.cbxMotorEncType.Items.AddRange(new object[] {
            "Not selected",
            "Quadrature, Port A",
            "Quadrature, Port B",
            "BiSS, Port A",
            "BiSS, Port B",
            "Sinusoidal(sin/cos), Port B",
            "Analog hall, Port B",
            "SSI, Port A",
            "SSI, Port B",
            "Panasonic(incremental/absolute), Port A",
            "Panasonic(incremental/absolute), Port B",
            "Tamagawa, Port A",
            "Tamagawa, Port B",
            "EnDat(2.1/2.2), Port A",
            "EnDat(2.1/2.2), Port B",
            "Resolver(R optional only), Port B",
            "Sinusoidal with BiSS converter, Port A",
            "Sinusoidal with BiSS converter, Port B",
            "Analog hall with BiSS converter, Port A",
            "Analog halll with BiSS converter, Port B",
            "Nikon/Sanyo, Port A",
            "Nikon/Sanyo, Port B"});
            this.cbxMotorEncType.Location = new System.Drawing.Point(52, 65);
            this.cbxMotorEncType.Name = "cbxMotorEncType";
            this.cbxMotorEncType.Size = new System.Drawing.Size(275, 23);
            this.cbxMotorEncType.TabIndex = 3;
            this.cbxMotorEncType.SelectedIndexChanged += new System.EventHandler(this.cbxMotorEncType_SelectedIndexChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label18.Location = new System.Drawing.Point(52, 94);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(63, 15);
            this.label18.TabIndex = 1;
            this.label18.Text = "Resolution";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(21, 25);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(126, 21);
            this.label2.TabIndex = 0;
            this.label2.Text = "Motor encoder";
            // 
            // panelQuadrature
            // 
            this.panelQuadrature.Controls.Add(this.cbxDebounceFLT);
            this.panelQuadrature.Controls.Add(this.label44);
            this.panelQuadrature.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelQuadrature.Location = new System.Drawing.Point(52, 126);
            this.panelQuadrature.Name = "panelQuadrature";
            this.panelQuadrature.Size = new System.Drawing.Size(276, 195);
            this.panelQuadrature.TabIndex = 18;
            // 
            // cbxDebounceFLT
            // 
            this.cbxDebounceFLT.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDebounceFLT.FormattingEnabled = true;
            this.cbxDebounceFLT.Items.AddRange(new object[] {
            "No filter",
            "fc: 5.00[Mhz]",
            "fc: 3.33[Mhz]",
            "fc: 2.50[Mhz]",
            "fc: 2.00[Mhz]",
            "fc: 1.67[Mhz]",
            "fc: 1.43[Mhz]",
            "fc: 1.25[Mhz]",
            "fc: 1.00[Mhz]",
            "fc: 0.83[Mhz]",
            "fc: 0.71[Mhz]"});
            this.cbxDebounceFLT.Location = new System.Drawing.Point(150, 9);
            this.cbxDebounceFLT.Name = "cbxDebounceFLT";
            this.cbxDebounceFLT.Size = new System.Drawing.Size(117, 23);
            this.cbxDebounceFLT.TabIndex = 5;
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label44.Location = new System.Drawing.Point(7, 13);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(88, 15);
            this.label44.TabIndex = 2;
            this.label44.Text = "Debounce filter";
            // 
            // panelTamagawa
            // 
            this.panelTamagawa.Controls.Add(this.tbMultiturn_Tama);
            this.panelTamagawa.Controls.Add(this.tbSingleturn_Tama);
            this.panelTamagawa.Controls.Add(this.cbIgnoreBattError);
            this.panelTamagawa.Controls.Add(this.cbxDummyBit_Tama);
            this.panelTamagawa.Controls.Add(this.rbBaud4MB);
            this.panelTamagawa.Controls.Add(this.rbBaud2_5MB);
            this.panelTamagawa.Controls.Add(this.label23);
            this.panelTamagawa.Controls.Add(this.label34);
            this.panelTamagawa.Controls.Add(this.label35);
            this.panelTamagawa.Controls.Add(this.label36);
            this.panelTamagawa.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelTamagawa.Location = new System.Drawing.Point(52, 126);
            this.panelTamagawa.Name = "panelTamagawa";
            this.panelTamagawa.Size = new System.Drawing.Size(276, 194);
            this.panelTamagawa.TabIndex = 16;
            // 
            // tbMultiturn_Tama
            // 
            this.tbMultiturn_Tama.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_Tama.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_Tama.Name = "tbMultiturn_Tama";
            this.tbMultiturn_Tama.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_Tama.TabIndex = 14;
            // 
            // tbSingleturn_Tama
            // 
            this.tbSingleturn_Tama.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_Tama.Location = new System.Drawing.Point(133, 9);
            this.tbSingleturn_Tama.Name = "tbSingleturn_Tama";
            this.tbSingleturn_Tama.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_Tama.TabIndex = 11;
            // 
            // cbIgnoreBattError
            // 
            this.cbIgnoreBattError.AutoSize = true;
            this.cbIgnoreBattError.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbIgnoreBattError.Location = new System.Drawing.Point(7, 118);
            this.cbIgnoreBattError.Name = "cbIgnoreBattError";
            this.cbIgnoreBattError.Size = new System.Drawing.Size(128, 19);
            this.cbIgnoreBattError.TabIndex = 13;
            this.cbIgnoreBattError.Text = "Ignore battery error";
            this.cbIgnoreBattError.UseVisualStyleBackColor = true;
            // 
            // cbxDummyBit_Tama
            // 
            this.cbxDummyBit_Tama.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDummyBit_Tama.FormattingEnabled = true;
            this.cbxDummyBit_Tama.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxDummyBit_Tama.Location = new System.Drawing.Point(133, 55);
            this.cbxDummyBit_Tama.Name = "cbxDummyBit_Tama";
            this.cbxDummyBit_Tama.Size = new System.Drawing.Size(133, 23);
            this.cbxDummyBit_Tama.TabIndex = 8;
            // 
            // rbBaud4MB
            // 
            this.rbBaud4MB.AutoSize = true;
            this.rbBaud4MB.Enabled = false;
            this.rbBaud4MB.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbBaud4MB.Location = new System.Drawing.Point(207, 89);
            this.rbBaud4MB.Name = "rbBaud4MB";
            this.rbBaud4MB.Size = new System.Drawing.Size(59, 19);
            this.rbBaud4MB.TabIndex = 6;
            this.rbBaud4MB.Text = "4MB/s";
            this.rbBaud4MB.UseVisualStyleBackColor = true;
            // 
            // rbBaud2_5MB
            // 
            this.rbBaud2_5MB.AutoSize = true;
            this.rbBaud2_5MB.Checked = true;
            this.rbBaud2_5MB.Enabled = false;
            this.rbBaud2_5MB.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbBaud2_5MB.Location = new System.Drawing.Point(133, 89);
            this.rbBaud2_5MB.Name = "rbBaud2_5MB";
            this.rbBaud2_5MB.Size = new System.Drawing.Size(68, 19);
            this.rbBaud2_5MB.TabIndex = 6;
            this.rbBaud2_5MB.TabStop = true;
            this.rbBaud2_5MB.Text = "2.5MB/s";
            this.rbBaud2_5MB.UseVisualStyleBackColor = true;
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label23.Location = new System.Drawing.Point(7, 59);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(67, 15);
            this.label23.TabIndex = 2;
            this.label23.Text = "Dummy bit";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label34.Location = new System.Drawing.Point(7, 91);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(34, 15);
            this.label34.TabIndex = 2;
            this.label34.Text = "Baud";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label35.Location = new System.Drawing.Point(7, 36);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(111, 15);
            this.label35.TabIndex = 2;
            this.label35.Text = "Rotary multiturn bit";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label36.Location = new System.Drawing.Point(7, 13);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(115, 15);
            this.label36.TabIndex = 2;
            this.label36.Text = "Sensor resolution bit";
            // 
            // panelSSI
            // 
            this.panelSSI.Controls.Add(this.tbMultiturn_SSI);
            this.panelSSI.Controls.Add(this.tbDataBit_SSI);
            this.panelSSI.Controls.Add(this.cbxClockRate);
            this.panelSSI.Controls.Add(this.cbErrorBit);
            this.panelSSI.Controls.Add(this.cbIgnoreFirstBit);
            this.panelSSI.Controls.Add(this.label32);
            this.panelSSI.Controls.Add(this.rbCodingGray);
            this.panelSSI.Controls.Add(this.rbCodingBinary);
            this.panelSSI.Controls.Add(this.label29);
            this.panelSSI.Controls.Add(this.cbxAlignBit_SSI);
            this.panelSSI.Controls.Add(this.label21);
            this.panelSSI.Controls.Add(this.label30);
            this.panelSSI.Controls.Add(this.label31);
            this.panelSSI.Controls.Add(this.cbErrorBitActiveLow);
            this.panelSSI.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelSSI.Location = new System.Drawing.Point(52, 126);
            this.panelSSI.Name = "panelSSI";
            this.panelSSI.Size = new System.Drawing.Size(276, 194);
            this.panelSSI.TabIndex = 9;
            // 
            // tbMultiturn_SSI
            // 
            this.tbMultiturn_SSI.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_SSI.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_SSI.Name = "tbMultiturn_SSI";
            this.tbMultiturn_SSI.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_SSI.TabIndex = 18;
            // 
            // tbDataBit_SSI
            // 
            this.tbDataBit_SSI.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbDataBit_SSI.Location = new System.Drawing.Point(133, 9);
            this.tbDataBit_SSI.Name = "tbDataBit_SSI";
            this.tbDataBit_SSI.Size = new System.Drawing.Size(133, 23);
            this.tbDataBit_SSI.TabIndex = 10;
            // 
            // cbxClockRate
            // 
            this.cbxClockRate.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxClockRate.FormattingEnabled = true;
            this.cbxClockRate.Items.AddRange(new object[] {
            "10 Mhz",
            "5 Mhz",
            "2.5 Mhz",
            "1.25 Mhz",
            "625 Khz",
            "312.5 Khz",
            "156.25 Khz",
            "78.125 Khz"});
            this.cbxClockRate.Location = new System.Drawing.Point(133, 78);
            this.cbxClockRate.Name = "cbxClockRate";
            this.cbxClockRate.Size = new System.Drawing.Size(133, 23);
            this.cbxClockRate.TabIndex = 17;
            // 
            // cbErrorBit
            // 
            this.cbErrorBit.AutoSize = true;
            this.cbErrorBit.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorBit.Location = new System.Drawing.Point(7, 164);
            this.cbErrorBit.Name = "cbErrorBit";
            this.cbErrorBit.Size = new System.Drawing.Size(96, 19);
            this.cbErrorBit.TabIndex = 14;
            this.cbErrorBit.Text = "extra error bit";
            this.cbErrorBit.UseVisualStyleBackColor = true;
            // 
            // cbIgnoreFirstBit
            // 
            this.cbIgnoreFirstBit.AutoSize = true;
            this.cbIgnoreFirstBit.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbIgnoreFirstBit.Location = new System.Drawing.Point(7, 139);
            this.cbIgnoreFirstBit.Name = "cbIgnoreFirstBit";
            this.cbIgnoreFirstBit.Size = new System.Drawing.Size(100, 19);
            this.cbIgnoreFirstBit.TabIndex = 13;
            this.cbIgnoreFirstBit.Text = "ignore first bit";
            this.cbIgnoreFirstBit.UseVisualStyleBackColor = true;
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label32.Location = new System.Drawing.Point(7, 82);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(60, 15);
            this.label32.TabIndex = 16;
            this.label32.Text = "Clock rate";
            // 
            // rbCodingGray
            // 
            this.rbCodingGray.AutoSize = true;
            this.rbCodingGray.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbCodingGray.Location = new System.Drawing.Point(218, 104);
            this.rbCodingGray.Name = "rbCodingGray";
            this.rbCodingGray.Size = new System.Drawing.Size(48, 19);
            this.rbCodingGray.TabIndex = 6;
            this.rbCodingGray.TabStop = true;
            this.rbCodingGray.Text = "gray";
            this.rbCodingGray.UseVisualStyleBackColor = true;
            // 
            // rbCodingBinary
            // 
            this.rbCodingBinary.AutoSize = true;
            this.rbCodingBinary.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbCodingBinary.Location = new System.Drawing.Point(133, 104);
            this.rbCodingBinary.Name = "rbCodingBinary";
            this.rbCodingBinary.Size = new System.Drawing.Size(58, 19);
            this.rbCodingBinary.TabIndex = 6;
            this.rbCodingBinary.TabStop = true;
            this.rbCodingBinary.Text = "binary";
            this.rbCodingBinary.UseVisualStyleBackColor = true;
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label29.Location = new System.Drawing.Point(7, 106);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(46, 15);
            this.label29.TabIndex = 2;
            this.label29.Text = "Coding";
            // 
            // cbxAlignBit_SSI
            // 
            this.cbxAlignBit_SSI.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxAlignBit_SSI.FormattingEnabled = true;
            this.cbxAlignBit_SSI.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxAlignBit_SSI.Location = new System.Drawing.Point(133, 55);
            this.cbxAlignBit_SSI.Name = "cbxAlignBit_SSI";
            this.cbxAlignBit_SSI.Size = new System.Drawing.Size(133, 23);
            this.cbxAlignBit_SSI.TabIndex = 8;
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label21.Location = new System.Drawing.Point(7, 59);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(80, 15);
            this.label21.TabIndex = 2;
            this.label21.Text = "Alignment bit";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label30.Location = new System.Drawing.Point(7, 36);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(111, 15);
            this.label30.TabIndex = 2;
            this.label30.Text = "Rotary multiturn bit";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label31.Location = new System.Drawing.Point(7, 13);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(115, 15);
            this.label31.TabIndex = 2;
            this.label31.Text = "Sensor resolution bit";
            // 
            // cbErrorBitActiveLow
            // 
            this.cbErrorBitActiveLow.AutoSize = true;
            this.cbErrorBitActiveLow.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorBitActiveLow.Location = new System.Drawing.Point(133, 139);
            this.cbErrorBitActiveLow.Name = "cbErrorBitActiveLow";
            this.cbErrorBitActiveLow.Size = new System.Drawing.Size(124, 19);
            this.cbErrorBitActiveLow.TabIndex = 15;
            this.cbErrorBitActiveLow.Text = "error bit active low";
            this.cbErrorBitActiveLow.UseVisualStyleBackColor = true;
            // 
            // panelSinusoidal
            // 
            this.panelSinusoidal.Controls.Add(this.tbNumCycle);
            this.panelSinusoidal.Controls.Add(this.label22);
            this.panelSinusoidal.Controls.Add(this.label19);
            this.panelSinusoidal.Controls.Add(this.label4);
            this.panelSinusoidal.Controls.Add(this.label27);
            this.panelSinusoidal.Controls.Add(this.tbGrating);
            this.panelSinusoidal.Controls.Add(this.cbxDebounceFLT_Sine);
            this.panelSinusoidal.Controls.Add(this.label25);
            this.panelSinusoidal.Controls.Add(this.label26);
            this.panelSinusoidal.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelSinusoidal.Location = new System.Drawing.Point(52, 126);
            this.panelSinusoidal.Name = "panelSinusoidal";
            this.panelSinusoidal.Size = new System.Drawing.Size(276, 194);
            this.panelSinusoidal.TabIndex = 8;
            // 
            // tbNumCycle
            // 
            this.tbNumCycle.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbNumCycle.Location = new System.Drawing.Point(133, 32);
            this.tbNumCycle.Name = "tbNumCycle";
            this.tbNumCycle.Size = new System.Drawing.Size(133, 23);
            this.tbNumCycle.TabIndex = 18;
            this.tbNumCycle.TextChanged += new System.EventHandler(this.tbNumCycle_TextChanged);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label22.Location = new System.Drawing.Point(7, 36);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(113, 15);
            this.label22.TabIndex = 17;
            this.label22.Text = "Cycle per revolution";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label19.Location = new System.Drawing.Point(7, 113);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(250, 15);
            this.label19.TabIndex = 16;
            this.label19.Text = "Min. possible resolution is graing period/4096.";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label4.Location = new System.Drawing.Point(7, 93);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(209, 15);
            this.label4.TabIndex = 15;
            this.label4.Text = "Max. interpolation rate is 12bit(=4096).";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label27.Location = new System.Drawing.Point(241, 13);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(25, 15);
            this.label27.TabIndex = 14;
            this.label27.Text = "um";
            // 
            // tbGrating
            // 
            this.tbGrating.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbGrating.Location = new System.Drawing.Point(133, 9);
            this.tbGrating.Name = "tbGrating";
            this.tbGrating.Size = new System.Drawing.Size(100, 23);
            this.tbGrating.TabIndex = 13;
            this.tbGrating.TextChanged += new System.EventHandler(this.tbGrating_TextChanged);
            // 
            // cbxDebounceFLT_Sine
            // 
            this.cbxDebounceFLT_Sine.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDebounceFLT_Sine.FormattingEnabled = true;
            this.cbxDebounceFLT_Sine.Items.AddRange(new object[] {
            "No filter",
            "fc: 5.00[Mhz]",
            "fc: 3.33[Mhz]",
            "fc: 2.50[Mhz]",
            "fc: 2.00[Mhz]",
            "fc: 1.67[Mhz]",
            "fc: 1.43[Mhz]",
            "fc: 1.25[Mhz]",
            "fc: 1.00[Mhz]",
            "fc: 0.83[Mhz]",
            "fc: 0.71[Mhz]"});
            this.cbxDebounceFLT_Sine.Location = new System.Drawing.Point(133, 55);
            this.cbxDebounceFLT_Sine.Name = "cbxDebounceFLT_Sine";
            this.cbxDebounceFLT_Sine.Size = new System.Drawing.Size(133, 23);
            this.cbxDebounceFLT_Sine.TabIndex = 5;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label25.Location = new System.Drawing.Point(7, 59);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(88, 15);
            this.label25.TabIndex = 2;
            this.label25.Text = "Debounce filter";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label26.Location = new System.Drawing.Point(7, 13);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(83, 15);
            this.label26.TabIndex = 2;
            this.label26.Text = "Grating period";
            // 
            // panelResolver
            // 
            this.panelResolver.Controls.Add(this.cbxExcitationFreq);
            this.panelResolver.Controls.Add(this.cbxNumCycle);
            this.panelResolver.Controls.Add(this.label41);
            this.panelResolver.Controls.Add(this.label42);
            this.panelResolver.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelResolver.Location = new System.Drawing.Point(52, 126);
            this.panelResolver.Name = "panelResolver";
            this.panelResolver.Size = new System.Drawing.Size(276, 194);
            this.panelResolver.TabIndex = 18;
            // 
            // cbxExcitationFreq
            // 
            this.cbxExcitationFreq.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxExcitationFreq.FormattingEnabled = true;
            this.cbxExcitationFreq.Items.AddRange(new object[] {
            "20",
            "16",
            "10",
            "8"});
            this.cbxExcitationFreq.Location = new System.Drawing.Point(133, 32);
            this.cbxExcitationFreq.Name = "cbxExcitationFreq";
            this.cbxExcitationFreq.Size = new System.Drawing.Size(133, 23);
            this.cbxExcitationFreq.TabIndex = 5;
            // 
            // cbxNumCycle
            // 
            this.cbxNumCycle.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxNumCycle.FormattingEnabled = true;
            this.cbxNumCycle.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4"});
            this.cbxNumCycle.Location = new System.Drawing.Point(133, 9);
            this.cbxNumCycle.Name = "cbxNumCycle";
            this.cbxNumCycle.Size = new System.Drawing.Size(133, 23);
            this.cbxNumCycle.TabIndex = 5;
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label41.Location = new System.Drawing.Point(7, 36);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(85, 15);
            this.label41.TabIndex = 2;
            this.label41.Text = "Excitation freq.";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label42.Location = new System.Drawing.Point(7, 13);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(105, 15);
            this.label42.TabIndex = 2;
            this.label42.Text = "Num. of cycle/rev.";
            // 
            // panelBiSS
            // 
            this.panelBiSS.Controls.Add(this.tbMultiturn_BiSS);
            this.panelBiSS.Controls.Add(this.tbSingleturn_BiSS);
            this.panelBiSS.Controls.Add(this.cbErrorPos_BiSS);
            this.panelBiSS.Controls.Add(this.cbSTpos_BiSS);
            this.panelBiSS.Controls.Add(this.cbPolarity_BiSS);
            this.panelBiSS.Controls.Add(this.cbxAlignBit_BiSS);
            this.panelBiSS.Controls.Add(this.rbModeB);
            this.panelBiSS.Controls.Add(this.label15);
            this.panelBiSS.Controls.Add(this.rbModeC);
            this.panelBiSS.Controls.Add(this.label11);
            this.panelBiSS.Controls.Add(this.label10);
            this.panelBiSS.Controls.Add(this.label9);
            this.panelBiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelBiSS.Location = new System.Drawing.Point(52, 126);
            this.panelBiSS.Name = "panelBiSS";
            this.panelBiSS.Size = new System.Drawing.Size(276, 195);
            this.panelBiSS.TabIndex = 6;
            // 
            // tbMultiturn_BiSS
            // 
            this.tbMultiturn_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_BiSS.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_BiSS.Name = "tbMultiturn_BiSS";
            this.tbMultiturn_BiSS.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_BiSS.TabIndex = 16;
            // 
            // tbSingleturn_BiSS
            // 
            this.tbSingleturn_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_BiSS.Location = new System.Drawing.Point(133, 9);
            this.tbSingleturn_BiSS.Name = "tbSingleturn_BiSS";
            this.tbSingleturn_BiSS.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_BiSS.TabIndex = 9;
            // 
            // cbErrorPos_BiSS
            // 
            this.cbErrorPos_BiSS.AutoSize = true;
            this.cbErrorPos_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorPos_BiSS.Location = new System.Drawing.Point(7, 148);
            this.cbErrorPos_BiSS.Name = "cbErrorPos_BiSS";
            this.cbErrorPos_BiSS.Size = new System.Drawing.Size(121, 19);
            this.cbErrorPos_BiSS.TabIndex = 15;
            this.cbErrorPos_BiSS.Text = "warn follows error";
            this.cbErrorPos_BiSS.UseVisualStyleBackColor = true;
            // 
            // cbSTpos_BiSS
            // 
            this.cbSTpos_BiSS.AutoSize = true;
            this.cbSTpos_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbSTpos_BiSS.Location = new System.Drawing.Point(7, 129);
            this.cbSTpos_BiSS.Name = "cbSTpos_BiSS";
            this.cbSTpos_BiSS.Size = new System.Drawing.Size(166, 19);
            this.cbSTpos_BiSS.TabIndex = 14;
            this.cbSTpos_BiSS.Text = "status before position data";
            this.cbSTpos_BiSS.UseVisualStyleBackColor = true;
            // 
            // cbPolarity_BiSS
            // 
            this.cbPolarity_BiSS.AutoSize = true;
            this.cbPolarity_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbPolarity_BiSS.Location = new System.Drawing.Point(7, 110);
            this.cbPolarity_BiSS.Name = "cbPolarity_BiSS";
            this.cbPolarity_BiSS.Size = new System.Drawing.Size(185, 19);
            this.cbPolarity_BiSS.TabIndex = 13;
            this.cbPolarity_BiSS.Text = "Status bit polarity is active low";
            this.cbPolarity_BiSS.UseVisualStyleBackColor = true;
            // 
            // cbxAlignBit_BiSS
            // 
            this.cbxAlignBit_BiSS.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxAlignBit_BiSS.FormattingEnabled = true;
            this.cbxAlignBit_BiSS.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxAlignBit_BiSS.Location = new System.Drawing.Point(133, 55);
            this.cbxAlignBit_BiSS.Name = "cbxAlignBit_BiSS";
            this.cbxAlignBit_BiSS.Size = new System.Drawing.Size(133, 23);
            this.cbxAlignBit_BiSS.TabIndex = 8;
            // 
            // rbModeB
            // 
            this.rbModeB.AutoSize = true;
            this.rbModeB.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbModeB.Location = new System.Drawing.Point(200, 87);
            this.rbModeB.Name = "rbModeB";
            this.rbModeB.Size = new System.Drawing.Size(66, 19);
            this.rbModeB.TabIndex = 6;
            this.rbModeB.TabStop = true;
            this.rbModeB.Text = "Mode B";
            this.rbModeB.UseVisualStyleBackColor = true;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label15.Location = new System.Drawing.Point(7, 59);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(80, 15);
            this.label15.TabIndex = 2;
            this.label15.Text = "Alignment bit";
            // 
            // rbModeC
            // 
            this.rbModeC.AutoSize = true;
            this.rbModeC.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbModeC.Location = new System.Drawing.Point(133, 87);
            this.rbModeC.Name = "rbModeC";
            this.rbModeC.Size = new System.Drawing.Size(67, 19);
            this.rbModeC.TabIndex = 6;
            this.rbModeC.TabStop = true;
            this.rbModeC.Text = "Mode C";
            this.rbModeC.UseVisualStyleBackColor = true;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label11.Location = new System.Drawing.Point(7, 89);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(38, 15);
            this.label11.TabIndex = 2;
            this.label11.Text = "Mode";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label10.Location = new System.Drawing.Point(7, 36);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(111, 15);
            this.label10.TabIndex = 2;
            this.label10.Text = "Rotary multiturn bit";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label9.Location = new System.Drawing.Point(7, 13);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(115, 15);
            this.label9.TabIndex = 2;
            this.label9.Text = "Sensor resolution bit";
            // 
            // panelEnDat
            // 
            this.panelEnDat.Controls.Add(this.tbMultiturn_EnDat);
            this.panelEnDat.Controls.Add(this.tbSingleturn_EnDat);
            this.panelEnDat.Controls.Add(this.cbxDummybit_EnDat);
            this.panelEnDat.Controls.Add(this.rb_EnDat2_1);
            this.panelEnDat.Controls.Add(this.rb_EnDat2_2);
            this.panelEnDat.Controls.Add(this.label24);
            this.panelEnDat.Controls.Add(this.label37);
            this.panelEnDat.Controls.Add(this.label38);
            this.panelEnDat.Controls.Add(this.label39);
            this.panelEnDat.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelEnDat.Location = new System.Drawing.Point(52, 126);
            this.panelEnDat.Name = "panelEnDat";
            this.panelEnDat.Size = new System.Drawing.Size(276, 194);
            this.panelEnDat.TabIndex = 17;
            // 
            // tbMultiturn_EnDat
            // 
            this.tbMultiturn_EnDat.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_EnDat.Location = new System.Drawing.Point(133, 33);
            this.tbMultiturn_EnDat.Name = "tbMultiturn_EnDat";
            this.tbMultiturn_EnDat.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_EnDat.TabIndex = 16;
            // 
            // tbSingleturn_EnDat
            // 
            this.tbSingleturn_EnDat.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_EnDat.Location = new System.Drawing.Point(133, 10);
            this.tbSingleturn_EnDat.Name = "tbSingleturn_EnDat";
            this.tbSingleturn_EnDat.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_EnDat.TabIndex = 15;
            // 
            // cbxDummybit_EnDat
            // 
            this.cbxDummybit_EnDat.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDummybit_EnDat.FormattingEnabled = true;
            this.cbxDummybit_EnDat.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxDummybit_EnDat.Location = new System.Drawing.Point(133, 56);
            this.cbxDummybit_EnDat.Name = "cbxDummybit_EnDat";
            this.cbxDummybit_EnDat.Size = new System.Drawing.Size(133, 23);
            this.cbxDummybit_EnDat.TabIndex = 8;
            // 
            // rb_EnDat2_1
            // 
            this.rb_EnDat2_1.AutoSize = true;
            this.rb_EnDat2_1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rb_EnDat2_1.Location = new System.Drawing.Point(226, 87);
            this.rb_EnDat2_1.Name = "rb_EnDat2_1";
            this.rb_EnDat2_1.Size = new System.Drawing.Size(40, 19);
            this.rb_EnDat2_1.TabIndex = 6;
            this.rb_EnDat2_1.TabStop = true;
            this.rb_EnDat2_1.Text = "2.1";
            this.rb_EnDat2_1.UseVisualStyleBackColor = true;
            // 
            // rb_EnDat2_2
            // 
            this.rb_EnDat2_2.AutoSize = true;
            this.rb_EnDat2_2.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rb_EnDat2_2.Location = new System.Drawing.Point(133, 87);
            this.rb_EnDat2_2.Name = "rb_EnDat2_2";
            this.rb_EnDat2_2.Size = new System.Drawing.Size(40, 19);
            this.rb_EnDat2_2.TabIndex = 6;
            this.rb_EnDat2_2.TabStop = true;
            this.rb_EnDat2_2.Text = "2.2";
            this.rb_EnDat2_2.UseVisualStyleBackColor = true;
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label24.Location = new System.Drawing.Point(9, 60);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(89, 15);
            this.label24.TabIndex = 2;
            this.label24.Text = "Dummy LSB bit";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label37.Location = new System.Drawing.Point(9, 89);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(86, 15);
            this.label37.TabIndex = 2;
            this.label37.Text = "Command ver.";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label38.Location = new System.Drawing.Point(9, 37);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(111, 15);
            this.label38.TabIndex = 2;
            this.label38.Text = "Rotary multiturn bit";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label39.Location = new System.Drawing.Point(8, 14);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(115, 15);
            this.label39.TabIndex = 2;
            this.label39.Text = "Sensor resolution bit";
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(48, 118);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(284, 205);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel4.Controls.Add(this.label20);
            this.panel4.Controls.Add(this.tbOptimeAtPeak);
            this.panel4.Controls.Add(this.cbThermalsensor2);
            this.panel4.Controls.Add(this.cbThermalsensor1);
            this.panel4.Controls.Add(this.cbSoftprotection);
            this.panel4.Controls.Add(this.label8);
            this.panel4.Controls.Add(this.label7);
            this.panel4.Controls.Add(this.tbThemalTC);
            this.panel4.Controls.Add(this.label3);
            this.panel4.Controls.Add(this.groupBox3);
            this.panel4.Controls.Add(this.groupBox4);
            this.panel4.Controls.Add(this.groupBox5);
            this.panel4.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panel4.Location = new System.Drawing.Point(33, 8);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(351, 335);
            this.panel4.TabIndex = 3;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label20.Location = new System.Drawing.Point(239, 260);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(35, 15);
            this.label20.TabIndex = 11;
            this.label20.Text = "msec";
            // 
            // tbOptimeAtPeak
            // 
            this.tbOptimeAtPeak.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbOptimeAtPeak.Location = new System.Drawing.Point(163, 254);
            this.tbOptimeAtPeak.Name = "tbOptimeAtPeak";
            this.tbOptimeAtPeak.Size = new System.Drawing.Size(72, 23);
            this.tbOptimeAtPeak.TabIndex = 10;
            this.tbOptimeAtPeak.TextChanged += new System.EventHandler(this.tbOptimeAtPeak_TextChanged);
            // 
            // cbThermalsensor2
            // 
            this.cbThermalsensor2.AutoSize = true;
            this.cbThermalsensor2.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbThermalsensor2.Location = new System.Drawing.Point(78, 181);
            this.cbThermalsensor2.Name = "cbThermalsensor2";
            this.cbThermalsensor2.Size = new System.Drawing.Size(147, 19);
            this.cbThermalsensor2.TabIndex = 8;
            this.cbThermalsensor2.Text = "Thermal sensor 2 fitted";
            this.cbThermalsensor2.UseVisualStyleBackColor = true;
            this.cbThermalsensor2.CheckedChanged += new System.EventHandler(this.cbThermalsensor2_CheckedChanged);
            // 
            // cbThermalsensor1
            // 
            this.cbThermalsensor1.AutoSize = true;
            this.cbThermalsensor1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbThermalsensor1.Location = new System.Drawing.Point(78, 156);
            this.cbThermalsensor1.Name = "cbThermalsensor1";
            this.cbThermalsensor1.Size = new System.Drawing.Size(147, 19);
            this.cbThermalsensor1.TabIndex = 7;
            this.cbThermalsensor1.Text = "Thermal sensor 1 fitted";
            this.cbThermalsensor1.UseVisualStyleBackColor = true;
            this.cbThermalsensor1.CheckedChanged += new System.EventHandler(this.cbThermalsensor1_CheckedChanged);
            // 
            // cbSoftprotection
            // 
            this.cbSoftprotection.AutoSize = true;
            this.cbSoftprotection.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbSoftprotection.Location = new System.Drawing.Point(78, 74);
            this.cbSoftprotection.Name = "cbSoftprotection";
            this.cbSoftprotection.Size = new System.Drawing.Size(168, 19);
            this.cbSoftprotection.TabIndex = 7;
            this.cbSoftprotection.Text = "Software protection enable";
            this.cbSoftprotection.UseVisualStyleBackColor = true;
            this.cbSoftprotection.CheckedChanged += new System.EventHandler(this.cbSoftprotection_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label8.Location = new System.Drawing.Point(239, 100);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(35, 15);
            this.label8.TabIndex = 6;
            this.label8.Text = "msec";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label7.Location = new System.Drawing.Point(78, 100);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(80, 15);
            this.label7.TabIndex = 3;
            this.label7.Text = "time constant";
            // 
            // tbThemalTC
            // 
            this.tbThemalTC.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbThemalTC.Location = new System.Drawing.Point(163, 96);
            this.tbThemalTC.Name = "tbThemalTC";
            this.tbThemalTC.Size = new System.Drawing.Size(72, 23);
            this.tbThemalTC.TabIndex = 5;
            this.tbThemalTC.TextChanged += new System.EventHandler(this.tbThemalTC_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold);
            this.label3.Location = new System.Drawing.Point(21, 25);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(160, 21);
            this.label3.TabIndex = 0;
            this.label3.Text = "Thermal protection";
            // 
            // groupBox3
            // 
            this.groupBox3.Location = new System.Drawing.Point(52, 59);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(284, 74);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Location = new System.Drawing.Point(48, 225);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(284, 64);
            this.groupBox4.TabIndex = 12;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Operation time at peak current";
            // 
            // groupBox5
            // 
            this.groupBox5.Location = new System.Drawing.Point(52, 139);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(284, 70);
            this.groupBox5.TabIndex = 12;
            this.groupBox5.TabStop = false;
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F);
            this.btnSave.Location = new System.Drawing.Point(293, 357);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(80, 27);
            this.btnSave.TabIndex = 7;
            this.btnSave.Text = "Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // panel3
            // 
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.cbReverseDir);
            this.panel3.Controls.Add(this.label28);
            this.panel3.Controls.Add(this.tbScaleDen);
            this.panel3.Controls.Add(this.tbScaleNum);
            this.panel3.Controls.Add(this.cbxLoadEncType);
            this.panel3.Controls.Add(this.label40);
            this.panel3.Controls.Add(this.label45);
            this.panel3.Controls.Add(this.panelEnDat1);
            this.panel3.Controls.Add(this.panelBiSS1);
            this.panel3.Controls.Add(this.panelSSI1);
            this.panel3.Controls.Add(this.panelSinusoidal1);
            this.panel3.Controls.Add(this.panelTamagawa1);
            this.panel3.Controls.Add(this.panelQuadrature1);
            this.panel3.Controls.Add(this.groupBox2);
            this.panel3.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panel3.Location = new System.Drawing.Point(33, 8);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(351, 335);
            this.panel3.TabIndex = 2;
            // 
            // cbReverseDir
            // 
            this.cbReverseDir.AutoSize = true;
            this.cbReverseDir.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbReverseDir.Location = new System.Drawing.Point(174, 35);
            this.cbReverseDir.Name = "cbReverseDir";
            this.cbReverseDir.Size = new System.Drawing.Size(116, 19);
            this.cbReverseDir.TabIndex = 13;
            this.cbReverseDir.Text = "Reverse direction";
            this.cbReverseDir.UseVisualStyleBackColor = true;
            this.cbReverseDir.CheckedChanged += new System.EventHandler(this.cbReverseDir_CheckedChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label28.Location = new System.Drawing.Point(244, 94);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(12, 15);
            this.label28.TabIndex = 9;
            this.label28.Text = "/";
            // 
            // tbScaleDen
            // 
            this.tbScaleDen.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbScaleDen.Location = new System.Drawing.Point(258, 90);
            this.tbScaleDen.Name = "tbScaleDen";
            this.tbScaleDen.Size = new System.Drawing.Size(69, 23);
            this.tbScaleDen.TabIndex = 7;
            this.tbScaleDen.TextChanged += new System.EventHandler(this.tbScaleDen_TextChanged);
            // 
            // tbScaleNum
            // 
            this.tbScaleNum.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbScaleNum.Location = new System.Drawing.Point(169, 90);
            this.tbScaleNum.Name = "tbScaleNum";
            this.tbScaleNum.Size = new System.Drawing.Size(69, 23);
            this.tbScaleNum.TabIndex = 7;
            this.tbScaleNum.TextChanged += new System.EventHandler(this.tbScaleNum_TextChanged);
            // 
            // cbxLoadEncType
            // 
            this.cbxLoadEncType.BackColor = System.Drawing.SystemColors.ActiveCaption;
            this.cbxLoadEncType.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxLoadEncType.FormattingEnabled = true;
            this.cbxLoadEncType.Items.AddRange(new object[] {
            "Not selected",
            "Quadrature, Port A",
            "Quadrature, Port B",
            "BiSS, Port A",
            "BiSS, Port B",
            "Sinusoidal(sin/cos), Port B",
            "Analog hall, Port B",
            "SSI, Port A",
            "SSI, Port B",
            "Panasonic(incremental/absolute), Port A",
            "Panasonic(incremental/absolute), Port B",
            "Tamagawa, Port A",
            "Tamagawa, Port B",
            "EnDat(2.1/2.2), Port A",
            "EnDat(2.1/2.2), Port B",
            "Resolver(R optional only), Port B",
            "Sinusoidal with BiSS converter, Port A",
            "Sinusoidal with BiSS converter, Port B",
            "Analog hall with BiSS converter, Port A",
            "Analog halll with BiSS converter, Port B",
            "Nikon/Sanyo, Port A",
            "Nikon/Sanyo, Port B"});
            this.cbxLoadEncType.Location = new System.Drawing.Point(52, 65);
            this.cbxLoadEncType.Name = "cbxLoadEncType";
            this.cbxLoadEncType.Size = new System.Drawing.Size(275, 23);
            this.cbxLoadEncType.TabIndex = 3;
            this.cbxLoadEncType.SelectedIndexChanged += new System.EventHandler(this.cbxLoadEncType_SelectedIndexChanged);
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label40.Location = new System.Drawing.Point(52, 94);
            this.label40.Name = "label40";
            this.label40.Size = new System.Drawing.Size(79, 15);
            this.label40.TabIndex = 1;
            this.label40.Text = "Encoder scale";
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Segoe UI Symbol", 12F, System.Drawing.FontStyle.Bold);
            this.label45.Location = new System.Drawing.Point(21, 25);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(116, 21);
            this.label45.TabIndex = 0;
            this.label45.Text = "Load encoder";
            // 
            // panelSSI1
            // 
            this.panelSSI1.Controls.Add(this.tbMultiturn_SSI1);
            this.panelSSI1.Controls.Add(this.tbDataBit_SSI1);
            this.panelSSI1.Controls.Add(this.cbxClockRate1);
            this.panelSSI1.Controls.Add(this.cbErrorBitActiveLow1);
            this.panelSSI1.Controls.Add(this.cbErrorBit1);
            this.panelSSI1.Controls.Add(this.cbIgnoreFirstBit1);
            this.panelSSI1.Controls.Add(this.label46);
            this.panelSSI1.Controls.Add(this.rbCodingGray1);
            this.panelSSI1.Controls.Add(this.rbCodingBinary1);
            this.panelSSI1.Controls.Add(this.label47);
            this.panelSSI1.Controls.Add(this.cbxAlignBit_SSI1);
            this.panelSSI1.Controls.Add(this.label48);
            this.panelSSI1.Controls.Add(this.label49);
            this.panelSSI1.Controls.Add(this.label50);
            this.panelSSI1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelSSI1.Location = new System.Drawing.Point(52, 126);
            this.panelSSI1.Name = "panelSSI1";
            this.panelSSI1.Size = new System.Drawing.Size(276, 194);
            this.panelSSI1.TabIndex = 19;
            // 
            // tbMultiturn_SSI1
            // 
            this.tbMultiturn_SSI1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_SSI1.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_SSI1.Name = "tbMultiturn_SSI1";
            this.tbMultiturn_SSI1.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_SSI1.TabIndex = 18;
            // 
            // tbDataBit_SSI1
            // 
            this.tbDataBit_SSI1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbDataBit_SSI1.Location = new System.Drawing.Point(133, 9);
            this.tbDataBit_SSI1.Name = "tbDataBit_SSI1";
            this.tbDataBit_SSI1.Size = new System.Drawing.Size(133, 23);
            this.tbDataBit_SSI1.TabIndex = 10;
            // 
            // cbxClockRate1
            // 
            this.cbxClockRate1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxClockRate1.FormattingEnabled = true;
            this.cbxClockRate1.Items.AddRange(new object[] {
            "10 Mhz",
            "5 Mhz",
            "2.5 Mhz",
            "1.25 Mhz",
            "625 Khz",
            "312.5 Khz",
            "156.25 Khz",
            "78.125 Khz"});
            this.cbxClockRate1.Location = new System.Drawing.Point(133, 78);
            this.cbxClockRate1.Name = "cbxClockRate1";
            this.cbxClockRate1.Size = new System.Drawing.Size(133, 23);
            this.cbxClockRate1.TabIndex = 17;
            // 
            // cbErrorBitActiveLow1
            // 
            this.cbErrorBitActiveLow1.AutoSize = true;
            this.cbErrorBitActiveLow1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorBitActiveLow1.Location = new System.Drawing.Point(133, 139);
            this.cbErrorBitActiveLow1.Name = "cbErrorBitActiveLow1";
            this.cbErrorBitActiveLow1.Size = new System.Drawing.Size(124, 19);
            this.cbErrorBitActiveLow1.TabIndex = 15;
            this.cbErrorBitActiveLow1.Text = "error bit active low";
            this.cbErrorBitActiveLow1.UseVisualStyleBackColor = true;
            // 
            // cbErrorBit1
            // 
            this.cbErrorBit1.AutoSize = true;
            this.cbErrorBit1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorBit1.Location = new System.Drawing.Point(7, 164);
            this.cbErrorBit1.Name = "cbErrorBit1";
            this.cbErrorBit1.Size = new System.Drawing.Size(96, 19);
            this.cbErrorBit1.TabIndex = 14;
            this.cbErrorBit1.Text = "extra error bit";
            this.cbErrorBit1.UseVisualStyleBackColor = true;
            // 
            // cbIgnoreFirstBit1
            // 
            this.cbIgnoreFirstBit1.AutoSize = true;
            this.cbIgnoreFirstBit1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbIgnoreFirstBit1.Location = new System.Drawing.Point(7, 139);
            this.cbIgnoreFirstBit1.Name = "cbIgnoreFirstBit1";
            this.cbIgnoreFirstBit1.Size = new System.Drawing.Size(100, 19);
            this.cbIgnoreFirstBit1.TabIndex = 13;
            this.cbIgnoreFirstBit1.Text = "ignore first bit";
            this.cbIgnoreFirstBit1.UseVisualStyleBackColor = true;
            // 
            // label46
            // 
            this.label46.AutoSize = true;
            this.label46.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label46.Location = new System.Drawing.Point(7, 82);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(60, 15);
            this.label46.TabIndex = 16;
            this.label46.Text = "Clock rate";
            // 
            // rbCodingGray1
            // 
            this.rbCodingGray1.AutoSize = true;
            this.rbCodingGray1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbCodingGray1.Location = new System.Drawing.Point(218, 104);
            this.rbCodingGray1.Name = "rbCodingGray1";
            this.rbCodingGray1.Size = new System.Drawing.Size(48, 19);
            this.rbCodingGray1.TabIndex = 6;
            this.rbCodingGray1.TabStop = true;
            this.rbCodingGray1.Text = "gray";
            this.rbCodingGray1.UseVisualStyleBackColor = true;
            // 
            // rbCodingBinary1
            // 
            this.rbCodingBinary1.AutoSize = true;
            this.rbCodingBinary1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbCodingBinary1.Location = new System.Drawing.Point(133, 104);
            this.rbCodingBinary1.Name = "rbCodingBinary1";
            this.rbCodingBinary1.Size = new System.Drawing.Size(58, 19);
            this.rbCodingBinary1.TabIndex = 6;
            this.rbCodingBinary1.TabStop = true;
            this.rbCodingBinary1.Text = "binary";
            this.rbCodingBinary1.UseVisualStyleBackColor = true;
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label47.Location = new System.Drawing.Point(7, 106);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(46, 15);
            this.label47.TabIndex = 2;
            this.label47.Text = "Coding";
            // 
            // cbxAlignBit_SSI1
            // 
            this.cbxAlignBit_SSI1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxAlignBit_SSI1.FormattingEnabled = true;
            this.cbxAlignBit_SSI1.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxAlignBit_SSI1.Location = new System.Drawing.Point(133, 55);
            this.cbxAlignBit_SSI1.Name = "cbxAlignBit_SSI1";
            this.cbxAlignBit_SSI1.Size = new System.Drawing.Size(133, 23);
            this.cbxAlignBit_SSI1.TabIndex = 8;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label48.Location = new System.Drawing.Point(7, 59);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(80, 15);
            this.label48.TabIndex = 2;
            this.label48.Text = "Alignment bit";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label49.Location = new System.Drawing.Point(7, 36);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(111, 15);
            this.label49.TabIndex = 2;
            this.label49.Text = "Rotary multiturn bit";
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label50.Location = new System.Drawing.Point(7, 13);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(115, 15);
            this.label50.TabIndex = 2;
            this.label50.Text = "Sensor resolution bit";
            // 
            // panelSinusoidal1
            // 
            this.panelSinusoidal1.Controls.Add(this.tbNumCycle1);
            this.panelSinusoidal1.Controls.Add(this.label5);
            this.panelSinusoidal1.Controls.Add(this.label51);
            this.panelSinusoidal1.Controls.Add(this.label52);
            this.panelSinusoidal1.Controls.Add(this.label53);
            this.panelSinusoidal1.Controls.Add(this.tbGrating1);
            this.panelSinusoidal1.Controls.Add(this.cbxDebounceFLT_Sine1);
            this.panelSinusoidal1.Controls.Add(this.label54);
            this.panelSinusoidal1.Controls.Add(this.label55);
            this.panelSinusoidal1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelSinusoidal1.Location = new System.Drawing.Point(52, 126);
            this.panelSinusoidal1.Name = "panelSinusoidal1";
            this.panelSinusoidal1.Size = new System.Drawing.Size(276, 194);
            this.panelSinusoidal1.TabIndex = 17;
            // 
            // tbNumCycle1
            // 
            this.tbNumCycle1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbNumCycle1.Location = new System.Drawing.Point(133, 32);
            this.tbNumCycle1.Name = "tbNumCycle1";
            this.tbNumCycle1.Size = new System.Drawing.Size(133, 23);
            this.tbNumCycle1.TabIndex = 20;
            this.tbNumCycle1.TextChanged += new System.EventHandler(this.tbNumCycle1_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label5.Location = new System.Drawing.Point(7, 36);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(113, 15);
            this.label5.TabIndex = 19;
            this.label5.Text = "Cycle per revolution";
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label51.Location = new System.Drawing.Point(7, 113);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(250, 15);
            this.label51.TabIndex = 16;
            this.label51.Text = "Min. possible resolution is graing period/4096.";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label52.Location = new System.Drawing.Point(7, 93);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(209, 15);
            this.label52.TabIndex = 15;
            this.label52.Text = "Max. interpolation rate is 12bit(=4096).";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label53.Location = new System.Drawing.Point(241, 13);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(25, 15);
            this.label53.TabIndex = 14;
            this.label53.Text = "um";
            // 
            // tbGrating1
            // 
            this.tbGrating1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbGrating1.Location = new System.Drawing.Point(133, 9);
            this.tbGrating1.Name = "tbGrating1";
            this.tbGrating1.Size = new System.Drawing.Size(100, 23);
            this.tbGrating1.TabIndex = 13;
            // 
            // cbxDebounceFLT_Sine1
            // 
            this.cbxDebounceFLT_Sine1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDebounceFLT_Sine1.FormattingEnabled = true;
            this.cbxDebounceFLT_Sine1.Items.AddRange(new object[] {
            "No filter",
            "fc: 5.00[Mhz]",
            "fc: 3.33[Mhz]",
            "fc: 2.50[Mhz]",
            "fc: 2.00[Mhz]",
            "fc: 1.67[Mhz]",
            "fc: 1.43[Mhz]",
            "fc: 1.25[Mhz]",
            "fc: 1.00[Mhz]",
            "fc: 0.83[Mhz]",
            "fc: 0.71[Mhz]"});
            this.cbxDebounceFLT_Sine1.Location = new System.Drawing.Point(133, 55);
            this.cbxDebounceFLT_Sine1.Name = "cbxDebounceFLT_Sine1";
            this.cbxDebounceFLT_Sine1.Size = new System.Drawing.Size(133, 23);
            this.cbxDebounceFLT_Sine1.TabIndex = 5;
            // 
            // label54
            // 
            this.label54.AutoSize = true;
            this.label54.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label54.Location = new System.Drawing.Point(7, 59);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(88, 15);
            this.label54.TabIndex = 2;
            this.label54.Text = "Debounce filter";
            // 
            // label55
            // 
            this.label55.AutoSize = true;
            this.label55.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label55.Location = new System.Drawing.Point(7, 13);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(83, 15);
            this.label55.TabIndex = 2;
            this.label55.Text = "Grating period";
            // 
            // panelTamagawa1
            // 
            this.panelTamagawa1.Controls.Add(this.tbMultiturn_Tama1);
            this.panelTamagawa1.Controls.Add(this.tbSingleturn_Tama1);
            this.panelTamagawa1.Controls.Add(this.cbIgnoreBattError1);
            this.panelTamagawa1.Controls.Add(this.cbxDummyBit_Tama1);
            this.panelTamagawa1.Controls.Add(this.rbBaud4MB1);
            this.panelTamagawa1.Controls.Add(this.rbBaud2_5MB1);
            this.panelTamagawa1.Controls.Add(this.label12);
            this.panelTamagawa1.Controls.Add(this.label13);
            this.panelTamagawa1.Controls.Add(this.label14);
            this.panelTamagawa1.Controls.Add(this.label33);
            this.panelTamagawa1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelTamagawa1.Location = new System.Drawing.Point(52, 126);
            this.panelTamagawa1.Name = "panelTamagawa1";
            this.panelTamagawa1.Size = new System.Drawing.Size(276, 194);
            this.panelTamagawa1.TabIndex = 17;
            // 
            // tbMultiturn_Tama1
            // 
            this.tbMultiturn_Tama1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_Tama1.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_Tama1.Name = "tbMultiturn_Tama1";
            this.tbMultiturn_Tama1.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_Tama1.TabIndex = 14;
            // 
            // tbSingleturn_Tama1
            // 
            this.tbSingleturn_Tama1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_Tama1.Location = new System.Drawing.Point(133, 9);
            this.tbSingleturn_Tama1.Name = "tbSingleturn_Tama1";
            this.tbSingleturn_Tama1.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_Tama1.TabIndex = 11;
            // 
            // cbIgnoreBattError1
            // 
            this.cbIgnoreBattError1.AutoSize = true;
            this.cbIgnoreBattError1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbIgnoreBattError1.Location = new System.Drawing.Point(7, 118);
            this.cbIgnoreBattError1.Name = "cbIgnoreBattError1";
            this.cbIgnoreBattError1.Size = new System.Drawing.Size(128, 19);
            this.cbIgnoreBattError1.TabIndex = 13;
            this.cbIgnoreBattError1.Text = "Ignore battery error";
            this.cbIgnoreBattError1.UseVisualStyleBackColor = true;
            // 
            // cbxDummyBit_Tama1
            // 
            this.cbxDummyBit_Tama1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDummyBit_Tama1.FormattingEnabled = true;
            this.cbxDummyBit_Tama1.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxDummyBit_Tama1.Location = new System.Drawing.Point(133, 55);
            this.cbxDummyBit_Tama1.Name = "cbxDummyBit_Tama1";
            this.cbxDummyBit_Tama1.Size = new System.Drawing.Size(133, 23);
            this.cbxDummyBit_Tama1.TabIndex = 8;
            // 
            // rbBaud4MB1
            // 
            this.rbBaud4MB1.AutoSize = true;
            this.rbBaud4MB1.Enabled = false;
            this.rbBaud4MB1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbBaud4MB1.Location = new System.Drawing.Point(207, 89);
            this.rbBaud4MB1.Name = "rbBaud4MB1";
            this.rbBaud4MB1.Size = new System.Drawing.Size(59, 19);
            this.rbBaud4MB1.TabIndex = 6;
            this.rbBaud4MB1.Text = "4MB/s";
            this.rbBaud4MB1.UseVisualStyleBackColor = true;
            // 
            // rbBaud2_5MB1
            // 
            this.rbBaud2_5MB1.AutoSize = true;
            this.rbBaud2_5MB1.Checked = true;
            this.rbBaud2_5MB1.Enabled = false;
            this.rbBaud2_5MB1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbBaud2_5MB1.Location = new System.Drawing.Point(133, 89);
            this.rbBaud2_5MB1.Name = "rbBaud2_5MB1";
            this.rbBaud2_5MB1.Size = new System.Drawing.Size(68, 19);
            this.rbBaud2_5MB1.TabIndex = 6;
            this.rbBaud2_5MB1.TabStop = true;
            this.rbBaud2_5MB1.Text = "2.5MB/s";
            this.rbBaud2_5MB1.UseVisualStyleBackColor = true;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label12.Location = new System.Drawing.Point(7, 59);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(67, 15);
            this.label12.TabIndex = 2;
            this.label12.Text = "Dummy bit";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label13.Location = new System.Drawing.Point(7, 91);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(34, 15);
            this.label13.TabIndex = 2;
            this.label13.Text = "Baud";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label14.Location = new System.Drawing.Point(7, 36);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(111, 15);
            this.label14.TabIndex = 2;
            this.label14.Text = "Rotary multiturn bit";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label33.Location = new System.Drawing.Point(7, 13);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(115, 15);
            this.label33.TabIndex = 2;
            this.label33.Text = "Sensor resolution bit";
            // 
            // panelQuadrature1
            // 
            this.panelQuadrature1.Controls.Add(this.cbxDebounceFLT1);
            this.panelQuadrature1.Controls.Add(this.label6);
            this.panelQuadrature1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelQuadrature1.Location = new System.Drawing.Point(52, 126);
            this.panelQuadrature1.Name = "panelQuadrature1";
            this.panelQuadrature1.Size = new System.Drawing.Size(276, 195);
            this.panelQuadrature1.TabIndex = 19;
            // 
            // cbxDebounceFLT1
            // 
            this.cbxDebounceFLT1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDebounceFLT1.FormattingEnabled = true;
            this.cbxDebounceFLT1.Items.AddRange(new object[] {
            "No filter",
            "fc: 5.00[Mhz]",
            "fc: 3.33[Mhz]",
            "fc: 2.50[Mhz]",
            "fc: 2.00[Mhz]",
            "fc: 1.67[Mhz]",
            "fc: 1.43[Mhz]",
            "fc: 1.25[Mhz]",
            "fc: 1.00[Mhz]",
            "fc: 0.83[Mhz]",
            "fc: 0.71[Mhz]"});
            this.cbxDebounceFLT1.Location = new System.Drawing.Point(117, 9);
            this.cbxDebounceFLT1.Name = "cbxDebounceFLT1";
            this.cbxDebounceFLT1.Size = new System.Drawing.Size(117, 23);
            this.cbxDebounceFLT1.TabIndex = 5;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label6.Location = new System.Drawing.Point(7, 13);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(88, 15);
            this.label6.TabIndex = 2;
            this.label6.Text = "Debounce filter";
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point(48, 118);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(284, 205);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            // 
            // panelEnDat1
            // 
            this.panelEnDat1.Controls.Add(this.tbMultiturn_EnDat1);
            this.panelEnDat1.Controls.Add(this.tbSingleturn_EnDat1);
            this.panelEnDat1.Controls.Add(this.cbxDummybit_EnDat1);
            this.panelEnDat1.Controls.Add(this.rb_EnDat2_11);
            this.panelEnDat1.Controls.Add(this.rb_EnDat2_21);
            this.panelEnDat1.Controls.Add(this.label60);
            this.panelEnDat1.Controls.Add(this.label61);
            this.panelEnDat1.Controls.Add(this.label62);
            this.panelEnDat1.Controls.Add(this.label63);
            this.panelEnDat1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelEnDat1.Location = new System.Drawing.Point(52, 126);
            this.panelEnDat1.Name = "panelEnDat1";
            this.panelEnDat1.Size = new System.Drawing.Size(276, 194);
            this.panelEnDat1.TabIndex = 18;
            // 
            // tbMultiturn_EnDat1
            // 
            this.tbMultiturn_EnDat1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_EnDat1.Location = new System.Drawing.Point(133, 33);
            this.tbMultiturn_EnDat1.Name = "tbMultiturn_EnDat1";
            this.tbMultiturn_EnDat1.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_EnDat1.TabIndex = 16;
            // 
            // tbSingleturn_EnDat1
            // 
            this.tbSingleturn_EnDat1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_EnDat1.Location = new System.Drawing.Point(133, 10);
            this.tbSingleturn_EnDat1.Name = "tbSingleturn_EnDat1";
            this.tbSingleturn_EnDat1.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_EnDat1.TabIndex = 15;
            // 
            // cbxDummybit_EnDat1
            // 
            this.cbxDummybit_EnDat1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxDummybit_EnDat1.FormattingEnabled = true;
            this.cbxDummybit_EnDat1.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxDummybit_EnDat1.Location = new System.Drawing.Point(133, 56);
            this.cbxDummybit_EnDat1.Name = "cbxDummybit_EnDat1";
            this.cbxDummybit_EnDat1.Size = new System.Drawing.Size(133, 23);
            this.cbxDummybit_EnDat1.TabIndex = 8;
            // 
            // rb_EnDat2_11
            // 
            this.rb_EnDat2_11.AutoSize = true;
            this.rb_EnDat2_11.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rb_EnDat2_11.Location = new System.Drawing.Point(226, 87);
            this.rb_EnDat2_11.Name = "rb_EnDat2_11";
            this.rb_EnDat2_11.Size = new System.Drawing.Size(40, 19);
            this.rb_EnDat2_11.TabIndex = 6;
            this.rb_EnDat2_11.TabStop = true;
            this.rb_EnDat2_11.Text = "2.1";
            this.rb_EnDat2_11.UseVisualStyleBackColor = true;
            // 
            // rb_EnDat2_21
            // 
            this.rb_EnDat2_21.AutoSize = true;
            this.rb_EnDat2_21.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rb_EnDat2_21.Location = new System.Drawing.Point(133, 87);
            this.rb_EnDat2_21.Name = "rb_EnDat2_21";
            this.rb_EnDat2_21.Size = new System.Drawing.Size(40, 19);
            this.rb_EnDat2_21.TabIndex = 6;
            this.rb_EnDat2_21.TabStop = true;
            this.rb_EnDat2_21.Text = "2.2";
            this.rb_EnDat2_21.UseVisualStyleBackColor = true;
            // 
            // label60
            // 
            this.label60.AutoSize = true;
            this.label60.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label60.Location = new System.Drawing.Point(9, 60);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(89, 15);
            this.label60.TabIndex = 2;
            this.label60.Text = "Dummy LSB bit";
            // 
            // label61
            // 
            this.label61.AutoSize = true;
            this.label61.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label61.Location = new System.Drawing.Point(9, 89);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(86, 15);
            this.label61.TabIndex = 2;
            this.label61.Text = "Command ver.";
            // 
            // label62
            // 
            this.label62.AutoSize = true;
            this.label62.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label62.Location = new System.Drawing.Point(9, 37);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(111, 15);
            this.label62.TabIndex = 2;
            this.label62.Text = "Rotary multiturn bit";
            // 
            // label63
            // 
            this.label63.AutoSize = true;
            this.label63.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label63.Location = new System.Drawing.Point(8, 14);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(115, 15);
            this.label63.TabIndex = 2;
            this.label63.Text = "Sensor resolution bit";
            // 
            // panelBiSS1
            // 
            this.panelBiSS1.Controls.Add(this.tbMultiturn_BiSS1);
            this.panelBiSS1.Controls.Add(this.tbSingleturn_BiSS1);
            this.panelBiSS1.Controls.Add(this.cbErrorPos_BiSS1);
            this.panelBiSS1.Controls.Add(this.cbSTpos_BiSS1);
            this.panelBiSS1.Controls.Add(this.cbPolarity_BiSS1);
            this.panelBiSS1.Controls.Add(this.cbxAlignBit_BiSS1);
            this.panelBiSS1.Controls.Add(this.rbModeB1);
            this.panelBiSS1.Controls.Add(this.label56);
            this.panelBiSS1.Controls.Add(this.rbModeC1);
            this.panelBiSS1.Controls.Add(this.label57);
            this.panelBiSS1.Controls.Add(this.label58);
            this.panelBiSS1.Controls.Add(this.label59);
            this.panelBiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.panelBiSS1.Location = new System.Drawing.Point(52, 126);
            this.panelBiSS1.Name = "panelBiSS1";
            this.panelBiSS1.Size = new System.Drawing.Size(276, 195);
            this.panelBiSS1.TabIndex = 17;
            // 
            // tbMultiturn_BiSS1
            // 
            this.tbMultiturn_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbMultiturn_BiSS1.Location = new System.Drawing.Point(133, 32);
            this.tbMultiturn_BiSS1.Name = "tbMultiturn_BiSS1";
            this.tbMultiturn_BiSS1.Size = new System.Drawing.Size(133, 23);
            this.tbMultiturn_BiSS1.TabIndex = 16;
            // 
            // tbSingleturn_BiSS1
            // 
            this.tbSingleturn_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.tbSingleturn_BiSS1.Location = new System.Drawing.Point(133, 9);
            this.tbSingleturn_BiSS1.Name = "tbSingleturn_BiSS1";
            this.tbSingleturn_BiSS1.Size = new System.Drawing.Size(133, 23);
            this.tbSingleturn_BiSS1.TabIndex = 9;
            // 
            // cbErrorPos_BiSS1
            // 
            this.cbErrorPos_BiSS1.AutoSize = true;
            this.cbErrorPos_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbErrorPos_BiSS1.Location = new System.Drawing.Point(7, 148);
            this.cbErrorPos_BiSS1.Name = "cbErrorPos_BiSS1";
            this.cbErrorPos_BiSS1.Size = new System.Drawing.Size(121, 19);
            this.cbErrorPos_BiSS1.TabIndex = 15;
            this.cbErrorPos_BiSS1.Text = "warn follows error";
            this.cbErrorPos_BiSS1.UseVisualStyleBackColor = true;
            // 
            // cbSTpos_BiSS1
            // 
            this.cbSTpos_BiSS1.AutoSize = true;
            this.cbSTpos_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbSTpos_BiSS1.Location = new System.Drawing.Point(7, 129);
            this.cbSTpos_BiSS1.Name = "cbSTpos_BiSS1";
            this.cbSTpos_BiSS1.Size = new System.Drawing.Size(166, 19);
            this.cbSTpos_BiSS1.TabIndex = 14;
            this.cbSTpos_BiSS1.Text = "status before position data";
            this.cbSTpos_BiSS1.UseVisualStyleBackColor = true;
            // 
            // cbPolarity_BiSS1
            // 
            this.cbPolarity_BiSS1.AutoSize = true;
            this.cbPolarity_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbPolarity_BiSS1.Location = new System.Drawing.Point(7, 110);
            this.cbPolarity_BiSS1.Name = "cbPolarity_BiSS1";
            this.cbPolarity_BiSS1.Size = new System.Drawing.Size(185, 19);
            this.cbPolarity_BiSS1.TabIndex = 13;
            this.cbPolarity_BiSS1.Text = "Status bit polarity is active low";
            this.cbPolarity_BiSS1.UseVisualStyleBackColor = true;
            // 
            // cbxAlignBit_BiSS1
            // 
            this.cbxAlignBit_BiSS1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.cbxAlignBit_BiSS1.FormattingEnabled = true;
            this.cbxAlignBit_BiSS1.Items.AddRange(new object[] {
            "0 bit",
            "1 bit",
            "2 bit",
            "3 bit",
            "4 bit",
            "5 bit",
            "6 bit",
            "7 bit"});
            this.cbxAlignBit_BiSS1.Location = new System.Drawing.Point(133, 55);
            this.cbxAlignBit_BiSS1.Name = "cbxAlignBit_BiSS1";
            this.cbxAlignBit_BiSS1.Size = new System.Drawing.Size(133, 23);
            this.cbxAlignBit_BiSS1.TabIndex = 8;
            // 
            // rbModeB1
            // 
            this.rbModeB1.AutoSize = true;
            this.rbModeB1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbModeB1.Location = new System.Drawing.Point(200, 87);
            this.rbModeB1.Name = "rbModeB1";
            this.rbModeB1.Size = new System.Drawing.Size(66, 19);
            this.rbModeB1.TabIndex = 6;
            this.rbModeB1.TabStop = true;
            this.rbModeB1.Text = "Mode B";
            this.rbModeB1.UseVisualStyleBackColor = true;
            // 
            // label56
            // 
            this.label56.AutoSize = true;
            this.label56.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label56.Location = new System.Drawing.Point(7, 59);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(80, 15);
            this.label56.TabIndex = 2;
            this.label56.Text = "Alignment bit";
            // 
            // rbModeC1
            // 
            this.rbModeC1.AutoSize = true;
            this.rbModeC1.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.rbModeC1.Location = new System.Drawing.Point(133, 87);
            this.rbModeC1.Name = "rbModeC1";
            this.rbModeC1.Size = new System.Drawing.Size(67, 19);
            this.rbModeC1.TabIndex = 6;
            this.rbModeC1.TabStop = true;
            this.rbModeC1.Text = "Mode C";
            this.rbModeC1.UseVisualStyleBackColor = true;
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label57.Location = new System.Drawing.Point(7, 89);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(38, 15);
            this.label57.TabIndex = 2;
            this.label57.Text = "Mode";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label58.Location = new System.Drawing.Point(7, 36);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(111, 15);
            this.label58.TabIndex = 2;
            this.label58.Text = "Rotary multiturn bit";
            // 
            // label59
            // 
            this.label59.AutoSize = true;
            this.label59.Font = new System.Drawing.Font("Segoe UI Symbol", 9F);
            this.label59.Location = new System.Drawing.Point(7, 13);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(115, 15);
            this.label59.TabIndex = 2;
            this.label59.Text = "Sensor resolution bit";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 401);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnPrevious);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel4);
            this.Font = new System.Drawing.Font("Calibri", 9F);
            this.MinimumSize = new System.Drawing.Size(437, 439); 
            this.Name = "Form1";
            this.Text = "Quick motor/encoder setup";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panelQuadrature.ResumeLayout(false);
            this.panelQuadrature.PerformLayout();
            this.panelTamagawa.ResumeLayout(false);
            this.panelTamagawa.PerformLayout();
            this.panelSSI.ResumeLayout(false);
            this.panelSSI.PerformLayout();
            this.panelSinusoidal.ResumeLayout(false);
            this.panelSinusoidal.PerformLayout();
            this.panelResolver.ResumeLayout(false);
            this.panelResolver.PerformLayout();
            this.panelBiSS.ResumeLayout(false);
            this.panelBiSS.PerformLayout();
            this.panelEnDat.ResumeLayout(false);
            this.panelEnDat.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelSSI1.ResumeLayout(false);
            this.panelSSI1.PerformLayout();
            this.panelSinusoidal1.ResumeLayout(false);
            this.panelSinusoidal1.PerformLayout();
            this.panelTamagawa1.ResumeLayout(false);
            this.panelTamagawa1.PerformLayout();
            this.panelQuadrature1.ResumeLayout(false);
            this.panelQuadrature1.PerformLayout();
            this.panelEnDat1.ResumeLayout(false);
            this.panelEnDat1.PerformLayout();
            this.panelBiSS1.ResumeLayout(false);
            this.panelBiSS1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
