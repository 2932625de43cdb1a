/*
 * Drives a four-page setup wizard: motor type, motor encoder, load encoder and thermal protection.
 * Every value is read from and written to static properties of PanelBasicEncoderMotor. Simple
 * fields go through TextChanged and CheckedChanged handlers that store a value whenever it parses,
 * so text that doesn't parse leaves the old value in place. Each encoder's settings are packed
 * into one 32-bit config word. The SelectedIndexChanged handlers unpack the stored word into the
 * sub-panel for the chosen type, and the Get...ConfigValue methods pack the controls back when the
 * user leaves an encoder page. Previous and Next keep the page index, hide every page and
 * sub-panel, show the new page and refresh it from storage; Save stores the two encoder type
 * indices and asks the owning panel to apply the whole set.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace SelsaVan {
	public partial class Form1 : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel panel1;

		/// <summary>
		/// Wizard pages in display order: motor type, motor encoder, load encoder, thermal. The
		/// navigation switches use these positions 0 to 3 as page numbers, so reordering the list
		/// changes what each case refreshes.
		/// </summary>
		private List<Panel> listpanel = new List<Panel> ();
		/// <summary>
		/// Motor-encoder sub-panels, all placed at the same spot inside panel2. Only one should be
		/// visible at a time, so the motor decode handler hides the whole list before showing one.
		/// </summary>
		private List<Panel> listencpanel = new List<Panel>();
		/// <summary>
		/// Load-encoder sub-panels inside panel3. There is no resolver entry, so load type 15
		/// leaves the sub-panel area empty.
		/// </summary>
		private List<Panel> listencpanel1 = new List<Panel>();

		/// <summary>
		/// Current page. The guards at the top of the navigation handlers keep it between 0 and
		/// listpanel.Count - 1.
		/// </summary>
		private int index = 0;
		private PanelBasicEncoderMotor pnBasic = new PanelBasicEncoderMotor ();
		/// <summary>
		/// Owner passed to the constructor; btnSave_Click calls ApplyMotorAndEncoderConfig on it.
		/// </summary>
		private PanelBasicEncoderMotor m_parent;
		/// <summary>
		/// Scratch value shared by the decode handlers. It holds a field taken out of a config word
		/// before that field is range-checked and put into a combo box.
		/// </summary>
		private int iTmp;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnPrevious;
		private System.Windows.Forms.Button btnNext;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.RadioButton rbtnLinear;
		private System.Windows.Forms.RadioButton rbtnRotary;
		private System.Windows.Forms.ComboBox cbxMotorEncType;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox tbThemalTC;
        private Panel panelBiSS;
        private RadioButton rbModeB;
        private RadioButton rbModeC;
        private Label label11;
        private Label label10;
        private Label label9;
        private Label label15;
        private Label label16;
        private CheckBox cbThermalsensor2;
        private CheckBox cbThermalsensor1;
        private CheckBox cbSoftprotection;
        private Label label17;
        private TextBox tbPolepitch;
        private Label lbResolutionUnit;
        private TextBox tbResolution;
		private Label label18;
        private Label label20;
        private TextBox tbOptimeAtPeak;
        private Button btnSave;
        private CheckBox cbErrorPos_BiSS;
        private CheckBox cbSTpos_BiSS;
        private CheckBox cbPolarity_BiSS;
        private ComboBox cbxAlignBit_BiSS;
        private Panel panelSinusoidal;
        private Label label19;
        private Label label4;
        private Label label27;
        private TextBox tbGrating;
        private ComboBox cbxDebounceFLT_Sine;
        private Label label25;
        private Label label26;
        private Panel panelSSI;
        private ComboBox cbxClockRate;
        private CheckBox cbErrorBitActiveLow;
        private Label label32;
        private CheckBox cbErrorBit;
        private CheckBox cbIgnoreFirstBit;
        private ComboBox cbxAlignBit_SSI;
        private RadioButton rbCodingGray;
        private RadioButton rbCodingBinary;
        private Label label21;
        private Label label29;
        private Label label30;
        private Label label31;
        private Panel panelTamagawa;
        private CheckBox cbIgnoreBattError;
        private ComboBox cbxDummyBit_Tama;
        private RadioButton rbBaud4MB;
        private RadioButton rbBaud2_5MB;
        private Label label23;
        private Label label34;
        private Label label35;
        private Label label36;
        private Panel panelEnDat;
        private Panel panelQuadrature;
        private ComboBox cbxDebounceFLT;
        private Label label44;
        private ComboBox cbxDummybit_EnDat;
        private RadioButton rb_EnDat2_1;
        private RadioButton rb_EnDat2_2;
        private Label label24;
        private Label label37;
        private Label label38;
        private Label label39;
        private Panel panelResolver;
        private ComboBox cbxExcitationFreq;
        private ComboBox cbxNumCycle;
        private Label label41;
        private Label label42;
        private Panel panel3;
        private Label label28;
        private TextBox tbScaleDen;
        private TextBox tbScaleNum;
        private ComboBox cbxLoadEncType;
        private Label label40;
        private Label label45;
        private TextBox tbMultiturn_BiSS;
        private TextBox tbSingleturn_BiSS;
        private TextBox tbMultiturn_SSI;
        private TextBox tbDataBit_SSI;
        private TextBox tbMultiturn_Tama;
        private TextBox tbSingleturn_Tama;
        private TextBox tbMultiturn_EnDat;
        private TextBox tbSingleturn_EnDat;
        private CheckBox cbReverseDir;
        private Panel panelQuadrature1;
        private Panel panelTamagawa1;
        private Panel panelSinusoidal1;
        private Panel panelBiSS1;
        private Panel panelEnDat1;
        private TextBox tbMultiturn_EnDat1;
        private TextBox tbSingleturn_EnDat1;
        private ComboBox cbxDummybit_EnDat1;
        private RadioButton rb_EnDat2_11;
        private RadioButton rb_EnDat2_21;
        private Label label60;
        private Label label61;
        private Label label62;
        private Label label63;
        private TextBox tbMultiturn_BiSS1;
        private TextBox tbSingleturn_BiSS1;
        private CheckBox cbErrorPos_BiSS1;
        private CheckBox cbSTpos_BiSS1;
        private CheckBox cbPolarity_BiSS1;
        private ComboBox cbxAlignBit_BiSS1;
        private RadioButton rbModeB1;
        private Label label56;
        private RadioButton rbModeC1;
        private Label label57;
        private Label label58;
        private Label label59;
        private Label label51;
        private Label label52;
        private Label label53;
        private TextBox tbGrating1;
        private ComboBox cbxDebounceFLT_Sine1;
        private Label label54;
        private Label label55;
        private Panel panelSSI1;
        private TextBox tbMultiturn_SSI1;
        private TextBox tbDataBit_SSI1;
        private ComboBox cbxClockRate1;
        private CheckBox cbErrorBitActiveLow1;
        private CheckBox cbErrorBit1;
        private CheckBox cbIgnoreFirstBit1;
        private Label label46;
        private RadioButton rbCodingGray1;
        private RadioButton rbCodingBinary1;
        private Label label47;
        private ComboBox cbxAlignBit_SSI1;
        private Label label48;
        private Label label49;
        private Label label50;
        private TextBox tbMultiturn_Tama1;
        private TextBox tbSingleturn_Tama1;
        private CheckBox cbIgnoreBattError1;
        private ComboBox cbxDummyBit_Tama1;
        private RadioButton rbBaud4MB1;
        private RadioButton rbBaud2_5MB1;
        private Label label12;
        private Label label13;
        private Label label14;
        private Label label33;
        private ComboBox cbxDebounceFLT1;
        private Label label6;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private GroupBox groupBox3;
        private GroupBox groupBox4;
        private GroupBox groupBox5;
        private TextBox tbNumCycle;
        private Label label22;
        private TextBox tbNumCycle1;
        private Label label5;

        /// <summary>
        /// InitializeComponent must run first because every list and value below works on the
        /// controls it builds. Assigning control values here raises their TextChanged,
        /// CheckedChanged and SelectedIndexChanged handlers, which write the same values straight
        /// back into PanelBasicEncoderMotor. Loading is therefore a round trip, not a change.
        /// </summary>
        public Form1(PanelBasicEncoderMotor pn1) {
			InitializeComponent();
			this.m_parent = pn1;
            listpanel.Add(this.panel1);
			listpanel.Add(this.panel2);
			listpanel.Add(this.panel3);
			listpanel.Add(this.panel4);

			// The designer leaves all four pages visible and stacked at the same location, so
			// every page is hidden before page 0 is shown to match index = 0.
			for (int i = 0; i < listpanel.Count; i++)
				listpanel[i].Visible = false;
			listpanel[0].Visible = true;

			// The decode handler names each panel directly. This list only serves to hide all of
			// them, so its order carries no meaning.
			listencpanel.Add(this.panelQuadrature);
			listencpanel.Add(this.panelBiSS);
			listencpanel.Add(this.panelSinusoidal);
			listencpanel.Add(this.panelSSI);
			listencpanel.Add(this.panelTamagawa);
			listencpanel.Add(this.panelEnDat);
			listencpanel.Add(this.panelResolver);
            // Sub-panels start hidden; the SelectedIndex assignment below shows the one for the
            // stored type.
            for (int i = 0; i < listencpanel.Count; i++)
                listencpanel[i].Visible = false;

            listencpanel1.Add(this.panelQuadrature1);
            listencpanel1.Add(this.panelBiSS1);
            listencpanel1.Add(this.panelSinusoidal1);
            listencpanel1.Add(this.panelSSI1);
            listencpanel1.Add(this.panelTamagawa1);
            listencpanel1.Add(this.panelEnDat1);
            for (int i = 0; i < listencpanel1.Count; i++)
                listencpanel1[i].Visible = false;

            // Setting the text fires tbPolepitch_TextChanged, which parses it back into PolePitch.
            tbPolepitch.Text = Convert.ToString(PanelBasicEncoderMotor.PolePitch);

            // MotorType 0 means rotary and any other value means linear. Checking a radio button
            // fires its CheckedChanged handler, which rewrites MotorType with the same value and
            // enables the pole pitch box only for linear motors.
            if (PanelBasicEncoderMotor.MotorType == 0)
            {
                rbtnRotary.Checked = true;
                rbtnLinear.Checked = false;
            }
            else
            {
                rbtnRotary.Checked = false;
                rbtnLinear.Checked = true;
            }

            // Setting SelectedIndex raises the decode handler, which shows a sub-panel inside the
            // still-hidden panel2 and fills it from the stored word. Each combo has 22 items, so a
            // stored type outside 0 to 21 throws ArgumentOutOfRangeException here.
            cbxMotorEncType.SelectedIndex = (int)PanelBasicEncoderMotor.MotorEncoderType;
            cbxLoadEncType.SelectedIndex = (int)PanelBasicEncoderMotor.LoadEncoderType;

            // A stored flag counts as set only when it equals 1; any other value leaves the box
            // unchecked.
            cbReverseDir.Checked = PanelBasicEncoderMotor.LoadEncoderDirection == 1 ? true : false;
            tbScaleNum.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleNum);
            tbScaleDen.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleDen);

            cbSoftprotection.Checked = PanelBasicEncoderMotor.SoftwareProtection == 1 ? true : false;
            tbThemalTC.Text = Convert.ToString(PanelBasicEncoderMotor.ThermalTC);
            cbThermalsensor1.Checked = PanelBasicEncoderMotor.ThermalSensor1Fitted == 1 ? true : false;
            cbThermalsensor2.Checked = PanelBasicEncoderMotor.ThermalSensor2Fitted == 1 ? true : false;
            tbOptimeAtPeak.Text = Convert.ToString(PanelBasicEncoderMotor.OperationTimeAtPeak);

            // Save stays off at start; the navigation handlers turn it on only on the last page.
            btnSave.Enabled = false;
		}

		/// <summary>
		/// Packs the controls of the visible motor-encoder sub-panel into MotorEncoderConfig. For
		/// any case that writes the word, the word is replaced whole, so bits left over from
		/// another encoder type are cleared. Index 0 and unknown indices leave the previous word
		/// untouched. Convert.ToUInt32 throws on empty, non-numeric or negative text; the calling
		/// click handler shows the message and stays on the page.
		/// </summary>
		private void GetMotorEncoderConfigValue() {
			switch (cbxMotorEncType.SelectedIndex) {
				case 0: // Not select
					break;
				case 1:
				case 2: // Quadrature_A, Quadrature_B
					// The whole word becomes the debounce combo index: 0 for no filter, or 1 to 10
					// for the listed cut-offs. The decode handler reads it back from the low four
					// bits.
					PanelBasicEncoderMotor.MotorEncoderConfig = (uint)cbxDebounceFLT.SelectedIndex;
					break;
				case 3:
				case 4: // BiSS_A, BiSS_B
					// Layout: single-turn in bits 0-5, multi-turn in 8-12, mode B flag at 16,
					// status flags at 20-22, alignment index from 24. Masking truncates without
					// warning, so a single-turn entry of 70 stores 6. Example: single-turn 26,
					// multi-turn 12, mode C, no flags and alignment index 2 give 26 | 3072 |
					// 33554432 = 33557530.
					PanelBasicEncoderMotor.MotorEncoderConfig = Convert.ToUInt32(tbSingleturn_BiSS.Text) & 0x3F;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (Convert.ToUInt32(tbMultiturn_BiSS.Text) & 0x1F) << 8;
					// Bit 16 is set whenever mode C isn't checked, so with neither radio checked
					// the word says mode B.
					if (!rbModeC.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 16);
					if (cbPolarity_BiSS.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 20);
					if (cbSTpos_BiSS.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 21);
					if (cbErrorPos_BiSS.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 22);
					// A SelectedIndex of -1 cast to uint and shifted by 24 would set every bit
					// from 24 up. The same holds for each combo index packed in this method.
					PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)cbxAlignBit_BiSS.SelectedIndex << 24);
					break;
				case 5:
				case 6:
                case 16:
                case 17:
                case 18:
                case 19:
                    // Cases 5, 6 and 16 to 19 share the sinusoidal panel. The word holds only the
                    // debounce index; grating period and cycle count go to their own properties.
                    // ToUInt16 throws on an empty box even when that box is disabled, so both
                    // boxes must hold a number from 0 to 65535.
                    PanelBasicEncoderMotor.MotorEncoderConfig = (uint)cbxDebounceFLT_Sine.SelectedIndex;
                    PanelBasicEncoderMotor.GratingPeriod = Convert.ToUInt16(tbGrating.Text);
                    PanelBasicEncoderMotor.LinePerRevolution = Convert.ToUInt16(tbNumCycle.Text);
                    
                    // Rotary
                    if (PanelBasicEncoderMotor.MotorType == 0)
                    {
                        // Rotary motors are set up by cycles per revolution and linear ones by
                        // grating period. The other box is disabled here but was still parsed
                        // above.
                        tbGrating.Enabled = false;
                        tbNumCycle.Enabled = true;
                    }
                    // Linear
                    else
                    {
                        tbGrating.Enabled = true;
                        tbNumCycle.Enabled = false;
                    }
                    
                    // 16: Sinusoidal with BiSS converter, 18: Analog hall with BiSS converter
                    if (cbxMotorEncType.SelectedIndex < 16)
                    {
                        // Types below 16 keep the debounce filter; the BiSS converter types 16 to
                        // 19 have it disabled.
                        cbxDebounceFLT_Sine.Enabled = true;
                    }
                    else
                    {
                        cbxDebounceFLT_Sine.Enabled = false;
                    }
					break;
				case 7:
				case 8: // SSI_A, SSI_B
					// Layout: data bits in 0-7, multi-turn in 8-15, ignore-first-bit at 16, gray
					// coding at 17, alignment index at 20, clock-rate index at 24. Example: 25
					// data bits, 12 multi-turn, gray, alignment 0 and clock index 3 (1.25 Mhz)
					// give 25 | 3072 | 131072 | 50331648 = 50465817.
					PanelBasicEncoderMotor.MotorEncoderConfig = Convert.ToUInt32(tbDataBit_SSI.Text) & 0xFF;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (Convert.ToUInt32(tbMultiturn_SSI.Text) & 0xFF) << 8;
					if (cbIgnoreFirstBit.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 16);
					// Gray is stored as "not binary", so if neither coding button is checked the
					// word says gray.
					if (!rbCodingBinary.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)1 << 17);
					PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)cbxAlignBit_SSI.SelectedIndex << 20);
					// Clock index 0 to 7 fills bits 24-26, running from 10 Mhz at index 0 down to
					// 78.125 Khz at index 7.
					PanelBasicEncoderMotor.MotorEncoderConfig |= ((uint)cbxClockRate.SelectedIndex << 24);
					break;
				case 9:
				case 10:
				case 11:
				case 12: // Panasonic: incremental/absolute, Panasonic: incremental/absolute, Tamagawa_A, Tamagawa_B
					// Panasonic and Tamagawa types share the Tamagawa panel and this layout:
					// single-turn in 0-5, multi-turn in 8-12, dummy-bit index at 16, 4MB/s flag at
					// 28, ignore-battery flag at 30. Example: single-turn 17, multi-turn 16, 0
					// dummy bits, 2.5MB/s and no ignore give 17 | 4096 = 4113.
					PanelBasicEncoderMotor.MotorEncoderConfig = Convert.ToUInt32(tbSingleturn_Tama.Text) & 0x3F;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (Convert.ToUInt32(tbMultiturn_Tama.Text) & 0x1F) << 8;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)cbxDummyBit_Tama.SelectedIndex << 16;
					// Both baud buttons are disabled in the designer, so this bit just carries
					// forward what the decode handler read. That handler unchecks 2.5MB/s when bit
					// 28 was set in the stored word.
					if (!rbBaud2_5MB.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)1 << 28;
					if (cbIgnoreBattError.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)1 << 30;
					break;
				case 13:
				case 14: // EnDat_A, EnDat_B
					// Layout: single-turn in 0-5, multi-turn in 8-12, bit 18 for command version
					// 2.1, dummy LSB index at 20. Example: single-turn 25, multi-turn 12, version
					// 2.1 and 0 dummy bits give 25 | 3072 | 262144 = 265241.
					PanelBasicEncoderMotor.MotorEncoderConfig = Convert.ToUInt32(tbSingleturn_EnDat.Text) & 0x3F;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (Convert.ToUInt32(tbMultiturn_EnDat.Text) & 0x1F) << 8;
					// Version 2.1 is stored as "2.2 not checked", so with neither button checked
					// the word says 2.1.
					if (!rb_EnDat2_2.Checked)
						PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)1 << 18;
					// The dummy LSB index, 0 to 7, occupies bits 20-22.
					PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)cbxDummybit_EnDat.SelectedIndex << 20;
					break;
				case 15: // Resolver
					// Cycles-per-revolution index goes in bits 0-3 and excitation-frequency index
					// in bits 4-7. Example: "2" cycles (index 1) with excitation "10" (index 2)
					// give 1 | 32 = 33.
					PanelBasicEncoderMotor.MotorEncoderConfig = (uint)cbxNumCycle.SelectedIndex;
					PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)cbxExcitationFreq.SelectedIndex << 4;
					break;
                case 20:
                case 21: // Nikon/Sanyo, Port A, 21: Nikon/Sanyo, Port B
                    // Nikon/Sanyo types reuse the Tamagawa panel and pack exactly the same layout
                    // as cases 9 to 12.
                    PanelBasicEncoderMotor.MotorEncoderConfig = Convert.ToUInt32(tbSingleturn_Tama.Text) & 0x3F;
                    PanelBasicEncoderMotor.MotorEncoderConfig |= (Convert.ToUInt32(tbMultiturn_Tama.Text) & 0x1F) << 8;
                    PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)cbxDummyBit_Tama.SelectedIndex << 16;
                    if (!rbBaud2_5MB.Checked)
                        PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)1 << 28;
                    if (cbIgnoreBattError.Checked)
                        PanelBasicEncoderMotor.MotorEncoderConfig |= (uint)1 << 30;
                    break;
				default:
					break;
			}
		}

        /// <summary>
        /// Load-side twin of GetMotorEncoderConfigValue. It uses the same layouts and the same
        /// throwing conversions, but reads the controls whose names end in 1 and writes
        /// LoadEncoderConfig. Index 0, 15 and unknown indices leave the stored word as it was.
        /// </summary>
        private void GetLoadEncoderConfigValue()
        {
            switch (cbxLoadEncType.SelectedIndex)
            {
                case 0: // Not select
                    break;
                case 1:
                case 2: // Quadrature_A, Quadrature_B
                    // Same debounce-only word as the motor quadrature case.
                    PanelBasicEncoderMotor.LoadEncoderConfig = (uint)cbxDebounceFLT1.SelectedIndex;
                    break;
                case 3:
                case 4: // BiSS_A, BiSS_B
                    // Same BiSS layout as the motor side: single-turn 0-5, multi-turn 8-12, mode B
                    // at 16, status flags 20-22, alignment from 24.
                    PanelBasicEncoderMotor.LoadEncoderConfig = Convert.ToUInt32(tbSingleturn_BiSS1.Text) & 0x3F;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (Convert.ToUInt32(tbMultiturn_BiSS1.Text) & 0x1F) << 8;
                    if (!rbModeC1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 16);
                    if (cbPolarity_BiSS1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 20);
                    if (cbSTpos_BiSS1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 21);
                    if (cbErrorPos_BiSS1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 22);
                    PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)cbxAlignBit_BiSS1.SelectedIndex << 24);
                    break;
                case 5:
                case 6:
                case 16:
                case 17:
                case 18:
                case 19:
                    // GratingPeriod and LinePerRevolution are single properties shared with the
                    // motor encoder page, so whichever page is packed last sets them for both.
                    PanelBasicEncoderMotor.LoadEncoderConfig = (uint)cbxDebounceFLT_Sine1.SelectedIndex;
                    PanelBasicEncoderMotor.GratingPeriod = Convert.ToUInt16(tbGrating1.Text);
                    PanelBasicEncoderMotor.LinePerRevolution = Convert.ToUInt16(tbNumCycle1.Text);

                    // 16: Sinusoidal with BiSS converter, 18: Analog hall with BiSS converter
                    if (cbxMotorEncType.SelectedIndex < 16)
                    {
                        cbxDebounceFLT_Sine.Enabled = true;
                    }
                    else
                    {
                        cbxDebounceFLT_Sine.Enabled = false;
                    }
                    break;
                case 7:
                case 8: // SSI_A, SSI_B
                    // Same SSI layout as the motor side, read from the SSI1 controls.
                    PanelBasicEncoderMotor.LoadEncoderConfig = Convert.ToUInt32(tbDataBit_SSI1.Text) & 0xFF;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (Convert.ToUInt32(tbMultiturn_SSI1.Text) & 0xFF) << 8;
                    if (cbIgnoreFirstBit1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 16);
                    if (!rbCodingBinary1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)1 << 17);
                    PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)cbxAlignBit_SSI1.SelectedIndex << 20);
                    PanelBasicEncoderMotor.LoadEncoderConfig |= ((uint)cbxClockRate1.SelectedIndex << 24);
                    break;
                case 9:
                case 10:
                case 11:
                case 12: // Panasonic: incremental/absolute, Panasonic: incremental/absolute, Tamagawa_A, Tamagawa_B
                    // Same Tamagawa layout as the motor side, read from the Tama1 controls.
                    PanelBasicEncoderMotor.LoadEncoderConfig = Convert.ToUInt32(tbSingleturn_Tama1.Text) & 0x3F;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (Convert.ToUInt32(tbMultiturn_Tama1.Text) & 0x1F) << 8;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)cbxDummyBit_Tama1.SelectedIndex << 16;
                    if (!rbBaud2_5MB1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)1 << 28;
                    if (cbIgnoreBattError1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)1 << 30;
                    break;
                case 13:
                case 14: // EnDat_A, EnDat_B
                    // Same EnDat layout: bit 18 set when 2.2 isn't checked, dummy LSB index at 20.
                    PanelBasicEncoderMotor.LoadEncoderConfig = Convert.ToUInt32(tbSingleturn_EnDat1.Text) & 0x3F;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (Convert.ToUInt32(tbMultiturn_EnDat1.Text) & 0x1F) << 8;
                    if (!rb_EnDat2_21.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)1 << 18;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)cbxDummybit_EnDat1.SelectedIndex << 20;
                    break;
                // There is no load resolver panel, so the stored word is kept unchanged.
                case 15: // Resolver
                    break;
                case 20:
                case 21: // Nikon/Sanyo, Port A, 21: Nikon/Sanyo, Port B
                    // Nikon/Sanyo reuses the Tama1 controls with the Tamagawa layout.
                    PanelBasicEncoderMotor.LoadEncoderConfig = Convert.ToUInt32(tbSingleturn_Tama1.Text) & 0x3F;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (Convert.ToUInt32(tbMultiturn_Tama1.Text) & 0x1F) << 8;
                    PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)cbxDummyBit_Tama1.SelectedIndex << 16;
                    if (!rbBaud2_5MB1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)1 << 28;
                    if (cbIgnoreBattError1.Checked)
                        PanelBasicEncoderMotor.LoadEncoderConfig |= (uint)1 << 30;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Steps one page back. Leaving an encoder page packs its controls first, so a bad number
        /// on page 1 or 2 blocks movement in either direction.
        /// </summary>
        private void btnPrevious_Click(object sender, System.EventArgs e)
		{
			// Page 0 has no previous page.
			if (index == 0)
				return;

			// index still holds the page being left, so only that page is packed.
			try {
				if (index == 1)
					GetMotorEncoderConfigValue();
				if (index == 2)
					GetLoadEncoderConfigValue();
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException) {
				MessageBox.Show(ex.Message);
				return;
			}

            // Every page and every sub-panel is hidden, so nothing from the old page stays on
            // screen. The decode handler called below re-shows the sub-panel that belongs to the
            // new page.
            for (int i = 0; i < listpanel.Count; i++)
            	listpanel[i].Visible = false;

			for (int i = 0; i < listencpanel.Count; i++)
				listencpanel[i].Visible = false;

            for (int i = 0; i < listencpanel1.Count; i++)
                listencpanel1[i].Visible = false;

			// The pre-decrement updates index before use, so the switch sees the new page. index
			// was at least 1, so the new value is 0 to 2 and case 3 below is never reached from
			// this handler.
			listpanel[--index].Visible = true;

			switch (index) {
				case 0:
					if (PanelBasicEncoderMotor.MotorType == 0) {
						this.rbtnRotary.Checked = true;
						this.rbtnLinear.Checked = false;
					}
					else {
						this.rbtnRotary.Checked = false;
						this.rbtnLinear.Checked = true;
					}
					tbPolepitch.Text = Convert.ToString(PanelBasicEncoderMotor.PolePitch);
					btnSave.Enabled = false;
					break;
				case 1:
					// The unit follows the radio button: nm for linear, ppr for rotary. The text
					// comes from the resolution property that matches MotorType, and its
					// TextChanged handler writes it back into that same property.
					lbResolutionUnit.Text = rbtnLinear.Checked ? "nm" : "ppr";
					tbResolution.Text = PanelBasicEncoderMotor.MotorType == 0 ? Convert.ToString(PanelBasicEncoderMotor.ResolutionRotary) : Convert.ToString(PanelBasicEncoderMotor.ResolutionLinear);

					// Called directly because the selection hasn't changed, so
					// SelectedIndexChanged won't fire. It re-shows the matching sub-panel and
					// reloads it from MotorEncoderConfig as last packed.
					cbxMotorEncType_SelectedIndexChanged(this, e);
					btnSave.Enabled = false;
					break;
				case 2:
					// The load sub-panel is restored before the scale boxes are refilled. Each
					// text assignment fires its handler, which stores the parsed value back.
					cbxLoadEncType_SelectedIndexChanged(this, e);
					tbScaleNum.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleNum);
					tbScaleDen.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleDen);

					btnSave.Enabled = false;
					break;
				case 3:
					tbThemalTC.Text = Convert.ToString(PanelBasicEncoderMotor.ThermalTC);
					tbOptimeAtPeak.Text = Convert.ToString(PanelBasicEncoderMotor.OperationTimeAtPeak);

					btnSave.Enabled = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Steps one page forward with the same pack-then-show sequence as btnPrevious_Click. The
		/// switch cases are identical; only the direction differs.
		/// </summary>
		private void btnNext_Click(object sender, System.EventArgs e)
		{
			// Already on the last page, thermal protection, so nothing happens.
			if (index == listpanel.Count - 1)
				return;
			
			// Leaving page 1 or 2 packs that encoder's word. A FormatException or
			// OverflowException keeps the user on the current page with index unchanged.
			try {
				if (index == 1)
					GetMotorEncoderConfigValue();
				if (index == 2)
					GetLoadEncoderConfigValue();
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException) {
				MessageBox.Show(ex.Message);
				return;
			}

            for (int i = 0; i < listpanel.Count; i++)
				listpanel[i].Visible = false;

			for (int i = 0; i < listencpanel.Count; i++)
				listencpanel[i].Visible = false;

            for (int i = 0; i < listencpanel1.Count; i++)
                listencpanel1[i].Visible = false;

            // The pre-increment makes the new index 1 to 3, so case 0 below is never reached from
            // this handler.
            listpanel[++index].Visible = true;

			switch (index) {
				// Mirrors case 0 of btnPrevious_Click and restores the motor-type page from
				// MotorType and PolePitch.
				case 0:
					if (PanelBasicEncoderMotor.MotorType == 0) {
						this.rbtnRotary.Checked = true;
						this.rbtnLinear.Checked = false;
					}
					else {
						this.rbtnRotary.Checked = false;
						this.rbtnLinear.Checked = true;
					}
					tbPolepitch.Text = Convert.ToString(PanelBasicEncoderMotor.PolePitch);
					btnSave.Enabled = false;
					break;
				case 1:
					lbResolutionUnit.Text = rbtnLinear.Checked ? "nm" : "ppr";
					tbResolution.Text = PanelBasicEncoderMotor.MotorType == 0 ? Convert.ToString(PanelBasicEncoderMotor.ResolutionRotary) : Convert.ToString(PanelBasicEncoderMotor.ResolutionLinear);

					// Re-shows and reloads the motor sub-panel, which the hide loops above just
					// hid.
					cbxMotorEncType_SelectedIndexChanged(this, e);
					btnSave.Enabled = false;
					break;
				case 2:
					cbxLoadEncType_SelectedIndexChanged(this, e);
					tbScaleNum.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleNum);
					tbScaleDen.Text = Convert.ToString(PanelBasicEncoderMotor.ScaleDen);

					btnSave.Enabled = false;
					break;
				case 3:
					tbThemalTC.Text = Convert.ToString(PanelBasicEncoderMotor.ThermalTC);
					tbOptimeAtPeak.Text = Convert.ToString(PanelBasicEncoderMotor.OperationTimeAtPeak);

					// Save is enabled only on the thermal page, the last one. By then both encoder
					// words have been packed by the Next clicks that led here.
					btnSave.Enabled = true;
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Wired to Load in the designer but does nothing; all setup happens in the constructor.
		/// </summary>
		private void Form1_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Unpacks MotorEncoderConfig into the sub-panel for the selected motor encoder type,
		/// reading the bit layouts that GetMotorEncoderConfigValue writes. It runs on user
		/// selection, on the constructor's SelectedIndex assignment and from the navigation
		/// handlers. It only reads the stored word, so a newly chosen type shows its own reading of
		/// whatever word is stored until the page is left and packed.
		/// </summary>
		private void cbxMotorEncType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			for (int i = 0; i < listencpanel.Count; i++)
				listencpanel[i].Visible = false;

			switch (cbxMotorEncType.SelectedIndex) {
				case 0: // Not select
					break;
				case 1:
				case 2: // Quadrature_A, B
					this.panelQuadrature.Visible = true;
					// The low four bits give the debounce index. Values 11 to 15 have no item
					// among the 11, so they fall back to 0, "No filter". Example: a stored word of
					// 0x2D yields 13 and shows "No filter".
					iTmp = (int)PanelBasicEncoderMotor.MotorEncoderConfig & 0xF;
					cbxDebounceFLT.SelectedIndex = iTmp > 10 ? 0 : iTmp;
					break;
				case 3:
				case 4: // BiSS_A, B
					this.panelBiSS.Visible = true;
					// Mask first, then cast: single-turn comes from bits 0-5 and multi-turn from
					// bits 8-12.
					tbSingleturn_BiSS.Text = Convert.ToString((int)(PanelBasicEncoderMotor.MotorEncoderConfig & 0x3F));
					tbMultiturn_BiSS.Text = Convert.ToString((int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 8) & 0x1F));
					// Bit 16 clear means mode C and set means mode B. Both buttons are written so
					// exactly one is checked.
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 16) & 1) == 0) {
						rbModeC.Checked = true;
						rbModeB.Checked = false;
					}
					else {
						rbModeC.Checked = false;
						rbModeB.Checked = true;
					}
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 20) & 1) == 0)
						cbPolarity_BiSS.Checked = false;
					else
						cbPolarity_BiSS.Checked = true;
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 21) & 1) == 0)
						cbSTpos_BiSS.Checked = false;
					else
						cbSTpos_BiSS.Checked = true;
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 22) & 1) == 0)
						cbErrorPos_BiSS.Checked = false;
					else
						cbErrorPos_BiSS.Checked = true;
					// Only bits 24-25 are read here, giving an alignment index of 0 to 3.
					cbxAlignBit_BiSS.SelectedIndex = (int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 24) & 0x3);
					break;
				case 5:
				case 6:
                case 16:
                case 17:
                case 18:
                case 19:
                    this.panelSinusoidal.Visible = true;
					// Same debounce decoding as the quadrature case. Grating period and cycle
					// count come from their shared properties, not from the word.
					iTmp = (int)PanelBasicEncoderMotor.MotorEncoderConfig & 0xF;
					cbxDebounceFLT_Sine.SelectedIndex = iTmp > 10 ? 0 : iTmp;
					// These text assignments fire tbGrating_TextChanged and
					// tbNumCycle_TextChanged, which write the same numbers back.
					tbGrating.Text = Convert.ToString(PanelBasicEncoderMotor.GratingPeriod);
					tbNumCycle.Text = Convert.ToString(PanelBasicEncoderMotor.LinePerRevolution);
                    // Rotary
                    if (PanelBasicEncoderMotor.MotorType == 0)
                    {
                        tbGrating.Enabled = false;
                        tbNumCycle.Enabled = true;
                    }
                    // Linear
                    else
                    {
                            tbGrating.Enabled = true;
                            tbNumCycle.Enabled = false;
                    }
                    // 16: Sinusoidal with BiSS converter, 18: Analog hall with BiSS converter
                    if (cbxMotorEncType.SelectedIndex < 16)
                    {
                        cbxDebounceFLT_Sine.Enabled = true;
                    }
                    else
                    {
                        cbxDebounceFLT_Sine.Enabled = false;
                    }
                    break;
				case 7:
				case 8: // SSI_A, B
					this.panelSSI.Visible = true;
					// Operator precedence makes this (int)config & 0xFF, the data-bit count in
					// bits 0-7; multi-turn comes from bits 8-15.
					tbDataBit_SSI.Text = Convert.ToString((int)PanelBasicEncoderMotor.MotorEncoderConfig & 0xFF);
					tbMultiturn_SSI.Text = Convert.ToString((int)((int)(PanelBasicEncoderMotor.MotorEncoderConfig >> 8) & 0xFF));
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 16) & 1) == 0)
						cbIgnoreFirstBit.Checked = false;
					else
						cbIgnoreFirstBit.Checked = true;
					// Bit 17 clear checks binary. Bit 17 set unchecks binary without checking
					// gray, and packing still reads that state as gray.
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 17) & 1) == 0)
						rbCodingBinary.Checked = true;
					else
						rbCodingBinary.Checked = false;
					iTmp = (int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 20) & 0x7);
					cbxAlignBit_SSI.SelectedIndex = iTmp;
					// Clock index comes from bits 24-27. Values above 7 have no item and fall back
					// to 0, "10 Mhz".
					iTmp = (int)(PanelBasicEncoderMotor.MotorEncoderConfig >> 24) & 0xF;
					cbxClockRate.SelectedIndex = iTmp > 7 ? 0 : iTmp;
					break;
                case 9:
                case 10:
				case 11:
				case 12: // Panasonic: incremental/absolute, Panasonic: Incremental/absolute, Tamagawa_A, B

					this.panelTamagawa.Visible = true;
					tbSingleturn_Tama.Text = Convert.ToString((int)PanelBasicEncoderMotor.MotorEncoderConfig & 0x3F);
					tbMultiturn_Tama.Text = Convert.ToString((int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 8) & 0x1F));
					// Three bits give 0 to 7, matching the eight dummy-bit items.
					iTmp = (int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 16) & 0x7);
					cbxDummyBit_Tama.SelectedIndex = iTmp > 7 ? 0 : iTmp;
					// Bit 28 clear checks 2.5MB/s. Bit 28 set unchecks it and leaves neither
					// disabled button checked, which packing reads as the 4MB/s flag.
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 28) & 1) == 0)
						rbBaud2_5MB.Checked = true;
					else
						rbBaud2_5MB.Checked = false;
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 30) & 1) == 0)
						cbIgnoreBattError.Checked = false;
					else
						cbIgnoreBattError.Checked = true;
					break;
				case 13:
				case 14: // EnDat_A, EnDat_B
					this.panelEnDat.Visible = true;
					tbSingleturn_EnDat.Text = Convert.ToString((int)(PanelBasicEncoderMotor.MotorEncoderConfig & 0x3F));
					tbMultiturn_EnDat.Text = Convert.ToString((int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 8) & 0x1F));
					// Bit 18 clear means version 2.2. Bit 18 set only unchecks 2.2, and packing
					// treats "not 2.2" as 2.1.
					if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 18) & 1) == 0)
						rb_EnDat2_2.Checked = true;
					else
						rb_EnDat2_2.Checked = false;
					iTmp = (int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 20) & 0x7);
					cbxDummybit_EnDat.SelectedIndex = iTmp;
					break;
				case 15: // Resolver
					this.panelResolver.Visible = true;
					// Cycle index comes from bits 0-3 and excitation index from bits 4-7. Both
					// combos have four items, so each falls back to 0 above 3. Example: word 33
					// gives cycle index 1 ("2") and excitation index 2 ("10").
					iTmp = (int)PanelBasicEncoderMotor.MotorEncoderConfig & 0xF;
					cbxNumCycle.SelectedIndex = iTmp > 3 ? 0 : iTmp;
					iTmp = ((int)PanelBasicEncoderMotor.MotorEncoderConfig >> 4) & 0xF;
					cbxExcitationFreq.SelectedIndex = iTmp > 3 ? 0 : iTmp;
					break;
                case 20:
                case 21: // Nikon/Sanyo, Port A, 21: Nikon/Sanyo, Port B
                    // Nikon/Sanyo decoding is the Tamagawa decoding on the same panel.
                    this.panelTamagawa.Visible = true;
                    tbSingleturn_Tama.Text = Convert.ToString((int)PanelBasicEncoderMotor.MotorEncoderConfig & 0x3F);
                    tbMultiturn_Tama.Text = Convert.ToString((int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 8) & 0x1F));
                    iTmp = (int)((PanelBasicEncoderMotor.MotorEncoderConfig >> 16) & 0x7);
                    cbxDummyBit_Tama.SelectedIndex = iTmp > 7 ? 0 : iTmp;
                    if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 28) & 1) == 0)
                        rbBaud2_5MB.Checked = true;
                    else
                        rbBaud2_5MB.Checked = false;
                    if (((PanelBasicEncoderMotor.MotorEncoderConfig >> 30) & 1) == 0)
                        cbIgnoreBattError.Checked = false;
                    else
                        cbIgnoreBattError.Checked = true;
                    break;
				default:
					break;
			}
		}

		/// <summary>
		/// Both radio handlers write MotorType. Checking one radio button unchecks the other, so
		/// both handlers fire, and each computes the same value from its own state. Pole pitch is
		/// editable only for linear motors.
		/// </summary>
		private void rbtnRotary_CheckedChanged(object sender, System.EventArgs e)
		{
			PanelBasicEncoderMotor.MotorType = rbtnRotary.Checked ? (ushort)0 : (ushort)1;

			tbPolepitch.Enabled = rbtnRotary.Checked ? false : true;
		}

		/// <summary>
		/// Mirror of the rotary handler, so the result doesn't depend on which of the two events
		/// runs first.
		/// </summary>
		private void rbtnLinear_CheckedChanged(object sender, System.EventArgs e)
		{
			PanelBasicEncoderMotor.MotorType = rbtnLinear.Checked ? (ushort)1 : (ushort)0;

			tbPolepitch.Enabled = rbtnLinear.Checked ? true : false;
		}

		/// <summary>
		/// Public, so other code can trigger it. It stores the two type indices, which change only
		/// here, then asks the owner to apply everything. It doesn't repack the encoder words; it
		/// relies on the Next clicks that reached the last page having done so.
		/// </summary>
		public void btnSave_Click(object sender, System.EventArgs e)
		{
			PanelBasicEncoderMotor.MotorEncoderType = (ushort)cbxMotorEncType.SelectedIndex;
			PanelBasicEncoderMotor.LoadEncoderType = (ushort)cbxLoadEncType.SelectedIndex;
			
			m_parent.ApplyMotorAndEncoderConfig ();
		}

        /// <summary>
        /// Load-side twin of the motor decode handler. It unpacks LoadEncoderConfig into the
        /// controls whose names end in 1, using the same layouts. Type 15 has no panel and shows
        /// nothing.
        /// </summary>
        private void cbxLoadEncType_SelectedIndexChanged(object sender, EventArgs e)
        {
            for (int i = 0; i < listencpanel1.Count; i++)
                listencpanel1[i].Visible = false;

            switch (cbxLoadEncType.SelectedIndex)
            {
                case 0: // Not select
                    break;
                case 1:
                case 2: // Quadrature_A, B
                    this.panelQuadrature1.Visible = true;
                    // Same debounce decoding as the motor side: low four bits, with 11 to 15
                    // falling back to 0.
                    iTmp = (int)PanelBasicEncoderMotor.LoadEncoderConfig & 0xF;
                    cbxDebounceFLT1.SelectedIndex = iTmp > 10 ? 0 : iTmp;
                    break;
                case 3:
                case 4: // BiSS_A, B
                    this.panelBiSS1.Visible = true;
                    tbSingleturn_BiSS1.Text = Convert.ToString((int)(PanelBasicEncoderMotor.LoadEncoderConfig & 0x3F));
                    tbMultiturn_BiSS1.Text = Convert.ToString((int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 8) & 0x1F));
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 16) & 1) == 0)
                    {
                        rbModeC1.Checked = true;
                        rbModeB1.Checked = false;
                    }
                    else
                    {
                        rbModeC1.Checked = false;
                        rbModeB1.Checked = true;
                    }
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 20) & 1) == 0)
                        cbPolarity_BiSS1.Checked = false;
                    else
                        cbPolarity_BiSS1.Checked = true;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 21) & 1) == 0)
                        cbSTpos_BiSS1.Checked = false;
                    else
                        cbSTpos_BiSS1.Checked = true;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 22) & 1) == 0)
                        cbErrorPos_BiSS1.Checked = false;
                    else
                        cbErrorPos_BiSS1.Checked = true;
                    cbxAlignBit_BiSS1.SelectedIndex = (int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 24) & 0x3);
                    break;
                case 5:
                case 6:
                case 16:
                case 17:
                case 18:
                case 19:
                    this.panelSinusoidal1.Visible = true;
                    iTmp = (int)PanelBasicEncoderMotor.LoadEncoderConfig & 0xF;
                    cbxDebounceFLT_Sine1.SelectedIndex = iTmp > 10 ? 0 : iTmp;
                    // Grating period and cycle count come from the properties shared with the
                    // motor page. tbGrating1 has no TextChanged handler, so its edits reach
                    // GratingPeriod only when GetLoadEncoderConfigValue packs the page.
                    tbGrating1.Text = Convert.ToString(PanelBasicEncoderMotor.GratingPeriod);
                    tbNumCycle1.Text = Convert.ToString(PanelBasicEncoderMotor.LinePerRevolution);
                    break;
                case 7:
                case 8: // SSI_A, B
                    this.panelSSI1.Visible = true;
                    tbDataBit_SSI1.Text = Convert.ToString((int)PanelBasicEncoderMotor.LoadEncoderConfig & 0xFF);
                    tbMultiturn_SSI1.Text = Convert.ToString((int)((int)(PanelBasicEncoderMotor.LoadEncoderConfig >> 8) & 0xFF));
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 16) & 1) == 0)
                        cbIgnoreFirstBit1.Checked = false;
                    else
                        cbIgnoreFirstBit1.Checked = true;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 17) & 1) == 0)
                        rbCodingBinary1.Checked = true;
                    else
                        rbCodingBinary1.Checked = false;
                    iTmp = (int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 20) & 0x7);
                    cbxAlignBit_SSI1.SelectedIndex = iTmp;
                    iTmp = (int)(PanelBasicEncoderMotor.LoadEncoderConfig >> 24) & 0xF;
                    cbxClockRate1.SelectedIndex = iTmp > 7 ? 0 : iTmp;
                    break;
                case 9:
                case 10:
                case 11:
                case 12: // Panasonic: incremental/absolute, Panasonic: Incremental/absolute, Tamagawa_A, B

                    this.panelTamagawa1.Visible = true;
                    tbSingleturn_Tama1.Text = Convert.ToString((int)PanelBasicEncoderMotor.LoadEncoderConfig & 0x3F);
                    tbMultiturn_Tama1.Text = Convert.ToString((int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 8) & 0x1F));
                    iTmp = (int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 16) & 0x7);
                    cbxDummyBit_Tama1.SelectedIndex = iTmp > 7 ? 0 : iTmp;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 28) & 1) == 0)
                        rbBaud2_5MB1.Checked = true;
                    else
                        rbBaud2_5MB1.Checked = false;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 30) & 1) == 0)
                        cbIgnoreBattError1.Checked = false;
                    else
                        cbIgnoreBattError1.Checked = true;
                    break;
                case 13:
                case 14: // EnDat_A, EnDat_B
                    this.panelEnDat1.Visible = true;
                    tbSingleturn_EnDat1.Text = Convert.ToString((int)(PanelBasicEncoderMotor.LoadEncoderConfig & 0x3F));
                    tbMultiturn_EnDat1.Text = Convert.ToString((int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 8) & 0x1F));
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 18) & 1) == 0)
                        rb_EnDat2_21.Checked = true;
                    else
                        rb_EnDat2_21.Checked = false;
                    iTmp = (int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 20) & 0x7);
                    cbxDummybit_EnDat1.SelectedIndex = iTmp;
                    break;
                case 15: // Resolver
                    break;
                case 20:
                case 21: // Nikon/Sanyo, Port A, 21: Nikon/Sanyo, Port B
                    this.panelTamagawa1.Visible = true;
                    tbSingleturn_Tama1.Text = Convert.ToString((int)PanelBasicEncoderMotor.LoadEncoderConfig & 0x3F);
                    tbMultiturn_Tama1.Text = Convert.ToString((int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 8) & 0x1F));
                    iTmp = (int)((PanelBasicEncoderMotor.LoadEncoderConfig >> 16) & 0x7);
                    cbxDummyBit_Tama1.SelectedIndex = iTmp > 7 ? 0 : iTmp;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 28) & 1) == 0)
                        rbBaud2_5MB1.Checked = true;
                    else
                        rbBaud2_5MB1.Checked = false;
                    if (((PanelBasicEncoderMotor.LoadEncoderConfig >> 30) & 1) == 0)
                        cbIgnoreBattError1.Checked = false;
                    else
                        cbIgnoreBattError1.Checked = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Stores the pole pitch, shown in units of 0.01 mm, whenever the text parses as 0 to
        /// 65535. Empty or bad text leaves PolePitch unchanged, so the stored value can differ from
        /// what the box shows.
        /// </summary>
        private void tbPolepitch_TextChanged(object sender, EventArgs e)
        {
            ushort tmpValue = 0;

            if (UInt16.TryParse(tbPolepitch.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.PolePitch = tmpValue;
            }
        }

        /// <summary>
        /// Same parse-or-keep rule for the motor-side grating period, written to the property
        /// shared with the load page.
        /// </summary>
        private void tbGrating_TextChanged(object sender, EventArgs e)
        {
            ushort tmpValue = 0;

            if (UInt16.TryParse(tbGrating.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.GratingPeriod = tmpValue;
            }
        }

        /// <summary>
        /// Routes the number by the current MotorType. Rotary takes the full unsigned 32-bit range
        /// into ResolutionRotary; linear takes only 0 to 65535 into ResolutionLinear. Example:
        /// "100000" is stored for a rotary motor but ignored for a linear one.
        /// </summary>
        private void tbResolution_TextChanged(object sender, EventArgs e)
        {
            if (PanelBasicEncoderMotor.MotorType == 0)
            {
                uint tmpValue = 0;

                if (UInt32.TryParse(tbResolution.Text, out tmpValue))
                {
                    PanelBasicEncoderMotor.ResolutionRotary = tmpValue;
                }
            }
            else
            {
                ushort tmpValue = 0;
                
                if (UInt16.TryParse(tbResolution.Text, out tmpValue))
                {
                    PanelBasicEncoderMotor.ResolutionLinear = tmpValue;
                }
            }
        }

        /// <summary>
        /// Check boxes map to 1 and 0, the form the constructor reads back.
        /// </summary>
        private void cbSoftprotection_CheckedChanged(object sender, EventArgs e)
        {
            PanelBasicEncoderMotor.SoftwareProtection = cbSoftprotection.Checked ? (ushort)1 : (ushort)0;
        }

        private void cbThermalsensor1_CheckedChanged(object sender, EventArgs e)
        {
            PanelBasicEncoderMotor.ThermalSensor1Fitted = cbThermalsensor1.Checked ? (ushort)1 : (ushort)0;
        }

        private void cbThermalsensor2_CheckedChanged(object sender, EventArgs e)
        {
            PanelBasicEncoderMotor.ThermalSensor2Fitted = cbThermalsensor2.Checked ? (ushort)1 : (ushort)0;
        }

        /// <summary>
        /// ThermalTC is a float parsed with the current culture, so the decimal separator follows
        /// system settings. Text that doesn't parse keeps the old value.
        /// </summary>
        private void tbThemalTC_TextChanged(object sender, EventArgs e)
        {
            float tmpValue = 0;

            if (float.TryParse(tbThemalTC.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.ThermalTC = tmpValue;
            }
        }

        /// <summary>
        /// Peak operation time in msec, 0 to 65535; any other text keeps the old value.
        /// </summary>
        private void tbOptimeAtPeak_TextChanged(object sender, EventArgs e)
        {
            ushort tmpValue = 0;

            if (UInt16.TryParse(tbOptimeAtPeak.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.OperationTimeAtPeak = tmpValue;
            }
        }

        /// <summary>
        /// Numerator and denominator of the load encoder scale, each any unsigned 32-bit value.
        /// Zero is accepted here like any other number.
        /// </summary>
        private void tbScaleNum_TextChanged(object sender, EventArgs e)
        {
            uint tmpValue = 0;

            if (uint.TryParse(tbScaleNum.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.ScaleNum = tmpValue;
            }
        }

        private void tbScaleDen_TextChanged(object sender, EventArgs e)
        {
            uint tmpValue = 0;

            if (uint.TryParse(tbScaleDen.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.ScaleDen = tmpValue;
            }
        }

        /// <summary>
        /// 1 means reversed, matching the constructor's check for 1.
        /// </summary>
        private void cbReverseDir_CheckedChanged(object sender, EventArgs e)
        {
            PanelBasicEncoderMotor.LoadEncoderDirection = cbReverseDir.Checked ? (ushort)1 : (ushort)0;
        }

        /// <summary>
        /// The motor and load cycle boxes both write the one LinePerRevolution property, so the
        /// last edit in either box wins.
        /// </summary>
        private void tbNumCycle1_TextChanged(object sender, EventArgs e)
        {
            ushort tmpValue = 0;

            if (ushort.TryParse(tbNumCycle1.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.LinePerRevolution = tmpValue;
            }
        }

        /// <summary>
        /// Motor-side cycle count, sharing LinePerRevolution with tbNumCycle1 under the same
        /// parse-or-keep rule.
        /// </summary>
        private void tbNumCycle_TextChanged(object sender, EventArgs e)
        {
            ushort tmpValue = 0;

            if (ushort.TryParse(tbNumCycle.Text, out tmpValue))
            {
                PanelBasicEncoderMotor.LinePerRevolution = tmpValue;
            }
        }
    }
}
