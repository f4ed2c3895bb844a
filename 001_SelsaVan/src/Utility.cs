/*
 * A panel that shows no data and instead issues one-shot drive commands: save to non-volatile
 * memory, parameter restore, alarm reset, software reset and emergency stop. Each command is
 * written through its BaseProtocol instance, which queues the frames. The connection timer pulls
 * them through DeQueueData and hands received frames back through AddtoQueue. GridItemShow is a
 * separate helper for enabling and hiding ranges of grid rows.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Controls;

namespace SelsaVan
{
    public class Utility : UserControl, IPanel
    {
        /// <summary>
        /// Holds the object index and sub-index last used by a command; isObjectListed matches
        /// replies against this index.
        /// </summary>
        private struct _OBJECT_TUNINNG_
        {
            public UInt16 Index;
            public byte SubIdx;
            public UInt16 Length;
        };

        private _OBJECT_TUNINNG_ vectData = new _OBJECT_TUNINNG_();
        private Boolean isActive;
        private uint[] ValueDigitalSetting = new uint[16];
        private BaseProtocol msg = new BaseProtocol();
        private UInt16 nDrvFamily = 0;
        private String AlarmCode;
        private String MsgAlm;
        private Boolean isAlarmIssued = false;
        private Boolean ResetAlmIsEnabled = false;

        public Utility()
        {
            vectData.Index    = 0x0;
            vectData.SubIdx   = 0;
            vectData.Length   = 0;
        }
        /// <summary>
        /// Enables or disables the children in the rows after nIndexOfStartRow through
        /// nIndexOfEndRow. It sets the heights of rows nIndexOfStartRow through nIndexOfEndRow to
        /// 24 or 0. For example, start 2 and end 4 toggles children in rows 3 and 4 and sizes rows
        /// 2 to 4.
        /// </summary>
        public void GridItemShow(Boolean isShow, Grid grid, int nIndexOfStartRow, int nIndexOfEndRow,Boolean isVisible)
        {
            var controls = from e in grid.Children.Cast<UIElement>()
                           where Grid.GetRow(e) > nIndexOfStartRow
                               && Grid.GetRow(e) <= nIndexOfEndRow
                           select e;

            foreach (UIElement e in controls)
                e.IsEnabled = isShow;


            for (int i = nIndexOfStartRow; i <= nIndexOfEndRow; i++)
            {
                if (isVisible)
                    grid.RowDefinitions[i].Height = new GridLength(24);
                else
                    grid.RowDefinitions[i].Height = new GridLength(0);
            }

        }
        public void SAVE_TO_EEPROM()
        {
            vectData.Index  = 0x1010;
            vectData.SubIdx = 1;

            msg.FixedWriteSdoDWord(vectData.Index, vectData.SubIdx, 0x65766173);
        }

        /// <summary>
        /// The two restore commands do not update vectData, so replies to them are matched against
        /// whatever index was used before.
        /// </summary>
        public void RESTORE_PARAMETERS()
        {
            msg.FixedWriteSdoDWord(0x1011, 0x01, 0x64616F6C);
        }
        public void RESTORE_INDEX_PARAMETERS()
        {
            msg.FixedWriteSdoDWord(0x1011, 0x05, 0x64616F6C);
        }

        public void RESET_ALARM()
        {
            UInt16 ReVal = 0;

            // Family 19 pulses object 0x2022 from 1 back to 0. Other families set bit 0x0800 in
            // the current DriveStatus and then clear it again, for example 0x0001 writes 0x0801
            // and then 0x0001. The calling thread blocks for 500 ms between the two writes.
            if (nDrvFamily == 19)
            {
                vectData.Index  = 0x2022;
                vectData.SubIdx = 0;
                msg.WriteSdoWord(vectData.Index,vectData.SubIdx, 0x0001); 
                System.Threading.Thread.Sleep(500);
                msg.WriteSdoWord(vectData.Index, vectData.SubIdx, 0x0000);                 

            }
            else
            {
                vectData.Index = 0x211F;
                vectData.SubIdx = 0;

                ReVal = (UInt16)(ParserFile.DriveStatus | 0x0800);
                msg.WriteSdoWord(vectData.Index, vectData.SubIdx, ReVal);
                System.Threading.Thread.Sleep(500);
                ReVal = (UInt16)(ParserFile.DriveStatus & 0xF7FF);
                msg.WriteSdoWord(vectData.Index, vectData.SubIdx, ReVal);    
            }
        }
        public void SOFTWARE_RESET()
        {
            msg.SendCmdDriveMov(9, 0x01);
        }
        /// <summary>
        /// Pulses bit 0x0400 of DriveStatus the same way, for example 0x0001 writes 0x0401 and then
        /// 0x0001, with a 500 ms block between the writes.
        /// </summary>
        public void ESTOP_DRIVE()
        {
            UInt16 ReVal = 0;
            vectData.Index = 0x211F;
            vectData.SubIdx = 0;

            ReVal = (UInt16)(ParserFile.DriveStatus | 0x0400);
            msg.WriteSdoWord(vectData.Index, vectData.SubIdx, ReVal);
            System.Threading.Thread.Sleep(500);
            ReVal = (UInt16)(ParserFile.DriveStatus & 0xFBFF);
            msg.WriteSdoWord(vectData.Index, vectData.SubIdx, ReVal);                
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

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
        public bool isObjectListed(UInt16 index)
        {
	        if(index == vectData.Index)
		        return true;
	        else
                return false;
        }
        public void SetDriveFamily(UInt16 drvType)
        {
            nDrvFamily = drvType;
        }
        public void SetDriveAxis(UInt16 numAxis,String Axis)
        {
        }
        /// <summary>
        /// Returns true whether or not EnterPanel or ExitPanel was called, so any caller treats
        /// this panel as active.
        /// </summary>
        public Boolean isPanelActive()
        {
            return true;
        }
        public void SetKillWindow(Boolean value)
        {
        }
        public void SetVisiableForDrive()
        {
        }
    }
}
