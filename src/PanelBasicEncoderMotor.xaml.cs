/*
 * Settings panel that shows and edits a servo drive's motor and encoder parameters as indexed
 * objects, talking to the drive through the BaseProtocol instance msg. Outgoing traffic is SDO
 * reads and writes queued on msg. EnterPanel, ShowCmdPanel and the load button read every object
 * listed in vectData, and most controls write their object when the user changes a value. Replies
 * come in through AddtoQueue, are drained under msg.lockObj by UpdateChartData and are dispatched
 * by index in CheckFrameUsb, which fills the controls and a set of static fields. SetDriveFamily
 * has to be called before EnterPanel, because the family decides index offsets, enabled groups and
 * combo box items, and ApplyMotorAndEncoderConfig writes the static fields back as one batch.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
    /// <summary>
    /// PanelBasicEncoderMotor.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelBasicEncoderMotor : UserControl, IPanel
    {
        /// <summary>
        /// True between EnterPanel and ExitPanel; it is reported by isPanelActive and not consulted
        /// anywhere else in this class.
        /// </summary>
        bool isActive = false;
        //사용자 메시지 처리를 위한 클래스 선언
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Drive family code, set only by SetDriveFamily. It stays 0 until then, and EnterPanel
        /// disables the setup groups for family 0, as it does for families 6 and 7.
        /// </summary>
        ushort nDrvFamily = 0;
        /// <summary>
        /// Bits cleared from received and queried object indices. Only family 4 sets it, to
        /// MainWindow.nGemnAxis * 0x800; with axis 1 it is 0x0800, so a reply at 0x2F81 is handled
        /// as 0x2781.
        /// </summary>
        ushort IdxOffset = 0;

        //Motor setting parameters
        public static ushort MotorEncoderType;
        /// <summary>
        /// Static, so one copy is shared by every instance of the panel. Within this class
        /// LoadEncoderType, both encoder configs, both resolutions, ScaleNum, ScaleDen,
        /// LinePerRevolution, the protection, thermal, direction and peak-time fields and ThermalTC
        /// are filled from replies in CheckFrameUsb, while MotorEncoderType, GratingPeriod,
        /// MotorType and PolePitch are filled only from the controls in btSetupDetail_Click.
        /// </summary>
        public static ushort LoadEncoderType;
        public static uint MotorEncoderConfig;
        public static uint LoadEncoderConfig;
        public static ushort GratingPeriod;
        /// <summary>
        /// Receives object 0x2002 on every reply, whatever the linear setting; the shared
        /// resolution text box shows it only in rotary mode.
        /// </summary>
        public static uint ResolutionRotary;
        /// <summary>
        /// Receives object 0x2019 on every reply; the shared resolution text box shows it only in
        /// linear mode.
        /// </summary>
        public static ushort ResolutionLinear;
        public static ushort SoftwareProtection;
        public static ushort ThermalSensor1Fitted;
        public static ushort ThermalSensor2Fitted;
        public static ushort LoadEncoderDirection;
        public static ushort OperationTimeAtPeak;
        public static ushort MotorType;
        public static float ThermalTC;
        public static ushort PolePitch;
        public static uint ScaleNum;
        public static uint ScaleDen;
        public static ushort LinePerRevolution;

        /// <summary>
        /// One drive object to read: its index, sub-index and size in bytes. Lenght chooses between
        /// ReadSdoByte, ReadSdoWord and ReadSdoDWord in ReadParameters, and 4-byte float objects
        /// are read as DWords and decoded as floats in CheckFrameUsb.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };

        /// <summary>
        /// Every object this panel reads and claims in isObjectListed; all 36 slots are filled by
        /// the constructor. EnterPanel edits the Index fields in place, so entries in the 0x2800
        /// block move by 0x80 with the drive family, and the motor handlers write through these
        /// entries rather than through fixed numbers.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[36];

        public PanelBasicEncoderMotor()
        {
            InitializeComponent();

            // The constructor runs before the control is loaded, so the IsLoaded checks in the
            // encoder type, encoder config and commutation handlers stop these assignments from
            // writing to the drive.
            cbxTypeMotor.SelectedIndex = 0;
            cbxEncoderType.SelectedIndex = 0;
            cbxComMethod.SelectedIndex = 0;
            cbxEncConfig.SelectedIndex = 0;

            chkThirdPartyMotor.IsChecked = false;

            chkLinearMotorSetup.IsChecked = false;
            
            // Pole pitch is enabled only in linear mode, and commutation current and time only for
            // a commutation method other than index 0; these lines match the initial unchecked,
            // index-0 state.
            txtMagneticPolePitch.IsEnabled = false;
            txtCommutationCurrent.IsEnabled = false;
            txtCommutationTime.IsEnabled = false;
            txtEncoderRes.IsEnabled = true;

            // Entries 0 to 12 and 34 are the motor objects in the 0x2800 block. Each text box gets
            // the same index and sub-index plus its limits through SetRangeWord, SetRangeFloat or
            // SetRangeDWord; the last two arguments are the limits, e.g. 2 to 1000 for the number
            // of poles.
            vectData[0] = new _OBJECT_TUNINNG_(); //motor
            vectData[0].Index = 0x2800;
            vectData[0].SubIdx = 0;
            vectData[0].Lenght = 2;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2801;
            vectData[1].SubIdx = 0;
            vectData[1].Lenght = 2;

            txtNumberPoles.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 2, 1000);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2802;
            vectData[2].SubIdx = 0;
            vectData[2].Lenght = 4;

            // Float objects take the upper limit (float)0x7FFFFFFF, which as a float rounds to
            // 2147483648.
            txtRatedCurrent.SetRangeFloat(vectData[2].Index, vectData[2].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2803;
            vectData[3].SubIdx = 0;
            vectData[3].Lenght = 4;

            txtMaximumCurrent.SetRangeFloat(vectData[3].Index, vectData[3].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2804;
            vectData[4].SubIdx = 0;
            vectData[4].Lenght = 2;

            txtRatedSpeed.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 60000);

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2805;
            vectData[5].SubIdx = 0;
            vectData[5].Lenght = 2;

            txtMaximumSpeed.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 60000);

            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2806;
            vectData[6].SubIdx = 0;
            vectData[6].Lenght = 4;

            txtInertiaOrMass.SetRangeFloat(vectData[6].Index, vectData[6].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[7] = new _OBJECT_TUNINNG_();
            vectData[7].Index = 0x2807;
            vectData[7].SubIdx = 0;
            vectData[7].Lenght = 4;

            txtTorqueOrForce.SetRangeFloat(vectData[7].Index, vectData[7].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x2808;
            vectData[8].SubIdx = 0;
            vectData[8].Lenght = 4;

            txtPhaseResistence.SetRangeFloat(vectData[8].Index, vectData[8].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x2809;
            vectData[9].SubIdx = 0;
            vectData[9].Lenght = 4;

            txtPhaseInductance.SetRangeFloat(vectData[9].Index, vectData[9].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[10] = new _OBJECT_TUNINNG_();
            vectData[10].Index = 0x280A;
            vectData[10].SubIdx = 0;
            vectData[10].Lenght = 2;

            txtTNCurve1.SetRangeWord(vectData[10].Index, vectData[10].SubIdx, 1, 60000);

            vectData[11] = new _OBJECT_TUNINNG_();
            vectData[11].Index = 0x280B;
            vectData[11].SubIdx = 0;
            vectData[11].Lenght = 4;

            txtTNCurve2.SetRangeFloat(vectData[11].Index, vectData[11].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[12] = new _OBJECT_TUNINNG_();
            vectData[12].Index = 0x280C;
            vectData[12].SubIdx = 0;
            vectData[12].Lenght = 2;

            txtHallOffset.SetRangeWord(vectData[12].Index, vectData[12].SubIdx, 0, 60000);

            // Entry 13 has the same index as entry 0, so each ReadParameters pass queues the read
            // of 0x2800 twice and CheckFrameUsb handles both replies the same way.
            vectData[13] = new _OBJECT_TUNINNG_(); //Serial Encoder setup
            vectData[13].Index = 0x2800;
            vectData[13].SubIdx = 0;
            vectData[13].Lenght = 2;

            vectData[14] = new _OBJECT_TUNINNG_();
            vectData[14].Index = 0x2000;
            vectData[14].SubIdx = 0;
            vectData[14].Lenght = 2;

            // Range 1 to 9999; the top value 9999 is the one chkThirdPartyMotor_Checked writes and
            // the one CheckFrameUsb maps to a third-party motor.
            txtMotorID.SetRangeWord(vectData[14].Index, vectData[14].SubIdx, 1, 9999);

            vectData[15] = new _OBJECT_TUNINNG_();
            vectData[15].Index = 0x2018;
            vectData[15].SubIdx = 0;
            vectData[15].Lenght = 2;

            txtMagneticPolePitch.SetRangeWord(vectData[15].Index, vectData[15].SubIdx, 1, 65535);

            // Object 0x201A has no text box; cbxComMethod writes it directly with its selected
            // index.
            vectData[16] = new _OBJECT_TUNINNG_();
            vectData[16].Index = 0x201A;
            vectData[16].SubIdx = 0;
            vectData[16].Lenght = 2;

            vectData[17] = new _OBJECT_TUNINNG_();
            vectData[17].Index = 0x201B;
            vectData[17].SubIdx = 0;
            vectData[17].Lenght = 2;

            txtCommutationCurrent.SetRangeWord(vectData[17].Index, vectData[17].SubIdx, 0, 1000);

            vectData[18] = new _OBJECT_TUNINNG_();
            vectData[18].Index = 0x201C;
            vectData[18].SubIdx = 0;
            vectData[18].Lenght = 2;

            txtCommutationTime.SetRangeWord(vectData[18].Index, vectData[18].SubIdx, 500, 5000);

            // Entries 19 to 22 back the combos and the resolution box: 0x2001 is written by
            // cbxEncoderType, 0x2005 by cbxEncConfig, and 0x2019 or 0x2002 by txtEncoderRes
            // depending on the linear setting.
            vectData[19] = new _OBJECT_TUNINNG_();
            vectData[19].Index = 0x2001;
            vectData[19].SubIdx = 0;
            vectData[19].Lenght = 2;

            vectData[20] = new _OBJECT_TUNINNG_();
            vectData[20].Index = 0x2019;
            vectData[20].SubIdx = 0;
            vectData[20].Lenght = 2;

            vectData[21] = new _OBJECT_TUNINNG_();
            vectData[21].Index = 0x2005;
            vectData[21].SubIdx = 0;
            vectData[21].Lenght = 2;

            vectData[22] = new _OBJECT_TUNINNG_();
            vectData[22].Index = 0x2002;
            vectData[22].SubIdx = 0;
            vectData[22].Lenght = 4;

            vectData[23] = new _OBJECT_TUNINNG_();
            vectData[23].Index = 0x201D;
            vectData[23].SubIdx = 0;
            vectData[23].Lenght = 2;

            txtGratingPrd.SetRangeWord(vectData[23].Index, vectData[23].SubIdx, 1, 65535);

            // The linear box was set unchecked above, so here the DWord range on 0x2002 (1 to
            // 0x80000000) is the one applied; the Checked and Unchecked handlers switch between
            // the two objects later.
            if ((bool)chkLinearMotorSetup.IsChecked)
                txtEncoderRes.SetRangeWord(vectData[20].Index, vectData[20].SubIdx, 1, 65535);
            else
                txtEncoderRes.SetRangeDWord(vectData[22].Index, vectData[22].SubIdx, 1, 0x80000000);

            // Entries 24 to 33 and 35 have no control on this panel; their replies only refresh
            // the static fields in CheckFrameUsb.
            vectData[24] = new _OBJECT_TUNINNG_();
            vectData[24].Index = 0x2025;
            vectData[24].SubIdx = 0;
            vectData[24].Lenght = 4;

            vectData[25] = new _OBJECT_TUNINNG_();
            vectData[25].Index = 0x2026;
            vectData[25].SubIdx = 0;
            vectData[25].Lenght = 4;

            vectData[26] = new _OBJECT_TUNINNG_();
            vectData[26].Index = 0x2021;
            vectData[26].SubIdx = 0;
            vectData[26].Lenght = 2;

            vectData[27] = new _OBJECT_TUNINNG_();
            vectData[27].Index = 0x202A;
            vectData[27].SubIdx = 0;
            vectData[27].Lenght = 4;

            vectData[28] = new _OBJECT_TUNINNG_();
            vectData[28].Index = 0x202B;
            vectData[28].SubIdx = 0;
            vectData[28].Lenght = 4;

            vectData[29] = new _OBJECT_TUNINNG_();
            vectData[29].Index = 0x2034;
            vectData[29].SubIdx = 0;
            vectData[29].Lenght = 2;

            vectData[30] = new _OBJECT_TUNINNG_();
            vectData[30].Index = 0x2035;
            vectData[30].SubIdx = 0;
            vectData[30].Lenght = 2;

            vectData[31] = new _OBJECT_TUNINNG_();
            vectData[31].Index = 0x2036;
            vectData[31].SubIdx = 0;
            vectData[31].Lenght = 2;

            vectData[32] = new _OBJECT_TUNINNG_();
            vectData[32].Index = 0x2022;
            vectData[32].SubIdx = 0;
            vectData[32].Lenght = 2;

            vectData[33] = new _OBJECT_TUNINNG_();
            vectData[33].Index = 0x2031;
            vectData[33].SubIdx = 0;
            vectData[33].Lenght = 2;

            vectData[34] = new _OBJECT_TUNINNG_();
            vectData[34].Index = 0x280D; /* motor Thermal TC */
            vectData[34].SubIdx = 0;
            vectData[34].Lenght = 4;

            txtMotorThermalTC.SetRangeFloat(vectData[34].Index, vectData[34].SubIdx, 0.0f, (float)(0x7FFFFFFF));

            vectData[35] = new _OBJECT_TUNINNG_();
            vectData[35].Index = 0x202C;
            vectData[35].SubIdx = 0;
            vectData[35].Lenght = 2;
        }   //PanelBasicEncoderMotor

        /// <summary>
        /// Writes a fixed 32-bit value to object 0x1010, sub-index 4. Only the request is queued
        /// here, and CheckFrameUsb takes no action on a reply for 0x1010.
        /// </summary>
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(0x1010, 0x04, 0x65766173); //Data Save
        }    //btSave2EEPROM_Click
        #region ENCODER_AND_MOTOR_PARAMETER_SETUP
        /// <summary>
        /// Writes the chosen index to 0x2001 before refreshing the description, so the drive and
        /// the label change together. The AddedItems check skips events that only remove a
        /// selection, such as Items.Clear in EnterPanel.
        /// </summary>
        private void cbxEncoderType_SelectionChanged(object sender, SelectionChangedEventArgs e)

        {
            if (!cbxEncoderType.IsLoaded) return;

            if (e.AddedItems.Count > 0)
            {
                msg.WriteSdoWord(0x2001, 0, (ushort)cbxEncoderType.SelectedIndex);
                SetTextEncoderType(cbxEncoderType.SelectedIndex);

                // Only encoder index 7 enables the grating period box; in the list EnterPanel
                // builds for families other than 3, 4, 5 and 9 that entry is "Sinusoidal".
                if (cbxEncoderType.SelectedIndex == 7)
                {
                    txtGratingPrd.IsEnabled = true;
                }
                else
                {
                    txtGratingPrd.IsEnabled = false;
                }


            }
        }

        /// <summary>
        /// The object is chosen from the linear box at the moment of the key press: linear mode
        /// writes the 16-bit value to 0x2019, rotary mode the 32-bit value to 0x2002, matching the
        /// range the text box was last given.
        /// </summary>
        private void txtEncoderRes_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtEncoderRes.IsChanged())
            {
                if ((bool)chkLinearMotorSetup.IsChecked)
                    msg.WriteSdoWord(vectData[20].Index, vectData[20].SubIdx, txtEncoderRes.oprVal.DATA16);
                else
                    msg.WriteSdoDWord(vectData[22].Index, vectData[22].SubIdx, txtEncoderRes.oprVal.DATA32);

            }
        }  //txtResEncoder_KeyDown

        /// <summary>
        /// Uses the index stored in the text box by SetRangeWord in the constructor, 0x201D from
        /// entry 23; it lies outside the block EnterPanel shifts, so the stored copy still matches
        /// vectData.
        /// </summary>
        private void txtGratingPrd_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtGratingPrd.IsChanged())
            {
                msg.WriteSdoWord(txtGratingPrd.Index, txtGratingPrd.SubIdx, (UInt16)txtGratingPrd.oprVal.DATA16);
            }
        }   //txtGratingPeriod_KeyDown(object sender, KeyEventArgs e)

        /// <summary>
        /// Writes the chosen index to 0x2005 and refreshes the description; SetTextAbsEncoderCfg
        /// has text only for indices 0 to 2, and any other index leaves the previous text.
        /// </summary>
        private void cbxEncConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxEncConfig.IsLoaded) return;
            msg.WriteSdoWord(0x2005, 0, (ushort)cbxEncConfig.SelectedIndex);
            SetTextAbsEncoderCfg(cbxEncConfig.SelectedIndex);
        }

        /// <summary>
        /// Marks the motor as third-party: the ID box is locked and 9999 goes both to object 0x2000
        /// and to the box, the value CheckFrameUsb maps back to this checked state. GridItemShow is
        /// asked to show items 14 to 29 of gridMotorEncoder, and the load button is disabled.
        /// </summary>
        private void chkThirdPartyMotor_Checked(object sender, RoutedEventArgs e)
        {
            txtMotorID.IsEnabled = false;
            msg.WriteSdoWord(txtMotorID.Index, txtMotorID.SubIdx, 9999);
            txtMotorID.tb.Text = "9999";
            thirdpartymotor.IsEnabled = true;
            Utility u = new Utility();
            u.GridItemShow(true, gridMotorEncoder, 14, 29);
            btLoadMotorParameter.IsEnabled = false;
        }

        /// <summary>
        /// Reverses the UI changes of the Checked handler but writes nothing to the drive, so the
        /// drive keeps motor ID 9999 until the user types and sends a new one.
        /// </summary>
        private void chkThirdPartyMotor_Unchecked(object sender, RoutedEventArgs e)
        {
            txtMotorID.IsEnabled = true;
            thirdpartymotor.IsEnabled = false;
            Utility u = new Utility();
            u.GridItemShow(false, gridMotorEncoder, 14, 29);
            btLoadMotorParameter.IsEnabled = true;
        }

        /// <summary>
        /// Like the other KeyDown handlers, this queues a write only when IsChanged returns true,
        /// so key presses that leave the value alone send nothing.
        /// </summary>
        private void txtMotorID_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorID.IsChanged())
            {
                msg.WriteSdoWord(txtMotorID.Index, txtMotorID.SubIdx, (UInt16)txtMotorID.oprVal.DATA16);
            }

        }
        private void txtMagneticPolePitch_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMagneticPolePitch.IsChanged())
            {
                msg.WriteSdoWord(txtMagneticPolePitch.Index, txtMagneticPolePitch.SubIdx, (UInt16)txtMagneticPolePitch.oprVal.DATA16);
            }
        }

        /// <summary>
        /// Switches the resolution box to the 16-bit object 0x2019 with range 1 to 65535 and queues
        /// a read of it, so the reply, handled by case 0x2019 now in linear mode, refills the box;
        /// the unit labels then change to linear units.
        /// </summary>
        private void chkLinearMotorSetup_Checked(object sender, RoutedEventArgs e)
        {
            txtEncoderRes.SetRangeWord(vectData[20].Index, vectData[20].SubIdx, 1, 65535);
            txtMagneticPolePitch.IsEnabled = true;
            msg.ReadSdoWord(vectData[20].Index, vectData[20].SubIdx);

            lbResolution.Content = " nm";
            lbInertia.Content = " Kg";
            lbMaxSpeed.Content = " mm/s";
            lbRatedSpeed.Content = " mm/s";
            lbTNData1.Content = " mm/s";
            lbTqConstant.Content = " N/A";
        } //chkLinearMotorSetup_Checked

        /// <summary>
        /// Mirror of the Checked handler: back to the 32-bit object 0x2002 with range 1 to
        /// 0x80000000, a queued read to refill the box, and rotary unit labels.
        /// </summary>
        private void chkLinearMotorSetup_Unchecked(object sender, RoutedEventArgs e)
        {
            txtEncoderRes.SetRangeDWord(vectData[22].Index, vectData[22].SubIdx, 1, 0x80000000);
            txtMagneticPolePitch.IsEnabled = false;
            msg.ReadSdoDWord(vectData[22].Index, vectData[22].SubIdx);

            lbResolution.Content = " ppr";
            lbInertia.Content = " Kg•m^2x10-4";
            lbMaxSpeed.Content = " rpm";
            lbRatedSpeed.Content = " rpm";
            lbTNData1.Content = " rpm";
            lbTqConstant.Content = " Nm/A";
        } //chkLinearMotorSetup_Unchecked   


        /// <summary>
        /// Commutation current and time apply only to methods other than index 0, so their boxes
        /// follow the selection; the description comes from SetTextComutationSel, which has text
        /// for indices 0 to 4.
        /// </summary>
        private void cbxComMethod_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxComMethod.IsLoaded) return;
            msg.WriteSdoWord(0x201A, 0, (ushort)cbxComMethod.SelectedIndex);

            if (cbxComMethod.SelectedIndex == 0)
            {
                txtCommutationCurrent.IsEnabled = false;
                txtCommutationTime.IsEnabled = false;
            }
            else
            {
                txtCommutationCurrent.IsEnabled = true;
                txtCommutationTime.IsEnabled = true;
            }
            SetTextComutationSel(cbxComMethod.SelectedIndex);
        }

        private void txtCommutationCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCommutationCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtCommutationCurrent.Index, txtCommutationCurrent.SubIdx, (UInt16)txtCommutationCurrent.oprVal.DATA16);
            }
        }

        private void txtCommutationTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtCommutationTime.IsChanged())
            {
                msg.WriteSdoWord(txtCommutationTime.Index, txtCommutationTime.SubIdx, (UInt16)txtCommutationTime.oprVal.DATA16);
            }
        }
        #endregion MOTOR_PARAMETER_SETUP

        #region MOTOR_PARAMETER_TUNING 	
        private void cbxTypeMotor_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the other combos, this handler has no IsLoaded guard. It therefore writes to
            // the drive even when the selection is set from code or from a received frame.
            // A cleared selection (EnterPanel clears the items) is not written.
            if (cbxTypeMotor.SelectedIndex < 0)
                return;
            msg.WriteSdoWord(vectData[0].Index, 0, (ushort)cbxTypeMotor.SelectedIndex);

            // Odd indices are the linear entries in every motor type list EnterPanel builds
            // ("Linear, blushless" at 1, and "Linear, blushed" at 3 for family 3), so parity sets
            // the linear box. A change of IsChecked runs the Checked or Unchecked handler, which
            // switches the resolution object and labels; setting the same value again raises no
            // event.
            if (cbxTypeMotor.SelectedIndex % 2 == 1)
            {
                chkLinearMotorSetup.IsChecked = true;
            }
            else
            {
                chkLinearMotorSetup.IsChecked = false;
            }
        }

        /// <summary>
        /// The motor handlers write to vectData[n].Index instead of the control's Index: the
        /// control received a copy of the index in the constructor, while EnterPanel shifts
        /// vectData, so on families 4 and 5 the pole count goes to 0x2781 rather than 0x2801.
        /// </summary>
        private void txtNumberPoles_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtNumberPoles.IsChanged())
            {
                msg.WriteSdoWord(vectData[1].Index, txtNumberPoles.SubIdx, (UInt16)txtNumberPoles.oprVal.DATA16);
            }
        }//txtNumberPoles_KeyDown(object sender, KeyEventArgs e)

        private void txtRatedCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRatedCurrent.IsChanged())
            {
                // The value sent is the one parsed here from the text.
                // NumberStyles.AllowDecimalPoint with the current culture accepts only digits and
                // one decimal separator, so a sign, an exponent or surrounding spaces make
                // float.Parse throw FormatException.
                txtRatedCurrent.oprVal.DATAFLT = float.Parse(txtRatedCurrent.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[2].Index, txtRatedCurrent.SubIdx, txtRatedCurrent.oprVal.DATAFLT);
            }
        }//txtRatedCurrent_KeyDown(object sender, KeyEventArgs e)

        private void txtMaximumCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaximumCurrent.IsChanged())
            {
                txtMaximumCurrent.oprVal.DATAFLT = float.Parse(txtMaximumCurrent.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[3].Index, txtMaximumCurrent.SubIdx, txtMaximumCurrent.oprVal.DATAFLT);
            }
        }//txtMaximumCurrent_KeyDown(object sender, KeyEventArgs e)

        private void txtRatedSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtRatedSpeed.IsChanged())
            {
                msg.WriteSdoWord(vectData[4].Index, txtRatedSpeed.SubIdx, (UInt16)txtRatedSpeed.oprVal.DATA16);
            }
        }//txtRatedSpeed_KeyDown(object sender, KeyEventArgs e)

        private void txtMaximumSpeed_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMaximumSpeed.IsChanged())
            {
                msg.WriteSdoWord(vectData[5].Index, txtMaximumSpeed.SubIdx, (UInt16)txtMaximumSpeed.oprVal.DATA16);
            }
        }//txtMaximumSpeed_KeyDown(object sender, KeyEventArgs e)

        private void txtInertiaOrMass_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtInertiaOrMass.IsChanged())
            {
                txtInertiaOrMass.oprVal.DATAFLT = float.Parse(txtInertiaOrMass.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[6].Index, txtInertiaOrMass.SubIdx, txtInertiaOrMass.oprVal.DATAFLT);
            }
        }//txtInertiaOrMass_KeyDown(object sender, KeyEventArgs e)

        private void txtTorqueOrForce_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTorqueOrForce.IsChanged())
            {
                txtTorqueOrForce.oprVal.DATAFLT = float.Parse(txtTorqueOrForce.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[7].Index, txtTorqueOrForce.SubIdx, txtTorqueOrForce.oprVal.DATAFLT);
            }
        }//txtTorqueOrForce_KeyDown(object sender, KeyEventArgs e)

        private void txtPhaseResistence_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPhaseResistence.IsChanged())
            {
                txtPhaseResistence.oprVal.DATAFLT = float.Parse(txtPhaseResistence.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[8].Index, txtPhaseResistence.SubIdx, txtPhaseResistence.oprVal.DATAFLT);
            }
        }//txtPhaseResistence_KeyDown(object sender, KeyEventArgs e)

        private void txtPhaseInductance_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtPhaseInductance.IsChanged())
            {
                txtPhaseInductance.oprVal.DATAFLT = float.Parse(txtPhaseInductance.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[9].Index, txtPhaseInductance.SubIdx, txtPhaseInductance.oprVal.DATAFLT);
            }
        }//txtPhaseInductance_KeyDown(object sender, KeyEventArgs e)

        private void txtTNCurve1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTNCurve1.IsChanged())
            {
                msg.WriteSdoWord(vectData[10].Index, txtTNCurve1.SubIdx, (UInt16)txtTNCurve1.oprVal.DATA16);
            }
        }//txtTNCurve1_KeyDown(object sender, KeyEventArgs e)

        private void txtTNCurve2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTNCurve2.IsChanged())
            {
                // Curve point 2 is a float at 0x280B, while point 1 at 0x280A is a 16-bit word, so
                // only this one goes through float parsing.
                txtTNCurve2.oprVal.DATAFLT = float.Parse(txtTNCurve2.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);

                msg.WriteSdoFloat(vectData[11].Index, txtTNCurve2.SubIdx, txtTNCurve2.oprVal.DATAFLT);
            }
        }//txtTNCurve2_KeyDown(object sender, KeyEventArgs e)

        private void txtHallOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtHallOffset.IsChanged())
            {
                msg.WriteSdoWord(vectData[12].Index, txtHallOffset.SubIdx, (UInt16)txtHallOffset.oprVal.DATA16);
            }
        }//txtHallOffset_KeyDown(object sender, KeyEventArgs e)

        private void txtMotorThermalTC_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMotorThermalTC.IsChanged())
            {
                txtMotorThermalTC.oprVal.DATAFLT = float.Parse(txtMotorThermalTC.tb.Text, System.Globalization.NumberStyles.AllowDecimalPoint);
                // Entry 34 sits in the shifted block too, so on families 4 and 5 this write goes
                // to 0x278D instead of 0x280D.
                msg.WriteSdoFloat(vectData[34].Index, txtMotorThermalTC.SubIdx, txtMotorThermalTC.oprVal.DATAFLT);
            }
        }   //txtMotorThermalTC_KeyDown
  
        #endregion MOTOR_PARAMETER_TUNING
        /// <summary>
        /// Writes 1 to 0x2020. That index is not in vectData and CheckFrameUsb drops its replies,
        /// so this class never refreshes the checkbox from the drive.
        /// </summary>
        private void chkMotorPhaseSwap_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2020, 0, 1);
        }    //chkMotorPhaseSwap_Checked()

        private void chkMotorPhaseSwap_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2020, 0, 0);
        }   //chkMotorPhaseSwap_Unchecked()
        /// <summary>
        /// Fills the commutation description for a 0x201A value. ParserFile.Culture picks the
        /// language, and the en-US text shares its label with default, so any other culture string
        /// also gets English. Indices above 4, and -1, fall to the outer default and show the
        /// not-supported message.
        /// </summary>
        private void SetTextComutationSel(int index)
        {
            switch (index)
            {
                case 0:
                    
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Hall commutation or does not need commutation";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "별도의 커뮤테이션 불필요, 홀 센서를 이용하여 커뮤테이션 함.";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "不需要单独的通信，使用Hall感应器进行通信.";
                                break;
                            }
                    }
                    break;
                case 1:
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Hall-less commutation with minimum movement at first drive on only";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "최초 서보 온 시 최소한의 구동으로 커뮤테이션 함.";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "期初伺服On时，以最小驱动进行通信.";
                                break;
                            }
                    }
                    break;
                case 2:
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Hall-less commutation by forcing angle at first drive on only";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "최초 서보 온 시 강제 각 조정에 의해 커뮤테이션 함.";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "期初伺服On时，以强制角度调整进行通信.";
                                break;
                            }
                    }
                    break;
                case 3:
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Hall-less commutation with minimum movement at every drive on";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "서보 온 시 최소한의 구동으로 커뮤테이션 함.";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "伺服On时，以最小驱动进行通信.";
                                break;
                            }
                    }
                    break;
                case 4:
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Hall-less commutation by forcing angle at every drive on";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "서보 온 시 강제 각 조정에 의해 커뮤테이션 함.";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "伺服Off时，以强制角度调整进行通信.";
                                break;
                            }
                    }
                    break;
                default:
                    switch (ParserFile.Culture)
                    {
                        case "en-US":
                        default:
                            {
                                txtCbxComMethod.Text = "Not supported!";
                                break;
                            }
                        case "ko-KR":
                            {
                                txtCbxComMethod.Text = "지원하지 않음!";
                                break;
                            }
                        case "zh-CN":
                            {
                                txtCbxComMethod.Text = "不支持!";
                                break;
                            }
                    }
                    break;
            }
        }
        /// <summary>
        /// Fills the encoder description for a 0x2001 value, then shows or hides grid items for the
        /// Panasonic A6 case. Families 3, 4 and 5 have their own encoder lists, so their
        /// description is blanked and the show/hide step is skipped. Indices outside 0 to 14 keep
        /// the old text.
        /// </summary>
        private void SetTextEncoderType(int index)
        {
            if (nDrvFamily == 3 || nDrvFamily == 4 || nDrvFamily == 5)  //Ex 속도검출 미사용
            {
                txtCbxOverSpeedDetection.Text = "";
            }
            else
            {
                switch (index)
                {
                    case 0:
                        txtCbxOverSpeedDetection.Text = "Quadrature (Incremental, A lead B)";
                        break;
                    case 1:
                        // Family 9 puts its multi-turn BiSS entry at index 1 ("BiSS(C)
                        // multi-turn"), so index 1 gets that text instead of the B-lead-A
                        // quadrature text.
                        if (nDrvFamily == 9)
                        {
                            txtCbxOverSpeedDetection.Text = "BiSS Serial Absolute (16 bit Multi-turn)";
                        }
                        else
                            txtCbxOverSpeedDetection.Text = "Quadrature (Incremental, B lead A)";
                        break;
                    case 2:
                        txtCbxOverSpeedDetection.Text = "BiSS Serial (Single-turn)";
                        break;
                    case 3:
                        txtCbxOverSpeedDetection.Text = "BiSS Serial Absolute (12bit Multi-turn)";
                        break;
                    case 4:
                        txtCbxOverSpeedDetection.Text = "BiSS Serial Absolute (16 bit Multi-turn)";
                        break;
                    case 5:
                        txtCbxOverSpeedDetection.Text = "Tamagawa Serial (Single-turn)";
                        break;
                    case 6:
                        txtCbxOverSpeedDetection.Text = "Tamagawa Serial (Multi-turn)";
                        break;
                    case 7:
                        txtCbxOverSpeedDetection.Text = "Sinusoidal (1Vpp)";
                        break;
                    case 8:
                        txtCbxOverSpeedDetection.Text = "Analog Hall";
                        break;
                    case 9:
                        txtCbxOverSpeedDetection.Text = "Sinusoidal to Biss";
                        break;
                    case 10:
                        txtCbxOverSpeedDetection.Text = "Biss General";
                        break;
                    case 11:
                        txtCbxOverSpeedDetection.Text = "Panasonic Single-turn";
                        break;
                    case 12:
                        txtCbxOverSpeedDetection.Text = "Panasonic Multi-turn";
                        break;
                    case 13:
                        txtCbxOverSpeedDetection.Text = "EnDat 2.2 Serial";
                        break;
                    case 14:
                        txtCbxOverSpeedDetection.Text = "Panasonic A6";
                        break;
                    default:
                        break;
                }

                Utility u = new Utility();
                // Applies only while the third-party box is unchecked, since that box already
                // shows items 14 to 29. Index 14, "Panasonic A6" in the default list, shows only
                // items 27 and 28; any other index hides 14 to 29 again.
                if ((bool)chkThirdPartyMotor.IsChecked == false)
                {
                    if (index == 14)
                    {
                        thirdpartymotor.IsEnabled = true;
                        u.GridItemShow(true, gridMotorEncoder, 27, 28);
                    }
                    else
                    {
                        thirdpartymotor.IsEnabled = false;
                        u.GridItemShow(false, gridMotorEncoder, 14, 29);
                    }
                }
            }
        }
        /// <summary>
        /// Same culture selection as SetTextComutationSel, with unknown cultures falling to
        /// English; indices other than 0, 1 and 2 leave the text as it was.
        /// </summary>
        private void SetTextAbsEncoderCfg(int index)
        {
            switch (ParserFile.Culture)
            {
                case "en-US":
                default:
                    {
                        if (index == 0)
                        {
                            txtCbxEncConfig.Text = "Uses the absolute encoder as the absolute encoder. Uses the multi-turn data.";
                        }
                        else if (index == 1)
                        {
                            txtCbxEncConfig.Text = "Uses the absolute encoder as the incremental encoder Does not use the multi-turn data. Does not display any battery-related alarm/warning.";
                        }
                        else if (index == 2)
                        {
                            txtCbxEncConfig.Text = "Uses the absolute encoder as the Single encoder Does not use the multi-turn data. Does not display any battery-related alarm/warning.";
                        }
                        break;

                    }
                case "ko-KR":
                    {
                        if (index == 0)
                        {
                            txtCbxEncConfig.Text = "절대치(Absolute) 엔코더로 사용합니다. 멀티턴 데이터를 사용합니다.";
                        }
                        else if (index == 1)
                        {
                            txtCbxEncConfig.Text = "절대치 엔코더를 인크리멘탈 엔코더 형식으로 사용합니다. 멀티턴 데이터를 사용하지 않으며, 배터리 관련 알람(AL-35)/경고(W-02)가 발생되지 않습니다.";
                        }
                        else if (index == 2)
                        {
                            txtCbxEncConfig.Text = "절대치 엔코더를 싱글턴 엔코더 형식으로 사용합니다. 멀티턴 데이터를 사용하지 않으며, 배터리 관련 알람(AL-35)/경고(W-02)가 발생되지 않습니다.";
                        }
                        break;
                    }
                case "zh-CN":
                    {
                        if (index == 0)
                        {
                            txtCbxEncConfig.Text = "使用绝对编码器(Absolute).使用多圈数据.";
                        }
                        else if (index == 1)
                        {
                            txtCbxEncConfig.Text = "把绝对编码器使用成Incremental编码器形式.不使用多圈数据，电池相关的(AL-35)/警告(W-02)都不会发生.";
                        }
                        else if (index == 2)
                        {
                            txtCbxEncConfig.Text = "绝对编码器以单圈编码器使用.不使用多圈数据，电池相关的(AL-35)/警告(W-02)都不会发生.";
                        }
                        break;
                    }
            }
        }

        #region IPanel Interfacce
        // IPanel interface implementation
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            // Stores the frame in msg and then drains the receive queue at once through
            // UpdateChartData, so the controls are updated within the same call.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        //수신된 데이터를 분류한다.
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and byte count are converted with SWAP16; each case below decodes DataWord,
            // DataDWord or DataFloat chosen by the index alone, through SWAP16, SWAP32 or
            // SWAPFLOAT.
            ushort index = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            ushort nbyte = msg.SWAP16(frame.sd.NumberofBytes);

            // Clears the per-axis bits set in EnterPanel; with IdxOffset 0, as on every family but
            // 4, the index is unchanged.
            index &= (ushort)~IdxOffset;


            // On families 4 and 5 the motor objects live 0x80 lower, at 0x2780 to 0x27FF, so they
            // are shifted up here to reuse the 0x28xx cases. Example: 0x2781 becomes 0x2801, which
            // is the number of poles.
            if (nDrvFamily == 4 || nDrvFamily == 5)
            {
                if (index >= 0x2780 && index < 0x2800)
                {
                    index += 0x0080;
                }
            }

            // Only frames with ProtocolCtrl 0 update anything; a frame with any other value is
            // ignored as a whole.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (index)
                {
                    // Setting SelectedIndex can raise cbxTypeMotor_SelectionChanged, which writes
                    // the value back and sets the linear box. The box and labels are also set here
                    // because IsChecked raises Checked or Unchecked only when its value changes,
                    // and the labels must follow the parity either way.
                    case 0x2800:
                        cbxTypeMotor.SelectedIndex = msg.SWAP16(frame.sd.DataWord);

                        if (cbxTypeMotor.SelectedIndex % 2 == 0)
                        {
                            chkLinearMotorSetup.IsChecked = false;

                            lbResolution.Content = " ppr";
                            lbInertia.Content = " Kg•m^2x10-4";
                            lbMaxSpeed.Content = " rpm";
                            lbRatedSpeed.Content = " rpm";
                            lbTNData1.Content = " rpm";
                            lbTqConstant.Content = " Nm/A";
                        }
                        else
                        {
                            chkLinearMotorSetup.IsChecked = true;

                            lbResolution.Content = " nm";
                            lbInertia.Content = " Kg";
                            lbMaxSpeed.Content = " mm/s";
                            lbRatedSpeed.Content = " mm/s";
                            lbTNData1.Content = " mm/s";
                            lbTqConstant.Content = " N/A";
                        }

                        break;
                    case 0x2801:
                        txtNumberPoles.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2802:
                        // Convert.ToString formats the float with the current culture, the same
                        // culture the KeyDown handlers parse with.
                        txtRatedCurrent.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x2803:
                        txtMaximumCurrent.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x2804:
                        txtRatedSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2805:
                        txtMaximumSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2806:
                        txtInertiaOrMass.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x2807:
                        txtTorqueOrForce.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x2808:
                        txtPhaseResistence.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x2809:
                        txtPhaseInductance.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x280A:
                        txtTNCurve1.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x280B:
                        txtTNCurve2.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        break;
                    case 0x280C:
                        txtHallOffset.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2000:
                        // 9999 marks a third-party motor. Setting IsChecked to true runs
                        // chkThirdPartyMotor_Checked when the box was unchecked, which writes 9999
                        // back to 0x2000; the false branch runs the Unchecked handler, which
                        // writes nothing.
                        txtMotorID.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        if (msg.SWAP16(frame.sd.DataWord) == 9999)
                        {
                            chkThirdPartyMotor.IsChecked = true;
                            thirdpartymotor.IsEnabled = true;
                            {
                                Utility u = new Utility();
                                u.GridItemShow(true, gridMotorEncoder, 14, 29);
                            }
                        }
                        else
                        {
                            chkThirdPartyMotor.IsChecked = false;
                            thirdpartymotor.IsEnabled = false;
                            Utility u = new Utility();
                            u.GridItemShow(false, gridMotorEncoder, 14, 29);
                        }
                        break;
                    case 0x2018:
                        txtMagneticPolePitch.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x201A:
                        // The description is set here as well, because the selection handler
                        // returns early when the combo is not loaded and no event is raised when
                        // the index does not change.
                        cbxComMethod.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetTextComutationSel(cbxComMethod.SelectedIndex);
                        break;
                    case 0x201B:
                        txtCommutationCurrent.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x201C:
                        txtCommutationTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2001:
                        // Same reason as for 0x201A: the explicit call covers an unchanged index
                        // or a combo that is not loaded yet.
                        cbxEncoderType.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetTextEncoderType(cbxEncoderType.SelectedIndex);
                        break;
                    case 0x2002:
                        // Both resolution objects are cached in the statics on every reply, but
                        // the shared text box shows only the one that matches the linear box.
                        if (!(bool)chkLinearMotorSetup.IsChecked)
                            txtEncoderRes.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        ResolutionRotary = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 0x2019:
                        if ((bool)chkLinearMotorSetup.IsChecked)
                            txtEncoderRes.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        ResolutionLinear = msg.SWAP16(frame.sd.DataWord);

                        break;
                    case 0x2005:
                        cbxEncConfig.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetTextAbsEncoderCfg(cbxEncConfig.SelectedIndex);
                        break;
                    case 0x201D:
                        txtGratingPrd.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2025:
                        // These objects have no control; each reply just refreshes its static
                        // field for ApplyMotorAndEncoderConfig.
                        ScaleNum = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 0x2026:
                        ScaleDen = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 0x2021:
                        LoadEncoderType = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x202A:
                        MotorEncoderConfig = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 0x202B:
                        LoadEncoderConfig = msg.SWAP32(frame.sd.DataDWord);
                        break;
                    case 0x202C:
                        LinePerRevolution = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2034:
                        SoftwareProtection = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2035:
                        ThermalSensor1Fitted = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2036:
                        ThermalSensor2Fitted = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2022:
                        LoadEncoderDirection = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2031:
                        OperationTimeAtPeak = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x280D:
                        // The thermal constant is both shown and cached, so
                        // ApplyMotorAndEncoderConfig sends the value last read from the drive.
                        txtMotorThermalTC.tb.Text = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                        ThermalTC = msg.SWAPFLOAT(frame.sd.DataFloat);
                        break;
                    // Indices in this group are accepted and dropped, the same as the default
                    // case.
                    case 0x2003:   //NOT USED
                        break;
                    case 0x2004:   //NOT USED
                        break;
                    case 0x201E:   //NOT USED
                        break;
                    case 0x201F:   //NOT USED
                        break;
                    case 0x2020:   //NOT USED
                        break;
                    case 0x2023:   //NOT USED
                        break;
                    case 0x2024:   //NOT USED
                        break;
                    case 0x2027:   //NOT USED
                        break;
                    case 0x2028:   //NOT USED
                        break;
                    case 0x2029:   //NOT USED
                        break;
                    case 0x202D:   //NOT USED
                        break;
                    case 0x202E:   //NOT USED
                        break;
                    case 0x202F:   //NOT USED
                        break;
                    case 0x2030:   //NOT USED
                        break;
                    case 0x2032:   //NOT USED
                        break;
                    case 0x2033:   //NOT USED
                        break;
                    default:
                        break;
                }
            }
        }//CheckFrameUsb
        /// <summary>
        /// Queues one read per vectData entry, sized by Lenght: 1 gives ReadSdoByte, 2 gives
        /// ReadSdoWord, 4 gives ReadSdoDWord, and any other size queues nothing. Replies come later
        /// through AddtoQueue, so the controls fill in after this returns.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }//for
        }//ReadParameters()
         //위험명령 수행 후 작업 중지 명령
        public void StopCommandAndHidePanel()
        {
        }
        //명령창 화시
        public void ShowCmdPanel()
        {
           // Re-reads all listed objects each time the command panel is shown, without redoing the
           // family setup done in EnterPanel.
           ReadParameters();
        }
        //수신된 데이터로 차트 패널을 갱신한다.
        public void UpdateChartData()
        {
            // Holding msg.lockObj keeps the drain and the dispatch of each frame inside one
            // critical section with other users of that lock. CheckFrameUsb sets WPF control
            // properties, so this has to run on the UI thread.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
            }
        }
        //패널 활성화 
        public void EnterPanel()
        {
            // Family 4 moves motor entries from 0x2800..0x28FF down by 0x80 and sets the per-axis
            // offset; other families move any 0x2780..0x27FF entries back up and clear the offset.
            // The range checks stop repeated calls from shifting twice: 0x2801 becomes 0x2781
            // once, and a second family-4 call leaves it alone.
            if (nDrvFamily == 4)
            {
                // Axis number times 0x800; axis 2 gives 0x1000, so replies carrying that bit fold
                // onto the axis-0 indices in CheckFrameUsb and isObjectListed.
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x800);
                for (int i = 0; i < vectData.Length; i++)
                {
                    if (vectData[i].Index >= 0x2800 && vectData[i].Index < 0x2900)
                    {
                        vectData[i].Index -= 0x0080;
                    }
                }
            }
            else
            {
                IdxOffset = 0;
                for (int i = 0; i < vectData.Length; i++)
                {
                    if (vectData[i].Index >= 0x2780 && vectData[i].Index < 0x2800)
                    {
                        vectData[i].Index += 0x0080;
                    }
                }
            }

            // Families 0, 6 and 7 get the setup groups, the third-party area and the grid
            // disabled; every other family enables them.
            switch (nDrvFamily)
            {
                case 0:
                    {
                        gbxEncoderSetup.IsEnabled = false;
                        gbxMotorSetup.IsEnabled = false;
                        thirdpartymotor.IsEnabled = false;
                        gridEncoderMotor.IsEnabled = false;
                        break;
                    }
                case 6:
                    {
                        gbxEncoderSetup.IsEnabled = false;
                        gbxMotorSetup.IsEnabled = false;
                        thirdpartymotor.IsEnabled = false;
                        gridEncoderMotor.IsEnabled = false;
                        break;
                    }
                case 7:
                    {
                        gbxEncoderSetup.IsEnabled = false;
                        gbxMotorSetup.IsEnabled = false;
                        thirdpartymotor.IsEnabled = false;
                        gridEncoderMotor.IsEnabled = false;
                        break;
                    }
                default:
                    {
                        gbxEncoderSetup.IsEnabled = true;
                        gbxMotorSetup.IsEnabled = true;
                        thirdpartymotor.IsEnabled = true;
                        gridEncoderMotor.IsEnabled = true;
                        break;
                    }
            }

            // Families 4 and 5 get a short encoder list and keep the motor type list they already
            // had. The loop below moves 0x28xx entries down for family 5, whose entries the else
            // branch above just restored; for family 4 they were already moved, so it changes
            // nothing.
            if (nDrvFamily == 4 || nDrvFamily == 5) //EX
            {
                cbxEncoderType.Items.Clear();
                cbxEncoderType.Items.Add("BiSS");
                cbxEncoderType.Items.Add("Panasonic (ABS)");
                cbxEncoderType.Items.Add("Panasonic (INC)");
                cbxEncoderType.Items.Add("Panasonic A6 (ABS)");
                btSetupDetail.Visibility = Visibility.Hidden;
                /* EX Reset Motor Enocoder Parameter Offset*/
                for (int i = 0; i < vectData.Length; i++)
                {
                    if (vectData[i].Index >= 0x2800 && vectData[i].Index < 0x2900)
                    {
                        vectData[i].Index -= 0x0080;
                    }
                }
            }
            else if (nDrvFamily == 9)  //TEST
            {
                // Each list is rebuilt from scratch. Clearing a combo that has a selection raises
                // SelectionChanged with no added item, which the encoder type handler ignores and
                // the motor type handler skips because SelectedIndex is then -1.
                cbxTypeMotor.Items.Clear();
                cbxTypeMotor.Items.Add("Rotary, blushless");
                cbxTypeMotor.Items.Add("Linear, blushless");

                cbxEncoderType.Items.Clear();
                cbxEncoderType.Items.Add("Quadrature");
                cbxEncoderType.Items.Add("BiSS(C) multi-turn");
                cbxEncoderType.Items.Add("BiSS(B) single-turn");
                btSetupDetail.Visibility = Visibility.Hidden;
            }
            else if (nDrvFamily == 3) //DI-X
            {
                // Family 3 is the only family that shows btSetupDetail and offers four motor
                // types; linear types stay at the odd indices, so the parity rule still holds.
                cbxTypeMotor.Items.Clear();
                cbxTypeMotor.Items.Add("Rotary, blushless");
                cbxTypeMotor.Items.Add("Linear, blushless");
                cbxTypeMotor.Items.Add("Rotary, blushed");
                cbxTypeMotor.Items.Add("Linear, blushed");

                cbxEncoderType.Items.Clear();
                cbxEncoderType.Items.Add("Not selected");
                cbxEncoderType.Items.Add("Quadrature, Port A");
                cbxEncoderType.Items.Add("Quadrature, Port B");
                cbxEncoderType.Items.Add("BiSS, Port A");
                cbxEncoderType.Items.Add("BiSS, Port B");
                cbxEncoderType.Items.Add("Sinusoidal, Port B");
                cbxEncoderType.Items.Add("Analog hall, Port B");
                cbxEncoderType.Items.Add("SSI, Port A");
                cbxEncoderType.Items.Add("SSI, Port B");
                cbxEncoderType.Items.Add("Panasonic, Port A");
                cbxEncoderType.Items.Add("Panasonic, Port B");
                cbxEncoderType.Items.Add("Tamagawa, Port A");
                cbxEncoderType.Items.Add("Tamagawa, Port B");
                cbxEncoderType.Items.Add("EnDat, Port A");
                cbxEncoderType.Items.Add("EnDat, Port B");
                cbxEncoderType.Items.Add("Resolver, Port B");
                cbxEncoderType.Items.Add("BiSS converter(sinusoidal), Port A");
                cbxEncoderType.Items.Add("BiSS converter(sinusoidal), Port B");
                cbxEncoderType.Items.Add("BiSS converter(analog hall), Port A");
                cbxEncoderType.Items.Add("BiSS converter(analog hall), Port B");
                cbxEncoderType.Items.Add("Nikon/Sanyo, Port A");
                cbxEncoderType.Items.Add("Nikon/Sanyo, Port B");
                btSetupDetail.Visibility = Visibility.Visible;
            }
            else
            {
                cbxTypeMotor.Items.Clear();
                cbxTypeMotor.Items.Add("Rotary, blushless");
                cbxTypeMotor.Items.Add("Linear, blushless");

                cbxEncoderType.Items.Clear();
                cbxEncoderType.Items.Add("Quad. A lead B");
                cbxEncoderType.Items.Add("Quad. B lead A");
                cbxEncoderType.Items.Add("BiSS(B) Single-turn");
                cbxEncoderType.Items.Add("BiSS(C)_12Bit_Multi-turn");
                cbxEncoderType.Items.Add("BiSS(C)_16Bit_Multi-turn");
                cbxEncoderType.Items.Add("Tamagawa Single-turn");
                cbxEncoderType.Items.Add("Tamagawa Multi-turn");
                cbxEncoderType.Items.Add("Sinusoidal");
                cbxEncoderType.Items.Add("Analog Hall");
                cbxEncoderType.Items.Add("Sinusoidal2Biss");
                cbxEncoderType.Items.Add("Biss_General");
                cbxEncoderType.Items.Add("Panasonic single-turn");
                cbxEncoderType.Items.Add("Panasonic multi-turn");
                cbxEncoderType.Items.Add("EnDat 2.2");
                cbxEncoderType.Items.Add("Panasonic A6");
                btSetupDetail.Visibility = Visibility.Hidden;
            }

            // The active flag is set before the reads are queued; the replies fill the controls
            // once frames come back through AddtoQueue.
            isActive = true;
            ReadParameters();
        }
        //패널 비활성화
        public void ExitPanel()
        {
            isActive = false;
        }
        //패널 활성화 상태를 확이
        public bool isPanelActive()
        {
            return isActive;
        }
        //패널에서 조회하고자 하는 명령인지 확인
        public bool isObjectListed(ushort index)
        {
            // Compares after clearing the axis bits, against the vectData indices as EnterPanel
            // last shifted them; on family 4 with axis 1, 0x2F81 masks to 0x2781 and matches the
            // pole-count entry. Objects missing from vectData, such as 0x2020 or 0x1010, give
            // false.
            index &= (ushort)~IdxOffset;

            for (int i = 0; i < vectData.Length; i++)
                if (index == vectData[i].Index)
                    return true;

            return false;
        }
        //큐에 얇인 자료를 제거한다.
        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort drvType)
        {
            // Only stores the code; the index shifts, enabled groups and combo lists follow from
            // it at the next EnterPanel.
            nDrvFamily = drvType;
        }
        #endregion IPanel Interface
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /* result button */
        private void btLoadMotorParameter_Click(object sender, RoutedEventArgs e)
        {
            // Writes 1 to 0x2701 and then 0x1004 to 0x2700, in that order, and then queues a full
            // re-read so the panel shows the parameters the drive holds afterwards.
            msg.WriteSdoWord(0x2701, 0, 0x0001); //Motor Parameter Overwrite 
            msg.WriteSdoWord(0x2700, 0, 0x1004); //Save to Flash 
            /* reload motor parameter */
            ReadParameters();
        }
        /// <summary>
        /// Writes every static field in one batch to fixed indices with sub-index 0; the 0x2800 and
        /// 0x280D writes use those numbers directly, not the family-shifted vectData entries. Word
        /// fields go through WriteSdoWord, 32-bit fields through WriteSdoDWord and ThermalTC
        /// through WriteSdoFloat, matching the sizes listed in vectData.
        /// </summary>
        public void ApplyMotorAndEncoderConfig()
        {
               msg.WriteSdoWord(0x2001, 0, MotorEncoderType);
               msg.WriteSdoWord(0x2021, 0, LoadEncoderType);
            
               msg.WriteSdoDWord(0x202A, 0, MotorEncoderConfig);
               msg.WriteSdoDWord(0x202B, 0, LoadEncoderConfig);
            
               msg.WriteSdoWord(0x201D, 0, GratingPeriod);
               msg.WriteSdoDWord(0x2002, 0, ResolutionRotary);
               msg.WriteSdoWord(0x2019, 0, ResolutionLinear);

               msg.WriteSdoWord(0x2034, 0, SoftwareProtection);
               msg.WriteSdoWord(0x2035, 0, ThermalSensor1Fitted);
               msg.WriteSdoWord(0x2036, 0, ThermalSensor2Fitted);
               msg.WriteSdoWord(0x2022, 0, LoadEncoderDirection);
               msg.WriteSdoWord(0x2031, 0, OperationTimeAtPeak);
               
               msg.WriteSdoWord(0x2800, 0, MotorType);
               msg.WriteSdoFloat(0x280D, 0, ThermalTC);
               
               msg.WriteSdoWord(0x2018, 0, PolePitch );
               msg.WriteSdoDWord(0x2025, 0, ScaleNum);
               msg.WriteSdoDWord(0x2026, 0, ScaleDen);
               
               msg.WriteSdoWord(0x202C, 0, LinePerRevolution);
        }//ApplyMotorAndEncoderConfig()
        /// <summary>
        /// Copies into the statics the four values no reply fills, then opens Form1 with this
        /// panel. Convert.ToUInt16 throws FormatException on an empty or non-numeric box and
        /// OverflowException above 65535, and the form is not opened in that case.
        /// </summary>
        private void btSetupDetail_Click(object sender, RoutedEventArgs e)
        {
            MotorEncoderType = (ushort)cbxEncoderType.SelectedIndex;
            GratingPeriod = Convert.ToUInt16(txtGratingPrd.tb.Text);
            MotorType = (ushort)cbxTypeMotor.SelectedIndex;
            PolePitch = Convert.ToUInt16(txtMagneticPolePitch.tb.Text);

            // Show returns at once, so this handler does not wait for the form; TopMost is applied
            // after it is shown.
            Form1 form1 = new Form1(this); //tuningsetup
            form1.Show();
            form1.TopMost = true;
        }
    }
}
