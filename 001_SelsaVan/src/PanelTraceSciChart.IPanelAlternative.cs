/*
 * Connects the trace chart panel to IPanel, passing queue calls to traceHandle and sorting
 * received frames by their ProtocolCtrl code and byte-swapped Index. Only continuous-trace frames
 * with code 4 or 8 change state: they write the packet number, item and X-axis offset mode into
 * ContinuousTip, and code 8 also writes four data bytes plus max and min. Entering and leaving the
 * panel both set the continuous and triggered trace modes to STOP.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Timers;
using System.Windows.Interop;
using System.Windows.Media.Media3D;

namespace SelsaVan
{
	public partial class PanelTraceSciChart : UserControl, IPanel
	{
		#region Public Method
		public FRAMEUSB DeQueueData()
		{
            return traceHandle.DeQueueData();
		}
        public void AddtoQueue(FRAMEUSB fr)
        {
            traceHandle.AddtoQueue(fr);
            // Drains the receive queue right after each frame is handed over.
            UpdateChartData();
        }
        public int GetNumberSendFrame()
        {
            return traceHandle.GetNumberSendFrame();
        }
		public void CheckFrameUsb (FRAMEUSB frame)
		{
			byte res = frame.sd.ProtocolCtrl;
			CtrlFuncCode ctrl;
			// The swapped Index is read as a CtrlFuncCode, which selects the case inside each
			// ProtocolCtrl branch.
			ctrl = (CtrlFuncCode)traceHandle.SWAP16(frame.sd.Index);
			if (res == (byte)7) // read an error from a data set000
			{

				switch (ctrl)
				{
					case CtrlFuncCode.ALARM_HISOTRY:

						break;
				}
			}
			else if (res == (byte)6) //write OK007
			{
				switch (ctrl)
				{
					case CtrlFuncCode.CONTINUOS:
						break;
				}
			}
			else if (res == (byte)1) //read byte single009
			{
			}
			else if (res == (byte)2) //read word single010
			{
			}
			else if (res == (byte)3) //read double word single011
			{
			}
			else if (res == (byte)4) //read n byte single012
			{
				switch (ctrl)
				{
					case CtrlFuncCode.CONTINUOS:
						{
							// DataWord packs three fields: bits 0-3 packet (0-15), bits 4-9 item
							// (0-63) and bits 10-11 offset mode (0-3). For example, 0x0523 gives
							// packet 3, item 18 and mode 1.
							ContinuousTip.packRcv = (byte)(frame.sd.DataWord & 0x0F);
							ContinuousTip.item = (byte)((frame.sd.DataWord & 0x3F0) >> 4);
							ContinuousTip.XaxisOffsetMode = (byte)((frame.sd.DataWord & 0xC00) >> 10);
						}
						break;
					case CtrlFuncCode.TRIGGERED:
						{
							{
								if (TriggeredTip.traceMode == (byte)TraceTriggered.REQUESTDATA)
								{
								}
							}
						}
						break;
				}
			}
			else if (res == (byte)5) //write n byte single013
			{
				switch (ctrl)
				{
					case CtrlFuncCode.CONTINUOSEOE:
						break;
					case CtrlFuncCode.TRIGGERED:
						break;

				}
			}
			else if (res == (byte)8) //trace packet j.1
			{
				switch (ctrl)
				{
					case CtrlFuncCode.CONTINUOS:
						{
							ContinuousTip.packRcv = (byte)(frame.sd.DataWord & 0x0F);
							ContinuousTip.item = (byte)((frame.sd.DataWord & 0x3F0) >> 4);
							ContinuousTip.XaxisOffsetMode = (byte)((frame.sd.DataWord & 0xC00) >> 10);
							// Each packet owns four bytes at packRcv*4, so packet 3 fills
							// buff[12..15]; packets 0-15 reach offsets up to 63. DataArray[0] is
							// not copied.
							ContinuousTip.buff[ContinuousTip.packRcv * 4 + 0] = frame.sd.DataArray[1];
							ContinuousTip.buff[ContinuousTip.packRcv * 4 + 1] = frame.sd.DataArray[2];
							ContinuousTip.buff[ContinuousTip.packRcv * 4 + 2] = frame.sd.DataArray[3];
							ContinuousTip.buff[ContinuousTip.packRcv * 4 + 3] = frame.sd.DataArray[4];
							ContinuousTip.max = frame.sd.DataArray[5];
							ContinuousTip.min = frame.sd.DataArray[6];
						}
						break;
					case CtrlFuncCode.CONTINUOSEOE:
						break;
					case CtrlFuncCode.TRIGGERED:
						break;
				}
			}
			else if (res == (byte)12) //trace multi packet j.1
			{
				switch (ctrl)
				{
					case CtrlFuncCode.CONTINUOSEOE:
						break;
					case CtrlFuncCode.TRIGGERED:
						break;
				}
			}
			else
			{
			}
		}
		public void StopCommandAndHidePanel()
		{

		}
        public void ShowCmdPanel()
        {
        }
		public void UpdateChartData ()
		{
            lock (traceHandle.lockObj)
            {
                while (traceHandle.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(traceHandle.queueRcvReq.DeToQueue());
                }
            }
		}

        public void EnterPanel()
        {
            // Sets up the chart, stops both trace modes, marks the panel active, then applies any
            // frames already received.
            geomTypeSetup();
            traceTypeIni();
            isActive = true;
            UpdateChartData();
        }

        public void ExitPanel()
        {
            // Both trace modes are put back to STOP before the panel is marked inactive.
            traceTypeIni();
            isActive = false;
        }

        private void traceTypeIni()
        {
            TriggeredTip.traceMode = (byte)TraceTriggered.STOP;
            ContinuousTip.traceMode = (byte)TraceContinuos.STOP;
        }

        public bool isPanelActive()
        {
            return isActive;
        }
        public bool isObjectListed (ushort index)
        {
            return false;
        }

        public void ClearQueue()
        {
            traceHandle.ClearQueue();
        }
        public void SetDriveFamily(ushort x)
        {
        }

        public void SetDriveAxis(ushort numAxis, string Axis)
        {
        }

		public void SetVisiableForDrive()
		{
		}
		#endregion
	}
}
