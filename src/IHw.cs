/*
 * Declares a device link: open or close it, queue FRAMEUSB frames to send, take received ones, run
 * the device exchange, and read or reset debug messages.
 */
using System;

namespace SelsaVan
{
    interface IHw
    {
        bool OpenConnection();
        void CloseConnection();
        void ReadAndWriteToDevice();

        FRAMEUSB GetFrameFromQueueToRcv();
        void AddQueueFrameToSend(FRAMEUSB fr);

        string GetMessageDebug();
        int nMsgDebug();
        void ResetMsgDebug();

        UInt16 nCountRcvQueue();
        void CleanQueues();

        bool isOpenConnection();
        void SetDebug(bool val);

    }
}
