/*
 * Declares a UI panel with its own FRAMEUSB queue that checks incoming frames, shows or hides
 * itself, and reports listed object indices and drive family.
 */
using System;

namespace SelsaVan
{
    public interface IPanel
    {

        FRAMEUSB DeQueueData();
        void AddtoQueue(FRAMEUSB fr);
        void ClearQueue();
        int GetNumberSendFrame();

        void StopCommandAndHidePanel();
        void ShowCmdPanel();

        void EnterPanel();
        void ExitPanel();
        void CheckFrameUsb(FRAMEUSB frame);

        bool isPanelActive();
        bool isObjectListed(UInt16 index);
        void SetDriveFamily(UInt16 drvType);
    }
}
