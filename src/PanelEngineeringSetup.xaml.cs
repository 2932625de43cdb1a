/*
 * Shows and edits a drive's engineering parameters in a WPF window: the 21 objects at indices
 * 0x4000 to 0x4014, all at subindex 0. The constructor records each object in vectData and binds
 * the text controls to their index and value range. EnterPanel or ShowCmdPanel then sends one read
 * request per object through the shared BaseProtocol instance msg. Replies come in through
 * AddtoQueue, which drains msg.queueRcvReq under msg.lockObj and lets CheckFrameUsb write each
 * decoded value into its control. Edits go the other way: key, checkbox and combo box handlers
 * send the new value as an SDO write on msg, and the caller pulls outgoing frames out with
 * DeQueueData.
 */
using System.Windows;
using DriveCM;

namespace SelsaVan {
  /// <summary>
  /// Interaction logic for PanelEngineeringSetup.xaml
  /// </summary>
  public partial class PanelEngineeringSetup : Window, IPanel {
    // Variables
    private bool isActive;

    // object tuning index list
    private struct _OBJECT_TUNINNG_ {
        public ushort Index;
        public byte SubIdx;
        /// <summary>
        /// Only 2 or 4 in the table below; the two turn offsets are the 4-byte entries.
        /// </summary>
        public ushort Lenght;
    }

    /// <summary>
    /// Fixed at 21 entries, one per index from 0x4000 through 0x4014. The constructor fills every
    /// slot, and ReadParameters and isObjectListed walk the whole array, so adding an object means
    /// growing this size as well as adding its entry.
    /// </summary>
    private _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[21];

    /// <summary>
    /// Single protocol object shared by every path in this panel: outgoing read and write requests,
    /// the incoming reply queue and its lock all live here.
    /// </summary>
    private BaseProtocol msg = new BaseProtocol();
    /// <summary>
    /// While false, Window_Closing cancels the close so the window is only hidden and can be shown
    /// again. SetKillWindow(true) lets the next close actually destroy it.
    /// </summary>
    private bool isKillingWindow = false;

    private ushort nDrvFamily = 0;

    public PanelEngineeringSetup() {
      InitializeComponent();
      // Closing is routed to Window_Closing, which turns a user close into a hide.
      Closing += new System.ComponentModel.CancelEventHandler(Window_Closing);

      // 1
    vectData[0] = new _OBJECT_TUNINNG_();
    // Slot n holds index 0x4000 + n, for example slot 20 holds 16404 = 0x4014, so ReadParameters
    // requests the objects in ascending index order.
    vectData[0].Index = 16384; // 0x4000
    vectData[0].SubIdx = 0x0;
    vectData[0].Lenght = 2;

    // Each bound control carries its own Index and SubIdx, so its key handler can write back
    // without looking anything up in vectData.
    txtDrvCapacity.Index = vectData[0].Index;
    txtDrvCapacity.SubIdx = vectData[0].SubIdx;
    // 37000 fits a 16-bit unsigned value (maximum 65535) but not a signed one (maximum 32767), so
    // this range needs the unsigned word setter.
    txtDrvCapacity.SetRangeWord(vectData[0].Index, vectData[0].SubIdx, 0, 37000);

    // 2
    vectData[1] = new _OBJECT_TUNINNG_();
    vectData[1].Index = 16385; // 0x4001
    vectData[1].SubIdx = 0x0;
    vectData[1].Lenght = 2;

    txtDCLinkOffset.Index = vectData[1].Index;
    txtDCLinkOffset.SubIdx = vectData[1].SubIdx;
    // Signed word range; the value is written back from the signed DATA16S field, cast to ushort
    // in txtDCLinkOffset_KeyDown.
    txtDCLinkOffset.SetRangeSWord(vectData[1].Index, vectData[1].SubIdx, -50, 50);

    // 3
    vectData[2] = new _OBJECT_TUNINNG_();
    vectData[2].Index = 16386; // 0x4002
    vectData[2].SubIdx = 0x0;
    vectData[2].Lenght = 2;

    txtAMonitorOffset1.Index = vectData[2].Index;
    txtAMonitorOffset1.SubIdx = vectData[2].SubIdx;
    txtAMonitorOffset1.SetRangeSWord(vectData[2].Index, vectData[2].SubIdx, -100, 100);

    // 4
    vectData[3] = new _OBJECT_TUNINNG_();
    vectData[3].Index = 16387; // 0x4003
    vectData[3].SubIdx = 0x0;
    vectData[3].Lenght =  2;

    txtAMonitorOffset2.Index = vectData[3].Index;
    txtAMonitorOffset2.SubIdx = vectData[3].SubIdx;
    txtAMonitorOffset2.SetRangeSWord(vectData[3].Index, vectData[3].SubIdx, -100, 100);

    // 5
    vectData[4] = new _OBJECT_TUNINNG_();
    vectData[4].Index = 16388; // 0x4004
    vectData[4].SubIdx = 0x0;
    vectData[4].Lenght = 2;

    txtAgingOverload.Index = vectData[4].Index;
    txtAgingOverload.SubIdx = vectData[4].SubIdx;
    txtAgingOverload.SetRangeWord(vectData[4].Index, vectData[4].SubIdx, 0, 100);

    // 6
    vectData[5] = new _OBJECT_TUNINNG_();
    vectData[5].Index = 16389; // 0x4005
    vectData[5].SubIdx = 0x00;
    vectData[5].Lenght = 2;

    txtAgingSpeed.Index = vectData[5].Index;
    txtAgingSpeed.SubIdx = vectData[5].SubIdx;
    txtAgingSpeed.SetRangeWord(vectData[5].Index, vectData[5].SubIdx, 1, 100);

    // 7
    vectData[6] = new _OBJECT_TUNINNG_();
    vectData[6].Index = 16390; // 0x4006
    vectData[6].SubIdx = 0x00;
    vectData[6].Lenght = 2;

    txtAgingTime.Index = vectData[6].Index;
    txtAgingTime.SubIdx = vectData[6].SubIdx;
    txtAgingTime.SetRangeWord(vectData[6].Index, vectData[6].SubIdx, 1, 100);

    // 8
    vectData[7] = new _OBJECT_TUNINNG_();
    vectData[7].Index = 16391; // 0x4007
    vectData[7].SubIdx = 0x00;
    // Four bytes, unlike most entries: the multi-turn and single-turn offsets are 32-bit signed
    // values, read back with SWAPI32 and written with WriteSdoDWord.
    vectData[7].Lenght = 4;

    txtMTurnOffset.Index = vectData[7].Index;
    txtMTurnOffset.SubIdx = vectData[7].SubIdx;
    // Signed double-word range, paired with the DATA32S field used in txtMTurnOffset_KeyDown.
    txtMTurnOffset.SetRangeSDWord(vectData[7].Index, vectData[7].SubIdx, -2147483647, 2147483647);

    // 9
    vectData[8] = new _OBJECT_TUNINNG_();
    vectData[8].Index = 16392; // 0x4008
    vectData[8].SubIdx = 0x00;
    vectData[8].Lenght = 4;

    txtSTurnOffset.Index = vectData[8].Index;
    txtSTurnOffset.SubIdx = vectData[8].SubIdx;
    // Unlike the multi-turn offset, the lower bound here is the full Int32 minimum, -2147483648.
    txtSTurnOffset.SetRangeSDWord(vectData[8].Index, vectData[8].SubIdx, -2147483648, 2147483647);

    // 10
    vectData[9] = new _OBJECT_TUNINNG_();
    vectData[9].Index = 16393; // 0x4009
    vectData[9].SubIdx = 0x0;
    vectData[9].Lenght = 2;

    txtPassword.Index = vectData[9].Index;
    txtPassword.SubIdx = vectData[9].SubIdx;
    txtPassword.SetRangeWord(vectData[9].Index, vectData[9].SubIdx, 0, 65535);

    // 11
    vectData[10] = new _OBJECT_TUNINNG_();
    vectData[10].Index = 16394; // 0x400A
    vectData[10].SubIdx = 0x00;
    vectData[10].Lenght = 2;

    txtAMonitorTestValue.Index = vectData[10].Index;
    txtAMonitorTestValue.SubIdx = vectData[10].SubIdx;
    txtAMonitorTestValue.SetRangeSWord(vectData[10].Index, vectData[10].SubIdx, -32768, 32767);

    // 12
    vectData[11] = new _OBJECT_TUNINNG_();
    // No control is bound to 0x400B here. CheckFrameUsb shows its reply in txtNodeSwitch, and no
    // handler in this class writes it back.
    vectData[11].Index = 16395; // 0x400B
    vectData[11].SubIdx = 0x00;
    vectData[11].Lenght = 2;

    // 13
    vectData[12] = new _OBJECT_TUNINNG_();
    vectData[12].Index = 16396; // 0x400C
    vectData[12].SubIdx = 0x00;
    vectData[12].Lenght = 2;

    txtAMonitorScale1.Index = vectData[12].Index;
    txtAMonitorScale1.SubIdx = vectData[12].SubIdx;
    txtAMonitorScale1.SetRangeSWord(vectData[12].Index, vectData[12].SubIdx, -32768, 32767);

    // 14
    vectData[13] = new _OBJECT_TUNINNG_();
    vectData[13].Index = 16397; // 0x400D
    vectData[13].SubIdx = 0x00;
    vectData[13].Lenght = 2;

    txtAMonitorScale2.Index = vectData[13].Index;
    txtAMonitorScale2.SubIdx = vectData[13].SubIdx;
    txtAMonitorScale2.SetRangeSWord(vectData[13].Index, vectData[13].SubIdx, -32768, 32767);

    // 15
    vectData[14] = new _OBJECT_TUNINNG_();
    vectData[14].Index = 16398; // 0x400E
    vectData[14].SubIdx = 0x00;
    vectData[14].Lenght = 2;

    txtAInputScale1.Index = vectData[14].Index;
    txtAInputScale1.SubIdx = vectData[14].SubIdx;
    txtAInputScale1.SetRangeSWord(vectData[14].Index, vectData[14].SubIdx, -32768, 32767);

    // 16
    vectData[15] = new _OBJECT_TUNINNG_();
    vectData[15].Index = 16399; // 0x400F
    vectData[15].SubIdx = 0x00;
    vectData[15].Lenght = 2;

    txtAInputScale2.Index = vectData[15].Index;
    txtAInputScale2.SubIdx = vectData[15].SubIdx;
    txtAInputScale2.SetRangeSWord(vectData[15].Index, vectData[15].SubIdx, -32768, 32767);

    // 17
    vectData[16] = new _OBJECT_TUNINNG_();
    // 0x4010 belongs to the cbxEncDebounceFLT combo box rather than a text control: the value read
    // back becomes its SelectedIndex, and a selection change writes the index back.
    vectData[16].Index = 16400; // 0x4010
    vectData[16].SubIdx = 0x00;
    vectData[16].Lenght = 2;

    // 18
    vectData[17] = new _OBJECT_TUNINNG_();
    vectData[17].Index = 16401; // 0x4011
    vectData[17].SubIdx = 0x00;
    vectData[17].Lenght = 2;

    txtLinearThetaOffset.Index = vectData[17].Index;
    txtLinearThetaOffset.SubIdx = vectData[17].SubIdx;
    txtLinearThetaOffset.SetRangeWord(vectData[17].Index, vectData[17].SubIdx, 0, 65535);

    // 19
    vectData[18] = new _OBJECT_TUNINNG_();
    vectData[18].Index = 16402; // 0x4012
    vectData[18].SubIdx = 0x00;
    vectData[18].Lenght = 2;

    txtBrandLabelCode.Index = vectData[18].Index;
    txtBrandLabelCode.SubIdx = vectData[18].SubIdx;
    txtBrandLabelCode.SetRangeWord(vectData[18].Index, vectData[18].SubIdx, 0, 65535);

    // 20
    vectData[19] = new _OBJECT_TUNINNG_();
    vectData[19].Index = 16403; // 0x4013
    vectData[19].SubIdx = 0x00;
    vectData[19].Lenght = 2;

    txtDOutInitDefine.Index = vectData[19].Index;
    txtDOutInitDefine.SubIdx = vectData[19].SubIdx;
    txtDOutInitDefine.SetRangeWord(vectData[19].Index, vectData[19].SubIdx, 0, 65535);

    // 21
    vectData[20] = new _OBJECT_TUNINNG_();
    // 0x4014 is shared by the two mutually exclusive checkboxes cbxUse110V and cbxUseLVD, which
    // write fixed codes to it from their handlers.
    vectData[20].Index = 16404; // 0x4014
    vectData[20].SubIdx = 0x00;
    vectData[20].Lenght = 2;
    }

     /// <summary>
     /// Marks the panel inactive and hides the window before deciding whether to cancel the close.
     /// </summary>
     private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      ExitPanel();
      Hide();
      // While isKillingWindow is false the close is cancelled, which keeps the hidden window and
      // the queues in msg intact for the next EnterPanel.
      if (!isKillingWindow)
        e.Cancel = true;
      else
        e.Cancel = false;
    }

    /// <summary>
    /// Despite the name, this handler takes KeyEventArgs. It writes the word only when IsChanged
    /// reports an edit, but the check below runs on every call, whether or not a write was sent.
    /// </summary>
    private void txtDrvCapacity_TextChanged(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtDrvCapacity.IsChanged()) {
        msg.WriteSdoWord(txtDrvCapacity.Index, txtDrvCapacity.SubIdx, txtDrvCapacity.oprVal.DATA16);
      }

      // A capacity of exactly 2012 makes the 18 spHidden panels visible. Any other value leaves
      // their visibility as it is.
      if (txtDrvCapacity.oprVal.DATA16 == 2012) {/*2.012kW = 2012 W*/
        spHidden1.Visibility = Visibility.Visible;
        spHidden2.Visibility = Visibility.Visible;
        spHidden3.Visibility = Visibility.Visible;
        spHidden4.Visibility = Visibility.Visible;
        spHidden5.Visibility = Visibility.Visible;
        spHidden6.Visibility = Visibility.Visible;
        spHidden7.Visibility = Visibility.Visible;
        spHidden8.Visibility = Visibility.Visible;
        spHidden9.Visibility = Visibility.Visible;
        spHidden10.Visibility = Visibility.Visible;
        spHidden11.Visibility = Visibility.Visible;
        spHidden12.Visibility = Visibility.Visible;
        spHidden13.Visibility = Visibility.Visible;
        spHidden14.Visibility = Visibility.Visible;
        spHidden15.Visibility = Visibility.Visible;
        spHidden16.Visibility = Visibility.Visible;
        spHidden17.Visibility = Visibility.Visible;
        spHidden18.Visibility = Visibility.Visible;
      }
    }

    /// <summary>
    /// The password is written as a plain unsigned word, within the 0 to 65535 range set in the
    /// constructor.
    /// </summary>
    private void txtPassword_TextChanged(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtPassword.IsChanged()) {
        msg.WriteSdoWord(txtPassword.Index, txtPassword.SubIdx, txtPassword.oprVal.DATA16);
      }
    }

    /// <summary>
    /// LVD is cleared before the write. If that raises cbxUseLVD_Unchecked, its zero write is
    /// queued first, so 0x504B is the last value queued for 0x4014.
    /// </summary>
    private void cbxUse110V_Checked(object sender, RoutedEventArgs e) {
      cbxUseLVD.IsChecked = false;
      // 0x504B is the code that CheckFrameUsb maps back to 110V checked and LVD unchecked.
      msg.WriteSdoWord(16404, 0, 0x504B);
    }

    private void cbxUse110V_Unchecked(object sender, RoutedEventArgs e) {
      // Clearing either box writes 0, which CheckFrameUsb reads back as both boxes unchecked.
      msg.WriteSdoWord(16404, 0, 0x0000);
    }

    /// <summary>
    /// Mirror of cbxUse110V_Checked, using the byte-reversed code 0x4B50.
    /// </summary>
    private void cbxUseLVD_Checked(object sender, RoutedEventArgs e) {
      cbxUse110V.IsChecked = false;
      msg.WriteSdoWord(16404, 0, 0x4B50);
    }

    private void cbxUseLVD_Unchecked(object sender, RoutedEventArgs e) {
      msg.WriteSdoWord(16404, 0, 0x0000);
    }

    private void cbxEncDebounceFLT_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {      
      // Skips selection changes raised before the combo box has loaded, so they send no write.
      if (!cbxEncDebounceFLT.IsLoaded)
        return;

      // The item position is the written value, for example the third item writes 2. With no
      // selection SelectedIndex is -1, which the ushort cast sends as 65535.
      msg.WriteSdoWord(16400, 0, (ushort)cbxEncDebounceFLT.SelectedIndex);
    }

    //  interface function
    public FRAMEUSB DeQueueData() {
      // Hands the next outgoing frame from msg to the caller that transmits it.
      return msg.DeQueueData();
    }

    public void AddtoQueue(FRAMEUSB fr) {
      // Each added frame triggers a full drain of msg.queueRcvReq on the calling thread. That must
      // be the UI thread, because CheckFrameUsb sets WPF control properties.
      msg.AddtoQueue(fr);
      UpdateChartData();
    }

    public int GetNumberSendFrame() {
      return msg.GetNumberSendFrame();
    }

    public void StopCommandAndHidePanel() {
    }

    public void SetDriveFamily(ushort drvType) {
      nDrvFamily = drvType;
    }

    public void ShowCmdPanel() {
      // Re-requests all 21 objects without setting isActive, unlike EnterPanel.
      ReadParameters();
    }

    public void CheckFrameUsb(FRAMEUSB frame) {
      // The index is passed through msg.SWAP16 before matching, so the case labels compare against
      // the converted value, not the raw frame field.
      ushort index = msg.SWAP16(frame.sd.Index);
      byte subindex = frame.sd.SubIndex;
      ushort nSize = msg.SWAP16(frame.sd.NumberofBytes);

      // Only frames whose ProtocolCtrl is 0 update controls. Any other frame, and any index
      // without a case below, has no effect.
      if (frame.sd.ProtocolCtrl == 0) // option
      {
    	// Each case uses the decoder that matches the object's type: SWAP16 on DataWord for
    	// unsigned words, SWAPI16 on DataInt16 for signed words, and SWAPI32 on DataInt32 for the
    	// two 32-bit offsets.
    	switch(index) {
      	  case 16384 :// drive capacity (0x4000)
            txtDrvCapacity.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
        	break;
          case 16385 : // DC Link Offset (0x4001)
            txtDCLinkOffset.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16386 : // A-Moniter Offset 1 : Speed (0x4002)
            txtAMonitorOffset1.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16387 : // A-Moniter Offset 2 : Torque (0x4003)
            txtAMonitorOffset2.tb.Text= System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16388 : // Aging OverLoad (0x4004)
            txtAgingOverload.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16389 : // Aging Speed (0x4005)
            txtAgingSpeed.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16390 : // Aging Time (0x4006)
            txtAgingTime.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16391 : // Multi-turn Offset (0x4007)
            txtMTurnOffset.tb.Text = System.Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
            break;
          case 16392 : // Single-turn Offset (0x4008)
            txtSTurnOffset.tb.Text = System.Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
            break;
          case 16393 : // Password (0x4009)
            txtPassword.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16394 : // A-Moniter Test Value (0x400A)
            txtAMonitorTestValue.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16395 : // node switch (0x400B)
            txtNodeSwitch.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16396 : // A-Moniter Scale 1 : Speed (0x400C)
            txtAMonitorScale1.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16397 : // A-Moniter Scale 2 : Torque (0x400D)
            txtAMonitorScale2.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16398 : // A-Input Scale 1 : Speed (0x400E)
            txtAInputScale1.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16399 : // A-Input Scale 2 : Torque (0x400F)
            txtAInputScale2.tb.Text = System.Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
            break;
          case 16400 : // Encoder Debounce Filter (0x4010)
            // The value read selects the combo box item directly, so value n selects the item at
            // position n.
            cbxEncDebounceFLT.SelectedIndex = msg.SWAP16(frame.sd.DataWord);
            break;
          case 16401 : // Linea Theta Offset (0x4011)
            txtLinearThetaOffset.tb.Text= System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16402 : // brand label reference code (0x4012)
            txtBrandLabelCode.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16403 : // digital out init define (0x4013)
            txtDOutInitDefine.tb.Text = System.Convert.ToString(msg.SWAP16(frame.sd.DataWord));
            break;
          case 16404 : // 110V aux sel, lvd(0x4014)
            // Only the two exact codes written by the checkbox handlers tick a box. Every other
            // value, including 0, clears both.
            if (msg.SWAP16(frame.sd.DataWord) == 0x504B) { /*"0x504B"=20555*/
              cbxUse110V.IsChecked = true;
              cbxUseLVD.IsChecked = false;
            }
            else if (msg.SWAP16(frame.sd.DataWord) == 0x4B50) {
              cbxUse110V.IsChecked = false;
              cbxUseLVD.IsChecked = true;
            }
            else {
              cbxUse110V.IsChecked = false;
              cbxUseLVD.IsChecked = false;
            }
            break;
        }
      }
    }

    public void ClearQueue() {
      msg.ClearAllQueue();
    }

    private void ClearParameters() {
    }

    private void ReadParameters() {
      // Sends one ReadSdoWord per vectData entry, 21 requests from 0x4000 up to 0x4014. The
      // replies arrive later through AddtoQueue and CheckFrameUsb, not from this call.
      for(int i=0; i<vectData.Length; i++) {
    	  msg.ReadSdoWord(vectData[i].Index, vectData[i].SubIdx);
      }      
    }
    public void UpdateChartData() {
      // Holding msg.lockObj means code locking the same object cannot change the queue between the
      // nCount check and each DeToQueue.
      lock (msg.lockObj) {
        // Loops until the queue is empty, so a burst of 21 replies is applied in a single call.
        while (msg.queueRcvReq.nCount() > 0) {
          CheckFrameUsb(msg.queueRcvReq.DeToQueue());
        }
      }
    }

    public void EnterPanel() {
      // Marks the panel active, then clears and re-reads every listed object.
      isActive = true;
      ClearParameters();
      ReadParameters();
    }

    public void ExitPanel() {
      isActive = false;
    }

    public bool isObjectListed(ushort index) {
      // Linear scan over the 21 indices that ignores subindex. For example, 0x4014 returns true
      // and 0x4015 returns false.
      for(int i=0; i<vectData.Length; i++) {
    	if (index == vectData[i].Index)
          return true;
      }
      return false;
    }

    public bool isPanelActive() {
      return isActive;
    }

    public void SetKillWindow(bool value) {
      // Set this to true before closing when the window should really be destroyed rather than
      // hidden.
      isKillingWindow = value;
    }

    private void txtDCLinkOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtDCLinkOffset.IsChanged()) {
        // The signed value is reinterpreted as unsigned for the word write: -50 in DATA16S is sent
        // as 65486 (0xFFCE), the same 16 bits.
        msg.WriteSdoWord(txtDCLinkOffset.Index, txtDCLinkOffset.SubIdx, (ushort)txtDCLinkOffset.oprVal.DATA16S);
      }
    }

    private void txtAMonitorOffset1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAMonitorOffset1.IsChanged()) {
        msg.WriteSdoWord(txtAMonitorOffset1.Index, txtAMonitorOffset1.SubIdx, (ushort)txtAMonitorOffset1.oprVal.DATA16S);
      }
    }

    private void txtAMonitorOffset2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAMonitorOffset2.IsChanged()) {
        msg.WriteSdoWord(txtAMonitorOffset2.Index, txtAMonitorOffset2.SubIdx, (ushort)txtAMonitorOffset2.oprVal.DATA16S);
      }
    }

    private void txtAgingOverload_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAgingOverload.IsChanged()) {
        // Unsigned objects pass DATA16 as it is, with no cast.
        msg.WriteSdoWord(txtAgingOverload.Index, txtAgingOverload.SubIdx, txtAgingOverload.oprVal.DATA16);
      }
    }

    private void txtAgingSpeed_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAgingSpeed.IsChanged()) {
        msg.WriteSdoWord(txtAgingSpeed.Index, txtAgingSpeed.SubIdx, txtAgingSpeed.oprVal.DATA16);
      }
    }

    private void txtAgingTime_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAgingTime.IsChanged()) {
        msg.WriteSdoWord(txtAgingTime.Index, txtAgingTime.SubIdx, txtAgingTime.oprVal.DATA16);
      }
    }

    private void txtMTurnOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtMTurnOffset.IsChanged()) {
        // The 32-bit offsets go through WriteSdoDWord. A negative value such as -1 is cast to
        // 0xFFFFFFFF, which keeps its bit pattern.
        msg.WriteSdoDWord(txtMTurnOffset.Index, txtMTurnOffset.SubIdx, (uint)txtMTurnOffset.oprVal.DATA32S);
      }
    }

    private void txtSTurnOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtSTurnOffset.IsChanged()) {
        msg.WriteSdoDWord(txtSTurnOffset.Index, txtSTurnOffset.SubIdx, (uint)txtSTurnOffset.oprVal.DATA32S);
      }
    }

    private void txtAMonitorTestValue_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAMonitorTestValue.IsChanged()) {
        // The full signed word range is allowed here; its lower end, -32768, is sent as 0x8000.
        msg.WriteSdoWord(txtAMonitorTestValue.Index, txtAMonitorTestValue.SubIdx, (ushort)txtAMonitorTestValue.oprVal.DATA16S);
      }
    }

    private void txtAMonitorScale1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAMonitorScale1.IsChanged()) {
        msg.WriteSdoWord(txtAMonitorScale1.Index, txtAMonitorScale1.SubIdx, (ushort)txtAMonitorScale1.oprVal.DATA16S);
      }
    }

    private void txtAMonitorScale2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAMonitorScale2.IsChanged()) {
        msg.WriteSdoWord(txtAMonitorScale2.Index, txtAMonitorScale2.SubIdx, (ushort)txtAMonitorScale2.oprVal.DATA16S);
      }
    }

    private void txtAInputScale1_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAInputScale1.IsChanged()) {
        msg.WriteSdoWord(txtAInputScale1.Index, txtAInputScale1.SubIdx, (ushort)txtAInputScale1.oprVal.DATA16S);
      }
    }

    private void txtAInputScale2_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtAInputScale2.IsChanged()) {
        msg.WriteSdoWord(txtAInputScale2.Index, txtAInputScale2.SubIdx, (ushort)txtAInputScale2.oprVal.DATA16S);
      }
    }

    private void txtLinearThetaOffset_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtLinearThetaOffset.IsChanged()) {
        msg.WriteSdoWord(txtLinearThetaOffset.Index, txtLinearThetaOffset.SubIdx, txtLinearThetaOffset.oprVal.DATA16);
      }
    }

    private void txtBrandLabelCode_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtBrandLabelCode.IsChanged()) {
        msg.WriteSdoWord(txtBrandLabelCode.Index, txtBrandLabelCode.SubIdx, txtBrandLabelCode.oprVal.DATA16);
      }
    }

    private void txtDOutInitDefine_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) {
      if (txtDOutInitDefine.IsChanged()) {
        // One of 18 handlers, one per bound text control, all built the same way. Only IsChanged
        // decides whether a frame is queued, so a newly bound control needs its own handler like
        // this one.
        msg.WriteSdoWord(txtDOutInitDefine.Index, txtDOutInitDefine.SubIdx, txtDOutInitDefine.oprVal.DATA16);
      }
    }
  }
}
