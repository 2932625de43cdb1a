/*
 * Sends one-shot drive utility commands: save to EEPROM, restore parameters, reset alarm, software
 * reset and emergency stop. Each one is an SDO write or a drive command sent through this class's
 * own BaseProtocol instance. The IPanel members either pass straight through to msg or have empty
 * bodies, so incoming frames are never decoded. vectData holds the object index last set by one of
 * the commands, and isObjectListed matches only that index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public class Utility : UserControl, IPanel
    {
        struct _OBJECT_TUNINNG_
        {
            public ushort Index;
            public byte SubIdx;
            public ushort Length;
        };
        /// <summary>
        /// Starts with index 0. SAVE_TO_EEPROM, RESET_ALARM and ESTOP_DRIVE update it;
        /// RESTORE_PARAMETERS and SOFTWARE_RESET do not.
        /// </summary>
        _OBJECT_TUNINNG_ vectData = new _OBJECT_TUNINNG_();
        
        private bool isActive;
        private string AlarmCode;
        private string MsgAlm;
        private BaseProtocol msg = new BaseProtocol();
        private uint[] ValueDigitalSetting = new uint[16];
        private ushort nDrvFamily = 0;
        private bool isAlarmIssued = false;
        private bool ResetAlmIsEnabled = false;

        public Utility()
        {
			vectData.Index = 0;
			vectData.SubIdx = 0;
			vectData.Length = 0;
        }

        /// <summary>
        /// Affects only children whose row is strictly greater than nIndexOfStartRow and at most
        /// nIndexOfEndRow; for example, start 2 and end 4 affects rows 3 and 4. It changes
        /// IsEnabled only, not visibility.
        /// </summary>
        public void GridItemShow(bool isShow, Grid grid, int nIndexOfStartRow, int nIndexOfEndRow)
        {
            IEnumerable<UIElement> children = grid.Children.Cast<UIElement>().Where(e => Grid.GetRow(e) > nIndexOfStartRow && Grid.GetRow(e) <= nIndexOfEndRow);
            foreach (UIElement child in children)
                child.IsEnabled = isShow;
        }

        public void SAVE_TO_EEPROM()
        {
            vectData.Index = 0x1010;
            vectData.SubIdx = 0x01;
            msg.WriteSdoDWord(vectData.Index, vectData.SubIdx, 0x65766173);
        }

        public void RESTORE_PARAMETERS()
        {
            msg.WriteSdoDWord(0x1011, 0x01, 0x64616F6C);
        }

        /// <summary>
        /// Sets 0x0800 in 0x211F, blocks the calling thread for 500 ms, and then writes 0 so the
        /// value does not stay set.
        /// </summary>
        public void RESET_ALARM()
        {
            vectData.Index = 0x211F;
            vectData.SubIdx = 0x00;
            msg.WriteSdoWord(vectData.Index, vectData.SubIdx, 0x0800);
			System.Threading.Thread.Sleep(500);
            msg.WriteSdoWord(vectData.Index, vectData.SubIdx, 0x0000);
        }

        public void SOFTWARE_RESET()
        {
            msg.SendCmdDriveMov(0x0009, 0x0001);
        }
		
        /// <summary>
        /// Writes 0x0400 to the same object 0x211F as RESET_ALARM; no clearing write follows.
        /// </summary>
        public void ESTOP_DRIVE()
        {
			vectData.Index = 0x211F;
            vectData.SubIdx = 0x00;
            msg.WriteSdoWord(vectData.Index, vectData.SubIdx, 0x0400);
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        /// <summary>
        /// Unlike the phase correction panel, this only queues the frame and does not drain the
        /// receive queue.
        /// </summary>
        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
        {
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        private void ClearParameters()
        {
        }

        private void ReadParameters()
        {
        }

        public void StopCommandAndHidePanel()
        {
        
        }

        public void ShowCmdPanel()
        {

        }

        public void UpdateChartData()
        {

        }
        
        public void EnterPanel()
        {
            isActive = true;
        }

        public void ExitPanel()
        {
            isActive = false;
        }

        /// <summary>
        /// Matches only the index set by the most recent command; before any command runs, only
        /// index 0 matches.
        /// </summary>
        public bool isObjectListed(ushort index)
        {
            if (index == vectData.Index) return true;
            else return false;
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public bool isPanelActive()
        {
            return true;
        }
        
        public void SetKillWindow(bool value)
        {

        }
    }
}
