/*
 * Shows a drive's fault and warning settings in a WPF panel and sends the user's edits to the
 * drive as SDO reads and writes through one shared BaseProtocol instance. The constructor builds a
 * table of object index, subindex and byte length, and ReadParameters requests every entry in it.
 * Replies come back through AddtoQueue and UpdateChartData, and CheckFrameUsb writes them into the
 * text boxes, the emergency-stop combo boxes and the warning check boxes. The host calls
 * SetDriveFamily before EnterPanel, because the family decides the index offset that is stripped
 * from incoming frames and which controls are enabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DriveCM;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelFault.xaml
    /// </summary>
    public partial class PanelFault : UserControl, IPanel
    {
        /// <summary>
        /// Set by EnterPanel, cleared by ExitPanel and reported by isPanelActive.
        /// </summary>
        private bool isActive;
        /// <summary>
        /// The table has 32 slots but the constructor fills only 0 to 15, so the rest keep Index 0
        /// and Lenght 0; ReadParameters sends nothing for those because no length branch matches 0.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[32];
        /// <summary>
        /// Local copy of the 16-bit mask at object 0x2014. The check-box handlers change one bit
        /// and then write the whole word, and CheckFrameUsb replaces it with the value the drive
        /// sends.
        /// </summary>
        ushort WarnMask = 0;
        /// <summary>
        /// True only while CheckFrameUsb sets the combo boxes from a drive reply, so that their
        /// SelectionChanged handlers do not write the value straight back.
        /// </summary>
        private bool bLoadingStop = false;
        /// <summary>
        /// Every read, write and queue operation of this panel goes through this instance, and its
        /// lockObj guards the draining of the receive queue.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Stored by SetDriveFamily; EnterPanel tests it for the values 2, 3 and 4.
        /// </summary>
        private ushort nDrvFamily = 0;
        /// <summary>
        /// These bits are cleared from received and queried indices. The value stays 0 unless the
        /// family is 4.
        /// </summary>
        private ushort IdxOffset = 0;

        public PanelFault()
        {
            // Must run first, because the rest of the constructor uses the XAML controls.
            InitializeComponent();

            int i = 0;

            // Each entry gets an index, subindex 0 and a byte length, then i moves to the next
            // slot. For most entries the matching control is also given the same index, subindex
            // and allowed bounds.
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x6065;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 4;
            // The only 4-byte entry, with bounds 0..0x3FFFFFFF. It is written as a DWORD in
            // txtFollErrorWindow_KeyDown and read back through SWAP32 in CheckFrameUsb.
            txtFollErrorWindow.SetRangeDWord(vectData[i].Index, vectData[i].SubIdx, 0, 0x3FFFFFFF);
            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x6066;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtFollErrorTimeOut.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 0, 0xFFFF);
            i++;

            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x230F;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtOverSpeedDetection.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 0, 10000);
            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2310;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtOverSpeedError.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 0, 10000);
            i++;

            // 0x2006 has no text box. Its word is split across the HiByte and LowByte combo boxes.
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2006;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            i++;			// LowByte, HiByte Emer.Stop Time
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2007;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtMainPowerTime.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 0, 5000);
            i++;

            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x200F;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtOverloadcheck.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 10, 120);
            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2010;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtOverloadWarn.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 0, 100);
            i++;

            // 0x2014 has no text box. Its bits are shown by the rs check boxes.
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2014;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            i++;	//Warning Mask on 0x2014

            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202A;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtTimeAtPeakCurrent.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 1, 65535);
            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202B;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtUnderVtgFaultLevel.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 20, 85);

            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202C;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            txtOverVtgFaultLevel.SetRangeWord(vectData[i].Index, vectData[i].SubIdx, 20, 85);

            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202D;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;
            i++;

            // 0x202E, 0x202F and 0x2030 each hold a single zero or non-zero value shown by rs16,
            // rs17 and rs18.
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202E;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;	// rs16

            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x202F;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;	// rs17

            i++;
            vectData[i] = new _OBJECT_TUNINNG_();
            vectData[i].Index = 0x2030;
            vectData[i].SubIdx = 0x00;
            vectData[i].Lenght = 2;	// rs18

            // The control is not loaded yet, so the selection handlers return at their IsLoaded
            // check and nothing is written to the drive.
            LowByte.SelectedIndex = 0;
            HiByte.SelectedIndex = 0;
        }

        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            // Writes a fixed DWORD to object 0x1010 subindex 1. The reply is not checked here.
            msg.WriteSdoDWord(0x1010, 0x01, 0x65766173);
        }


        private void btReadAll_Click(object sender, RoutedEventArgs e)
        {
            ReadParameters();
        }
        /// <summary>
        /// Sends one read request per table entry and returns nothing. The fields are filled later,
        /// when the matching frames reach CheckFrameUsb.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                // Lenght 1, 2 or 4 picks the read width. Any other value, including the 0 of
                // unfilled slots, sends no request.
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        private void txtFollErrorWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // Writes only when the control reports a change. A DWORD is used because object 0x6065
            // is 4 bytes long.
            if (txtFollErrorWindow.IsChanged())
            {
                msg.WriteSdoDWord(txtFollErrorWindow.Index, txtFollErrorWindow.SubIdx, txtFollErrorWindow.oprVal.DATA32);
            }
        }

        private void txtFollErrorTimeOut_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtFollErrorTimeOut.IsChanged())
            {
                // This handler and the ones below follow the same pattern with 16-bit values taken
                // from oprVal.DATA16.
                msg.WriteSdoWord(txtFollErrorTimeOut.Index, txtFollErrorTimeOut.SubIdx, txtFollErrorTimeOut.oprVal.DATA16);
            }
        }

        private void txtOverSpeedDetection_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverSpeedDetection.IsChanged())
            {
                msg.WriteSdoWord(txtOverSpeedDetection.Index, txtOverSpeedDetection.SubIdx, txtOverSpeedDetection.oprVal.DATA16);
            }
        }

        private void txtOverSpeedError_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverSpeedError.IsChanged())
            {
                msg.WriteSdoWord(txtOverSpeedError.Index, txtOverSpeedError.SubIdx, txtOverSpeedError.oprVal.DATA16);
            }
        }

        private void txtMainPowerTime_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtMainPowerTime.IsChanged())
            {
                msg.WriteSdoWord(txtMainPowerTime.Index, txtMainPowerTime.SubIdx, txtMainPowerTime.oprVal.DATA16);
            }
        }

        private void txtOverloadcheck_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverloadcheck.IsChanged())
            {
                msg.WriteSdoWord(txtOverloadcheck.Index, txtOverloadcheck.SubIdx, txtOverloadcheck.oprVal.DATA16);
            }
        }

        private void txtOverloadWarn_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverloadWarn.IsChanged())
            {
                msg.WriteSdoWord(txtOverloadWarn.Index, txtOverloadWarn.SubIdx, txtOverloadWarn.oprVal.DATA16);
            }
        }

        private void txtTimeAtPeakCurrent_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtTimeAtPeakCurrent.IsChanged())
            {
                msg.WriteSdoWord(txtTimeAtPeakCurrent.Index, txtTimeAtPeakCurrent.SubIdx, txtTimeAtPeakCurrent.oprVal.DATA16);
            }
        }

        private void txtUnderVtgFaultLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtUnderVtgFaultLevel.IsChanged())
            {
                msg.WriteSdoWord(txtUnderVtgFaultLevel.Index, txtUnderVtgFaultLevel.SubIdx, txtUnderVtgFaultLevel.oprVal.DATA16);
            }
        }

        private void txtOverVtgFaultLevel_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOverVtgFaultLevel.IsChanged())
            {
                msg.WriteSdoWord(txtOverVtgFaultLevel.Index, txtOverVtgFaultLevel.SubIdx, txtOverVtgFaultLevel.oprVal.DATA16);
            }
        }


        /// <summary>
        /// Emergency Stop configuration
        /// </summary>
        private void LowByte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // IsLoaded blocks the constructor's initial selection, and bLoadingStop blocks updates
            // that come from a drive reply. Both handlers send the whole word built from both
            // boxes, so HiByte 2 with LowByte 3 writes 0x23.
            if (!LowByte.IsLoaded || bLoadingStop) return;
            msg.WriteSdoWord(0x2006, 0x00, GetValueFromSelection((ushort)HiByte.SelectedIndex, (ushort)LowByte.SelectedIndex));
        }
        private void HiByte_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!HiByte.IsLoaded || bLoadingStop) return;
            msg.WriteSdoWord(0x2006, 0x00, GetValueFromSelection((ushort)HiByte.SelectedIndex, (ushort)LowByte.SelectedIndex));
        }


        /// <summary>
        /// Warning mask configuration.
        /// </summary>
        private void rs0_Checked(object sender, RoutedEventArgs e)
        {
            // rs0 to rs7, rs14 and rs15 each set their own bit of WarnMask and then write the
            // whole word to 0x2014. For example, WarnMask 0x0005 with rs1 checked becomes 0x0007.
            WarnMask = (ushort)SetBit(WarnMask, 0);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs1_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 1);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs2_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 2);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs3_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 3);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs4_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 4);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs5_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 5);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs6_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 6);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs7_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 7);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }

        private void rs14_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 14);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs15_Checked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)SetBit(WarnMask, 15);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }

        private void rs16_Checked(object sender, RoutedEventArgs e)
        {
            // rs16 to rs18 are not part of the mask. Each writes 1 to its own object.
            msg.WriteSdoWord(0x202E, 0x00, 1);
        }
        private void rs17_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x202F, 0x00, 1);
        }
        private void rs18_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2030, 0x00, 1);
        }


        private void rs0_Unchecked(object sender, RoutedEventArgs e)
        {
            // The Unchecked handlers clear the same bit and rewrite the whole word. For example,
            // 0x0007 with rs1 unchecked becomes 0x0005.
            WarnMask = (ushort)ResetBit(WarnMask, 0);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs1_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 1);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs2_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 2);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs3_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 3);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs4_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 4);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs5_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 5);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs6_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 6);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs7_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 7);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }

        private void rs14_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 14);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }
        private void rs15_Unchecked(object sender, RoutedEventArgs e)
        {
            WarnMask = (ushort)ResetBit(WarnMask, 15);
            msg.WriteSdoWord(0x2014, 0x00, WarnMask);
        }

        private void rs16_Unchecked(object sender, RoutedEventArgs e)
        {
            // Writes 0 to the object that rs16 sets to 1.
            msg.WriteSdoWord(0x202E, 0x00, 0);
        }
        private void rs17_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x202F, 0x00, 0);
        }
        private void rs18_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2030, 0x00, 0);
        }

        /// <summary>
        /// Selects the whole text when the box gets focus, so typing replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }







        #region Utility
        public ushort GetValueFromSelection(ushort valHigh, ushort valLow)
        {
            // The high value is shifted into bits 4 and up, and the low value is ORed in unmasked.
            // The two stay separate only while valLow is 0..15; for example, (2, 3) gives 0x23.
            ushort outputValue = (ushort)(valHigh << 4);
            outputValue |= valLow;
            return outputValue;
        }
        private UInt32 ResetBit(UInt32 value, int bitpos)
        {
            // Math.Pow builds the mask, so bitpos 14 gives 16384 (0x4000), and ANDing with its
            // complement clears only that bit. Callers cast the UInt32 result back to ushort.
            UInt32 bitMask = (UInt32)Math.Pow(2, bitpos);
            return (value & ~(bitMask));
        }
        private UInt32 SetBit(UInt32 value, int bitpos)
        {
            // ORs in the same power-of-two mask, so SetBit(0x0005, 1) gives 0x0007.
            UInt32 bitMask = (UInt32)Math.Pow(2, bitpos);
            return (value | bitMask);
        }

        public FRAMEUSB DeQueueData()
        {
            // Passes through to msg.
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            // After queuing, UpdateChartData drains the receive queue at once, so the received
            // values reach the controls on the calling thread.
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }
        #endregion



        /// <summary>
        /// Read frame that comes from the drv.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length are converted with SWAP16 before use, and the index then has the
            // IdxOffset bits cleared. With offset 0x800, a received 0x2814 becomes 0x2014.
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte sidx = frame.sd.SubIndex;
            ushort len = msg.SWAP16(frame.sd.NumberofBytes);

            idx = (ushort)((ushort)idx & ~((ushort)IdxOffset));

            // Only frames whose ProtocolCtrl is 0 are decoded. Other frames, and indices that have
            // no case below, change nothing.
            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (idx)
                {
                    // Following error window
                    case 0x6065:
                        // 0x6065 is the one value read from DataDWord with SWAP32. Every other
                        // case reads DataWord with SWAP16.
                        txtFollErrorWindow.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    // Following error time out
                    case 0x6066:
                        txtFollErrorTimeOut.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    // Over Speed
                    case 0x230F:
                        txtOverSpeedDetection.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2310:
                        txtOverSpeedError.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    // Emergency Stop
                    case 0x2006:
                        // The flag stays set while both indices change, so neither selection
                        // handler writes. finally clears it even if an assignment throws. A word
                        // of 0x23 gives HiByte 2 and LowByte 3.
                        bLoadingStop = true;
                        try
                        {
                            HiByte.SelectedIndex = msg.SWAP16(frame.sd.DataWord) >> 4;
                            LowByte.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xF);
                        }
                        finally
                        {
                            bLoadingStop = false;
                        }
                        break;
                    case 0x2007:
                        txtMainPowerTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x200F:
                        txtOverloadcheck.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2010:
                        txtOverloadWarn.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2014:
                        // WarnMask takes the received value first, so later SetBit or ResetBit
                        // calls start from the drive's mask. Each block maps one bit: bits 0 to 7
                        // go to rs0 to rs7 and bits 14 and 15 to rs14 and rs15, so 0x4001 checks
                        // only rs0 and rs14.
                        WarnMask = msg.SWAP16(frame.sd.DataWord);
                        { int x; x = WarnMask & 0x001; if (x > 0) rs0.IsChecked = true; else rs0.IsChecked = false; }
                        { int x; x = (WarnMask & 0x002) >> 1; if (x > 0) rs1.IsChecked = true; else rs1.IsChecked = false; }
                        { int x; x = (WarnMask & 0x004) >> 2; if (x > 0) rs2.IsChecked = true; else rs2.IsChecked = false; }
                        { int x; x = (WarnMask & 0x008) >> 3; if (x > 0) rs3.IsChecked = true; else rs3.IsChecked = false; }
                        { int x; x = (WarnMask & 0x010) >> 4; if (x > 0) rs4.IsChecked = true; else rs4.IsChecked = false; }
                        { int x; x = (WarnMask & 0x020) >> 5; if (x > 0) rs5.IsChecked = true; else rs5.IsChecked = false; }
                        { int x; x = (WarnMask & 0x040) >> 6; if (x > 0) rs6.IsChecked = true; else rs6.IsChecked = false; }
                        { int x; x = (WarnMask & 0x080) >> 7; if (x > 0) rs7.IsChecked = true; else rs7.IsChecked = false; }
                        { int x; x = (WarnMask & 0x4000) >> 14; if (x > 0) rs14.IsChecked = true; else rs14.IsChecked = false; }
                        { int x; x = (WarnMask & 0x8000) >> 15; if (x > 0) rs15.IsChecked = true; else rs15.IsChecked = false; }
                        break;

                    case 0x202A:
                        txtTimeAtPeakCurrent.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x202B:
                        txtUnderVtgFaultLevel.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x202C:
                        txtOverVtgFaultLevel.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;

                    case 0x202E:
                        // Any non-zero value checks the box, and 0 unchecks it.
                        rs16.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                        break;
                    case 0x202F:
                        rs17.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                        break;
                    case 0x2030:
                        rs18.IsChecked = (msg.SWAP16(frame.sd.DataWord) == 0) ? false : true;
                        break;


                }
            }
        }
        public void StopCommandAndHidePanel()
        {
        }
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        public void UpdateChartData()
        {
            // The lock is held until the queue is empty, so all pending frames are applied before
            // the method returns. CheckFrameUsb touches controls, so this must run on the UI
            // thread, as WPF requires.
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// The offset is set before the reads go out, so replies are matched with the right offset.
        /// For family 4 it is nGemnAxis * 0x800, so axis 2 gives 0x1000; SetDriveFamily must be
        /// called first.
        /// </summary>
        public void EnterPanel()
        {
            IdxOffset = 0x00;
            if (nDrvFamily == 4)
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x800);

            isActive = true;
            ReadParameters();

            // rs15 is disabled only for family 2 and enabled for every other family.
            if (nDrvFamily == 0x2)
                rs15.IsEnabled = false; else rs15.IsEnabled = true;

            // Passes gridContents, whether the family is 3, and the number pairs 12–13, 16–18 and
            // 32–35 to Utility.GridItemShow.
            Utility tutility = new Utility();
            tutility.GridItemShow(nDrvFamily == 3, gridContents, 12, 13);
            tutility.GridItemShow(nDrvFamily == 3, gridContents, 16, 18);
            tutility.GridItemShow(nDrvFamily == 3, gridContents, 32, 35);

        }
        public void ExitPanel()
        {
            // Clears the flag first and then calls StopCommandAndHidePanel, whose body is empty
            // here.
            isActive = false;
            StopCommandAndHidePanel();
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(ushort index)
        {
            // Clears the offset bits just as CheckFrameUsb does, then searches all 32 slots in
            // order and returns true on the first matching index.
            index = (ushort)((index & ~(IdxOffset)));

            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            // Passes through to msg.
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(ushort drvType)
        {
            // Only stores the value; it takes effect at the next EnterPanel.
            nDrvFamily = drvType;
        }


        /// <summary>
        /// One entry of the object table. Lenght is a byte count (1, 2 or 4) that picks the read
        /// width in ReadParameters, and Index is the value isObjectListed compares against.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
    }
}
