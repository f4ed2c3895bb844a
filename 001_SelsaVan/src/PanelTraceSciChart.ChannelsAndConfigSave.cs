/*
 * Fills four per-channel monitor-object drop-downs from an object dictionary, filtered by drive
 * family. It lets the user bind a chosen object to the last entry of each channel list, and turns
 * those bindings into a monitor-configuration frame queued for sending. The bound object lives
 * only in the channel item's label text: the OK handlers write a 16-character label followed by a
 * bracketed "index:sub" head. SendMonObjectCFG then reads the hex index and subindex back from
 * fixed character offsets, so the label format and the parser must change together. The same panel
 * settings are saved as "key : value" lines in a .lsmcfg file under a ChartConfig folder in the
 * current directory, or as two named registry sets.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Abt.Controls.SciChart;

using Utility;
using Utility.ModifyRegistry;
using Abt.Controls.SciChart.Visuals;

using Abt.Controls.SciChart.Model.DataSeries;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelTraceSciChart.xaml
    /// </summary>
	public partial class PanelTraceSciChart : System.Windows.Controls.UserControl, IPanel
	{
        /// <summary>
        /// Rebuilds the four monitor-object lists from the supplied dictionary entries and leaves
        /// them holding identical entries. nDrvFamily picks which index prefixes are accepted.
        /// Every family accepts 0x6 and 0x26. Families 4, 13 and 17 add 0x2E. Families 14 and 18
        /// add 0x2E, 0x7 and 0x36. Family 15 adds those plus 0x3E.
        /// </summary>
        public void RefreshDbase(ObjectIndx[] objList)
        {
            // Clearing first makes each call replace the lists rather than append, and drops any
            // selection in them. Saved monitor indices therefore point at different objects if the
            // lists are refilled with another family.
            cbxCiA402Mon1.Items.Clear();
            cbxCiA402Mon2.Items.Clear();
            cbxCiA402Mon3.Items.Clear();
            cbxCiA402Mon4.Items.Clear();

            // Only the accepted prefix set differs between the cases; the per-object handling is
            // repeated in each, so a change to the entry format must be made in all four.
            switch (nDrvFamily)
            {
                case 4:
                case 13:
                case 17:
                    // An empty objList leaves all four lists empty.
                    for (int i = 0; i < objList.Length; i++)
                    {
                        // Replaces the first character of Index with '0' and writes it back into
                        // the caller's array, so this call changes the array, and the prefix tests
                        // run on the rewritten text. Index must be at least one character long, or
                        // Substring(1) throws. StartsWith is case-sensitive, so a lowercase "0x2e"
                        // would not match.
                        objList[i].Index = "0" + objList[i].Index.Substring(1);
                        if (objList[i].Index.StartsWith("0x6") || objList[i].Index.StartsWith("0x26") || objList[i].Index.StartsWith("0x2E"))
                        {
                            // Objects with sub-items get one entry per sub-item; objects without
                            // get a single entry with subindex 00.
                            if (objList[i].nSubItems > 0)
                            {
                                // Starts at 1, so subObject[0] is never listed, and stops before
                                // nSubItems, so subObject needs at least nSubItems elements.
                                for (int j = 1; j < objList[i].nSubItems; j++)
                                {
                                    // The entry is Index, ':', SubIdx padded to two digits, then
                                    // the object name in parentheses followed by the sub-item
                                    // name. For a six-character Index "0x6064" and SubIdx "1", the
                                    // first nine characters are "0x6064:01", which is exactly what
                                    // the OK handlers copy into the channel label.
                                    cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                }
                            }
                            else
                            {
                                // Same nine-character head as the sub-item form for a
                                // six-character Index, for example "0x6064:00".
                                cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                            }
                        }
                    }
                    break;
                // Families 14 and 18 also accept 0x7 and 0x36 indices; the rest of the body
                // matches the case above.
                case 14:
                case 18:
                    for (int i = 0; i < objList.Length; i++)
                    {
                        objList[i].Index = "0" + objList[i].Index.Substring(1);
                        if (objList[i].Index.StartsWith("0x6") || objList[i].Index.StartsWith("0x26") || objList[i].Index.StartsWith("0x2E") || objList[i].Index.StartsWith("0x7") || objList[i].Index.StartsWith("0x36"))
                        {
                            if (objList[i].nSubItems > 0)
                            {
                                for (int j = 1; j < objList[i].nSubItems; j++)
                                {
                                    cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                }
                            }
                            else
                            {
                                cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                            }
                        }
                    }
                    break;
                // Family 15 accepts the widest set: the families 14 and 18 set plus 0x3E.
                case 15:
                    for (int i = 0; i < objList.Length; i++)
                    {
                        objList[i].Index = "0" + objList[i].Index.Substring(1);
                        if (objList[i].Index.StartsWith("0x6") || objList[i].Index.StartsWith("0x26") || objList[i].Index.StartsWith("0x2E") || objList[i].Index.StartsWith("0x7") || objList[i].Index.StartsWith("0x36") || objList[i].Index.StartsWith("0x3E"))
                        {
                            if (objList[i].nSubItems > 0)
                            {
                                for (int j = 1; j < objList[i].nSubItems; j++)
                                {
                                    cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                }
                            }
                            else
                            {
                                cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                            }
                        }
                    }
                    break;
                // Any family value not listed above, including unknown ones, accepts only 0x6 and
                // 0x26 indices.
                default:
                    for (int i = 0; i < objList.Length; i++)
                    {
                        objList[i].Index = "0" + objList[i].Index.Substring(1);
                        if (objList[i].Index.StartsWith("0x6") || objList[i].Index.StartsWith("0x26"))
                        {
                            if (objList[i].nSubItems > 0)
                            {
                                for (int j = 1; j < objList[i].nSubItems; j++)
                                {
                                    cbxCiA402Mon1.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon2.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon3.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                    cbxCiA402Mon4.Items.Add(objList[i].Index + ":" + objList[i].subObject[j].SubIdx.PadLeft(2, '0') + " (" + objList[i].Name + ")" + objList[i].subObject[j].Name);
                                }
                            }
                            else
                            {
                                cbxCiA402Mon1.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon2.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon3.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                                cbxCiA402Mon4.Items.Add(objList[i].Index + ":00 " + objList[i].Name);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the monitor-object list and its OK button only while the last channel entry is
        /// selected, the one entry that can be bound to an object. Hidden, unlike Collapsed, keeps
        /// their layout space so the row does not shift. On an empty list, SelectedIndex -1 equals
        /// Count - 1, so the controls are shown.
        /// </summary>
        private void cbxChan1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The OK handler sets SelectedIndex to -1 and back, which runs this handler twice,
            // briefly hiding the controls before they reappear.
            if (cbxChan1.SelectedIndex == cbxChan1.Items.Count - 1)
            {
                cbxCiA402Mon1.Visibility = Visibility.Visible;
                btOK1.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon1.Visibility = Visibility.Hidden;
                btOK1.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Same as the channel 1 handler, for channel 2's list, monitor list and OK button.
        /// </summary>
        private void cbxChan2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan2.SelectedIndex == cbxChan2.Items.Count - 1)
            {
                cbxCiA402Mon2.Visibility = Visibility.Visible;
                btOK2.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon2.Visibility = Visibility.Hidden;
                btOK2.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Same as the channel 1 handler, for channel 3.
        /// </summary>
        private void cbxChan3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan3.SelectedIndex == cbxChan3.Items.Count - 1)
            {
                cbxCiA402Mon3.Visibility = Visibility.Visible;
                btOK3.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon3.Visibility = Visibility.Hidden;
                btOK3.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Same as the channel 1 handler, for channel 4.
        /// </summary>
        private void cbxChan4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbxChan4.SelectedIndex == cbxChan4.Items.Count - 1)
            {
                cbxCiA402Mon4.Visibility = Visibility.Visible;
                btOK4.Visibility = Visibility.Visible;
            }
            else
            {
                cbxCiA402Mon4.Visibility = Visibility.Hidden;
                btOK4.Visibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// Binds the selected monitor object to channel 1's selected entry by rewriting that
        /// entry's label, then copies the label to the matching trigger-source entry. It does
        /// nothing while no monitor object is picked.
        /// </summary>
        private void btOK1_Click(object sender, RoutedEventArgs e)
        {
            //change item name + selected monitor object
            if (cbxCiA402Mon1.SelectedIndex == -1)
                return;
            // Keeps the first 16 characters of the current label and appends the first nine of the
            // monitor entry in brackets. Cutting back to 16 drops a bracket added by an earlier
            // press, so pressing again replaces the binding instead of stacking it. Example: 16
            // characters plus "[0x6064:01]" gives 27 characters, with "6064" at offsets 19 to 22
            // and "01" at 24 to 25, where SendMonObjectCFG reads them. The channel text must have
            // at least 16 characters and the monitor text at least nine, or Substring throws.
            string strNewItem = cbxChan1.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon1.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan1.Items[cbxChan1.SelectedIndex]).Text = strNewItem;
            // Clearing and restoring the selection around Items.Refresh makes the closed combo box
            // show the changed text of its selected item.
            int index = cbxChan1.SelectedIndex;
            cbxChan1.SelectedIndex = -1;
            cbxChan1.Items.Refresh();
            // The index must be restored before the trigger-source update, because that update
            // uses SelectedIndex to find its entry.
            cbxChan1.SelectedIndex = index;

            ((ComboboxItem)cbxTriggerSource.Items[cbxChan1.SelectedIndex]).Text = strNewItem;
            // Redraws the trigger-source list so the renamed entry shows. Channel 1's entry there
            // has the same index as in cbxChan1; channels 2, 3 and 4 use offsets 1, 2 and 3.
            cbxTriggerSource.Items.Refresh();
        }
        /// <summary>
        /// Same as btOK1_Click for channel 2; its trigger-source entry sits one place after
        /// cbxChan2's selected index.
        /// </summary>
        private void btOK2_Click(object sender, RoutedEventArgs e)
        {
            //change item name + selected monitor object
            if (cbxCiA402Mon2.SelectedIndex == -1)
                return;
            string strNewItem = cbxChan2.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon2.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan2.Items[cbxChan2.SelectedIndex]).Text = strNewItem;
            int index = cbxChan2.SelectedIndex;
            cbxChan2.SelectedIndex = -1;
            cbxChan2.Items.Refresh();
            cbxChan2.SelectedIndex = index;

            ((ComboboxItem)cbxTriggerSource.Items[cbxChan2.SelectedIndex+1]).Text = strNewItem;
            cbxTriggerSource.Items.Refresh();
        }
        /// <summary>
        /// Same as btOK1_Click for channel 3; its trigger-source entry sits two places after
        /// cbxChan3's selected index.
        /// </summary>
        private void btOK3_Click(object sender, RoutedEventArgs e)
        {
            //change item name + selected monitor object
            if (cbxCiA402Mon3.SelectedIndex == -1)
                return;
            string strNewItem = cbxChan3.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon3.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan3.Items[cbxChan3.SelectedIndex]).Text = strNewItem;
            int index = cbxChan3.SelectedIndex;
            cbxChan3.SelectedIndex = -1;
            cbxChan3.Items.Refresh();
            cbxChan3.SelectedIndex = index;

            ((ComboboxItem)cbxTriggerSource.Items[cbxChan3.SelectedIndex+2]).Text = strNewItem;
            cbxTriggerSource.Items.Refresh();
        }
        /// <summary>
        /// Same as btOK1_Click for channel 4; its trigger-source entry sits three places after
        /// cbxChan4's selected index.
        /// </summary>
        private void btOK4_Click(object sender, RoutedEventArgs e)
        {
            //change item name + selected monitor object
            if (cbxCiA402Mon4.SelectedIndex == -1)
                return;
            string strNewItem = cbxChan4.SelectedItem.ToString().Substring(0, 16) + "[" + cbxCiA402Mon4.SelectedItem.ToString().Substring(0, 9) + "]";
            ((ComboboxItem)cbxChan4.Items[cbxChan4.SelectedIndex]).Text = strNewItem;
            int index = cbxChan4.SelectedIndex;
            cbxChan4.SelectedIndex = -1;
            cbxChan4.Items.Refresh();
            cbxChan4.SelectedIndex = index;

            ((ComboboxItem)cbxTriggerSource.Items[cbxChan4.SelectedIndex+3]).Text = strNewItem;
            cbxTriggerSource.Items.Refresh();
        }
        /// <summary>
        /// Builds a USB frame with command 2, function code 104 and control 2 that names the object
        /// monitored on each of the four channels, then hands it to msg.queueSendReq.
        /// ParserFile.isSystemServo chooses whether the SysmonOBJ or the monOBJ part of the frame
        /// is filled. The per-channel logic is the same in both branches, so a change to one must
        /// be mirrored in the other.
        /// </summary>
        private void SendMonObjectCFG()
        {
            FRAMEUSB value = new FRAMEUSB();
            value.CmdUsb = 2;
            if (ParserFile.isSystemServo)
            {
                value.SysmonOBJ.FunCode = 104;
                value.SysmonOBJ.Control = 2;
                // A channel carries an object only when one of the last four entries of its list
                // is selected and its label is longer than the bare 16 characters, meaning an OK
                // press has appended a bracket. Otherwise its index and subindex are sent as 0.
                if ((cbxChan1.SelectedIndex >= cbxChan1.Items.Count - 4)
                    && (cbxChan1.SelectedItem.ToString().Length > 16))
                {
                    // Offset 17 is the first character of the bracketed text, so offsets 19 to 22
                    // are the four characters after the index's first two, parsed as hex. Offsets
                    // 24 to 25 are the two subindex digits, parsed as a decimal byte. A label
                    // shorter than 26 characters, or non-digit text at those places, throws, and
                    // this method does not catch it.
                    string strTemp = cbxChan1.SelectedItem.ToString().Substring(19, 4);
                    value.SysmonOBJ.Index1 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan1.SelectedItem.ToString().Substring(24, 2);
                    value.SysmonOBJ.Subindex1 = byte.Parse(strTemp);
                }
                else
                {
                    value.SysmonOBJ.Index1 = 0;
                    value.SysmonOBJ.Subindex1 = 0;
                }

                if ((cbxChan2.SelectedIndex >= cbxChan2.Items.Count - 4)
                    && (cbxChan2.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan2.SelectedItem.ToString().Substring(19, 4);
                    value.SysmonOBJ.Index2 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan2.SelectedItem.ToString().Substring(24, 2);
                    value.SysmonOBJ.Subindex2 = byte.Parse(strTemp);
                }
                else
                {
                    value.SysmonOBJ.Index2 = 0;
                    value.SysmonOBJ.Subindex2 = 0;
                }

                if ((cbxChan3.SelectedIndex >= cbxChan3.Items.Count - 4)
                    && (cbxChan3.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan3.SelectedItem.ToString().Substring(19, 4);
                    value.SysmonOBJ.Index3 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan3.SelectedItem.ToString().Substring(24, 2);
                    value.SysmonOBJ.Subindex3 = byte.Parse(strTemp);
                }
                else
                {
                    value.SysmonOBJ.Index3 = 0;
                    value.SysmonOBJ.Subindex3 = 0;
                }

                if ((cbxChan4.SelectedIndex >= cbxChan4.Items.Count - 4)
                    && (cbxChan4.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan4.SelectedItem.ToString().Substring(19, 4);
                    value.SysmonOBJ.Index4 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan4.SelectedItem.ToString().Substring(24, 2);
                    value.SysmonOBJ.Subindex4 = byte.Parse(strTemp);
                }
                else
                {
                    value.SysmonOBJ.Index4 = 0;
                    value.SysmonOBJ.Subindex4 = 0;
                }
            }
            else
            {
                // The non-system-servo branch fills monOBJ with the same codes and the same
                // per-channel parsing as the SysmonOBJ branch above.
                value.monOBJ.FunCode = 104;
                value.monOBJ.Control = 2;
                if ((cbxChan1.SelectedIndex >= cbxChan1.Items.Count - 4)
                    && (cbxChan1.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan1.SelectedItem.ToString().Substring(19, 4);
                    value.monOBJ.Index1 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan1.SelectedItem.ToString().Substring(24, 2);
                    value.monOBJ.Subindex1 = byte.Parse(strTemp);
                }
                else
                {
                    value.monOBJ.Index1 = 0;
                    value.monOBJ.Subindex1 = 0;
                }

                if ((cbxChan2.SelectedIndex >= cbxChan2.Items.Count - 4)
                    && (cbxChan2.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan2.SelectedItem.ToString().Substring(19, 4);
                    value.monOBJ.Index2 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan2.SelectedItem.ToString().Substring(24, 2);
                    value.monOBJ.Subindex2 = byte.Parse(strTemp);
                }
                else
                {
                    value.monOBJ.Index2 = 0;
                    value.monOBJ.Subindex2 = 0;
                }

                if ((cbxChan3.SelectedIndex >= cbxChan3.Items.Count - 4)
                    && (cbxChan3.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan3.SelectedItem.ToString().Substring(19, 4);
                    value.monOBJ.Index3 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan3.SelectedItem.ToString().Substring(24, 2);
                    value.monOBJ.Subindex3 = byte.Parse(strTemp);
                }
                else
                {
                    value.monOBJ.Index3 = 0;
                    value.monOBJ.Subindex3 = 0;
                }

                if ((cbxChan4.SelectedIndex >= cbxChan4.Items.Count - 4)
                    && (cbxChan4.SelectedItem.ToString().Length > 16))
                {
                    string strTemp = cbxChan4.SelectedItem.ToString().Substring(19, 4);
                    value.monOBJ.Index4 = UInt16.Parse(strTemp, System.Globalization.NumberStyles.HexNumber);
                    strTemp = cbxChan4.SelectedItem.ToString().Substring(24, 2);
                    value.monOBJ.Subindex4 = byte.Parse(strTemp);
                }
                else
                {
                    value.monOBJ.Index4 = 0;
                    value.monOBJ.Subindex4 = 0;
                }
            }
            // Every call queues a frame, even when all four channels are unbound and carry only
            // zeros.
            msg.queueSendReq.AddToQueue(value);
        }

        /// <summary>
        /// Saves the current trace settings to a user-chosen .lsmcfg text file, one "key : value"
        /// line per control. It then reloads the saved-config list and selects the new file in it.
        /// </summary>
        private void btConfigSave_Click(object sender, RoutedEventArgs e)
        {
            // The ChartConfig folder is created up front because the dialog starts in it and
            // RefreshConfigData lists files from it; Directory.GetFiles throws if the folder is
            // missing.
            string strPath = Directory.GetCurrentDirectory() + "\\ChartConfig";
            DirectoryInfo dir = new DirectoryInfo(strPath);
            if (!dir.Exists)
            {
                //create the folder
                dir.Create();
            }

            System.Windows.Forms.SaveFileDialog saveDlg = new System.Windows.Forms.SaveFileDialog();
            saveDlg.Filter = "lsmcfg|*.lsmcfg";
            saveDlg.Title = "Save Chart Config";
            saveDlg.InitialDirectory = Directory.GetCurrentDirectory() + "\\ChartConfig";
            // lockObj is held across the modal dialog and the file write, so any other code that
            // locks it waits until the user closes the dialog. StopFunctionLog is called inside
            // the lock, before the dialog opens.
            lock (lockObj)
            {
                try
                {
                    StopFunctionLog();
                    saveDlg.ShowDialog();
                    // A cancelled dialog leaves FileName empty, so no file is written and the list
                    // is not refreshed.
                    if (saveDlg.FileName != "") 
                    {
                        TextWriter writer = new StreamWriter(saveDlg.FileName);
                        // IsChecked is a nullable bool, so each check box writes "True" or
                        // "False", or an empty value when it has no state.
                        writer.WriteLine("chkShow_Ch1 : " + ckShow1.IsChecked.ToString());
                        writer.WriteLine("chkShow_Ch2 : " + ckShow2.IsChecked.ToString());
                        writer.WriteLine("chkShow_Ch3 : " + ckShow3.IsChecked.ToString());
                        writer.WriteLine("chkShow_Ch4 : " + ckShow4.IsChecked.ToString());

                        // Selected indices are written as integers, -1 where nothing is selected.
                        // The monitor indices only mean the same object again if RefreshDbase has
                        // filled the lists with the same drive family and dictionary.
                        writer.WriteLine("cmbIndex_Ch1 : " + cbxChan1.SelectedIndex);
                        writer.WriteLine("cmbIndex_Ch2 : " + cbxChan2.SelectedIndex);
                        writer.WriteLine("cmbIndex_Ch3 : " + cbxChan3.SelectedIndex);
                        writer.WriteLine("cmbIndex_Ch4 : " + cbxChan4.SelectedIndex);

                        writer.WriteLine("cbxCiA402Mon_Ch1 : " + cbxCiA402Mon1.SelectedIndex);
                        writer.WriteLine("cbxCiA402Mon_Ch2 : " + cbxCiA402Mon2.SelectedIndex);
                        writer.WriteLine("cbxCiA402Mon_Ch3 : " + cbxCiA402Mon3.SelectedIndex);
                        writer.WriteLine("cbxCiA402Mon_Ch4 : " + cbxCiA402Mon4.SelectedIndex);

                        writer.WriteLine("cbxColor_Ch1 : " + cbxCol1.SelectedIndex);
                        writer.WriteLine("cbxColor_Ch2 : " + cbxCol2.SelectedIndex);
                        writer.WriteLine("cbxColor_Ch3 : " + cbxCol3.SelectedIndex);
                        writer.WriteLine("cbxColor_Ch4 : " + cbxCol4.SelectedIndex);

                        writer.WriteLine("chkAutoPlot_Ch1 : " + ckAutoPlot1.IsChecked.ToString());
                        writer.WriteLine("chkAutoPlot_Ch2 : " + ckAutoPlot2.IsChecked.ToString());
                        writer.WriteLine("chkAutoPlot_Ch3 : " + ckAutoPlot3.IsChecked.ToString());
                        writer.WriteLine("chkAutoPlot_Ch4 : " + ckAutoPlot4.IsChecked.ToString());

                        // Text box contents are written verbatim, so a value is everything after
                        // "key : " on its line.
                        writer.WriteLine("txtRangeYMin_Ch1 : " + txtRangeYmin1.tb.Text);
                        writer.WriteLine("txtRangeYMin_Ch2 : " + txtRangeYmin2.tb.Text);
                        writer.WriteLine("txtRangeYMin_Ch3 : " + txtRangeYmin3.tb.Text);
                        writer.WriteLine("txtRangeYMin_Ch4 : " + txtRangeYmin4.tb.Text);

                        writer.WriteLine("txtRangeYMax_Ch1 : " + txtRangeYmax1.tb.Text);
                        writer.WriteLine("txtRangeYMax_Ch2 : " + txtRangeYmax2.tb.Text);
                        writer.WriteLine("txtRangeYMax_Ch3 : " + txtRangeYmax3.tb.Text);
                        writer.WriteLine("txtRangeYMax_Ch4 : " + txtRangeYmax4.tb.Text);

                        // The trigger, sampling and FFT settings are single controls shared by all
                        // channels, written in the same "key : value" form.
                        writer.WriteLine("cbxSelectTrigCont : " + cbxSelectTrigCont.SelectedIndex);
                        writer.WriteLine("cbxSamplingTime : " + cbxSamplingTime.SelectedIndex);
                        writer.WriteLine("txtRangeX1 : " + txtRangeX1.tb.Text);
                        writer.WriteLine("cbxTriggerSource : " + cbxTriggerSource.SelectedIndex);
                        writer.WriteLine("cbxTriggerEdge : " + cbxTriggerEdge.SelectedIndex);
                        writer.WriteLine("rbSingleTrigger : " + rbSingleTrigger.IsChecked.ToString());
                        writer.WriteLine("rbAutoTrigger : " + rbAutoTrigger.IsChecked.ToString());
                        writer.WriteLine("chKFFT : " + chKFFT.IsChecked.ToString());
                        writer.WriteLine("txTriggerLevel : " + txTriggerLevel.tb.Text);
                        writer.WriteLine("txtSetPositionTrigger : " + txtSetPositionTrigger.tb.Text);

                        writer.Close();

                        // Selecting by name only finds the entry when the file was saved inside
                        // ChartConfig, the one folder the list is built from; otherwise
                        // SelectedValue matches no item.
                        RefreshConfigData();
                        cbConfigSelect.SelectedValue = Path.GetFileNameWithoutExtension(saveDlg.FileName);
                    }
                }
                catch (IOException ex)
                {
                    // Only IOException is caught and shown with its full text; any other exception
                    // leaves the handler.
                    MessageBox.Show(ex.ToString());
                }
            }
        }
        /// <summary>
        /// Lists every .lsmcfg file in ChartConfig by name without extension, and disables the
        /// selector when there are none so it cannot be opened empty.
        /// </summary>
        private void RefreshConfigData()
        {
            // Directory.GetFiles throws if ChartConfig does not exist; btConfigSave_Click creates
            // it before calling this.
            string[] names = Directory.GetFiles(Directory.GetCurrentDirectory() + "\\ChartConfig", "*.lsmcfg");
            cbConfigSelect.Items.Clear();
            foreach (string name in names)
            {
                cbConfigSelect.Items.Add(Path.GetFileNameWithoutExtension(name));
            }
            if (cbConfigSelect.Items.Count == 0)
            {
                cbConfigSelect.IsEnabled = false;
            }
            else
            {
                cbConfigSelect.IsEnabled = true;
            }
        }

        /// <summary>
        /// Stores the same settings the config file holds, in the registry under the Setup child of
        /// the instance's SubKey, with each value name ending in "A". WriteConfigB writes a second
        /// set ending in "b", so the two calls never overwrite each other.
        /// </summary>
        private void WriteConfigA()
        {
            ModifyRegistry MycReg = new ModifyRegistry();

            // Appended once on a fresh instance, so the values land one level below that
            // instance's starting SubKey.
            MycReg.SubKey = MycReg.SubKey + "\\Setup";
            // Check-box states are passed as nullable bools, indices as ints and text as strings;
            // the stored form is decided by ModifyRegistry.Write.
            MycReg.Write("ckShow1A", ckShow1.IsChecked);
            MycReg.Write("ckShow2A", ckShow2.IsChecked);
            MycReg.Write("ckShow3A", ckShow3.IsChecked);
            MycReg.Write("ckShow4A", ckShow4.IsChecked);
            MycReg.Write("cbxCol1A", cbxCol1.SelectedIndex);
            MycReg.Write("cbxCol2A", cbxCol2.SelectedIndex);
            MycReg.Write("cbxCol3A", cbxCol3.SelectedIndex);
            MycReg.Write("cbxCol4A", cbxCol4.SelectedIndex);
            // Channel and monitor indices restore the same choices only against lists filled the
            // same way as when they were written.
            MycReg.Write("cbxChan1A", cbxChan1.SelectedIndex);
            MycReg.Write("cbxChan2A", cbxChan2.SelectedIndex);
            MycReg.Write("cbxChan3A", cbxChan3.SelectedIndex);
            MycReg.Write("cbxChan4A", cbxChan4.SelectedIndex);
            MycReg.Write("cbxCiA402Mon1A", cbxCiA402Mon1.SelectedIndex);
            MycReg.Write("cbxCiA402Mon2A", cbxCiA402Mon2.SelectedIndex);
            MycReg.Write("cbxCiA402Mon3A", cbxCiA402Mon3.SelectedIndex);
            MycReg.Write("cbxCiA402Mon4A", cbxCiA402Mon4.SelectedIndex);
            MycReg.Write("ckAutoPlot1A", ckAutoPlot1.IsChecked);
            MycReg.Write("ckAutoPlot2A", ckAutoPlot2.IsChecked);
            MycReg.Write("ckAutoPlot3A", ckAutoPlot3.IsChecked);
            MycReg.Write("ckAutoPlot4A", ckAutoPlot4.IsChecked);
            MycReg.Write("txtRangeYmax1A", txtRangeYmax1.tb.Text);
            MycReg.Write("txtRangeYmax2A", txtRangeYmax2.tb.Text);
            MycReg.Write("txtRangeYmax3A", txtRangeYmax3.tb.Text);
            MycReg.Write("txtRangeYmax4A", txtRangeYmax4.tb.Text);
            MycReg.Write("txtRangeYmin1A", txtRangeYmin1.tb.Text);
            MycReg.Write("txtRangeYmin2A", txtRangeYmin2.tb.Text);
            MycReg.Write("txtRangeYmin3A", txtRangeYmin3.tb.Text);
            MycReg.Write("txtRangeYmin4A", txtRangeYmin4.tb.Text);
            MycReg.Write("cbxSelectTrigContA", cbxSelectTrigCont.SelectedIndex);
            MycReg.Write("cbxSamplingTimeA", cbxSamplingTime.SelectedIndex);
            MycReg.Write("txtRangeX1A", txtRangeX1.tb.Text);
            MycReg.Write("cbxTriggerSourceA", cbxTriggerSource.SelectedIndex);
            MycReg.Write("cbxTriggerEdgeA", cbxTriggerEdge.SelectedIndex);
            MycReg.Write("rbSingleTriggerA", rbSingleTrigger.IsChecked);
            MycReg.Write("rbAutoTriggerA", rbAutoTrigger.IsChecked);
            MycReg.Write("chKFFTA", chKFFT.IsChecked);
            MycReg.Write("txTriggerLevelA", txTriggerLevel.tb.Text);
            MycReg.Write("txtSetPositionTriggerA", txtSetPositionTrigger.tb.Text);
        }
        /// <summary>
        /// Same values and order as WriteConfigA, under names ending in "b". A reader must use the
        /// same suffix to get this set back. Registry value names ignore case, so "b" and "B" name
        /// the same value.
        /// </summary>
        private void WriteConfigB()
        {
            ModifyRegistry MycReg = new ModifyRegistry();

            MycReg.SubKey = MycReg.SubKey + "\\Setup";
            MycReg.Write("ckShow1b", ckShow1.IsChecked);
            MycReg.Write("ckShow2b", ckShow2.IsChecked);
            MycReg.Write("ckShow3b", ckShow3.IsChecked);
            MycReg.Write("ckShow4b", ckShow4.IsChecked);
            MycReg.Write("cbxCol1b", cbxCol1.SelectedIndex);
            MycReg.Write("cbxCol2b", cbxCol2.SelectedIndex);
            MycReg.Write("cbxCol3b", cbxCol3.SelectedIndex);
            MycReg.Write("cbxCol4b", cbxCol4.SelectedIndex);
            MycReg.Write("cbxChan1b", cbxChan1.SelectedIndex);
            MycReg.Write("cbxChan2b", cbxChan2.SelectedIndex);
            MycReg.Write("cbxChan3b", cbxChan3.SelectedIndex);
            MycReg.Write("cbxChan4b", cbxChan4.SelectedIndex);
            MycReg.Write("cbxCiA402Mon1b", cbxCiA402Mon1.SelectedIndex);
            MycReg.Write("cbxCiA402Mon2b", cbxCiA402Mon2.SelectedIndex);
            MycReg.Write("cbxCiA402Mon3b", cbxCiA402Mon3.SelectedIndex);
            MycReg.Write("cbxCiA402Mon4b", cbxCiA402Mon4.SelectedIndex);
            MycReg.Write("ckAutoPlot1b", ckAutoPlot1.IsChecked);
            MycReg.Write("ckAutoPlot2b", ckAutoPlot2.IsChecked);
            MycReg.Write("ckAutoPlot3b", ckAutoPlot3.IsChecked);
            MycReg.Write("ckAutoPlot4b", ckAutoPlot4.IsChecked);
            MycReg.Write("txtRangeYmax1b", txtRangeYmax1.tb.Text);
            MycReg.Write("txtRangeYmax2b", txtRangeYmax2.tb.Text);
            MycReg.Write("txtRangeYmax3b", txtRangeYmax3.tb.Text);
            MycReg.Write("txtRangeYmax4b", txtRangeYmax4.tb.Text);
            MycReg.Write("txtRangeYmin1b", txtRangeYmin1.tb.Text);
            MycReg.Write("txtRangeYmin2b", txtRangeYmin2.tb.Text);
            MycReg.Write("txtRangeYmin3b", txtRangeYmin3.tb.Text);
            MycReg.Write("txtRangeYmin4b", txtRangeYmin4.tb.Text);
            MycReg.Write("cbxSelectTrigContb", cbxSelectTrigCont.SelectedIndex);
            MycReg.Write("cbxSamplingTimeb", cbxSamplingTime.SelectedIndex);
            MycReg.Write("txtRangeX1b", txtRangeX1.tb.Text);
            MycReg.Write("cbxTriggerSourceb", cbxTriggerSource.SelectedIndex);
            MycReg.Write("cbxTriggerEdgeb", cbxTriggerEdge.SelectedIndex);
            MycReg.Write("rbSingleTriggerb", rbSingleTrigger.IsChecked);
            MycReg.Write("rbAutoTriggerb", rbAutoTrigger.IsChecked);
            MycReg.Write("chKFFTb", chKFFT.IsChecked);
            MycReg.Write("txTriggerLevelb", txTriggerLevel.tb.Text);
            MycReg.Write("txtSetPositionTriggerb", txtSetPositionTrigger.tb.Text);
        }
	}
}
