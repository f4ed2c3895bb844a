using System;
using System.Linq;

namespace SelsaVan
{
    /// <summary>
    /// In case of all control panels -  when you create one as either a button or some other widget on
    /// a control panel - you will be able to either click an event or call a method for these 
    /// types control panels. All control panels that can be called from the main panel will need to
    /// be derived from this interface.
    /// </summary>
    public interface IPanel
    {
        // return value should be a type FRAMEUSB
        // this is the main interface getting  frames from the UI... it can be pulled the main panel...
        // or by any timer in secondary widget control panels

        FRAMEUSB DeQueueData();
        // This sub-procedure is used to add a frame from a control panel to the main queue
        // for processing by the parent panel

        void AddtoQueue(FRAMEUSB fr);

        void ClearQueue();
        /// <summary>
        /// Reports how many frames the panel still has queued for the main panel to send.
        /// </summary>
        int GetNumberSendFrame();
        void StopCommandAndHidePanel();
        void ShowCmdPanel();
        void EnterPanel();
        void ExitPanel();
        /// <summary>
        /// Each received frame is passed to the active panel, which picks out the replies it is
        /// waiting for.
        /// </summary>
        void CheckFrameUsb(FRAMEUSB frame);
        Boolean isPanelActive();
        /// <summary>
        /// Lets the main panel route a reply by its object index to the panel that uses that
        /// object.
        /// </summary>
        Boolean isObjectListed(UInt16 index);
        void SetDriveFamily(UInt16 drvType);
        void SetDriveAxis(UInt16 numAxis, string Axis);
        void SetVisiableForDrive();
    }
}
