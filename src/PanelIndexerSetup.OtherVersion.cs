/*
 * Lets the user view, edit and load motion index records for a drive, and sends them to the device
 * as SDO writes through msg. Records live in _objectIndex: WriteChoiceIndex copies a block of 16
 * into the on-screen rows, WriteSinglePosMove sends one record's fields, and the restore button
 * loads a file into _objectIndex and then writes a 16-record block. Every object address is
 * IDX_INDEX_INPUT_OFF plus an offset from indexpostion, and AnalyzeObjects sorts an address back
 * into a read or write category using the same layout. EnterPanel rebuilds indexpostion from the
 * current axis and the drive family set by SetDriveFamily, then starts a 100 ms timer that calls
 * ReadIndexer from a thread-pool thread until ExitPanel stops it.
 */
using DriveCM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Management;
using System.Net.Sockets;
using System.Threading;
using System.Timers;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Threading;

namespace SelsaVan
{
    /// <summary>
    /// Members are numbered from 0 in declaration order, and record Type values are compared
    /// against these numbers; the literal types 3, 4, 5, 6 and 8 used in WriteSinglePosMove and
    /// HaveChainGroupMemberat match these positions, so reordering members changes which records
    /// are treated alike.
    /// </summary>
    enum MOTION_TYPE
    {
        POSMODE_NODWELLTIME_XON,
        POSMODE_NODWELLTIME_XOFF,
        POSMODE_WITHDWELLTIME_XON,
        /// <summary>
        /// Value 3. WriteSinglePosMove sends no deceleration for this type; it sends the distance,
        /// moved one step away from zero, as a 16-bit word.
        /// </summary>
        VELMODE_CONTINUOUS_TIMEFUNC,
        /// <summary>
        /// Value 4. HaveChainGroupMemberat steps over records of this type while scanning a chain,
        /// and WriteChoiceIndex enables no input box for it.
        /// </summary>
        PUSHMODE_CONTINUOUS_TIMEFUNC,
        /// <summary>
        /// Value 5. Along with Value 6, this is the only type for which WriteSinglePosMove sends
        /// both the reg velocity and the reg distance.
        /// </summary>
        VELMODE_NODWELLTIME_ACCDISTFUNC,
        VELMODE_NODWELLTIME_ACCDISTFUNC_REG,
        POSMODE_NODWELLTIME_INPOS,
        /// <summary>
        /// Value 8. WriteSinglePosMove sends the reg velocity and half of the dwell time for this
        /// type.
        /// </summary>
        VELMODE_NODWELLTIME_POSDISTFUNC,
        /// <summary>
        /// Value 9. This is the only type that enables the repeat-count and dwell-time boxes in
        /// WriteChoiceIndex.
        /// </summary>
        POSMODE_NODWELLTIME_REPEATXCNT,
        IMMEDIATE_BITOP_SET,
        IMMEDIATE_BITOP_CLEAR,
        CONTMODE_DWELLTIME_NOINPOS,
        CONTMODE_DWELLTIME_INPOS,
        CONTMODE_BOTH,
    };


    /// <summary>
    /// Interaction logic for PanelIndexerSetup.xaml
    /// </summary>
    public partial class PanelIndexerSetup : System.Windows.Controls.UserControl, IPanel
    {

        //Kick off a timer that will periodically check if the USB connection has died
        POLLING_TIMER pollingTimer = POLLING_TIMER.Instance;

        /// <summary>
        /// Owns the send and receive queues; DeQueueData, AddtoQueue, GetNumberSendFrame,
        /// CleareBuffered and ClearQueue all pass straight through to it.
        /// </summary>
        BaseProtocol msg = new BaseProtocol();
        protected bool isActive = false;
        protected ushort nDrvFamily = 0;
        protected ushort nRecentIndex = 0;
        Utility util = new Utility();

        //USB messages...
        private const ushort IDX_INDEX_INPUT_OFF = 32800;
        private ushort IdxOffset = IDX_INDEX_INPUT_OFF;

        /// <summary>
        /// The constructor replaces this instance with a timer whose interval is 100 ms, and only
        /// that replacement is wired to OnTimedEvent.
        /// </summary>
        private System.Timers.Timer timerReadParam = new System.Timers.Timer(1000);
        /// <summary>
        /// Describes one object to read: the object index, the sub-index, and the data width in
        /// bytes, which is 2 or 4 here.
        /// </summary>
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Lenght;
        }
        /// <summary>
        /// Holds 16 blocks of 16 descriptors, 256 in all, filled once in the constructor from the
        /// layout indexpostion has at that time.
        /// </summary>
        _OBJECT_TUNINNG_[] vectDataParam = new _OBJECT_TUNINNG_[16 * 16];

        /// <summary>
        /// Holds the in-memory index records. Their text fields feed the row controls and the SDO
        /// writes, and OpenFileFromEdited refills the list by reference.
        /// </summary>
        List<_OBJECT_INDEX_> _objectIndex = new List<_OBJECT_INDEX_>();
        /// <summary>
        /// Selects which block of 16 records the restore button writes: block n covers records 16n
        /// to 16n+15.
        /// </summary>
        int nRecSel = 0;
        /// <summary>
        /// Supplies the per-field address offsets. It is built with (0, 0, 20, true) at
        /// construction and rebuilt in EnterPanel for the current axis and family.
        /// </summary>
        Utility.OBJECT_INDEXPOSITION indexpostion;

        public PanelIndexerSetup()
        {
            InitializeComponent();
            // This construction-time layout is the one used to fill vectDataParam below; it is
            // later replaced in EnterPanel.
            indexpostion = new Utility.OBJECT_INDEXPOSITION(0, 0, 20, true);

            // The Elapsed event of a System.Timers.Timer runs on a thread-pool thread, so
            // OnTimedEvent and ReadIndexer run off the UI thread. The timer stays off until
            // EnterPanel.
            timerReadParam = new System.Timers.Timer();

            timerReadParam.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            timerReadParam.Interval = 100;
            timerReadParam.Enabled = false;

            // Steps through the 256-entry table in blocks of 16, with nCntGrp as the block start.
            // For Index 3, nCntGrp is 48 and slots 48 to 63 are filled.
            int nCntGrp = 0;
            for (int Index = 0; Index < 16; Index++)
            {
                // cvt is the record-number offset plus the loop counter. Convert.ToInt16 throws if
                // the sum exceeds 32767.
                int cvt = Convert.ToInt16(indexpostion.POSButtonRecordNo + Index);
                // Unlike the other slots, the motion-group address steps by nCntGrp (0, 16, 32,
                // ...) instead of by Index. With Index 2, the offset is the motion-group base plus
                // 32.
                int cvtGrp = Convert.ToInt16(indexpostion.POSButtonMotionGroup + nCntGrp);

                // Slot 0 of each block holds a 2-byte read of the motion-group object.
                vectDataParam[nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + cvtGrp);
                vectDataParam[nCntGrp].SubIdx = 0;
                vectDataParam[nCntGrp].Lenght = 2;

                // Slot 1 reads 4 bytes at sub-index 2 of the record-number object, the same place
                // WriteSinglePosMove writes the distance.
                vectDataParam[1 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[1 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRecordNo + Index);
                vectDataParam[1 + nCntGrp].SubIdx = 2;
                vectDataParam[1 + nCntGrp].Lenght = 4;

                vectDataParam[2 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[2 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningVel + Index);
                vectDataParam[2 + nCntGrp].SubIdx = 0;
                vectDataParam[2 + nCntGrp].Lenght = 4;

                vectDataParam[3 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[3 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningAcceleration + Index);
                vectDataParam[3 + nCntGrp].SubIdx = 0;
                vectDataParam[3 + nCntGrp].Lenght = 4;


                vectDataParam[4 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[4 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningDeceleration + Index);
                vectDataParam[4 + nCntGrp].SubIdx = 0;
                vectDataParam[4 + nCntGrp].Lenght = 4;


                vectDataParam[5 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[5 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegVelVal + Index);
                vectDataParam[5 + nCntGrp].SubIdx = 0;
                vectDataParam[5 + nCntGrp].Lenght = 4;


                // Slots 6 and 12 both read the record-number object at sub-index 0 as 2 bytes.
                vectDataParam[6 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[6 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + cvt);
                vectDataParam[6 + nCntGrp].SubIdx = 0;
                vectDataParam[6 + nCntGrp].Lenght = 2;


                vectDataParam[7 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[7 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegDistVal + Index);
                vectDataParam[7 + nCntGrp].SubIdx = 0;
                vectDataParam[7 + nCntGrp].Lenght = 4;


                vectDataParam[8 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[8 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonDwellTime + Index);
                vectDataParam[8 + nCntGrp].SubIdx = 0;
                vectDataParam[8 + nCntGrp].Lenght = 2;


                vectDataParam[9 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[9 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonNextRecNo + Index);
                vectDataParam[9 + nCntGrp].SubIdx = 0;
                vectDataParam[9 + nCntGrp].Lenght = 2;


                vectDataParam[10 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[10 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonActionAutochange + Index);
                vectDataParam[10 + nCntGrp].SubIdx = 0;
                vectDataParam[10 + nCntGrp].Lenght = 2;


                vectDataParam[11 + nCntGrp] = new _OBJECT_TUNINNG_();
                // Slot 11 repeats the motion-group address from slot 0.
                vectDataParam[11 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + cvtGrp);
                vectDataParam[11 + nCntGrp].SubIdx = 0;
                vectDataParam[11 + nCntGrp].Lenght = 2;


                vectDataParam[12 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[12 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + cvt);
                vectDataParam[12 + nCntGrp].SubIdx = 0;
                vectDataParam[12 + nCntGrp].Lenght =  2;


                vectDataParam[13 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[13 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonNextRecNo + Index);
                vectDataParam[13 + nCntGrp].SubIdx = 0;
                vectDataParam[13 + nCntGrp].Lenght = 2;


                vectDataParam[14 + nCntGrp] = new _OBJECT_TUNINNG_();
                vectDataParam[14 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonActionAutochange + Index);
                vectDataParam[14 + nCntGrp].SubIdx = 0;
                vectDataParam[14 + nCntGrp].Lenght = 2;


                vectDataParam[15 + nCntGrp] = new _OBJECT_TUNINNG_();
                // This last slot adds no loop counter, so all 16 blocks point at the same
                // save-to-flash object.
                vectDataParam[15 + nCntGrp].Index = (ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonSaveToFlash);
                vectDataParam[15 + nCntGrp].SubIdx = 0;
                vectDataParam[15 + nCntGrp].Lenght = 2;
               
                // Moves to the next 16-slot block. After 16 passes, nCntGrp is 256 and the array
                // is full.
                nCntGrp += 16;
            }
            // Runs after InitializeComponent so that all row controls exist before they are
            // cleared.
            Reset_Index();
        }


        /// <summary>
        /// Triggers one read outside the timer, on the caller's thread.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadIndexer();

        }

        /// <summary>
        /// Classifies a received object address by testing each of the 16 positions against the
        /// layout. The first match returns at once, and the motion-group test comes before the
        /// record-number test, so overlapping ranges resolve as ReadGrouperObj. An address that
        /// matches nothing returns Read.
        /// </summary>
        operation AnalyzeObjects(ushort index)
        {
            operation op = operation.Read;

            for (int i = 0; i < 16; i++)
            {
                if (index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonMotionGroup + i) )
                {
                    op = operation.ReadGrouperObj;
                    break;
                }
                else if (index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRecordNo + i))
                {
                    op = operation.ReadTypeObj;
                    break;
                }
                else if (index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningVel + i)
                      || index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningAcceleration + i)
                      || index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningDeceleration + i)
                      || index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegVelVal + i)
                      || index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegDistVal + i)
                      || index == (IDX_INDEX_INPUT_OFF + indexpostion.POSButtonDwellTime + i))
                {
                    op = operation.Write;
                    break;
                }
            }

            return op;
        }

        public  FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }
        /// <summary>
        /// Queues the frame and then calls UpdateChartData on the caller's thread.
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

        }

        /// <summary>
        /// Runs on a thread-pool thread every 100 ms while the timer is enabled.
        /// </summary>
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            ReadIndexer();
        }

        private void ReadIndexer()
        {


                ReadingIndexValue();

          
        }


        /// <summary>
        /// Returns all eight visible rows to a blank state. A SelectedIndex of -1 leaves a WPF
        /// ComboBox with no selection, and each text box shows "n/a" and is disabled until
        /// WriteChoiceIndex enables the fields that the record type uses.
        /// </summary>
        private void Reset_Index()
        {
            //0 ~ 7 index tab.
            //0 setting
            cbxIndexType0.SelectedIndex = -1;
            IndexControlItemChange(txtDistance0, false);
            IndexControlItemChange(txtVelocity0, false);
            IndexControlItemChange(txtAcceleration0, false);
            IndexControlItemChange(txtDeceleration0, false);
            IndexControlItemChange(txtRegDistance0, false);
            IndexControlItemChange(txtRegVelocity0, false);
            IndexControlItemChange(txtRepCnt0, false);
            IndexControlItemChange(txtDwellTime0, false);
            cbxNextIndex0.SelectedIndex = -1;
            cbxAction0.SelectedIndex = -1;

            //1 setting
            cbxIndexType1.SelectedIndex = -1;
            IndexControlItemChange(txtDistance1, false);
            IndexControlItemChange(txtVelocity1, false);
            IndexControlItemChange(txtAcceleration1, false);
            IndexControlItemChange(txtDeceleration1, false);
            IndexControlItemChange(txtRegDistance1, false);
            IndexControlItemChange(txtRegVelocity1, false);
            IndexControlItemChange(txtRepCnt1, false);
            IndexControlItemChange(txtDwellTime1, false);
            cbxNextIndex1.SelectedIndex = -1;
            cbxAction1.SelectedIndex = -1;

            //2 setting
            cbxIndexType2.SelectedIndex = -1;
            IndexControlItemChange(txtDistance2, false);
            IndexControlItemChange(txtVelocity2, false);
            IndexControlItemChange(txtAcceleration2, false);
            IndexControlItemChange(txtDeceleration2, false);
            IndexControlItemChange(txtRegDistance2, false);
            IndexControlItemChange(txtRegVelocity2, false);
            IndexControlItemChange(txtRepCnt2, false);
            IndexControlItemChange(txtDwellTime2, false);
            cbxNextIndex2.SelectedIndex = -1;
            cbxAction2.SelectedIndex = -1;

            //3 setting
            cbxIndexType3.SelectedIndex = -1;
            IndexControlItemChange(txtDistance3, false);
            IndexControlItemChange(txtVelocity3, false);
            IndexControlItemChange(txtAcceleration3, false);
            IndexControlItemChange(txtDeceleration3, false);
            IndexControlItemChange(txtRegDistance3, false);
            IndexControlItemChange(txtRegVelocity3, false);
            IndexControlItemChange(txtRepCnt3, false);
            IndexControlItemChange(txtDwellTime3, false);
            cbxNextIndex3.SelectedIndex = -1;
            cbxAction3.SelectedIndex = -1;

            //4 setting
            cbxIndexType4.SelectedIndex = -1;
            IndexControlItemChange(txtDistance4, false);
            IndexControlItemChange(txtVelocity4, false);
            IndexControlItemChange(txtAcceleration4, false);
            IndexControlItemChange(txtDeceleration4, false);
            IndexControlItemChange(txtRegDistance4, false);
            IndexControlItemChange(txtRegVelocity4, false);
            IndexControlItemChange(txtRepCnt4, false);
            IndexControlItemChange(txtDwellTime4, false);
            cbxNextIndex4.SelectedIndex = -1;
            cbxAction4.SelectedIndex = -1;

            //5 setting
            cbxIndexType5.SelectedIndex = -1;
            IndexControlItemChange(txtDistance5, false);
            IndexControlItemChange(txtVelocity5, false);
            IndexControlItemChange(txtAcceleration5, false);
            IndexControlItemChange(txtDeceleration5, false);
            IndexControlItemChange(txtRegDistance5, false);
            IndexControlItemChange(txtRegVelocity5, false);
            IndexControlItemChange(txtRepCnt5, false);
            IndexControlItemChange(txtDwellTime5, false);
            cbxNextIndex5.SelectedIndex = -1;
            cbxAction5.SelectedIndex = -1;

            //6 setting
            cbxIndexType6.SelectedIndex = -1;
            IndexControlItemChange(txtDistance6, false);
            IndexControlItemChange(txtVelocity6, false);
            IndexControlItemChange(txtAcceleration6, false);
            IndexControlItemChange(txtDeceleration6, false);
            IndexControlItemChange(txtRegDistance6, false);
            IndexControlItemChange(txtRegVelocity6, false);
            IndexControlItemChange(txtRepCnt6, false);
            IndexControlItemChange(txtDwellTime6, false);
            cbxNextIndex6.SelectedIndex = -1;
            cbxAction6.SelectedIndex = -1;

            //7 setting
            cbxIndexType7.SelectedIndex = -1;
            IndexControlItemChange(txtDistance7, false);
            IndexControlItemChange(txtVelocity7, false);
            IndexControlItemChange(txtAcceleration7, false);
            IndexControlItemChange(txtDeceleration7, false);
            IndexControlItemChange(txtRegDistance7, false);
            IndexControlItemChange(txtRegVelocity7, false);
            IndexControlItemChange(txtRepCnt7, false);
            IndexControlItemChange(txtDwellTime7, false);
            cbxNextIndex7.SelectedIndex = -1;
            cbxAction7.SelectedIndex = -1;
        }

        /// <summary>
        /// Sends the fields of record nGeneralIndex that apply to nSetType. It first stores the new
        /// Type, with Action reset to 0, in _objectIndex under its lock. Distance, velocity and
        /// acceleration are always sent; the remaining fields depend on the type. nGeneralIndex
        /// must be a valid position in _objectIndex.
        /// </summary>
        private void WriteSinglePosMove(int nGeneralIndex, ushort nSetType)
        {

            double dData = 0.0;
            int qData = 0;
            short nData = 0;
            uint qData2 = 0;

            _OBJECT_INDEX_ syncIndex = new _OBJECT_INDEX_();

            //driver software data setting
            lock (_objectIndex)
            {
                // The record is read and written back in two separate locked sections around the
                // Type and Action changes.
                syncIndex = _objectIndex[(int)nGeneralIndex];
            }
            syncIndex.Type = nSetType;
            syncIndex.Action = 0;

            lock (_objectIndex)
            {
                _objectIndex[(int)nGeneralIndex] = syncIndex;
            }

            //counter data
            qData = Convert.ToInt32(syncIndex.Distance); //CP
            // Reinterprets the int's bits as unsigned without changing them. For example, -1
            // becomes 4294967295 and 1000 stays 1000.
            qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0);
            // The distance goes to sub-index 2 of the record-number object. All the other fields
            // use sub-index 0 of their own objects.
            msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRecordNo + nGeneralIndex), (byte)2, qData2);

            //velocity data
            qData = Convert.ToInt32(syncIndex.Velocity); //CV
            qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0);
            msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningVel + nGeneralIndex), (byte)0, qData2);

            //acceleration data
            qData = Convert.ToInt32(syncIndex.Acceleration); //CA
            qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0);
            msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningAcceleration + nGeneralIndex), (byte)0, qData2);

            //deceleration data
            if (syncIndex.Type != 3)
            {

         
                qData = Convert.ToInt32(syncIndex.Deceleration); //CD
                qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0);
                msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonPositioningDeceleration + nGeneralIndex), (byte)0, qData2);
                 
            }

            //regular velocity data
            if (syncIndex.Type == 5 || syncIndex.Type == 6 || syncIndex.Type == 8)
            {
                qData = Convert.ToInt32(syncIndex.RegVelocity);
                qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0); //CVR
                msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegVelVal + nGeneralIndex), (byte)0, qData2);
            }

            //regular distance data
            if (syncIndex.Type == 5 || syncIndex.Type == 6)
            {
                qData = Convert.ToInt32(syncIndex.RegDistance);
                qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0); //CPR
                msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonRegDistVal + nGeneralIndex), (byte)0, qData2);
            }


            // For type 8, the dwell time is halved before sending. Convert.ToInt32(double) rounds
            // halves to even, so "200" sends 100 and "5" sends 2.
            if (syncIndex.Type == 8)
            {
                 dData = Convert.ToDouble(syncIndex.DwellTime);
                qData = Convert.ToInt32(dData / 2);
                qData2 = BitConverter.ToUInt32(BitConverter.GetBytes(qData), 0); //CPRate
                msg.WriteSdoManualDwordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonDwellTime + nGeneralIndex), (byte)0, qData2);
            }

            // For type 3, the distance is sent as a 16-bit word to the dwell-time object, after
            // moving it one step away from zero: 0 becomes 1, 5 becomes 6 and -5 becomes -6.
            // Distances outside the Int16 range make Convert.ToInt16 throw.
            if (syncIndex.Type == 3)
            {
                nData = Convert.ToInt16(syncIndex.Distance);
                if (nData >= 0) nData++;
                else nData--;
                // A negative result keeps its bit pattern in 16 bits. For example, -6 becomes
                // 65530.
                qData2 = BitConverter.ToUInt16(BitConverter.GetBytes(nData), 0);

                msg.WriteSdoManualWordSwap((ushort)(IDX_INDEX_INPUT_OFF + indexpostion.POSButtonDwellTime + nGeneralIndex), (byte)0, (ushort)qData2);
            }

           
        }

        /// <summary>
        /// true clears the box and enables it for input. false shows "n/a" and disables it.
        /// </summary>
        private void IndexControlItemChange(DriveCM.CoolTextBox refTextBox, bool bMode)
        {
            if (bMode)
            {
                refTextBox.Text = "";
                refTextBox.IsEnabled = true;
            }
            else
            {
                refTextBox.Text = "n/a";
                refTextBox.IsEnabled = false;
            }
        }


        /// <summary>
        /// Returns true when nGroupPosition can be reached by scanning output from offset across
        /// records of type 4 only. The scan stops at the first entry of any other type, but an
        /// equality match is checked before the type, so the stopping entry itself can still match.
        /// A group position whose own record is type 4 always returns false. Example: output [5, 9,
        /// 3] with records 5 and 9 of type 4 and nGroupPosition 3 returns true; if record 5 were
        /// type 0, the scan would stop at once and return false.
        /// </summary>
        private bool HaveChainGroupMemberat(_OBJECT_INDEX_[] pIndex, List<int> output, int offset, int count, int nGroupPosition)
        {
            int nCheckIndex;
            bool nRow;
            nRow = false;
            if((int)pIndex[nGroupPosition].Type  != 4)
            {
                for (int i = offset; i < output.Count; i++)
                {
                    nCheckIndex = (int)output[i];

                    if (nCheckIndex == nGroupPosition)
                    {
                        nRow = true;
                        break;
                    }
                    if ((int)pIndex[nCheckIndex].Type != 4)
                    {
                        break;
                    }
                }
            }
            return nRow;
        }
 

        /// <summary>
        /// Rebuilds the address layout for the current axis and drive family before anything reads
        /// or writes, so SetDriveFamily must be called before this for the family to apply. The
        /// timer is started before the first read and the row reset.
        /// </summary>
        public void EnterPanel()
        {
            indexpostion = new Utility.OBJECT_INDEXPOSITION(MainWindow.nGemnAxis, nDrvFamily, 16, false);
            timerReadParam.Enabled = true;
            ReadIndexerAfterGetMotorFamily();
            Reset_Index_After_Get_DriveFamily();
        }

        public void ExitPanel()
        {
            // Stops further timer ticks. A tick that has already started on a pool thread may
            // still finish afterwards.
            timerReadParam.Enabled = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Treats every object index as listed, whatever its value.
        /// </summary>
        public bool isObjectListed(ushort index)
        {

                return true;
          
        }

        public void CleareBuffered()
        {
            msg.CleaeSendBuffered();
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }
        public void SetDriveFamily(ushort nDrvType)
        {
            nDrvFamily = nDrvType;
        }

        /// <summary>
        /// Saves to the fixed path D:\ through util.SaveFileFromPath; no file dialog is shown.
        /// </summary>
        private void btSaveIndex_Click(object sender, RoutedEventArgs e)
        {
            string strPath;
     
                 strPath = @"D:\";


            util.SaveFileFromPath(strPath);
        }

        /// <summary>
        /// Opens a file dialog starting at D:\. If the user confirms, the rows are cleared and the
        /// progress bar reset, the file is loaded into _objectIndex, and the selected block of 16
        /// records is written to the drive. If the dialog is cancelled, nothing changes.
        /// </summary>
        private void btRestoreIndex_Click(object sender, RoutedEventArgs e)
        {
            string strPath;
            string[] strDataFileName = { String.Empty, String.Empty };
 
                strPath = @"D:\";

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.InitialDirectory = strPath;
            DialogResult result = openFileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                //Delete motion data.
                Reset_Index();

                pgbSaveReadFile.Value = 0;

                strDataFileName[0] = openFileDialog.FileName;
                
                // OpenFileFromEdited replaces the two-element name array and refills _objectIndex
                // by reference. The returned array must have a non-null second element for the
                // check below.
                strDataFileName = util.OpenFileFromEdited(nDrvFamily, MainWindow.nGemnAxis, strDataFileName[0], true, pgbSaveReadFile, null, ref _objectIndex);
                
                //file selected...
                if ( !((strDataFileName[1]).Equals("")) ) 
                {
                    util.WriteIndexFile(nDrvFamily, msg, ( (16 * nRecSel) + 0), ( (16 * nRecSel) + 15), strDataFileName[0], " Input problem : Index");
                }
            }
        }

        /// <summary>
        /// Builds a header whose count is nTotalIdx * 9 + 4, shows it, and copies it to the
        /// clipboard when OK is chosen. The count is 1147 for the default of 127, 2299 for family 5
        /// (255) and 7195 for family 7 (799).
        /// </summary>
        private void btCopyIndex_Click(object sender, RoutedEventArgs e)
        {
            ushort nTotalIdx = 127;
            string str;

            if (nDrvFamily == 5)
            {
                nTotalIdx = 255;
            }
            else if (nDrvFamily == 7)
            {
                nTotalIdx = 799;
            }


                str = @"PSA ARRAY";
                str += " [" + ((nTotalIdx * 9) + 4).ToString() + "]" + Environment.NewLine;

            str += Environment.NewLine;


            DialogResult result = System.Windows.Forms.MessageBox.Show(str, "Confirmation", MessageBoxButtons.OK, MessageBoxIcon.Information);
            switch (result)
            {
                case System.Windows.Forms.DialogResult.OK:
                    System.Windows.Clipboard.SetDataObject(str);
                    break;
            }
        }

        /// <summary>
        /// Shows records choiceIndex*16 through choiceIndex*16+15 in the row controls; for example,
        /// choiceIndex 2 covers records 32 to 47. _objectIndex must hold at least that many entries
        /// or the indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private void WriteChoiceIndex(int choiceIndex)
        {
            int startIdx = choiceIndex * 16;
            int i;

            for ( i = 0; i < 16; i++)
            {
                int index = startIdx + i;

                // The chained assignment first sets ItemsSource to this record's category entry,
                // then sets SelectedItem to that same value. Records beyond the category list skip
                // this step.
                if (index < GlobalVars.Concept_ProfileIndexCategories.Count)
                    cbxIndexType0.SelectedItem = cbxIndexType0.ItemsSource = GlobalVars.Concept_ProfileIndexCategories[index];

                // Only types from 0 up to, but not including, MAX_INDEX_TYPE_COUNT are selected.
                // Any other value leaves the previous selection in place.
                if ((_objectIndex[index].Type < VaildationDefine.MAX_INDEX_TYPE_COUNT) &&
                    (_objectIndex[index].Type >= 0))
                    cbxIndexType0.SelectedIndex = _objectIndex[index].Type;

                // Field enabling happens only on the first pass, for record startIdx. It disables
                // every row-0 box first and then re-enables the boxes the type uses; types 4 and
                // 10 to 14 leave them all disabled.
                if (i == 0)
                {
                IndexControlItemChange(txtDistance0, false);
                IndexControlItemChange(txtVelocity0, false);
                IndexControlItemChange(txtAcceleration0, false);
                IndexControlItemChange(txtDeceleration0, false);
                IndexControlItemChange(txtRegDistance0, false);
                IndexControlItemChange(txtRegVelocity0, false);
                IndexControlItemChange(txtRepCnt0, false);
                IndexControlItemChange(txtDwellTime0, false);

                switch (_objectIndex[index].Type)
                {
                    case (int)MOTION_TYPE.POSMODE_NODWELLTIME_XON://0, motions without dwell time and velocity != 0 at the end of the motion.
                    case (int)MOTION_TYPE.POSMODE_NODWELLTIME_XOFF://1, motions without dwell time and velocity == 0 at the end of the motion.
                    case (int)MOTION_TYPE.POSMODE_WITHDWELLTIME_XON://2, motions with dwell time and velocity != 0 at the end of the motion.
                    case (int)MOTION_TYPE.POSMODE_NODWELLTIME_INPOS://7 positioning and finish with InPos signal or deviation value.

                        IndexControlItemChange(txtDistance0, true);
                        IndexControlItemChange(txtDeceleration0, true); //same as ACC
                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);

                        break;

                    case (int)MOTION_TYPE.VELMODE_CONTINUOUS_TIMEFUNC: //3, continuous motions, dwell time and deceleration are disabled.

                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);

                        break;

                    case (int)MOTION_TYPE.PUSHMODE_CONTINUOUS_TIMEFUNC: //4, same above but it will be stopped when driver reaches torque limit(it is seldom used in actual applications).
                           

                        break;
                    case (int)MOTION_TYPE.VELMODE_NODWELLTIME_ACCDISTFUNC:  //5, continuous motion with desired distance input.    
                    
                        IndexControlItemChange(txtDistance0, true);
                        IndexControlItemChange(txtDeceleration0, true); //same as ACC
                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);

                        break;

                    case (int)MOTION_TYPE.VELMODE_NODWELLTIME_ACCDISTFUNC_REG: //6, continuous motion with desired distance input + motion with Regtrip V values.

                        IndexControlItemChange(txtDistance0, true);
                        IndexControlItemChange(txtDeceleration0, true); //same as ACC
                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);
                        IndexControlItemChange(txtRegDistance0, true);
                        IndexControlItemChange(txtRegVelocity0, true);

                        break;


                    case (int)MOTION_TYPE.VELMODE_NODWELLTIME_POSDISTFUNC: //8 toward the entered destination, continuous motion + motion with Reg(Velocity) setting.

                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);
                        IndexControlItemChange(txtDeceleration0, true);
                        IndexControlItemChange(txtRegVelocity0, true);

                        break;
                    case (int)MOTION_TYPE.POSMODE_NODWELLTIME_REPEATXCNT: //9 iteration during dwell time

                        IndexControlItemChange(txtDistance0, true);
                        IndexControlItemChange(txtDeceleration0, true); //same as ACC
                        IndexControlItemChange(txtVelocity0, true);
                        IndexControlItemChange(txtAcceleration0, true);
                        IndexControlItemChange(txtRepCnt0, true);
                        IndexControlItemChange(txtDwellTime0, true);

                        break;

                }
                }

                // Next-index values from 0 to 127 select that entry. Anything else falls back to
                // entry 0.
                if ((_objectIndex[index].NextIndex >= 0) && (_objectIndex[index].NextIndex < 128))
                    cbxNextIndex0.SelectedIndex = _objectIndex[index].NextIndex;
                else
                    cbxNextIndex0.SelectedIndex = 0;


                // Actions 0 and 1 map to entries 0 and 1, and actions 11 to 16 map to entries 2 to
                // 7 (action minus 9). Any other action leaves the selection unchanged.
                switch (_objectIndex[index].Action)
                {
                    case 0:
                        cbxAction0.SelectedIndex = 0;
                        break;
                    case 1:
                        cbxAction0.SelectedIndex = 1;
                        break;
                    case 11: //Action 0 => Go to next index, ext0_output = 1
                        cbxAction0.SelectedIndex = 2;
                        break;
                    case 12: //Action 0 => Go to next index, ext0_output = 0

                        cbxAction0.SelectedIndex = 3;
                        break;
                    case 13: //Action 0 => Go to next index, ext1_output = 1
                        cbxAction0.SelectedIndex = 4;
                        break;
                    case 14: //Action 0 => Go to next index, ext1_output = 0
                        cbxAction0.SelectedIndex = 5;
                        break;
                    case 15: //Action 0 => Go to next index, ext2_output = 1
                        cbxAction0.SelectedIndex = 6;
                        break;
                    case 16: //Action 0 => Go to next index, ext2_output = 0
                        cbxAction0.SelectedIndex = 7;
                        break;
                    default:
                        break;
                }


                // Only passes 0 to 7 have matching rows. For passes 8 to 15, the record's text
                // fields are not shown.
                switch (i)
                {

                    case 0:
                     
                        txtDistance0.Text = _objectIndex[index].Distance;
                        txtVelocity0.Text = _objectIndex[index].Velocity;
                        txtAcceleration0.Text = _objectIndex[index].Acceleration;
                        txtDeceleration0.Text = _objectIndex[index].Deceleration;
                        txtRegDistance0.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity0.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt0.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime0.Text = _objectIndex[index].DwellTime;

                        break;
                    //1 setting
                    case 1:

                        txtDistance1.Text = _objectIndex[index].Distance;
                        txtVelocity1.Text = _objectIndex[index].Velocity;
                        txtAcceleration1.Text = _objectIndex[index].Acceleration;
                        txtDeceleration1.Text = _objectIndex[index].Deceleration;
                        txtRegDistance1.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity1.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt1.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime1.Text = _objectIndex[index].DwellTime;

   
                        break;

                    case 2:

                        txtDistance2.Text = _objectIndex[index].Distance;
                        txtVelocity2.Text = _objectIndex[index].Velocity;
                        txtAcceleration2.Text = _objectIndex[index].Acceleration;
                        txtDeceleration2.Text = _objectIndex[index].Deceleration;
                        txtRegDistance2.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity2.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt2.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime2.Text = _objectIndex[index].DwellTime;


                        break;

                    case 3:

                        txtDistance3.Text = _objectIndex[index].Distance;
                        txtVelocity3.Text = _objectIndex[index].Velocity;
                        txtAcceleration3.Text = _objectIndex[index].Acceleration;
                        txtDeceleration3.Text = _objectIndex[index].Deceleration;
                        txtRegDistance3.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity3.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt3.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime3.Text = _objectIndex[index].DwellTime;

                        break;

                    case 4:

                        txtDistance4.Text = _objectIndex[index].Distance;
                        txtVelocity4.Text = _objectIndex[index].Velocity;
                        txtAcceleration4.Text = _objectIndex[index].Acceleration;
                        txtDeceleration4.Text = _objectIndex[index].Deceleration;
                        txtRegDistance4.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity4.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt4.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime4.Text = _objectIndex[index].DwellTime;


                        break;

                    case 5:

                        txtDistance5.Text = _objectIndex[index].Distance;
                        txtVelocity5.Text = _objectIndex[index].Velocity;
                        txtAcceleration5.Text = _objectIndex[index].Acceleration;
                        txtDeceleration5.Text = _objectIndex[index].Deceleration;
                        txtRegDistance5.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity5.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt5.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime5.Text = _objectIndex[index].DwellTime;


                        break;

                    case 6:

                        txtDistance6.Text = _objectIndex[index].Distance;
                        txtVelocity6.Text = _objectIndex[index].Velocity;
                        txtAcceleration6.Text = _objectIndex[index].Acceleration;
                        txtDeceleration6.Text = _objectIndex[index].Deceleration;
                        txtRegDistance6.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity6.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt6.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime6.Text = _objectIndex[index].DwellTime;

                        break;

                    case 7:

                        txtDistance7.Text = _objectIndex[index].Distance;
                        txtVelocity7.Text = _objectIndex[index].Velocity;
                        txtAcceleration7.Text = _objectIndex[index].Acceleration;
                        txtDeceleration7.Text = _objectIndex[index].Deceleration;
                        txtRegDistance7.Text = _objectIndex[index].RegDistance;
                        txtRegVelocity7.Text = _objectIndex[index].RegVelocity;
                        txtRepCnt7.Text = _objectIndex[index].RepeatCnt;
                        txtDwellTime7.Text = _objectIndex[index].DwellTime;

                        break;

                }



   

            }
        }



    }
}
