/*
 * Edits a drive's analog monitor settings through SDO reads and writes on the seven object indices
 * held in vectData. Control events queue writes on the BaseProtocol instance msg, while EnterPanel
 * and ShowCmdPanel queue reads of every entry. Incoming frames passed to AddtoQueue are drained at
 * once by UpdateChartData under msg.lockObj, and CheckFrameUsb routes them back into the controls.
 * SetDriveFamily must run before EnterPanel, since the family decides the per-axis index offset
 * and which channel groups are enabled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelAnalogMonitor.xaml
    /// </summary>
    public partial class PanelAnalogMonitor : UserControl, IPanel
    {
        /// <summary>
        /// Bounds handed to each offset and scale text box as its signed 32-bit range, from
        /// -0x3FFFFFFF up to 0x40000000.
        /// </summary>
        private const int MINSCALEOFFSET = -0x3FFFFFFF;
        private const int MAXSCALEOFFSET = 0x40000000;

        /// <summary>
        /// Set by EnterPanel and cleared by ExitPanel; it is only reported through isPanelActive.
        /// </summary>
        bool isActive = false;

        #region PARAMETER CONTROL
        /// <summary>
        /// Describes one drive object by index, subindex and data size in bytes; ReadParameters
        /// uses the size to pick the read call.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        };

        /// <summary>
        /// Entries 0 to 2 hold two-byte values and entries 3 to 6 hold four-byte values, all filled
        /// in the constructor.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[7];
        BaseProtocol msg = new BaseProtocol();
        /// <summary>
        /// Stays 0 until SetDriveFamily is called, so EnterPanel treats the drive as family 0 until
        /// then.
        /// </summary>
        ushort nDrvFamily = 0;
        #endregion

        /// <summary>
        /// Per-axis index shift used only for family 4; CheckFrameUsb and isObjectListed clear
        /// these bits to recover the base index.
        /// </summary>
        ushort IdxOffset = 0;
        
        public PanelAnalogMonitor()
        {
            InitializeComponent();

            //State display
            cbxS1.IsChecked = false;
            // These assignments run before the controls have loaded, so the IsLoaded guards in the
            // selection handlers keep them from sending writes.
            cbxS2.SelectedIndex = 0;
            cbxS3.SelectedIndex = 0;

            //monitor enable
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 0x2220;
            vectData[0].Lenght = 2;
            vectData[0].SubIdx = 0;

            //monitor select ch1
            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 0x2221;
            vectData[1].Lenght = 2;
            vectData[1].SubIdx = 0;

            //monitor select ch2
            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 0x2222;
            vectData[2].Lenght = 2;
            vectData[2].SubIdx = 0;

            //Monitor offset1
            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 0x2223;
            vectData[3].Lenght = 4;
            vectData[3].SubIdx = 0;
            txtOffsetCh1.SetRangeSDWord(vectData[3].Index, vectData[3].SubIdx, MINSCALEOFFSET, MAXSCALEOFFSET);

            //monitor offset2
            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 0x2224;
            vectData[4].Lenght = 4;
            vectData[4].SubIdx = 0;
            txtOffsetCh2.SetRangeSDWord(vectData[4].Index, vectData[4].SubIdx, MINSCALEOFFSET,MAXSCALEOFFSET);

            //monitor scale1
            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 0x2225;
            vectData[5].Lenght = 4;
            vectData[5].SubIdx = 0;
            txtScaleCh1.SetRangeSDWord(vectData[5].Index, vectData[5].SubIdx, MINSCALEOFFSET,MAXSCALEOFFSET);

            //monitor scale2
            vectData[6] = new _OBJECT_TUNINNG_();
            vectData[6].Index = 0x2226;
            vectData[6].Lenght = 4;
            vectData[6].SubIdx = 0;
            txtScaleCh2.SetRangeSDWord(vectData[6].Index, vectData[6].SubIdx, MINSCALEOFFSET,MAXSCALEOFFSET);

        }

        private void txtOffsetCh1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOffsetCh1.IsChanged())
            {
                // Writes only when IsChanged returns true; the signed value is cast to UInt32
                // keeping its bits, so -1 goes out as 0xFFFFFFFF.
                msg.WriteSdoDWord(txtOffsetCh1.Index, txtOffsetCh1.SubIdx, (UInt32)txtOffsetCh1.oprVal.DATA32S);
            }
        }

        private void txtScaleCh1_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtScaleCh1.IsChanged())
            {
                msg.WriteSdoDWord(txtScaleCh1.Index, txtScaleCh1.SubIdx, (UInt32)txtScaleCh1.oprVal.DATA32S);
            }
        }

        private void txtOffsetCh2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtOffsetCh2.IsChanged())
            {
                msg.WriteSdoDWord(txtOffsetCh2.Index, txtOffsetCh2.SubIdx, (UInt32)txtOffsetCh2.oprVal.DATA32S);
            }
        }

        private void txtScaleCh2_KeyDown(object sender, KeyEventArgs e)
        {
            if (txtScaleCh2.IsChanged())
            {
                msg.WriteSdoDWord(txtScaleCh2.Index, txtScaleCh2.SubIdx, (UInt32)txtScaleCh2.oprVal.DATA32S);
            }
        }

       
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
             
           // Writes a fixed 32-bit value to object 0x1010 subindex 1 and reads nothing back.
           msg.WriteSdoDWord(0x1010, 1, 0x65766173);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {
        }

        private void cbxS2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips events raised before the control has loaded; after that, the selected position
            // is written to object 0x2221 as a word.
            if (!cbxS2.IsLoaded) return;
            ComboBox cbx = (ComboBox)sender;
            msg.WriteSdoWord(0x2221, 0, (UInt16)cbx.SelectedIndex);
        }

        private void cbxS3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!cbxS3.IsLoaded) return;
            ComboBox cbx = (ComboBox)sender;
            msg.WriteSdoWord(0x2222, 0, (UInt16)cbx.SelectedIndex);
        }

        private void cbxS1_Checked(object sender, RoutedEventArgs e)
        {
            // Checked and Unchecked also fire when CheckFrameUsb changes IsChecked, so a reply
            // whose state differs from the box queues a write of the same value back.
            msg.WriteSdoWord(0x2220, 0,  (UInt16)1);
        }

        private void cbxS1_Unchecked(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoWord(0x2220, 0,  (UInt16)0);
        }

        #region ===[ PANEL INTERFACE ]====
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        public void AddtoQueue(FRAMEUSB fr)
        {
            // Stores the frame and then drains every queued received frame, so replies reach the
            // controls during this call.
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        #endregion
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // Index and length arrive byte-swapped and are swapped back; clearing the IdxOffset
            // bits maps an axis index to its base, e.g. with offset 0x800, 0x2A23 becomes 0x2223.
            UInt16 idx = msg.SWAP16(frame.sd.Index);
            byte subidx = frame.sd.SubIndex;
            UInt16 length = msg.SWAP16(frame.sd.NumberofBytes);
            idx &= (UInt16)~IdxOffset;

            // Only frames whose ProtocolCtrl is 0x00 are applied; any other value, or an index
            // outside 0x2220 to 0x2226, leaves the controls unchanged.
            if (frame.sd.ProtocolCtrl == 0x00)
            {
                switch ((UInt16)idx)
                {
                    case 0x2220:    //Monitor channel 1
                        // Only the low byte of the swapped word counts, so any nonzero low byte
                        // checks the box.
                        int nValue = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                        if (nValue > 0)
                            cbxS1.IsChecked = true;
                        else
                        {
                            cbxS1.IsChecked = false;
                        }
                        break;
                    case 0x2221:    //Monitor Select Ch1
                        // Setting SelectedIndex from a reply raises SelectionChanged, which writes
                        // the same index back once the box has loaded.
                        cbxS2.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                        break;
                    case 0x2222:
                        cbxS3.SelectedIndex = msg.SWAP16(frame.sd.DataWord) & 0xFF;
                        break;

                    //TUNING
                    //------------------
                    case 0x2223:    //Monitor offset1 
                        // Offsets are shown as signed values through SWAPI32, while the scales
                        // below go through SWAP32 on DataDWord.
                        txtOffsetCh1.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2224:    //Monitor offset2
                        txtOffsetCh2.tb.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                        break;
                    case 0x2225:    //monitor scale1
                        txtScaleCh1.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                    case 0x2226:    //monitor scale2
                        txtScaleCh2.tb.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                        break;
                }

            }
            
        }

        void ReadParameters()
        {
            // Queues one read per entry, choosing the call from the stored length; a length other
            // than 1, 2 or 4 is skipped.
            for (int i = 0; i < vectData.Length; i++)
            {
                if (vectData[i].Lenght == 1)
                    msg.ReadSdoByte(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 2)
                    msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
                else if (vectData[i].Lenght == 4)
                    msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
            }
        }

        #region ===[ PANEL INTERFACE ]====
        public void StopCommandAndHidePanel()
        {

        }
        public void ShowCmdPanel()
        {
            ReadParameters();
        }
        
        public void UpdateChartData()
        {
            

            lock (msg.lockObj)
            {
                // nCount() is read once before the loop while DeToQueue shrinks the queue, so
                // every frame queued at this point is handled.
                var nFrames = msg.queueRcvReq.nCount();
                for (int i = 0; i < nFrames; i++)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }


            }
        }
        public void EnterPanel()
        {
            // Resets the offset so families other than 4 use base indices.
            IdxOffset = 0;
            if (nDrvFamily == 0x04)
            {
                // Axis 0 gives offset 0 and axis 1 gives 0x800; any other axis value leaves the
                // label content as it was.
                IdxOffset = (ushort)(MainWindow.nGemnAxis * 0x800);

                lblAxis.Visibility = Visibility.Visible;
                switch (MainWindow.nGemnAxis)
                {
                    case 0:
                        lblAxis.Content = "(A-axis)";
                        break;
                    case 1:
                        lblAxis.Content = "(B-axis)";
                        break;
                }

            }
            else
            {
                lblAxis.Visibility = Visibility.Collapsed;

            }

            // Family 4, the per-axis case above, falls to the default here, so both channel groups
            // are disabled for it, as for 9 and any unlisted value.
            switch (nDrvFamily)
            {
                case 0: //C7
                    AnalogMonCH1.IsEnabled = true;
                    AnalogMonCH2.IsEnabled = false;  
                    break;

                case 1: //L7P
                case 2: //L7P
                case 3: //L7P
                case 8: //L7P
                    AnalogMonCH1.IsEnabled = true;
                    AnalogMonCH2.IsEnabled = true;
                    break;

                case 9: //L7P
                default:
                    AnalogMonCH1.IsEnabled = false;
                    AnalogMonCH2.IsEnabled = false;
                    break;
            }

            // Marks the panel active and requests every parameter so the controls are refreshed
            // from the drive.
            isActive = true;
            ReadParameters();
        }

        public void ExitPanel()
        {
            isActive = false;
        }
        #endregion

        #region ===[ PANEL INTERFACE2 ]===
        public bool isPanelActive()
        {
            return isActive;
        }
        #endregion

        public bool isObjectListed(UInt16 index)
        {
            // Masks the offset the same way as CheckFrameUsb, so an axis-shifted index matches its
            // base entry.
            index &= (UInt16)~IdxOffset;
            for (int i = 0; i < vectData.Length; i++)
            {
                if (index == vectData[i].Index)
                    return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
    }
}
