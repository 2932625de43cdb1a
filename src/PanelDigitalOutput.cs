/*
 * Lets the user set up, force and watch up to eight digital outputs of a drive by issuing SDO
 * reads and writes through one BaseProtocol instance. EnterPanel fills the function comboboxes for
 * the drive family, sizes the grid rows, picks object indexes with SetIndex, queues a read for
 * each vectData entry and starts a one-second timer that keeps requesting the output state dword.
 * Replies come in through AddtoQueue, which drains the receive queue under the protocol lock into
 * CheckFrameUsb; that method updates the cached setting words in ValueDigitalSetting and the
 * matching controls. User edits change those cached words and write them back. Force controls
 * write to 0x60FE subindexes 1 and 2, some of them only once Init_Panel has been cleared by the
 * subindex-2 reply.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaVan
{
    /// <summary>
    /// Lógica de interacción para PanelDigitalOutput.xaml
    /// </summary>
    public partial class PanelDigitalOutput : UserControl,IPanel
    {
        #region DigOUT
        /// <summary>
        /// Cleared only while FillCombobox rebuilds the item lists, so the SelectionChanged
        /// handlers skip writing to the drive while items are removed and added. Being static, it
        /// is shared by every instance of the panel.
        /// </summary>
        private static Boolean Flag_FillCmb = true;
        /// <summary>
        /// Function names copied from Drive_Output for the current family: 12 entries for families
        /// 0, 1, 4, 5 and 8, and 24 for the rest. A name's position in this list is the value that
        /// goes into the low byte of an output setting word.
        /// </summary>
        private static String[] Digital_Output = null;
        /// <summary>
        /// One object to read: its index, its subindex and its length in bytes. The length picks
        /// ReadSdoByte, ReadSdoWord or ReadSdoDWord in ReadParameters, and any other length is
        /// skipped.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Lenght;
        }
        /// <summary>
        /// This instance is replaced in the constructor. Its Elapsed handler runs on a thread-pool
        /// thread, because no SynchronizingObject is set.
        /// </summary>
        System.Timers.Timer timerReadPos = new System.Timers.Timer(1000);
        /// <summary>
        /// Entries 0–7 are the 2-byte setting words of outputs 1–8. Entries 8 and 9 are 0x60FE
        /// subindexes 1 and 2, each 4 bytes long. SetIndex rewrites entries 0–7 according to the
        /// drive family.
        /// </summary>
        _OBJECT_TUNINNG_[] vectData = new _OBJECT_TUNINNG_[10];
        /// <summary>
        /// Cached setting word per output. Bit 15 follows the btSn toggle and the low byte holds
        /// the index chosen in cbxSn. CheckFrameUsb loads it from replies, and the handlers change
        /// one part and write the whole word back.
        /// </summary>
        UInt32[] ValueDigitalSetting = new UInt32[8];
        /// <summary>
        /// Bits 16–19 are set or cleared by the force handlers of outputs 1–4, and the whole dword
        /// is written to 0x60FE subindex 2 after each change.
        /// </summary>
        UInt32 ValueDigitalMask;
        /// <summary>
        /// Set on a lamp when its state bit in the 0x60FE subindex-1 reply is 1. ColBrushRed is
        /// built with gray stops and marks a cleared bit.
        /// </summary>
        LinearGradientBrush ColBrushGreen = new LinearGradientBrush();
        LinearGradientBrush ColBrushRed = new LinearGradientBrush();
        /// <summary>
        /// Owns the send and receive queues and the lock that UpdateChartData takes. Every read and
        /// write of this panel goes through it.
        /// </summary>
        private BaseProtocol msg = new BaseProtocol();
        private Boolean isActive = false;
        /// <summary>
        /// Stored by SetDriveFamily and read by EnterPanel. It chooses the visible rows, the
        /// combobox list, the object indexes and, for family 4, the axis offset.
        /// </summary>
        private UInt16 nDrvFamily = 0;
        /// <summary>
        /// Cleared out of incoming indexes before they are compared. Example: on axis 1 the offset
        /// is 0x800, so a reply index of 0x2A10 becomes 0x2A10 &amp; ~0x800 = 0x2210.
        /// </summary>
        private UInt16 IdxOffset = 0;
        /// <summary>
        /// True from EnterPanel until CheckFrameUsb handles the 0x60FE subindex-2 reply. While it
        /// is true, btForce_Changed and the chkForceEn handlers change only the controls and write
        /// nothing to the drive.
        /// </summary>
        private Boolean Init_Panel = false;

        /// <summary>
        /// Puts the controls into a neutral state, builds both brushes and the timer, and loads the
        /// default object table. EnterPanel later overrides most of this for the actual drive.
        /// </summary>
        public PanelDigitalOutput()
        {

            InitializeComponent();
            chkForceEn.IsChecked = false;
            // The force toggles stay disabled until chkForceEn is checked.
            btForceS1.IsEnabled = false;
            btForceS2.IsEnabled = false;
            btForceS3.IsEnabled = false;
            btForceS4.IsEnabled = false;
            btForceS5.IsEnabled = false;
            btForceS6.IsEnabled = false;
            btForceS7.IsEnabled = false;
            btForceS8.IsEnabled = false;
            cbxS1.SelectedIndex = 0;
            // The lamps get the gray brush before its gradient stops are added below. Because they
            // hold the same brush object, the stops added later still apply to them.
            clS1.Fill = ColBrushRed;
            cbxS2.SelectedIndex = 0;
            clS2.Fill = ColBrushRed;
            cbxS3.SelectedIndex = 0;
            clS3.Fill = ColBrushRed;
            cbxS4.SelectedIndex = 0;
            clS4.Fill = ColBrushRed;
            cbxS5.SelectedIndex = 0;
            clS5.Fill = ColBrushRed;
            cbxS6.SelectedIndex = 0;
            clS6.Fill = ColBrushRed;
            cbxS7.SelectedIndex = 0;
            clS7.Fill = ColBrushRed;
            cbxS8.SelectedIndex = 0;
            clS8.Fill = ColBrushRed;
            ColBrushGreen.StartPoint = new Point(0, 0);
            ColBrushGreen.EndPoint = new Point(1, 1);
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0));
            ColBrushGreen.GradientStops.Add(new GradientStop(Colors.LimeGreen, 0.3));
            ColBrushRed.StartPoint = new Point(0, 0);
            ColBrushRed.EndPoint = new Point(1, 1);
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0));
            ColBrushRed.GradientStops.Add(new GradientStop(Colors.Gray, 0.3));

            // Replaces the timer made by the field initializer, and only this new instance is
            // wired to OnTimedEvent. It starts disabled and is switched on by EnterPanel.
            timerReadPos = new System.Timers.Timer();
            timerReadPos.Elapsed += new System.Timers.ElapsedEventHandler(OnTimedEvent);
            timerReadPos.Interval = 1000;
            timerReadPos.Enabled = false;

            // The loop stops two entries short, because entries 8 and 9 are filled separately
            // below with a 4-byte length and subindexes 1 and 2.
            for (int idx = 0; idx < vectData.Length-2; idx++)
            {
                vectData[idx] = new _OBJECT_TUNINNG_();
                vectData[idx].Lenght = 2;
                vectData[idx].SubIdx = 0;
            }
            // Default indexes for every family except 9. SetIndex writes them again on each
            // EnterPanel.
            vectData[0].Index = 0x2210;
            vectData[1].Index = 0x2211;
            vectData[2].Index = 0x2212;
            vectData[3].Index = 0x2213;
            vectData[4].Index = 0x2214;
            vectData[5].Index = 0x2215;
            vectData[6].Index = 0x2216;
            vectData[7].Index = 0x2217;
            // Entries 8 and 9 are read as dwords. CheckFrameUsb handles subindex 1 as force
            // toggles and output lamps, and subindex 2 as the force-enable state.
            vectData[8] = new _OBJECT_TUNINNG_();
            vectData[8].Index = 0x60FE;
            vectData[8].SubIdx = 1;
            vectData[8].Lenght = 4;
            vectData[9] = new _OBJECT_TUNINNG_();
            vectData[9].Index = 0x60FE;
            vectData[9].SubIdx = 2;
            vectData[9].Lenght = 4;
        }

        /// <summary>
        /// Masks with 0x7fff, which clears bit 15 and every bit above it. Example: 0x8003 becomes
        /// 0x0003, and the function index is kept.
        /// </summary>
        UInt32 ResetLastBit(UInt32 value)
        {
            return value & 0x7fff;
        }

        /// <summary>
        /// Sets bit 15 and leaves the other bits alone. Example: 0x0003 becomes 0x8003.
        /// </summary>
        UInt32 SetLastBit(UInt32 value)
        {
            return value | 0x8000;
        }

        /// <summary>
        /// Keeps only bits 8–15, which clears the function index in the low byte. Example: 0x8005
        /// becomes 0x8000.
        /// </summary>
        UInt32 ResetValue(UInt32 value)
        {
            return (value & 0xff00);
        }

        /// <summary>
        /// A plain OR, so the caller has to clear the low byte first with ResetValue. Example:
        /// 0x8000 with param 2 gives 0x8002. A param above 0xFF would also set bits in the upper
        /// byte.
        /// </summary>
        UInt32 SetValue(UInt32 value, UInt32 param)
        {
            return (value | param);
        }

        /// <summary>
        /// Builds the single-bit mask 2^bitpos through Math.Pow; a double is exact for bit
        /// positions 0–31. Example: bitpos 16 gives 0x10000, and clearing it from 0x30000 leaves
        /// 0x20000.
        /// </summary>
        UInt32 ResetBit(UInt32 value, int bitpos)
        {
            UInt32 val = (UInt32)Math.Pow(2, bitpos);
            return value & ~val;
        }

        /// <summary>
        /// Uses the same mask as ResetBit but ORs it in. Example: bitpos 17 turns 0x10000 into
        /// 0x30000.
        /// </summary>
        UInt32 SetBit(UInt32 value, int bitpos)
        {
            UInt32 val = (UInt32)Math.Pow(2, bitpos);
            return value | val;
        }

        /// <summary>
        /// Each tick only queues a read of 0x60FE subindex 1. The reply comes back through
        /// AddtoQueue and CheckFrameUsb, which refresh the force toggles of outputs 1–4 and the
        /// eight lamps. This handler runs on the timer's thread.
        /// </summary>
        private void OnTimedEvent(Object source, System.Timers.ElapsedEventArgs e)
        {
            msg.ReadSdoDWord(vectData[8].Index, vectData[8].SubIdx);
        }

        /// <summary>
        /// On System.Timers.Timer, setting Enabled to true and calling Start do the same thing, so
        /// the ticks begin once either has run.
        /// </summary>
        private void EnableTimer()
        {
            timerReadPos.Enabled = true;
            timerReadPos.Start();
        }

        /// <summary>
        /// Stops the polling. Read requests that were already queued stay in msg.
        /// </summary>
        private void DisableTimer()
        {
            timerReadPos.Enabled = false;
            timerReadPos.Stop();
        }

        /// <summary>
        /// Sets bit 15 of output 1's word and keeps its function index, then writes the 16-bit word
        /// to subindex 0 of vectData[0].Index, which is 0x2210 or 0x220A depending on the family.
        /// The btS handlers of the other outputs follow the same pattern with their own array slot.
        /// </summary>
        private void btS1_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[0] = SetLastBit(ValueDigitalSetting[0]);
            // The ushort cast drops bits 16–31. The helpers have already cleared them, except for
            // SetLastBit, which leaves them as they were.
            msg.WriteSdoWord(vectData[0].Index, 0, (ushort)ValueDigitalSetting[0]);
        }

        private void btS1_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[0] = ResetLastBit(ValueDigitalSetting[0]);
            msg.WriteSdoWord(vectData[0].Index, 0, (ushort)ValueDigitalSetting[0]);
        }

        /// <summary>
        /// Rebuilds output 1's word from its kept bit 15 and the new index. Example: cached 0x8005
        /// and picked index 2 give ResetValue 0x8000, then SetValue 0x8002, which is written. The
        /// guard skips this while FillCombobox is refilling the lists.
        /// </summary>
        private void cbxS1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[0] = ResetValue(ValueDigitalSetting[0]);
            ValueDigitalSetting[0] = SetValue(ValueDigitalSetting[0], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[0].Index, 0, (ushort)ValueDigitalSetting[0]);

        }

        /// <summary>
        /// Builds a dword from the eight force toggles, with output n on bit 15+n (S1 = 0x10000 up
        /// to S8 = 0x800000), and updates each toggle's ON/OFF label. Example: with S1 and S3
        /// checked, fVal is 0x50000.
        /// </summary>
        private void btForce_Changed(object sender, RoutedEventArgs e)
        {
            uint fVal = 0;
            if (btForceS1.IsChecked == true)
            {
                fVal |= 0x10000;
                btForceS1.Content = "ON";
            }
            else
                btForceS1.Content = "OFF";
            
            if (btForceS2.IsChecked == true)
            {
                fVal |= 0x20000;
                btForceS2.Content = "ON";
            }
            else
                btForceS2.Content = "OFF";
            
            if (btForceS3.IsChecked == true)
            {
                fVal |= 0x40000;
                btForceS3.Content = "ON";
            }
            else
                btForceS3.Content = "OFF";

            if (btForceS4.IsChecked == true)
            {
                fVal |= 0x80000;
                btForceS4.Content = "ON";
            }
            else
                btForceS4.Content = "OFF";

            if (btForceS5.IsChecked == true)
            {
                fVal |= 0x100000;
                btForceS5.Content = "ON";
            }
            else
                btForceS5.Content = "OFF";

            if (btForceS6.IsChecked == true)
            {
                fVal |= 0x200000;
                btForceS6.Content = "ON";
            }
            else
                btForceS6.Content = "OFF";

            if (btForceS7.IsChecked == true)
            {
                fVal |= 0x400000;
                btForceS7.Content = "ON";
            }
            else
                btForceS7.Content = "OFF";

            if (btForceS8.IsChecked == true)
            {
                fVal |= 0x800000;
                btForceS8.Content = "ON";
            }
            else
                btForceS8.Content = "OFF";

            // During the init phase the toggles are being set from a drive reply, so the value is
            // not written back to subindex 1.
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60FE, 1, fVal);

        }

        /// <summary>
        /// Sets bit 16 of the shared mask and writes the whole mask to 0x60FE subindex 2. Outputs
        /// 2–4 use bits 17–19, so checking S1 and then S2 sends 0x10000 and then 0x30000.
        /// </summary>
        private void btForceS1_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = SetBit(ValueDigitalMask, 16);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        /// <summary>
        /// Clears bit 16 and resends the mask, so force bits set earlier for outputs 2–4 stay as
        /// they were.
        /// </summary>
        private void btForceS1_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 16);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btS2_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[1] = SetLastBit(ValueDigitalSetting[1]);
            msg.WriteSdoWord(vectData[1].Index, 0, (ushort)ValueDigitalSetting[1]);
        }

        private void btS2_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[1] = ResetLastBit(ValueDigitalSetting[1]);
            msg.WriteSdoWord(vectData[1].Index, 0, (ushort)ValueDigitalSetting[1]);
        }

        /// <summary>
        /// Same rebuild as for output 1, on ValueDigitalSetting[1] and the index in vectData[1].
        /// </summary>
        private void cbxS2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[1] = ResetValue(ValueDigitalSetting[1]);
            ValueDigitalSetting[1] = SetValue(ValueDigitalSetting[1], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[1].Index, 0, (ushort)ValueDigitalSetting[1]);
        }

        private void btForceS2_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = SetBit(ValueDigitalMask, 17);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btForceS2_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 17);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btS3_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[2] = SetLastBit(ValueDigitalSetting[2]);
            msg.WriteSdoWord(vectData[2].Index, 0, (ushort)ValueDigitalSetting[2]);
        }

        private void btS3_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[2] = ResetLastBit(ValueDigitalSetting[2]);
            msg.WriteSdoWord(vectData[2].Index, 0, (ushort)ValueDigitalSetting[2]);
        }

        private void cbxS3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[2] = ResetValue(ValueDigitalSetting[2]);
            ValueDigitalSetting[2] = SetValue(ValueDigitalSetting[2], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[2].Index, 0, (ushort)ValueDigitalSetting[2]);

        }

        private void btForceS3_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = SetBit(ValueDigitalMask, 18);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btForceS3_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 18);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btS4_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[3] = SetLastBit(ValueDigitalSetting[3]);
            msg.WriteSdoWord(vectData[3].Index, 0, (ushort)ValueDigitalSetting[3]);
        }

        private void btS4_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[3] = ResetLastBit(ValueDigitalSetting[3]);
            msg.WriteSdoWord(vectData[3].Index, 0, (ushort)ValueDigitalSetting[3]);
        }

        private void cbxS4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[3] = ResetValue(ValueDigitalSetting[3]);
            ValueDigitalSetting[3] = SetValue(ValueDigitalSetting[3], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[3].Index, 0, (ushort)ValueDigitalSetting[3]);
        }

        private void btForceS4_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = SetBit(ValueDigitalMask, 19);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btForceS4_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalMask = ResetBit(ValueDigitalMask, 19);
            msg.WriteSdoDWord(0x60FE, 2, ValueDigitalMask);
        }

        private void btS5_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[4] = SetLastBit(ValueDigitalSetting[4]);
            msg.WriteSdoWord(vectData[4].Index, 0, (ushort)ValueDigitalSetting[4]);
        }

        private void btS5_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[4] = ResetLastBit(ValueDigitalSetting[4]);
            msg.WriteSdoWord(vectData[4].Index, 0, (ushort)ValueDigitalSetting[4]);
        }
        private void cbxS5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[4] = ResetValue(ValueDigitalSetting[4]);
            ValueDigitalSetting[4] = SetValue(ValueDigitalSetting[4], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[4].Index, 0, (ushort)ValueDigitalSetting[4]);
        }
        private void btForceS5_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS5_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS6_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[5] = SetLastBit(ValueDigitalSetting[5]);
            msg.WriteSdoWord(vectData[5].Index, 0, (ushort)ValueDigitalSetting[5]);
        }

        private void btS6_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[5] = ResetLastBit(ValueDigitalSetting[5]);
            msg.WriteSdoWord(vectData[5].Index, 0, (ushort)ValueDigitalSetting[5]);
        }
        private void cbxS6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[5] = ResetValue(ValueDigitalSetting[5]);
            ValueDigitalSetting[5] = SetValue(ValueDigitalSetting[5], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[5].Index, 0, (ushort)ValueDigitalSetting[5]);
        }
        private void btForceS6_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS6_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS7_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[6] = SetLastBit(ValueDigitalSetting[6]);
            msg.WriteSdoWord(vectData[6].Index, 0, (ushort)ValueDigitalSetting[6]);
        }

        private void btS7_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[6] = ResetLastBit(ValueDigitalSetting[6]);
            msg.WriteSdoWord(vectData[6].Index, 0, (ushort)ValueDigitalSetting[6]);
        }
        private void cbxS7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[6] = ResetValue(ValueDigitalSetting[6]);
            ValueDigitalSetting[6] = SetValue(ValueDigitalSetting[6], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[6].Index, 0, (ushort)ValueDigitalSetting[6]);
        }

        private void btForceS7_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS7_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        private void btS8_Checked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[7] = SetLastBit(ValueDigitalSetting[7]);
            msg.WriteSdoWord(vectData[7].Index, 0, (ushort)ValueDigitalSetting[7]);
        }

        private void btS8_Unchecked(object sender, RoutedEventArgs e)
        {
            ValueDigitalSetting[7] = ResetLastBit(ValueDigitalSetting[7]);
            msg.WriteSdoWord(vectData[7].Index, 0, (ushort)ValueDigitalSetting[7]);
        }
        private void cbxS8_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!Flag_FillCmb) return;
            ComboBox cb = (ComboBox)sender;
            ValueDigitalSetting[7] = ResetValue(ValueDigitalSetting[7]);
            ValueDigitalSetting[7] = SetValue(ValueDigitalSetting[7], (uint)cb.SelectedIndex);
            msg.WriteSdoWord(vectData[7].Index, 0, (ushort)ValueDigitalSetting[7]);
        }

        private void btForceS8_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void btForceS8_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Enables all eight force toggles. Outside init it writes 0xff0000 to 0x60FE subindex 2,
        /// which sets bits 16–23, one bit for each output. ValueDigitalMask is left unchanged.
        /// </summary>
        private void chkForceEn_Checked(object sender, RoutedEventArgs e)
        {
            btForceS1.IsEnabled = true;
            btForceS2.IsEnabled = true;
            btForceS3.IsEnabled = true;
            btForceS4.IsEnabled = true;
            btForceS5.IsEnabled = true;
            btForceS6.IsEnabled = true;
            btForceS7.IsEnabled = true;
            btForceS8.IsEnabled = true;
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60FE, 2, 0xff0000);
        }

        /// <summary>
        /// Disables the toggles and, outside init, writes 0 to subindex 2, which clears all eight
        /// bits.
        /// </summary>
        private void chkForceEn_Unchecked(object sender, RoutedEventArgs e)
        {
            btForceS1.IsEnabled = false;
            btForceS2.IsEnabled = false;
            btForceS3.IsEnabled = false;
            btForceS4.IsEnabled = false;
            btForceS5.IsEnabled = false;
            btForceS6.IsEnabled = false;
            btForceS7.IsEnabled = false;
            btForceS8.IsEnabled = false;
            if (Init_Panel == false)
                msg.WriteSdoDWord(0x60FE, 2, 0x0);
        }

        /// <summary>
        /// Covers outputs 1–4 only: it builds bits 16–19 as btForce_Changed does, colors each
        /// toggle green or light gray, and writes to subindex 1 without checking Init_Panel.
        /// Example: S2 and S4 checked give 0xA0000.
        /// </summary>
        private void SetForce()
        {
            uint fVal  = 0;
            if (btForceS1.IsChecked == true)
            {
                fVal |= 0x10000;
                btForceS1.Content = "ON";
                btForceS1.Background = Brushes.Green;
            }
            else
            {
                btForceS1.Content = "OFF";
                btForceS1.Background = Brushes.LightGray;
            }
            if (btForceS2.IsChecked == true)
            {
                fVal |= 0x20000;
                btForceS2.Content = "ON";
                btForceS2.Background = Brushes.Green;
            }
            else
            {
                btForceS2.Content = "OFF";
                btForceS2.Background = Brushes.LightGray;
            }
            if (btForceS3.IsChecked == true)
            {
                fVal |= 0x40000;
                btForceS3.Content = "ON";
                btForceS3.Background = Brushes.Green;
            }
            else
            {
                btForceS3.Content = "OFF";
                btForceS3.Background = Brushes.LightGray;
            }
            if (btForceS4.IsChecked == true)
            {
                fVal |= 0x80000;
                btForceS4.Content = "ON";
                btForceS4.Background = Brushes.Green;
            }
            else
            {
                btForceS4.Content = "OFF";
                btForceS4.Background = Brushes.LightGray;
            }

            msg.WriteSdoDWord(0x60FE, 1, fVal);
        }

        /// <summary>
        /// Writes the fixed dword as given to object 0x1010 subindex 1, and nothing is read back
        /// afterward.
        /// </summary>
        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            msg.WriteSdoDWord(0x1010, 1, 0x65766173);
        }

        private void btRestore_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion
        /// <summary>
        /// Passes straight through to msg, which owns the send queue.
        /// </summary>
        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Queues the frame in msg and then drains msg.queueRcvReq right away through
        /// UpdateChartData. That updates WPF controls, so it has to be called on the UI thread.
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

        /// <summary>
        /// Decodes one reply. The index and the byte count are byte-swapped with SWAP16, and the
        /// axis offset is masked out of the index so that the per-axis indexes match the cases
        /// below. Only frames with ProtocolCtrl equal to 0 are handled.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            ushort idx = msg.SWAP16(frame.sd.Index);
            byte subIdx = frame.sd.SubIndex;
            ushort nBytes = msg.SWAP16(frame.sd.NumberofBytes);
            idx &= (ushort)~IdxOffset;

            if (frame.sd.ProtocolCtrl == 0)
            {
                switch (idx)
                { 
                    case 0x2210:
                        // Example: a swapped DataWord of 0x8003 caches 0x8003, selects combobox
                        // index 3 and checks btS1. The combobox receives only the low byte, while
                        // the cache keeps the whole word.
                        ValueDigitalSetting[0] = msg.SWAP16(frame.sd.DataWord);
                        cbxS1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS1.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2211:
                        ValueDigitalSetting[1] = msg.SWAP16(frame.sd.DataWord);
                        cbxS2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS2.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2212:
                        ValueDigitalSetting[2] = msg.SWAP16(frame.sd.DataWord);
                        cbxS3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS3.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2213:
                        ValueDigitalSetting[3] = msg.SWAP16(frame.sd.DataWord);
                        cbxS4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS4.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2214:
                        ValueDigitalSetting[4] = msg.SWAP16(frame.sd.DataWord);
                        cbxS5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS5.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2215:
                        ValueDigitalSetting[5] = msg.SWAP16(frame.sd.DataWord);
                        cbxS6.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS6.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2216:
                        ValueDigitalSetting[6] = msg.SWAP16(frame.sd.DataWord);
                        cbxS7.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS7.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x2217:
                        ValueDigitalSetting[7] = msg.SWAP16(frame.sd.DataWord);
                        cbxS8.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS8.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    // 0x220A–0x220E are the indexes that SetIndex uses for family 9, and they map
                    // to outputs 1–5 in the same way as 0x2210–0x2214.
                    case 0x220A:
                        ValueDigitalSetting[0] = msg.SWAP16(frame.sd.DataWord);
                        cbxS1.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS1.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x220B:
                        ValueDigitalSetting[1] = msg.SWAP16(frame.sd.DataWord);
                        cbxS2.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS2.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x220C:
                        ValueDigitalSetting[2] = msg.SWAP16(frame.sd.DataWord);
                        cbxS3.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS3.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x220D:
                        ValueDigitalSetting[3] = msg.SWAP16(frame.sd.DataWord);
                        cbxS4.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS4.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    case 0x220E:
                        ValueDigitalSetting[4] = msg.SWAP16(frame.sd.DataWord);
                        cbxS5.SelectedIndex = (msg.SWAP16(frame.sd.DataWord) & 0xFF);
                        btS5.IsChecked = (((msg.SWAP16(frame.sd.DataWord) & 0x8000) == 0x8000));
                        break;
                    // In the subindex-1 dword, bits 16–19 drive the force toggles of outputs 1–4
                    // and bits 24–31 drive lamps 1–8. Example: 0x05010000 checks btForceS1 and
                    // lights lamps 1 and 3 green, and every other toggle and lamp is cleared.
                    case 0x60FE:
                        if (subIdx == 1)
                        {
                            UInt32 l = msg.SWAP32(frame.sd.DataDWord);
                            UInt32 bit = (l & 0x00010000) >> 16;
                            if (bit != 0)
                            {
                                btForceS1.IsChecked = true;
                            }
                            else
                            {
                                btForceS1.IsChecked = false;
                            }
                            bit = (l & 0x00020000) >> 17;
                            if (bit != 0)
                            {
                                btForceS2.IsChecked = true;
                            }
                            else
                            {
                                btForceS2.IsChecked = false;
                            }
                            bit = (l & 0x00040000) >> 18;
                            if (bit != 0)
                            {
                                btForceS3.IsChecked = true;
                            }
                            else
                            {
                                btForceS3.IsChecked = false;
                            }
                            bit = (l & 0x00080000) >> 19;
                            if (bit != 0)
                            {
                                btForceS4.IsChecked = true;
                            }
                            else
                            {
                                btForceS4.IsChecked = false;
                            }

                            bit = (l & 0x01000000) >> 24;
                            if (bit != 0)
                            {
                                clS1.Fill = ColBrushGreen;
                            }else
                            {
                                clS1.Fill = ColBrushRed;
                            }
                            bit = (l & 0x02000000) >> 25;
                            if (bit != 0)
                            {
                                clS2.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS2.Fill = ColBrushRed;
                            }
                            bit = (l & 0x04000000) >> 26;
                            if (bit != 0)
                            {
                                clS3.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS3.Fill = ColBrushRed;
                            }
                            bit = (l & 0x08000000) >> 27;
                            if (bit != 0)
                            {
                                clS4.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS4.Fill = ColBrushRed;
                            }
                            bit = (l & 0x10000000) >> 28;
                            if (bit != 0)
                            {
                                clS5.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS5.Fill = ColBrushRed;
                            }
                            bit = (l & 0x20000000) >> 29;
                            if (bit != 0)
                            {
                                clS6.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS6.Fill = ColBrushRed;
                            }
                            bit = (l & 0x40000000) >> 30;
                            if (bit != 0)
                            {
                                clS7.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS7.Fill = ColBrushRed;
                            }
                            bit = (l & 0x80000000) >> 31;
                            if (bit != 0)
                            {
                                clS8.Fill = ColBrushGreen;
                            }
                            else
                            {
                                clS8.Fill = ColBrushRed;
                            }
                            break;
                        }//end subIndex
                        else if (subIdx == 2)
                        {
                            // Acted on only during the init phase. Bits 16–23 equal to 0xFF or
                            // 0x7F tick chkForceEn. Because Init_Panel is still true at that
                            // point, the checkbox handlers don't write. Example: 0x7F0000 gives
                            // 0x7F, so the box is checked.
                            if (Init_Panel == false) return;
                            UInt32 l = msg.SWAP32(frame.sd.DataDWord);
                            UInt32 bit = (l & 0x00FF0000) >> 16;
                            if ((bit == 0xFF) || (bit == 0x7F))
                            {
                                chkForceEn.IsChecked = true;
                            }
                            else
                            {
                                chkForceEn.IsChecked = false;
                            }
                            // Ends the init phase, so later force changes in the UI are written to
                            // the drive.
                            Init_Panel = false;
                        }//end subIndex
                        break;
                }//end switch             
            }//end ProtocolCtrl             
        }

        /// <summary>
        /// Queues one read for each vectData entry, using the size that its length selects. The
        /// replies arrive later and in no guaranteed relation to this call, through AddtoQueue.
        /// </summary>
        private void ReadParameters()
        {
            for (int idx = 0; idx < vectData.Length; idx++)
            {
                if (vectData[idx].Lenght == 1)
                    msg.ReadSdoByte(vectData[idx].Index, vectData[idx].SubIdx);
                else if (vectData[idx].Lenght == 2)
                    msg.ReadSdoWord(vectData[idx].Index, vectData[idx].SubIdx);
                else if (vectData[idx].Lenght == 4)
                    msg.ReadSdoDWord(vectData[idx].Index, vectData[idx].SubIdx);
            }
        }

        public void StopCommandAndHidePanel()
        {
        }

        /// <summary>
        /// Queues all the reads again, so the controls refresh from the drive.
        /// </summary>
        public void ShowCmdPanel()
        {
            ReadParameters();
        }

        /// <summary>
        /// Holds msg.lockObj for the whole drain, so the queue isn't changed in the middle.
        /// CheckFrameUsb updates WPF controls, so this must run on the UI thread.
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

        /// <summary>
        /// The order matters here. The lists are filled first, behind the Flag_FillCmb guard.
        /// Init_Panel is set before any read is queued, so replies that set controls don't trigger
        /// force writes. SetIndex runs before ReadParameters so that the reads use the family's
        /// indexes. The timer starts last.
        /// </summary>
        public void EnterPanel()
        {

            FillCombobox();
            Init_Panel = true;
            IdxOffset = 0;
            if (nDrvFamily == 4)
            {
                // Example: nGemnAxis 1 gives an offset of 0x800. Only axes 0 and 1 get a label;
                // any other value leaves the previous label text in place.
                IdxOffset = (UInt16)(MainWindow.nGemnAxis * 0x800);
                lblAxis.Visibility = System.Windows.Visibility.Visible;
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
                lblAxis.Visibility = System.Windows.Visibility.Hidden;
            // Rows 1–8 of OutGrid hold outputs 1–8; a height of 24 shows a row and 0 hides it.
            // Visible outputs per family: 0 and 6 show 2; 8 shows 3; 1, 3, 4 and 5 show 4; 9 shows
            // 5; 2 shows 8; 7 shows none. Any other family keeps the row heights from before.
            int i;
            switch (nDrvFamily)
            {
                case 0:
                    for (i = 0; i < 2; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 2; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 8:
                    for (i = 0; i < 3; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 3; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 1:
                case 3:
                    for (i = 0; i < 4; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 4; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 2:
                    for (i = 0; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    break;
                case 4:
                case 5:
                    for (i = 0; i < 4; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 4; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 6:
                    for (i = 0; i < 2; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 2; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 7:
                    for (i = 0; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
                case 9:
                    for (i = 0; i < 5; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(24);
                    for (i = 5; i < 8; i++)
                        OutGrid.RowDefinitions[i + 1].Height = new GridLength(0);
                    break;
            }
            // Must come before ReadParameters, which reads the indexes that SetIndex stores in
            // vectData.
            SetIndex();
            isActive = true;
            ReadParameters();
            EnableTimer();
        }

        /// <summary>
        /// Stops the polling and reports the panel as inactive. The queues in msg are not cleared
        /// here.
        /// </summary>
        public void ExitPanel()
        {
            isActive = false;
            DisableTimer();
        }

        public Boolean isPanelActive()
        {
            return isActive;
        }

        /// <summary>
        /// Masks the axis offset out first and then compares against every vectData entry,
        /// including the 0x60FE entries. Example: with offset 0x800, index 0x2A11 becomes 0x2211
        /// and is listed.
        /// </summary>
        public Boolean isObjectListed(UInt16 index)
        {
            index &= (UInt16)~IdxOffset;
            for (int idx = 0; idx < vectData.Length; idx++)
            {
                if (index == vectData[idx].Index)
                    return true;
            }
            return false;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        /// <summary>
        /// Only stores the value. It takes effect at the next EnterPanel.
        /// </summary>
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }

        /// <summary>
        /// Family 9 uses 0x220A–0x220E for outputs 1–5 and index 0 for outputs 6–8; every other
        /// family uses 0x2210–0x2217. Because vectData persists between entries, the else branch
        /// restores these indexes after family 9 was used.
        /// </summary>
        public void SetIndex()
        {
            if (nDrvFamily==9)
            {
                vectData[0].Index = 0x220A;
                vectData[1].Index = 0x220B;
                vectData[2].Index = 0x220C;
                vectData[3].Index = 0x220D;
                vectData[4].Index = 0x220E;
                vectData[5].Index = 0x0000;
                vectData[6].Index = 0x0000;
                vectData[7].Index = 0x0000;
            }
            else
            {
                vectData[0].Index = 0x2210;
                vectData[1].Index = 0x2211;
                vectData[2].Index = 0x2212;
                vectData[3].Index = 0x2213;
                vectData[4].Index = 0x2214;
                vectData[5].Index = 0x2215;
                vectData[6].Index = 0x2216;
                vectData[7].Index = 0x2217;
            }
        }

        /// <summary>
        /// Families 0, 1, 4, 5 and 8 get the 12 names from L7NH; every other family, including
        /// unknown values, gets 24 names from L7P. Array.Copy throws ArgumentException if the
        /// source array holds fewer than that count. All eight comboboxes receive the same list.
        /// </summary>
        private void FillCombobox()
        {
            Flag_FillCmb = false;
            ClearComboBoxItems();
            switch (nDrvFamily)
            {
                case 0:
                case 1:
                case 4:
                case 5:
                case 8:
                    Digital_Output = new string[12];
                    Array.Copy(Drive_Output.L7NH, Digital_Output, 12);
                    break;
                case 2:
                case 3:
                case 6:
                case 7:
                case 9:
                default:
                    Digital_Output = new string[24];
                    Array.Copy(Drive_Output.L7P, Digital_Output, 24);
                    break;
            }
            foreach (var item in Digital_Output)
            {
                cbxS1.Items.Add(item);
                cbxS2.Items.Add(item);
                cbxS3.Items.Add(item);
                cbxS4.Items.Add(item);
                cbxS5.Items.Add(item);
                cbxS6.Items.Add(item);
                cbxS7.Items.Add(item);
                cbxS8.Items.Add(item);
            }
            Flag_FillCmb = true;
        }

        /// <summary>
        /// Clearing the items of a combobox that has a selection resets SelectedIndex to -1 and
        /// raises SelectionChanged. That is why FillCombobox clears Flag_FillCmb before calling
        /// this.
        /// </summary>
        private void ClearComboBoxItems()
        {
            cbxS1.Items.Clear();
            cbxS2.Items.Clear();
            cbxS3.Items.Clear();
            cbxS4.Items.Clear();
            cbxS5.Items.Clear();
            cbxS6.Items.Clear();
            cbxS7.Items.Clear();
            cbxS8.Items.Clear();
        }
    }
}
