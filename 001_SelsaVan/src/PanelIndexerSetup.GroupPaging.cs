/*
 * Pages the panel through groups of eight indexes, moving the group's start by 8 per button press.
 * With a connection, it clears the current data, gives every element of each of the eight
 * IndexData arrays its index (start plus 0 to 7), updates the label and index numbers, then reads
 * the parameters again. Without a connection, it moves the start, updates the label and numbers,
 * calls a direction-specific save method and then SetIndexParameter.
 */
using System;
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
	public partial class PanelIndexerSetup : UserControl, IPanel
	{
        private void btNextIndex_Click(object sender, RoutedEventArgs e)
		{
			if (CommManager.IsConnection)
			{
                // Forward paging runs only while the start is below 12600, so from 12592 one press
                // reaches 12600 and later presses do nothing.
                if (nStartIndexVect < 12600)
                {
                    // The current data is cleared before the start moves, so ReadParameters fills
                    // the new group from empty.
                    ClearCurrentData();
                    nStartIndexVect += 8;

                    // Array k gets start+k in every slot; for example, a start of 12552 gives
                    // 12552 through 12559.
                    for (int i = 0; i < IndexData0.Length; i++)
                    {
                        IndexData0[i].Index = nStartIndexVect;
                        IndexData1[i].Index = (ushort)(nStartIndexVect + 1);
                        IndexData2[i].Index = (ushort)(nStartIndexVect + 2);
                        IndexData3[i].Index = (ushort)(nStartIndexVect + 3);
                        IndexData4[i].Index = (ushort)(nStartIndexVect + 4);
                        IndexData5[i].Index = (ushort)(nStartIndexVect + 5);
                        IndexData6[i].Index = (ushort)(nStartIndexVect + 6);
                        IndexData7[i].Index = (ushort)(nStartIndexVect + 7);
                    }

                    SetLabelIndex(nStartIndexVect);

                    SetIndexNumber();

                    // This runs only after the labels and index numbers show the new group.
                    ReadParameters();
                }
			}
			else
			{
                // The offline path uses the same bound but saves instead of reading.
                if (nStartIndexVect < 12600)
                {
                    nStartIndexVect += 8;

                    // luu thong so
                    SetLabelIndex(nStartIndexVect);

                    SetIndexNumber();

                    // The save runs after the start has already moved and before
                    // SetIndexParameter.
                    SaveIndexParameterNext();
                    SetIndexParameter();
                }
            }
		}

		private void btPrevIndex_Click(object sender, RoutedEventArgs e)
		{
			if (CommManager.IsConnection)
			{
                // Backward paging stops at 12544, so from 12552 one press reaches 12544, the
                // lowest start.
                if (nStartIndexVect > 12544)
                {
                    ClearCurrentData();
                    nStartIndexVect -= 8;

                    for (int i = 0; i < IndexData0.Length; i++)
                    {
                        IndexData0[i].Index = nStartIndexVect;
                        IndexData1[i].Index = (ushort)(nStartIndexVect + 1);
                        IndexData2[i].Index = (ushort)(nStartIndexVect + 2);
                        IndexData3[i].Index = (ushort)(nStartIndexVect + 3);
                        IndexData4[i].Index = (ushort)(nStartIndexVect + 4);
                        IndexData5[i].Index = (ushort)(nStartIndexVect + 5);
                        IndexData6[i].Index = (ushort)(nStartIndexVect + 6);
                        IndexData7[i].Index = (ushort)(nStartIndexVect + 7);
                    }
                    
                    SetLabelIndex(nStartIndexVect);

                    SetIndexNumber();

                    ReadParameters();
                }
			}
			else
			{
                if (nStartIndexVect > 12544)
                {
                    nStartIndexVect -= 8;

                    // luu thong so
                    SetLabelIndex(nStartIndexVect);

                    SetIndexNumber();

                    // This is the backward counterpart of SaveIndexParameterNext, called at the
                    // same point in the sequence.
                    SaveIndexParameterPre();
                    SetIndexParameter();
                }
            }
		}
	}
}
