/*
 * Edits six word-sized drive objects, 8201 to 8206 at sub-index 0, through a checkbox and five
 * range-limited text fields. Entering or showing the panel sends one read request per table entry.
 * Replies arrive through AddtoQueue, which at once drains the receive queue under msg's lock and
 * routes each frame to CheckFrameUsb to refresh the controls. User changes go back as word writes:
 * the checkbox writes 1 or 0 to 8201, and each field writes on a key press when it reports a
 * change. SetDriveFamily must run before EnterPanel for the grid rows to follow the drive family.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace SelsaVan
{
	public partial class PanelBasicResistor : UserControl, IPanel
	{
		/// <summary>
		/// Address of one object plus its size in bytes; Lenght picks the read width in
		/// ReadParameters (1, 2 or 4, and any other value sends no request).
		/// </summary>
		private struct _OBJECT_TUNINNG_
		{
			public ushort Index;
			public byte SubIdx;
			public ushort Lenght;
		}
		private bool isActive;
		
		/// <summary>
		/// Six entries, which serve both as the read list and as the set that isObjectListed
		/// answers for.
		/// </summary>
		private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[6];
		private BaseProtocol msg = new BaseProtocol();
		/// <summary>
		/// Stays 0 until SetDriveFamily is called; EnterPanel casts it to DrvFamily to choose which
		/// grid rows show.
		/// </summary>
		private ushort nDrvFamily = 0;

		public PanelBasicResistor()
		{
            this.InitializeComponent();
            chkUseExternalResistor.IsChecked = false;
            // Entry 0 has no text field: it backs the checkbox, so it gets no SetRangeWord call.
            vectData[0] = new _OBJECT_TUNINNG_();
            vectData[0].Index = 8201;
            vectData[0].SubIdx = (byte)0x00;
            vectData[0].Lenght = 2;

            vectData[1] = new _OBJECT_TUNINNG_();
            vectData[1].Index = 8202;
            vectData[1].SubIdx = (byte)0x00;
            vectData[1].Lenght = 2;
            // SetRangeWord ties the field to its object address and limits, here 0 to 200; the
            // field's Index and SubIdx are reused later for writes.
            txtDeratingFactor.SetRangeWord(vectData[1].Index, vectData[1].SubIdx, 0, 200);

            vectData[2] = new _OBJECT_TUNINNG_();
            vectData[2].Index = 8203;
            vectData[2].SubIdx = (byte)0x00;
            vectData[2].Lenght = 2;
            txtResistorValue.SetRangeWord(vectData[2].Index, vectData[2].SubIdx, 0, 1000);

            vectData[3] = new _OBJECT_TUNINNG_();
            vectData[3].Index = 8204;
            vectData[3].SubIdx = (byte)0x00;
            vectData[3].Lenght = 2;
            txtResistorPower.SetRangeWord(vectData[3].Index, vectData[3].SubIdx, 0, 30000);

            vectData[4] = new _OBJECT_TUNINNG_();
            vectData[4].Index = 8205;
            vectData[4].SubIdx = (byte)0x00;
            vectData[4].Lenght = 2;
            // Peak power and the duration below start at 1 rather than 0, so zero is outside their
            // range.
            txtResistorPeakPower.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 1, 50000);

            vectData[5] = new _OBJECT_TUNINNG_();
            vectData[5].Index = 8206;
            vectData[5].SubIdx = (byte)0x00;
            vectData[5].Lenght = 2;
            txtDurationTimePeakPower.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 50000);

        }

        private void btSave2EEPROM_Click(object sender, System.Windows.RoutedEventArgs e)
		{
            // Writes a fixed dword to object 0x1010 sub-index 4 whenever the button is clicked.
            msg.WriteSdoDWord(0x1010, (byte)0x04, 0x65766173);
		}

		private void chkUseExternalResistor_Checked(System.Object sender, System.Windows.RoutedEventArgs e)
		{
            // The write is queued before the fields are enabled; the derating factor field is not
            // touched, so it stays editable in both states.
            msg.WriteSdoWord(8201, 0, 1);
            txtResistorValue.IsEnabled = true;
            txtResistorPower.IsEnabled = true;
            txtResistorPeakPower.IsEnabled = true;
            txtDurationTimePeakPower.IsEnabled = true;
		}

		private void chkUseExternalResistor_Unchecked(System.Object sender, System.Windows.RoutedEventArgs e)
		{
            msg.WriteSdoWord(8201, 0, 0);
            txtResistorValue.IsEnabled = false;
            txtResistorPower.IsEnabled = false;
            txtResistorPeakPower.IsEnabled = false;
            txtDurationTimePeakPower.IsEnabled = false;
		}

		private void txtResistorValue_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (txtResistorValue.IsChanged())
            {
                // Only sent when IsChanged reports an edit; the value is cast to UInt16, matching
                // the two-byte length in vectData.
                msg.WriteSdoWord(txtResistorValue.Index, (byte)txtResistorValue.SubIdx, (UInt16)txtResistorValue.oprVal.DATA16);
            }
		}

		private void txtResistorPower_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (txtResistorPower.IsChanged())
            {
                msg.WriteSdoWord(txtResistorPower.Index, (byte)txtResistorPower.SubIdx, (UInt16)txtResistorPower.oprVal.DATA16);
            }
		}

		private void txtResistorPeakPower_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (txtResistorPeakPower.IsChanged())
            {
                msg.WriteSdoWord(txtResistorPeakPower.Index, (byte)txtResistorPeakPower.SubIdx, (UInt16)txtResistorPeakPower.oprVal.DATA16);
            }
		}

		private void txtDurationTimePeakPower_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (txtDurationTimePeakPower.IsChanged())
            {
                msg.WriteSdoWord(txtDurationTimePeakPower.Index, (byte)txtDurationTimePeakPower.SubIdx, (UInt16)txtDurationTimePeakPower.oprVal.DATA16);
            }
		}

		private void txtDeratingFactor_KeyDown(System.Object sender, System.Windows.Input.KeyEventArgs e)
		{
            if (txtDeratingFactor.IsChanged())
            {
                msg.WriteSdoWord(txtDeratingFactor.Index, (byte)txtDeratingFactor.SubIdx, (UInt16)txtDeratingFactor.oprVal.DATA16);
            }
		}

		/// <summary>
		/// Selecting all text on focus lets typed input replace the old value instead of appending
		/// to it.
		/// </summary>
		private void TextBox_GotFocus(System.Object sender, System.Windows.RoutedEventArgs e)
		{
            ((TextBox)sender).SelectAll();
            ((TextBox)sender).Focus();
		}

		public FRAMEUSB DeQueueData()
		{
			FRAMEUSB result = msg.DeQueueData();
			return result;
		}

		public void AddtoQueue(FRAMEUSB fr)
		{
			// Draining right after enqueueing means each reply updates the controls before this
			// call returns.
			msg.AddtoQueue(fr);
			this.UpdateChartData();
		}

		public int GetNumberSendFrame()
		{
			int result = msg.GetNumberSendFrame();
			return result;
		}

        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort Idx;
            byte SubIdx;
            ushort Bytes;

            // Index and data words arrive byte-swapped and are passed through SWAP16 before they
            // are compared or shown.
            Idx = msg.SWAP16(frame.sd.Index);
            SubIdx = frame.sd.SubIndex;
            Bytes = msg.SWAP16(frame.sd.NumberofBytes);

            // Frames with a nonzero ProtocolCtrl are dequeued but change nothing.
            if (frame.sd.ProtocolCtrl == 0)
            {
                if (Idx == 8201)
                {
                    // Only bit 0 counts, for example a word of 0x0003 checks the box and 0x0002
                    // clears it.
                    chkUseExternalResistor.IsChecked = ((msg.SWAP16(frame.sd.DataWord) & 0x01) == 1);

                    if (chkUseExternalResistor.IsChecked == true)
                    {
                        txtResistorValue.IsEnabled = true;
                        txtResistorPower.IsEnabled = true;
                        txtResistorPeakPower.IsEnabled = true;
                        txtDurationTimePeakPower.IsEnabled = true;
                    }
                    else
                    {
                        txtResistorValue.IsEnabled = false;
                        txtResistorPower.IsEnabled = false;
                        txtResistorPeakPower.IsEnabled = false;
                        txtDurationTimePeakPower.IsEnabled = false;
                    }
                }
                else if (Idx == 8203)
                {
                    // Setting tb.Text directly shows the drive's value without sending a write.
                    txtResistorValue.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Idx == 8204)
                {
                    txtResistorPower.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Idx == 8205)
                {
                    txtResistorPeakPower.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Idx == 8206)
                {
                    txtDurationTimePeakPower.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (Idx == 8202)
                {
                    txtDeratingFactor.tb.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
            }
        }

		private void ReadParameters()
		{
			// Requests go out in table order, so object 8201 is asked for first.
			for (int i = 0; i < vectData.Length; i++)
			{
				if (vectData[i].Lenght == 1)
				{
					msg.ReadSdoByte(vectData[i].Index, (byte)vectData[i].SubIdx);
				}
				else
				{
					if (vectData[i].Lenght == 2)
					{
						msg.ReadSdoWord(vectData[i].Index, (byte)vectData[i].SubIdx);
					}
					else
					{
						if (vectData[i].Lenght == 4)
						{
							msg.ReadSdoDWord(vectData[i].Index, (byte)vectData[i].SubIdx);
						}
					}
				}
			}
		}

		public void StopCommandAndHidePanel()
		{
		}

		public void ShowCmdPanel()
		{
			this.ReadParameters();
		}

		public void UpdateChartData()
		{
			object lockObject = default(object);
			bool lockTaken = false;
			try
			{
                // Taking msg.lockObj with lockTaken lets the finally block release the lock only
                // when it was actually acquired, even if CheckFrameUsb throws.
                System.Threading.Monitor.Enter(lockObject = this.msg.lockObj, ref lockTaken);
				// Every queued frame is handled.
				while (this.msg.queueRcvReq.nCount() > 0)
				{
					// Keeps dequeuing until nCount reaches zero, so replies that arrived together
					// are all applied in one call.
					FRAMEUSB frame = this.msg.queueRcvReq.DeToQueue();
					this.CheckFrameUsb(frame);
				}
			}
			finally
			{
				if (lockTaken)
				{
                    System.Threading.Monitor.Exit(lockObject);
				}
			}
		}

		public void EnterPanel()
		{
			Utility utility = new Utility();
			// Each of the six listed families calls GridItemShow with true, 6 and 7; any other
			// value, including the initial 0 cast to DrvFamily, passes false, 0 and 7.
			switch ((DrvFamily)this.nDrvFamily)
			{
				case DrvFamily.ArtusCor:
				case DrvFamily.ArtusEco:
				case DrvFamily.VektorCAN:
				case DrvFamily.VektorEtherCATCoE:
				case DrvFamily.VektorEtherCATSoE:
				case DrvFamily.VektorSoftMotion:
					{
                        utility.GridItemShow(true, this.gridResistor, 6 , 7);
						break;
					}
				default:
					{
                        utility.GridItemShow(false, this.gridResistor, 0, 7);
						break;
					}
			}
			// The panel is marked active before its read requests are queued.
			this.isActive = true;
			this.ReadParameters();
		}

		public void ExitPanel()
		{
			this.isActive = false;
		}

		public bool isPanelActive()
		{
			return this.isActive;
		}

		/// <summary>
		/// Linear scan of vectData, so only 8201 to 8206 return true, whatever the sub-index.
		/// </summary>
		public bool isObjectListed(ushort index)
		{
			bool result;
			for (int i = 0; i < this.vectData.Length; i++)
			{
				if ((int)index == (int)this.vectData[i].Index)
				{
					result = true;
					return result;
				}
			}
			result = false;
			return result;
		}

		public void ClearQueue()
		{
			this.msg.ClearAllQueue();
		}

		public void SetDriveFamily(ushort drvType)
		{
			this.nDrvFamily = drvType;
		}
	}
}
