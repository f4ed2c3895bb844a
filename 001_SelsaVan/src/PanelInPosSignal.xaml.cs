/*
 * Edits the in-position settings, two ranges and a time, held as strings in ObjectData.LEVEL_5. It
 * uses slots 30 to 32 when ObjectData.LEVEL_0[0] is "L7C" and slots 24 to 26 otherwise. EnterPanel
 * loads the text boxes from those slots, and each key handler writes back only when its box
 * reports a change. After every load or write, UpdateCollape checks whether the values still match
 * their defaults and raises evtUpdateCollapeData with the CollapseText summary strings.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows;

namespace SelsaVan
{
	/// <summary>
	/// Interaction logic for PanelInPosSignal.xaml
	/// </summary>
	public partial class PanelInPosSignal : UserControl
	{
		public event ReceiveCollapseGeneralDataHandler evtUpdateCollapeData;

		public PanelInPosSignal()
		{
			InitializeComponent();

			txtINPOS1Range.SetRangeWord(0, 0, 0, 60000);
			txtINPOS1Time.SetRangeWord(0, 0, 0, 1000);
			txtINPOS2Range.SetRangeWord(0, 0, 0, 60000);

		}

	

		/// <summary>
		/// The slot choice here must match the one used by the key handlers and ConfirmDefault, or
		/// a value would be edited in one slot and checked in another.
		/// </summary>
		private void ReadParameters()
		{
			// Read INPOS1 Range 
			if (ObjectData.LEVEL_0[0] == "L7C")
			{
				txtINPOS1Range.tb.Text = ObjectData.LEVEL_5[30];
				txtINPOS1Time.tb.Text = ObjectData.LEVEL_5[31];
				txtINPOS2Range.tb.Text = ObjectData.LEVEL_5[32];
			}
			else
			{
				txtINPOS1Range.tb.Text = ObjectData.LEVEL_5[24];
				txtINPOS1Time.tb.Text = ObjectData.LEVEL_5[25];
				txtINPOS2Range.tb.Text = ObjectData.LEVEL_5[26];
			}

			UpdateCollape();
		}

		public void EnterPanel()
		{
			ReadParameters();
		}

		public void ExitPanel()
		{

		}

	

			private void txtINPOS1Range_KeyDown(object sender, KeyEventArgs e)
			{
			if (txtINPOS1Range.IsChanged())
			{
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[30] = txtINPOS1Range.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[24] = txtINPOS1Range.tb.Text;
                }
                UpdateCollape();
			}
			}

			private void txtINPOS1Time_KeyDown(object sender, KeyEventArgs e)
			{
			if (txtINPOS1Time.IsChanged())
			{
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[31] = txtINPOS1Time.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[25] = txtINPOS1Time.tb.Text;
                }
                UpdateCollape();
			}
			}

			private void txtINPOS2Range_KeyDown(object sender, KeyEventArgs e)
			{
			if (txtINPOS2Range.IsChanged())
			{
                if (ObjectData.LEVEL_0[0] == "L7C")
                {
                    ObjectData.LEVEL_5[32] = txtINPOS2Range.tb.Text;
                }
                else
                {
                    ObjectData.LEVEL_5[26] = txtINPOS2Range.tb.Text;
                }
                UpdateCollape();
			}
			}

		private void UpdateCollape()
		{
			ConfirmDefault();

			// Raised only when there is a subscriber; it carries every CollapseText field, not
			// only the in-position one.
			if (evtUpdateCollapeData != null)
				evtUpdateCollapeData(new ReceiveGeneralDataEventArgs()
				{
					Rotate = CollapseText.txtRotate,
					GearRatio = CollapseText.txtGearRatio,
					EmgStop = CollapseText.txtEmgStop,
					EmgTorque = CollapseText.txtEmgTorque,
					BakeSignal = CollapseText.txtBakeSignal,
					TqLmTFunc = CollapseText.txtTqLmTFunc,
					POSSignal = CollapseText.txtPOSSignal,
					SPDSignal = CollapseText.txtSPDSignal

				});
		}

		private void ConfirmDefault()
		{
			// Bits 0x01, 0x02 and 0x04 mark the first range, the time and the second range as
			// differing from "100", "0" and "100".
			int bitFlag = 0;
			// Models not listed here leave bitFlag at 0 and so always get the default text.
			switch (ObjectData.LEVEL_0[0])
			{
				case "L7P":
				case "L7NH":
				case "PEGA":
				case "L7MMT":
				case "iX7NH":		
				case "PHOX":
			// Exact string comparison, so "100.0" counts as a user setting; slots "100", "5",
			// "100" set only 0x02 and give "User Setting".
			if (ObjectData.LEVEL_5[24] == "100")
			{
					bitFlag &= ~0x01;
			}
			else 
			{
					bitFlag |= 0x01;
			}

			if (ObjectData.LEVEL_5[25] == "0")
			{
				bitFlag &= ~0x02;
			}
			else 
			{
				bitFlag |= 0x02;
			}

			if (ObjectData.LEVEL_5[26] == "100")
			{
				bitFlag &= ~0x04;
			}
			else 
			{
				bitFlag |= 0x04;
			}
		
				break;
				
				case "L7C":
			if (ObjectData.LEVEL_5[30] == "100")
			{
				bitFlag &= ~0x01;
			}
			else 
			{
                bitFlag |= 0x01;
			}

			if (ObjectData.LEVEL_5[31] == "0")
			{
				bitFlag &= ~0x02;
			}
			else 
			{
				bitFlag |= 0x02;
			}

			if (ObjectData.LEVEL_5[32] == "100")
			{
				bitFlag &= ~0x04;
			}
			else 
			{
				bitFlag |= 0x04;
			}
		
				break;
				
				default:
				break;
			}	

			// Any set bit selects the user-setting text; the Korean strings are used only when
			// ParserFile.Culture is ko-KR.
			if (bitFlag != 0)
			{
				if (ParserFile.Culture == "ko-KR")
					CollapseText.txtPOSSignal = "사용자 설정";
				else
					CollapseText.txtPOSSignal = "User Setting";
			}
			else
			{
				if (ParserFile.Culture == "ko-KR")
					CollapseText.txtPOSSignal = "초기값";
				else
					CollapseText.txtPOSSignal = "Default";
			}
		}

	}
}
