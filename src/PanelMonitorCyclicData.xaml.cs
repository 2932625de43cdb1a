/*
 * Shows live drive values read over SDO: a 250 ms timer queues reads of the objects listed in
 * vectData, and replies come in through AddtoQueue, which drains the receive queue under
 * msg.lockObj and passes each frame to CheckFrameUsb to fill the matching control. EnterPanel sets
 * the per-axis index offset, reads every listed object once and starts the timer; ExitPanel stops
 * the timer. Polling and display both happen only while bStopRead is true, which the start/stop
 * button changes. The offset uses the family stored by SetDriveFamily, so that call must come
 * before EnterPanel to take effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using DriveCM;

namespace SelsaVan
{
	public partial class PanelMonitorCyclicData : System.Windows.Controls.UserControl, IPanel
	{
		/// <summary>
		/// Index and subindex of one polled object, with a Lenght value of 2, 4 or 8.
		/// </summary>
		struct _OBJECT_TUNINNG_
		{
			public UInt16 Index;
			public Byte SubIdx;
			public UInt16 Lenght;
		};
		private Boolean isActive = false;
		/// <summary>
		/// The 32 polled objects; OnTimedEvent reads entries 0 to 30, so the last one, 0x2008, is
		/// requested only by ReadParameters.
		/// </summary>
		_OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[32];

		private BaseProtocol msg = new BaseProtocol();
		private System.Timers.Timer timerReadParam = new System.Timers.Timer(250);
		Boolean isKillingWindow = false;
		/// <summary>
		/// While true, the timer issues reads and CheckFrameUsb updates the display; while false
		/// both are skipped.
		/// </summary>
		bool bStopRead = false;
		UInt16 nDrvFamily = 0;
		/// <summary>
		/// Bits cleared from incoming object indices so that per-axis objects match vectData;
		/// nonzero only for drive family 4.
		/// </summary>
		UInt16 IdxOffset = 0;

		public PanelMonitorCyclicData()
		{
			InitializeComponent();

			timerReadParam = new System.Timers.Timer();
			// Elapsed runs on a thread-pool thread because no SynchronizingObject is set, and the
			// timer stays off until EnterPanel enables it.
			timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
			timerReadParam.Enabled = false;
			timerReadParam.Interval = 250;

			vectData[0] = new _OBJECT_TUNINNG_() { Index = 0x2600, SubIdx = 0, Lenght = 0x2 };
			vectData[1] = new _OBJECT_TUNINNG_() { Index = 0x2601, SubIdx = 0, Lenght = 0x2 };
			vectData[2] = new _OBJECT_TUNINNG_() { Index = 0x606C, SubIdx = 0, Lenght = 0x4 };
			vectData[3] = new _OBJECT_TUNINNG_() { Index = 0x606B, SubIdx = 0, Lenght = 0x4 };
			vectData[4] = new _OBJECT_TUNINNG_() { Index = 0x2602, SubIdx = 0, Lenght = 0x4 };
			vectData[5] = new _OBJECT_TUNINNG_() { Index = 0x6064, SubIdx = 0, Lenght = 0x4 };
			vectData[6] = new _OBJECT_TUNINNG_() { Index = 0x6062, SubIdx = 0, Lenght = 0x4 };
			vectData[7] = new _OBJECT_TUNINNG_() { Index = 0x60F4, SubIdx = 0, Lenght = 0x4 };
			vectData[8] = new _OBJECT_TUNINNG_() { Index = 0x6063, SubIdx = 0, Lenght = 0x4 };
			vectData[9] = new _OBJECT_TUNINNG_() { Index = 0x6077, SubIdx = 0, Lenght = 0x2 };
			vectData[10] = new _OBJECT_TUNINNG_() { Index = 0x6074, SubIdx = 0, Lenght = 0x2 };
			vectData[11] = new _OBJECT_TUNINNG_() { Index = 0x2605, SubIdx = 0, Lenght = 0x2 };
			vectData[12] = new _OBJECT_TUNINNG_() { Index = 0x2603, SubIdx = 0, Lenght = 0x2 };
			vectData[13] = new _OBJECT_TUNINNG_() { Index = 0x2604, SubIdx = 0, Lenght = 0x2 };
			vectData[14] = new _OBJECT_TUNINNG_() { Index = 0x2606, SubIdx = 0, Lenght = 0x2 };
			vectData[15] = new _OBJECT_TUNINNG_() { Index = 0x2607, SubIdx = 0, Lenght = 0x4 };
			vectData[16] = new _OBJECT_TUNINNG_() { Index = 0x2608, SubIdx = 0, Lenght = 0x4 };
			vectData[17] = new _OBJECT_TUNINNG_() { Index = 0x2609, SubIdx = 0, Lenght = 0x2 };
			vectData[18] = new _OBJECT_TUNINNG_() { Index = 0x260A, SubIdx = 0, Lenght = 0x4 };
			vectData[19] = new _OBJECT_TUNINNG_() { Index = 0x260B, SubIdx = 0, Lenght = 0x2 };
			vectData[20] = new _OBJECT_TUNINNG_() { Index = 0x260C, SubIdx = 0, Lenght = 0x2 };
			vectData[21] = new _OBJECT_TUNINNG_() { Index = 0x260D, SubIdx = 0, Lenght = 0x2 };
			vectData[22] = new _OBJECT_TUNINNG_() { Index = 0x2612, SubIdx = 0, Lenght = 0x2 };
			vectData[23] = new _OBJECT_TUNINNG_() { Index = 0x2614, SubIdx = 0, Lenght = 0x2 };
			vectData[24] = new _OBJECT_TUNINNG_() { Index = 0x2617, SubIdx = 0, Lenght = 0x8 };
			vectData[25] = new _OBJECT_TUNINNG_() { Index = 0x2619, SubIdx = 0, Lenght = 0x2 };
			vectData[26] = new _OBJECT_TUNINNG_() { Index = 0x2623, SubIdx = 0, Lenght = 0x4 };
			vectData[27] = new _OBJECT_TUNINNG_() { Index = 0x261E, SubIdx = 0, Lenght = 0x4 };
			vectData[28] = new _OBJECT_TUNINNG_() { Index = 0x261F, SubIdx = 0, Lenght = 0x4 };
			vectData[29] = new _OBJECT_TUNINNG_() { Index = 0x2620, SubIdx = 0, Lenght = 0x4 };
			vectData[30] = new _OBJECT_TUNINNG_() { Index = 0x2622, SubIdx = 0, Lenght = 0x4 };
			vectData[31] = new _OBJECT_TUNINNG_() { Index = 0x2008, SubIdx = 0, Lenght = 0x2 };




			// Reading starts enabled, and the date/time text starts in the fixed 19-character
			// layout that the 0x2622 and 0x2623 cases splice into by position.
			bStopRead = true;
			txtCurrentTimeAndDate.Text = ("01/01/2016 00:00:00");
		}

		private void OnTimedEvent(object source, ElapsedEventArgs e)
		{
			if (bStopRead == true)
			{
				// A new round is queued only when queueSendReq reports no pending entries, so each
				// round waits until the previous requests have left the send queue.
				if (msg.queueSendReq.nCount() < 1)
				{
					// The bound Length - 1 means entries 0 to 30 are requested each tick.
					for (int i = 0; i < vectData.Length - 1; i++)
						msg.ReadSdoDWord(vectData[i].Index, vectData[i].SubIdx);
				}
			}
		}
		private void EnableTimer()
		{
			timerReadParam.Enabled = true;
			timerReadParam.Start();
		}
		private void DisableTimer()
		{
			timerReadParam.Enabled = false;
			timerReadParam.Stop();
		}

		/// <summary>
		/// Checking the button stops reading and display; unchecking resumes them.
		/// </summary>
		private void btStartStop_Checked(object sender, RoutedEventArgs e)
		{
			bStopRead = false;
			btStartStop.Content = "Start Monitoring";
		}

		private void btStartStop_Unchecked(object sender, RoutedEventArgs e)
		{
			bStopRead = true;
			btStartStop.Content = "Stop Monitoring";
		}

		unsafe void GetSEG7DataFromSdo(FRAMEUSB frame, UInt16 nLen)
		{
			// The reply carries five digit bytes: byte 4 goes to Seg0 and byte 0 to Seg4, so the
			// segments show the bytes in reverse order.
			Seg0.SetNumber(*((Byte*)frame.sd.Data + 0x04));
			Seg1.SetNumber(*((Byte*)frame.sd.Data + 0x03));

			Seg2.SetNumber(*((Byte*)frame.sd.Data + 0x02));
			Seg3.SetNumber(*((Byte*)frame.sd.Data + 0x01));
			Seg4.SetNumber(*((Byte*)frame.sd.Data + 0x00));
		}

		public FRAMEUSB DeQueueData()
		{
			return msg.DeQueueData();
		}
		/// <summary>
		/// After handing the frame to msg, the receive queue is drained through UpdateChartData so
		/// the display updates on every arrival.
		/// </summary>
		public void AddtoQueue(FRAMEUSB fr)
		{
			msg.AddtoQueue(fr);
			UpdateChartData();
		}
		public int GetNumberSendFrame()
		{
			return msg.GetNumberSendFrame();
		}

		public void CheckFrameUsb(FRAMEUSB frame)
		{
			// Index and byte count arrive byte-swapped; SWAP16 puts them in host order before they
			// are compared with vectData.
			UInt16 uindex = msg.SWAP16(frame.sd.Index);
			Byte uSubindex = frame.sd.SubIndex;
			UInt16 Len = msg.SWAP16(frame.sd.NumberofBytes);

			if (bStopRead == true)
			{
				// Clearing the offset bits maps a per-axis index back to its base: with IdxOffset
				// 0x800, 0x2E00 becomes 0x2600.
				uindex &= ((UInt16)(~(IdxOffset)));

				if (frame.sd.ProtocolCtrl == 0) // SDO_REPLY
				{
					// Each case converts the swapped payload to text; an index not listed falls to
					// default and changes nothing.
					switch (uindex)
					{
						case 0x2600:
							txtFeedBackSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
							break;
						case 0x2601:
							txtCommandSpeed.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
							break;
						case 0x606C:
							txtVelActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x606B:
							txtVelDemandValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x2602:
							txtFollowingError.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x6064:
							txtPositionActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x6062:
							txtPosDemandValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x60F4:
							txtFollErrorActualValue.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x6063:
							txtPositionActualInternal.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x6077:
							// Torque comes in tenths, so a raw 125 shows as 12.5; the other cases
							// multiplying by 0.1 use the same scale.
							txtTorqueActualValue.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x6074:
							txtTorqueDemandValue.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x2605:
							txtDCLinkVoltage.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
							break;
						case 0x2603:
							txtAccumulatedOp.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x2604:
							txtInstMaxOpOverload.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x2606:
							txtAccRegOverload.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x2607:
							txtSingleTurnData.Text = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
							break;
						case 0x2608:
							txtMecAngle.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x2609:
							txtElectricalAngle.Text = Convert.ToString(Convert.ToDouble(msg.SWAPI16(frame.sd.DataInt16)) * 0.1);
							break;
						case 0x260A:
							txtRevolutions.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x260B:
							txtDriveTemp1.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
							break;
						case 0x260C:
							txtDriveTemp2.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
							break;
						case 0x260D:
							txtEncTemp.Text = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
							break;
						case 0x2612:
							txtHllSignalValue.Text = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
							break;
						case 0x2614:
							// Each of bits 0x1 to 0x80 adds one name, joined with " + "; for
							// example 0x12 shows "0x12" and "Low battery + Overload".
							UInt32 value = msg.SWAP16(frame.sd.DataWord);
							String warning = "";

							//Convert dec char to hex string
							txtWarnCode.Text = "0x"+Convert.ToString(value.ToString("X"));
							
							if ((value & 0x1) == 0x1)
							{
								if (warning != "")
									warning += " + ";
								
								warning += "RST fail";
							}
							if ((value & 0x2) == 0x2)
							{
								if (warning != "")
									warning += " + ";
								warning += "Low battery";
							}
							if ((value & 0x4) == 0x4)
							{
								if (warning != "")
									warning += " + ";
								warning += "Soft position limit";
							}
							if ((value & 0x8) == 0x8)
							{
								if (warning != "")
									warning += " + ";
								warning += "Over-DB current";
							}
							if ((value & 0x10) == 0x10)
							{
								if (warning != "")
									warning += " + ";
								warning += "Overload";
							}
							if ((value & 0x20) == 0x20)
							{
								if (warning != "")
									warning += " + ";
								warning += "Setup configuration";
							}
							if ((value & 0x40) == 0x40)
							{
								if (warning != "")
									warning += " + ";
								warning += "Under-voltage";
							}
							if ((value & 0x80) == 0x80)
							{
								if (warning != "")
									warning += " + ";
								warning += "Emergency switch";
							}

							// Zero shows "No warning"; a value with only bits above 0x80 set
							// leaves the label empty.
							if (value == 0)
								lbWanCode.Content = "No warning";
							else
								lbWanCode.Content = warning;
							break;
						case 0x2617:
							GetSEG7DataFromSdo(frame, Len);
							break;
						case 0x2008:
							// Setting SelectedIndex raises cbx7SegConfig_SelectionChanged when the
							// selection changes, which writes the value back to 0x2008.
							cbx7SegConfig.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
							break;
						case 0x2619:
							txtRMSTorque.Text = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * 0.1);
							break;						
						case 0x261E:
							txt2ndEncPositionFeedback.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x261F:
							txt2ndEncPositionActualInternal.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x2620:
							txt2ndEncFollowingError.Text = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
							break;
						case 0x2622:					//Time
							// The value is read as hex digits hhmmss, padded to six: 0x93000 gives
							// "093000", then "09:30:00", which replaces characters 11 to 18 of the
							// date/time text.
							string sTime = String.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
							sTime = sTime.Substring(0, 2) + ":" + sTime.Substring(2, 2) + ":" + sTime.Substring(4, 2);
							txtCurrentTimeAndDate.Text = txtCurrentTimeAndDate.Text.Remove(11, 8).Insert(11, sTime);
							break;
						case 0x2623:					//Date
							// The value is read as hex digits YYMMDD: 0x160315 gives "03/15/2016
							// ", which replaces the first 11 characters.
							string sDate = String.Format("{0:X}", msg.SWAP32(frame.sd.DataDWord)).PadLeft(6, '0');
							sDate = sDate.Substring(2, 2) + "/" + sDate.Substring(4, 2) + "/20" + sDate.Substring(0, 2) + " ";
							txtCurrentTimeAndDate.Text = txtCurrentTimeAndDate.Text.Remove(0, 11).Insert(0, sDate);
							
							break;
						default:
							break;
					}
				}
			}
		}

		public void ClearQueue()
		{
			msg.ClearAllQueue();
		}

		/// <summary>
		/// Requests all 32 objects once through ReadSdoWord, including 0x2008, so the panel fills
		/// in without waiting for the timer, which uses ReadSdoDWord.
		/// </summary>
		private void ReadParameters()
		{
			for (int i = 0; i < vectData.Length; i++)
			{
				msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
			}

		}
		public void StopCommandAndHidePanel()
		{
		}
		public void ShowCmdPanel()
		{
			ReadParameters();
		}

		/// <summary>
		/// Holding msg.lockObj for the whole loop keeps other holders of that lock away from the
		/// receive queue until it is empty.
		/// </summary>
		public void UpdateChartData()
		{
			lock (msg.lockObj)
			{
				while (msg.queueRcvReq.nCount() > 0)
				{
					CheckFrameUsb(msg.queueRcvReq.DeToQueue());

				}
			}
		}
		public void EnterPanel()
		{
			IdxOffset = 0;
			// Only family 4 uses per-axis indices: axis 2 gives 2 * 0x800 = 0x1000.
			if (nDrvFamily == 4)
				IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x800);
			isActive = true;
			ReadParameters();
			EnableTimer();
		}
		public void ExitPanel()
		{
			isActive = false;
			DisableTimer();
		}
		public Boolean isObjectListed(UInt16 index)
		{
			// Masks the offset as CheckFrameUsb does, so a per-axis index counts as listed; with
			// IdxOffset 0 the mask is 0xFFFF and the index is unchanged.
			index &= ((UInt16)(~(IdxOffset)));

			for (int i = 0; i < vectData.Length; i++)
			{
				if (index == vectData[i].Index)
				{
					return true;
				}
			}
			return false;
		}
		public Boolean isPanelActive()
		{
			return isActive;
		}

		public void SetDriveFamily(UInt16 drvType)
		{
			nDrvFamily = drvType;
		}

		private void btStartStop_Click(object sender, RoutedEventArgs e)
		{
			bStopRead = !bStopRead;
		}
		
		private void cbx7SegConfig_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Selection changes raised before the combo box is loaded are skipped, so
			// initialization writes nothing to the drive.
			if (!cbx7SegConfig.IsLoaded)
				return;
			msg.WriteSdoWord(0x2008, 0, (UInt16)cbx7SegConfig.SelectedIndex);
		}
	}
}
