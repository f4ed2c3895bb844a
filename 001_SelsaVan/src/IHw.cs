using System;
using System.Linq;

using System.Management;
using System.Windows;

using System.Xml.XPath;
using Microsoft.Win32;


namespace SelsaVan
{
    /// <summary>
    /// This interface describes the functionality of our main hardware. Once instantiated by either a few buttons in our
    /// click evens on our control panels, or any timers called from our main and other control panels, you will 
    /// be able to access all of the functionality here...
    /// Note that this hardware is set up to be a wrapper. The actual
    /// underlying protocol for this object may or may not be USB. It may be CAN, Sceondary USB, or some other
    /// protocol. So when using this object in your application, it would be prudent to avoid referencing
    /// specific hardware items such as 'epOut' and 'epIn' that are specifically indigenous to just USB from
    /// this interface externally for the parent panel applications, since those won't work once the implementation is replaced
    /// with a different hardware protocol
    /// </summary>
    interface IHw
    {
        /// <summary>
        /// Opens the link to the drive and reports whether it succeeded. Callers are expected to
        /// check isOpenConnection before queueing frames.
        /// </summary>
        Boolean OpenConnection();
        void CloseConnection();
        /// <summary>
        /// Moves frames between the send and receive queues and the device. It is called from
        /// timers, so one call should not block.
        /// </summary>
        void ReadAndWriteToDevice();
        /// <summary>
        /// Frames travel as FRAMEUSB values through these queues. nCountRcvQueue tells how many
        /// received frames are waiting.
        /// </summary>
        FRAMEUSB GetFrameFromQueueToRcv();
        void AddQueueFrameToSend(FRAMEUSB fr);
        string GetMessageDebug();
        int nMsgDebug();
        void ResetMsgDebug();
        UInt16 nCountRcvQueue();
        /// <summary>
        /// Empties both queues. Frames still waiting are lost.
        /// </summary>
        void CleanQueues();
        Boolean isOpenConnection();
        void SetDebug(Boolean val);

    }

}
