/*
 * Shows and edits a drive's general parameters, where each parameter is an object addressed by
 * index, sub-index and byte size. Every user change is sent at once as an SDO write through one
 * BaseProtocol instance, and replies fill the controls back in. The constructor builds a 27-entry
 * object table. ReadParameters walks that table to request every value, and isObjectListed uses it
 * to tell callers which indexes belong to this panel. Received frames go through AddtoQueue, which
 * drains the receive queue under its lock and passes each frame to CheckFrameUsb, where the object
 * index picks the control to update. SetDriveFamily has to come before EnterPanel, because
 * EnterPanel derives the axis index offset and the row layout from the family.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public partial class PanelBasicGeneral : UserControl, IPanel
    {
        /// <summary>
        /// One object to request: Index and SubIdx address it, and Size is its width in bytes,
        /// which picks the byte, word or dword read in ReadParameters. Any Size other than 1, 2 or
        /// 4 is skipped there.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public Byte SubIdx;
            public UInt16 Size;
        }

        /// <summary>
        /// Table of every object this panel reads, filled by the constructor at positions 0 to 26.
        /// Its length also bounds the loops in ReadParameters and isObjectListed. Index 0x6091
        /// appears twice, once for each sub-index.
        /// </summary>
        private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[27];
        /// <summary>
        /// Single protocol channel for the panel: all SDO reads and writes go out through it, and
        /// its receive queue and lockObj feed UpdateChartData.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();

        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel. It is only read by isPanelActive.
        /// </summary>
        private bool isActive = false;

        /// <summary>
        /// Family code given by SetDriveFamily. It stays 0 until then, and EnterPanel treats 0 like
        /// any unlisted family, calling GridItemShow with false for 20 to 34.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// Per-axis index offset, non-zero only for family 4. Reply and lookup indexes are ANDed
        /// with its complement so that they match the base indexes stored in vectData.
        /// </summary>
        private UInt16 IdxOffset = 0;

        /// <summary>
        /// Culture name copied once at construction. SetText1 to SetText3 compare it with en-US,
        /// ko-KR and zh-CN and fall back to the English text for any other value.
        /// </summary>
        private string Culture = "";

        /// <summary>
        /// Sets the starting selections, fills the start index list and builds vectData in the
        /// order the objects will be read. Each numeric field also receives its object address and
        /// allowed range.
        /// </summary>
        public PanelBasicGeneral()
        {
            this.InitializeComponent();

            // Read here only, so a later change to ParserFile.Culture does not change the help
            // texts of an existing panel.
            Culture = ParserFile.Culture;

            // initialize main section
            chkRevRorDir.IsChecked = false;
            // The SelectionChanged handlers of these three combo boxes return early while the
            // control is not loaded, so if these selections raise the event before loading,
            // nothing is written from there.
            cbxDynamicBrakeMode.SelectedIndex = 0;
            cbxEmergencyStopCfg.SelectedIndex = 0;
            cbxTorqueLimitSel.SelectedIndex = 0;

            // initialize CiA402 section
            cbxControlMode.SelectedIndex = 0;
            cbxCoordinateSelect.SelectedIndex = 0;

            // Items 0 to 63 are the numbers themselves, so a selected position equals the value
            // cbxStartIndex_SelectionChanged writes to 0x3008.
            for (int i = 0; i < 64; i++)
            {
                cbxStartIndex.Items.Add(i);
            }
            // The text item sits at position 64. Choosing it writes 64, and a readback of 64
            // selects it again.
            cbxStartIndex.Items.Add("OFF, not used");
            cbxStartIndex.SelectedIndex = 0;

            // n is the running slot in vectData. Each block fills one slot and then advances n,
            // and the last block fills slot 26. Adding an entry therefore needs the array size of
            // 27 raised as well.
            int n = 0;

            // 0. Drive Motor Direction
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2004;
            vectData[n].SubIdx = 0;
            // Size 2 makes ReadParameters use a word read. No range is set because the check box
            // handlers write 0 or 1 directly.
            vectData[n].Size = 2;

            ++n;

            // 1. Motor revolutions (0x6091)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x6091;
            vectData[n].SubIdx = 1;
            vectData[n].Size = 4;

            // The range covers the whole unsigned 32-bit span, which matches the 4-byte Size of
            // this entry.
            txtMotorRev.SetRangeDWord(vectData[n].Index, vectData[n].SubIdx, 0, UInt32.MaxValue);

            ++n;
            // 2. Load shaft revolutions (0x6091)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x6091;
            vectData[n].SubIdx = 2;
            vectData[n].Size = 4;

            txtShaftRev.SetRangeDWord(vectData[n].Index, vectData[n].SubIdx, 0, UInt32.MaxValue);

            ++n;

            //3. PWM off delay (0x2011)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2011;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            // Word range 0 to 1000 for this field. The key handlers below send oprVal only when
            // IsChanged reports a change.
            txtPWMoff.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 1000);

            ++n;

            //4. Dynamic Brake Control Mode (0x2012)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2012;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            // Written from cbxDynamicBrakeMode, so no range is set. The readback value is used
            // directly as the combo box position.
            ++n;

            //5. Dynamic Brake Release Speed (0x2407)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2407;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            // The speed field and the time field below share the range 0 to 6000.
            txtBrakeOutSpeed.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 6000);

            ++n;

            //6. Dynamic Brake Release Time (0x2408)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2408;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtBrakeOutTime.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 6000);

            ++n;

            //7. Emergency Stop Configuration (0x2013)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2013;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //8. Emergency Stop Torque (0x2113)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2113;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            // Every torque field from here through Maximum Torque uses the range 0 to 5000.
            txtEmerStopTorque.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //9. Forward External Torque Value(0x2111)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2111;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtExtPosTorqueLimValue.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //10. Negative External Torque Value(0x2112)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2112;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtExtNegTorqueLimValue.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //11. Forward Torque Limit(0x60E0)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x60E0;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtPosTorqueLimitValue.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //12. Negative Torque Limit(0x60E1)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x60E1;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtNegTorqueLimitValue.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //13. Maximum Torque(0x6072)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x6072;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            txtMaxTorque.SetRangeWord(vectData[n].Index, vectData[n].SubIdx, 0, 5000);

            ++n;

            //14. Torque Limit Selection(0x2110)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2110;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            // Like the other combo-box objects, this entry only supplies the address and width for
            // ReadParameters.
            ++n;

            //15. CiA402 Control Mode(0x3000)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3000;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //16. Coordinate Select(0x3001)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3001;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //17. Communication Baud Rate(0x3002)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3002;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //18. Pulse Input Logic(0x3003)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3003;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;


            //19. Pulse Input Filter(0x3004)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3004;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;
            ++n;

            //20. PLCR Mode(0x3005)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3005;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //21. Current Index(0x3006)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3006;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 4;

            // A 4-byte object, so CheckFrameUsb reads it back with SWAP32 on DataDWord.
            txtCurrentIndex.SetRangeDWord(vectData[n].Index, vectData[n].SubIdx, 0, UInt32.MaxValue);

            ++n;

            //22. Mod factor(0x240C)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x240C;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 4;

            // The lower bound of 1 keeps zero out of the range given to this field. The upper
            // bound 0x3FFFFFFF sits below the full 32-bit maximum used by the other DWord fields.
            tbModFactor.SetRangeDWord(vectData[n].Index, vectData[n].SubIdx, 1, 0x3FFFFFFF);

            ++n;

            //23. Encoder output mode(0x3007)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3007;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            //24.Start Index(0x3008)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3008;
            vectData[n].SubIdx = 0;
            // A value of 64 for this object corresponds to the "OFF, not used" item added above.
            vectData[n].Size = 2;

            ++n;

            //25. Index buffer mode(0x3009)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x3009;
            vectData[n].SubIdx = 0;
            vectData[n].Size = 2;

            ++n;

            // 26. PWM Frequency(0x2030)
            vectData[n] = new _OBJECT_TUNINNG_();

            vectData[n].Index = 0x2030;
            vectData[n].SubIdx = 0;
            // Slot 26 is the last one, so all 27 slots of vectData are filled.
            vectData[n].Size = 2;
        }

        /// <summary>
        /// Sends one fixed 32-bit value to object 0x1010, sub-index 4. No reply is awaited or
        /// checked here.
        /// </summary>
        private void btSave2EEPROM_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(0x1010, 0x04, 0x65766173);
        }

        /// <summary>
        /// Checking writes 1 to 0x2004 and unchecking writes 0. The readback in CheckFrameUsb sets
        /// the box from bit 0 only.
        /// </summary>
        private void chkRevRorDir_Checked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2004, 0x00, 1);
        }

        private void chkRevRorDir_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2004, 0x00, 0);
        }

        /// <summary>
        /// Skips the write until the combo box is loaded, then sends the position as the 0x2012
        /// value and refreshes the help text. SetText1 has texts for positions 0 to 3.
        /// </summary>
        private void cbxDynamicBrakeMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxDynamicBrakeMode.IsLoaded) return;

            msg.WriteSdoWord(0x2012, 0x00, (UInt16)cbxDynamicBrakeMode.SelectedIndex);
            SetText1(cbxDynamicBrakeMode.SelectedIndex);
        }

        /// <summary>
        /// Same pattern for 0x2013. SetText2 has texts for positions 0 and 1.
        /// </summary>
        private void cbxEmergencyStopCfg_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxEmergencyStopCfg.IsLoaded) return;

            msg.WriteSdoWord(0x2013, 0x00, (UInt16)cbxEmergencyStopCfg.SelectedIndex);
            SetText2(cbxEmergencyStopCfg.SelectedIndex);
        }

        /// <summary>
        /// Same pattern for 0x2110. SetText3 has texts for positions 0 to 4.
        /// </summary>
        private void cbxTorqueLimitSel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxTorqueLimitSel.IsLoaded) return;

            msg.WriteSdoWord(0x2110, 0x00, (UInt16)cbxTorqueLimitSel.SelectedIndex);
            SetText3(cbxTorqueLimitSel.SelectedIndex);
        }

        /// <summary>
        /// Writes the mode with no loaded check, then changes the layout. Mode 0 calls GridItemShow
        /// with true for 22–25 and 28–32 and with false for 25–28. Any other mode uses false for
        /// 22–24 and 30–32 and true for 24–30. The calls run in this order, so where ranges meet,
        /// the later call decides.
        /// </summary>
        private void cbxControlMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3000, 0x00, (UInt16)cbxControlMode.SelectedIndex);
            Utility a = new Utility();

            if ((UInt16)cbxControlMode.SelectedIndex == 0)
            {
                a.GridItemShow(true, gridContents, 22, 25);
                a.GridItemShow(true, gridContents, 28, 32);
                a.GridItemShow(false, gridContents, 25, 28);

                // In mode 0 the 23–24 range is turned off again when the coordinate selection is
                // 0, which is the same rule cbxCoordinateSelect_SelectionChanged applies.
                if (cbxCoordinateSelect.SelectedIndex == 0) a.GridItemShow(false, gridContents, 23, 24);
            }
            else
            {
                a.GridItemShow(false, gridContents, 22, 24);
                a.GridItemShow(false, gridContents, 30, 32);
                a.GridItemShow(true, gridContents, 24, 30);
            }
        }

        /// <summary>
        /// Writes the selection to 0x3001 and ties the 23–24 range to it: false for position 0 and
        /// true for any other position, whatever the control mode.
        /// </summary>
        private void cbxCoordinateSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3001, 0x00, (UInt16)cbxCoordinateSelect.SelectedIndex);
            Utility a = new Utility();

            if (cbxCoordinateSelect.SelectedIndex == 0) a.GridItemShow(false, gridContents, 23, 24);
            else a.GridItemShow(true, gridContents, 23, 24);
        }

        /// <summary>
        /// Sends a DWord only when IsChanged reports a change, using the address the constructor
        /// gave the field. The other numeric handlers follow the same pattern, with a width
        /// matching their vectData Size.
        /// </summary>
        private void txtMotorRev_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtMotorRev.IsChanged())
            {
                msg.WriteSdoDWord(txtMotorRev.Index, txtMotorRev.SubIdx, (UInt32)txtMotorRev.oprVal.DATA32);
            }
        }

        private void txtShaftRev_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtShaftRev.IsChanged())
            {
                msg.WriteSdoDWord(txtShaftRev.Index, txtShaftRev.SubIdx, (UInt32)txtShaftRev.oprVal.DATA32);
            }
        }

        /// <summary>
        /// Attached as a PreviewKeyDown handler, while the other fields use KeyDown. The value is
        /// sent as a 16-bit word.
        /// </summary>
        private void txtPWMoff_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtPWMoff.IsChanged())
            {
                msg.WriteSdoWord(txtPWMoff.Index, txtPWMoff.SubIdx, (UInt16)txtPWMoff.oprVal.DATA16);
            }
        }

        private void txtBrakeOutSpeed_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtBrakeOutSpeed.IsChanged())
            {
                msg.WriteSdoWord(txtBrakeOutSpeed.Index, txtBrakeOutSpeed.SubIdx, (UInt16)txtBrakeOutSpeed.oprVal.DATA16);
            }
        }

        private void txtBrakeOutTime_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtBrakeOutTime.IsChanged())
            {
                msg.WriteSdoWord(txtBrakeOutTime.Index, txtBrakeOutTime.SubIdx, (UInt16)txtBrakeOutTime.oprVal.DATA16);
            }
        }

        private void txtEmerStopTorque_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtEmerStopTorque.IsChanged())
            {
                msg.WriteSdoWord(txtEmerStopTorque.Index, txtEmerStopTorque.SubIdx, (UInt16)txtEmerStopTorque.oprVal.DATA16);
            }
        }

        private void txtExtPosTorqueLimValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtExtPosTorqueLimValue.IsChanged())
            {
                msg.WriteSdoWord(txtExtPosTorqueLimValue.Index, txtExtPosTorqueLimValue.SubIdx, (UInt16)txtExtPosTorqueLimValue.oprVal.DATA16);
            }
        }

        private void txtExtNegTorqueLimValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtExtNegTorqueLimValue.IsChanged())
            {
                msg.WriteSdoWord(txtExtNegTorqueLimValue.Index, txtExtNegTorqueLimValue.SubIdx, (UInt16)txtExtNegTorqueLimValue.oprVal.DATA16);
            }
        }

        private void txtPosTorqueLimitValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtPosTorqueLimitValue.IsChanged())
            {
                msg.WriteSdoWord(txtPosTorqueLimitValue.Index, txtPosTorqueLimitValue.SubIdx, (UInt16)txtPosTorqueLimitValue.oprVal.DATA16);
            }
        }

        private void txtNegTorqueLimitValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtNegTorqueLimitValue.IsChanged())
            {
                msg.WriteSdoWord(txtNegTorqueLimitValue.Index, txtNegTorqueLimitValue.SubIdx, (UInt16)txtNegTorqueLimitValue.oprVal.DATA16);
            }
        }

        private void txtMaxTorque_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtMaxTorque.IsChanged())
            {
                msg.WriteSdoWord(txtMaxTorque.Index, txtMaxTorque.SubIdx, (UInt16)txtMaxTorque.oprVal.DATA16);
            }
        }

        /// <summary>
        /// The handler is named after txtModFactor, but it reads and writes the field tbModFactor.
        /// </summary>
        private void txtModFactor_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (tbModFactor.IsChanged())
            {
                msg.WriteSdoDWord(tbModFactor.Index, tbModFactor.SubIdx, (UInt32)tbModFactor.oprVal.DATA32);
            }
        }

        private void txtCurrentIndex_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (txtCurrentIndex.IsChanged())
            {
                msg.WriteSdoDWord(txtCurrentIndex.Index, txtCurrentIndex.SubIdx, (UInt32)txtCurrentIndex.oprVal.DATA32);
            }
        }

        /// <summary>
        /// Writes the list position, so the numeric items send their own value and the text item
        /// sends 64.
        /// </summary>
        private void cbxStartIndex_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3008, 0x00, (UInt16)cbxStartIndex.SelectedIndex);
        }

        /// <summary>
        /// This handler and the ones below send the selected position as a word to a fixed object
        /// with no loaded check. CheckFrameUsb sets the same position back from a reply.
        /// </summary>
        private void cbxBaudRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3002, 0x00, (UInt16)cbxBaudRate.SelectedIndex);
        }

        private void cbxPulseInputLogic_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3003, 0x00, (UInt16)cbxPulseInputLogic.SelectedIndex);
        }

        private void cbxPulseInputFilter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3004, 0x00, (UInt16)cbxPulseInputFilter.SelectedIndex);
        }

        private void cbxPLCRmode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3005, 0x00, (UInt16)cbxPLCRmode.SelectedIndex);
        }

        private void cbxEncOutMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3007, 0x00, (UInt16)cbxEncOutMode.SelectedIndex);
        }

        private void cbxIndexBufferMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x3009, 0x00, (UInt16)cbxIndexBufferMode.SelectedIndex);
        }

        private void cbxPWMFrequency_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            msg.WriteSdoWord(0x2030, 0x00, (UInt16)cbxPWMFrequency.SelectedIndex);
        }

        /// <summary>
        /// Selects the whole content when a text box gains focus, so typing replaces the old value.
        /// </summary>
        private void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
        }

        /// <summary>
        /// Sets the dynamic brake help text for positions 0 to 3 in the current culture. Any other
        /// index leaves the previous text unchanged. It is called after a user selection and after
        /// a 0x2012 readback.
        /// </summary>
        private void SetText1(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxDynamcBrake.Text = "Hold after stopping the motor using the dynamic brake";
                        break;
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 Hold";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "使用Dynamic刹车进行停止后Hold";
                        break;
                    default:
                        txtCbxDynamcBrake.Text = "Hold after stopping the motor using the dynamic brake";
                        break;
                }
            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxDynamcBrake.Text = "Release after stopping the motor using the dynamic brake";
                        break;
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "다이나믹 브레이크를 이용하여 정지 후 Release";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "使用Dynamic刹车进行停止后Release";
                        break;
                    default:
                        txtCbxDynamcBrake.Text = "Release after stopping the motor using the dynamic brake";
                        break;
                }
            }
            else if (index == 2)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxDynamcBrake.Text = "Realese after free-run stop";
                        break;
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "프리런 정지 후 Release";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "Freerun停止后Release";
                        break;
                    default:
                        txtCbxDynamcBrake.Text = "Realese after free-run stop";
                        break;
                }
            }
            else if (index == 3)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxDynamcBrake.Text = "Hold after free-run stop";
                        break;
                    case "ko-KR":
                        txtCbxDynamcBrake.Text = "프리런 정지 후 Hold";
                        break;
                    case "zh-CN":
                        txtCbxDynamcBrake.Text = "Freerun停止后Hold";
                        break;
                    default:
                        txtCbxDynamcBrake.Text = "Hold after free-run stop";
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the emergency stop help text for positions 0 and 1. Other positions leave the text
        /// unchanged, and the default branch repeats the en-US text.
        /// </summary>
        private void SetText2(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxOverSpeedDetection.Text = "The motor will stop according to the method set in the dynamic brake control mode (0x2012). It will stop using the dyanmic brake and then mantain the torque command to zero "; //0x2012
                        break;
                    case "ko-KR":
                        txtCbxOverSpeedDetection.Text = "다이나믹 브레이크 제어모드 (0x2012)에 설정된 방법으로 정지 다이나믹 브레이크를 이용하여 정지 후 토크 명령을 0으로 유지"; //0x2012
                        break;
                    case "zh-CN":
                        txtCbxOverSpeedDetection.Text = "以Dynamic刹车控制模式（0x2012)设定方式进行停止 ,使用Dynamic刹车停止之后，把扭力命令维持0"; //0x2012
                        break;
                    default:
                        txtCbxOverSpeedDetection.Text = "The motor will stop according to the method set in the dynamic brake control mode (0x2012). It will stop using the dyanmic brake and then mantain the torque command to zero "; //0x2012
                        break;
                }
            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxOverSpeedDetection.Text = "Decelerates to stop using the emergency stop torque (0x2113)";
                        break;
                    case "ko-KR":
                        txtCbxOverSpeedDetection.Text = "비상 정지 토크(0x2113)를 이용하여 감속 정지";
                        break;
                    case "zh-CN":
                        txtCbxOverSpeedDetection.Text = "使用紧急停止扭力(0x2113) 进行停止";
                        break;
                    default:
                        txtCbxOverSpeedDetection.Text = "Decelerates to stop using the emergency stop torque (0x2113)";
                        break;
                }
            }
        }

        /// <summary>
        /// Sets the torque limit help text for positions 0 to 4. Other positions leave the text
        /// unchanged, and every default branch repeats the en-US text.
        /// </summary>
        private void SetText3(int index)
        {
            if (index == 0)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxTorqueLimitSel.Text = "Limits the torque using positive/negative torque limit values according to the moving direction; the maximum value is limited by the maximum torque : 0x6072 Forward :0x60E0 Backward : 0x60E1";
                        break;
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 따라 정/역방향의 토크 제한 값에 의해 제한최대값은 최대토크(0x6072)에 의해 제한 ※ 정방향 : 0x60E0, 역방향 : 0x60E1";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据运转方向正/反方向扭力限制值进行限制，限制为最大扭力(0x6072) . ※ 正方向 : 0x60E0, 反方向 : 0x60E1";
                        break;
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using positive/negative torque limit values according to the moving direction; the maximum value is limited by the maximum torque : 0x6072 Forward :0x60E0 Backward : 0x60E1";
                        break;
                }
            }
            else if (index == 1)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxTorqueLimitSel.Text = "Limits the torque only by the maximum torque (0x6072) irrespective of the moving direcation";
                        break;
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 관계없이최대토크(0x6072)에 의해 제한";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "不管运转方向根据最大扭力 (0x6072)进行限制";
                        break;
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque only by the maximum torque (0x6072) irrespective of the moving direcation";
                        break;
                }
            }
            else if (index == 2)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxTorqueLimitSel.Text = "Limits the torque using external positive/negative torque limit values according to the moving direction; Forward : 0x2111 Backward : 0x2112";
                        break;
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향에 따라정/역 토크 제한 값에 의해 제한  ※ 정방향 : 0x2111 역방향 : 0x2112";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据运转方向正/反扭力限制值，进行限制   . ※ 正方向 : 0x2111, 反方向 : 0x2112";
                        break;
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using external positive/negative torque limit values according to the moving direction; Forward : 0x2111 Backward : 0x2112";
                        break;
                }
            }
            else if (index == 3)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxTorqueLimitSel.Text = "Limits the torque using the internal and external torque limit values according to the moving direction and the torque limit signal.  - Forward: 0x60E0 (if P_CL signal is OFF) or 0x2111 (if P_CL signal is ON) - Backward: 0x60E1 (if N_CL signal is OFF) or 0x2112 (if N_CL signal is ON)";
                        break;
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "운전 방향 및 토크 제한 신호에 따라 내부 및 외부 토크 제한 값을 사용하여 제한 ※ 정방향: 0x60E0 (P_CL 신호 미입력 시) or 0x2111 (P_CL 신호 입력 시) - 역방향: 0x60E1 (N_CL 신호 미입력 시) or 0x2112 (N_CL 신호 입력 시)";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据运转方向及扭力限制信号并通过内部及外部扭力限制值，进行限制 ※ 正方向: 0x60E0 (P_CL 未输入信号时)  or 0x2111 (P_CL 输入信号时) - 反方向: 0x60E1 (N_CL 信号为输入时) or 0x2112 (N_CL 信号输入时)";
                        break;
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using the internal and external torque limit values according to the moving direction and the torque limit signal.  - Forward: 0x60E0 (if P_CL signal is OFF) or 0x2111 (if P_CL signal is ON) - Backward: 0x60E1 (if N_CL signal is OFF) or 0x2112 (if N_CL signal is ON)";

                        break;
                }
            }
            else if (index == 4)
            {
                switch (Culture)
                {
                    case "en-US":
                        txtCbxTorqueLimitSel.Text = "Limits the torque using analog torque limit input (Not valid for PEGA series)";
                        break;
                    case "ko-KR":
                        txtCbxTorqueLimitSel.Text = "아날로그 입력 토크 제한 값에 의해 제한(PEGA 시리즈는 해당안됨)";
                        break;
                    case "zh-CN":
                        txtCbxTorqueLimitSel.Text = "根据模拟输入扭力限制值，进行限制（PEGA系列无法使用)";
                        break;
                    default:
                        txtCbxTorqueLimitSel.Text = "Limits the torque using analog torque limit input (Not valid for PEGA series)";
                        break;
                }
            }
                
        }

        // Panel을 넘어서 호출하는 함수 
        #region IPanel 구현부
        public FRAMEUSB DeQueueData()
        {
            // Hands out the next outgoing frame held by msg.
            return msg.DeQueueData();
        }

        /// <summary>
        /// Queues a received frame and then calls UpdateChartData, so everything waiting in the
        /// receive queue reaches the controls within this same call.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        /// <summary>
        /// Number of frames waiting to be sent, taken from msg.
        /// </summary>
        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        /// <summary>
        /// Decodes one reply. The index and byte count are byte-swapped with SWAP16, the axis
        /// offset is masked off, and only frames with ProtocolCtrl 0 are applied. The base index
        /// then picks the target: text fields get the swapped value as decimal text, and combo
        /// boxes get it as SelectedIndex. Indexes not listed here are ignored.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            UInt16 nIndex = msg.SWAP16(frame.sd.Index);
            Byte nSubIdx = frame.sd.SubIndex;
            UInt16 nLength = msg.SWAP16(frame.sd.NumberofBytes);
            // Example: with IdxOffset 0x0800 for axis 1, a reply for 0x6891 becomes 0x6891 &
            // ~0x0800 = 0x6091.
            nIndex &= (UInt16)(~IdxOffset);

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (nIndex)
                {
                    case 0x6091:
                        // Both 0x6091 entries share one index, so the sub-index picks the field.
                        // Any other sub-index is dropped.
                        if (nSubIdx == 1) txtMotorRev.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        if (nSubIdx == 2) txtShaftRev.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x60E0:
                        txtPosTorqueLimitValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x60E1:
                        txtNegTorqueLimitValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x6072:
                        txtMaxTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2004:
                        // Only bit 0 of the value sets the check box, so for example 3 shows as
                        // checked and 2 as unchecked.
                        chkRevRorDir.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x01) == 0x01 ? true : false);
                        break;
                    case 0x2011:
                        txtPWMoff.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2012:
                        // The reply value is used directly as the list position, and the help text
                        // is then refreshed for that position.
                        cbxDynamicBrakeMode.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetText1(cbxDynamicBrakeMode.SelectedIndex);
                        break;
                    case 0x2407:
                        txtBrakeOutSpeed.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2408:
                        txtBrakeOutTime.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2013:
                        cbxEmergencyStopCfg.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetText2(cbxEmergencyStopCfg.SelectedIndex);
                        break;
                    case 0x2113:
                        txtEmerStopTorque.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2110:
                        cbxTorqueLimitSel.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        SetText3(cbxTorqueLimitSel.SelectedIndex);
                        break;
                    case 0x2111:
                        txtExtPosTorqueLimValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x2112:
                        txtExtNegTorqueLimValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                        break;
                    case 0x3000:
                        // Only the position is set here. Unlike the 0x3001 case, there is no
                        // GridItemShow call in this branch.
                        cbxControlMode.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3001:
                        cbxCoordinateSelect.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        // Applies the same 23–24 rule as cbxCoordinateSelect_SelectionChanged
                        // right after setting the position.
                        Utility a=new Utility();
                        if (cbxCoordinateSelect.SelectedIndex == 0) a.GridItemShow(false, gridContents, 23, 24);
                        else a.GridItemShow(true, gridContents, 23, 24);
                        break;
                    case 0x240C:
                        // A 4-byte object, so SWAP32 on DataDWord is used instead of the word
                        // field.
                        tbModFactor.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x3002:
                        cbxBaudRate.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3003:
                        cbxPulseInputLogic.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3004:
                        cbxPulseInputFilter.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3005:
                        cbxPLCRmode.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3006:
                        txtCurrentIndex.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x3007:
                        cbxEncOutMode.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3008:
                        // A reply of 64 selects the "OFF, not used" item.
                        cbxStartIndex.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x3009:
                        cbxIndexBufferMode.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                    case 0x2030:
                        cbxPWMFrequency.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
                        break;
                }
            }
        }

        /// <summary>
        /// Requests every vectData entry in table order, picking the read call by Size and passing
        /// the base indexes stored in the table. The replies arrive later through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Size == 1) msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Size == 2) msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Size == 4) msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        /// <summary>
        /// ExitPanel, not this method, clears the active flag.
        /// </summary>
        public void StopCommandAndHidePanel()
        {
            // Nothing to do
        }

        /// <summary>
        /// Re-reads every object with the current IdxOffset, which is not recomputed as it is in
        /// EnterPanel.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        public void UpdateChartData()
        {
            // Holds msg.lockObj while frames are dequeued and applied, so other code taking the
            // same lock cannot touch the queue in between.
            lock (msg.lockObj)
            {
                // The count is taken once at entry, so every frame queued at that point is applied.
                int nQueued = msg.queueRcvReq.nCount();
                for (int i = 0; i < nQueued; i++)
                {
                    // Each dequeued frame goes straight to CheckFrameUsb, so control updates also
                    // happen while the lock is held.
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        /// <summary>
        /// Order: offset first, then the active flag, then the reads, then the layout. Families 2
        /// and 9 call GridItemShow with true for 20–32 and false for 33–34, family 3 uses true for
        /// 20–34, and any other family uses false for 20–34.
        /// </summary>
        public void EnterPanel()
        {
            // Reset on every entry, so a family or axis change does not keep an older offset.
            IdxOffset = 0;
            
            // Example: axis 2 gives 2 * 2048 = 4096, which is 0x1000.
            if (nDrvFamily == 4)
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 2048);

            isActive = true;
            ReadParameters();

            Utility a = new Utility();

            switch (nDrvFamily)
            {
                case 2:
                case 9:
                    a.GridItemShow(true, this.gridContents, 20, 32);
                    a.GridItemShow(false, this.gridContents, 33, 34);
                    break;
                case 3:
                    a.GridItemShow(true, this.gridContents, 20, 34);
                    break;
                default:
                    a.GridItemShow(false, this.gridContents, 20, 34);
                    break;
            }
        }

        /// <summary>
        /// Only clears the flag. msg's queues are left as they are, and ClearQueue is what empties
        /// them.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public bool isObjectListed(UInt16 index)
        {
            // Masks off the axis offset the same way CheckFrameUsb does, so offset indexes match
            // their base entries.
            index &= (UInt16)(~IdxOffset);

            // Linear search on the index alone, so any sub-index of a listed index counts as
            // listed.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index) return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            // Empties msg's queues through ClearAllQueue.
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            // Only stores the value. It takes effect at the next EnterPanel, which derives
            // IdxOffset and the layout from it.
            nDrvFamily = drvType;
        }
        #endregion
    }
}
