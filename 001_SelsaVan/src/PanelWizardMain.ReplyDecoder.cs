/*
 * Decodes one reply frame received over USB and stores the reported value as text in the
 * ObjectData level arrays, where other code reads drive parameters by slot. CheckFrameUsb reads
 * the index, subindex and byte count from the frame's sd part and skips any frame whose
 * ProtocolCtrl is not zero. It then picks a destination slot from the index alone, or from the
 * index together with the drive model string held in ObjectData.LEVEL_0. That string must be in
 * place before replies are decoded, because it decides where many values land. Each case reads the
 * payload field that fits the object, passes it through the matching msg helper, and stores
 * decimal text, hex text, a scaled number, a name string or a table position. Several indexes
 * write the same slot, so a slot keeps whichever of those replies was decoded last.
 */
using Microsoft.Win32;
using System;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using static SelsaVan.BaseProtocol;


namespace SelsaVan
{
    public partial class PanelWizardMain : UserControl, IPanel
    {

        /// <summary>
        /// Handles one frame per call and returns nothing; its only effects are on the ObjectData
        /// arrays and DriveFamillyName. A frame with a nonzero ProtocolCtrl, or an index that no
        /// case lists, changes no state at all. Apart from the name cases, which use NoB, each case
        /// reads its field at a fixed width and does not look at the byte count.
        /// </summary>
        public void CheckFrameUsb(FRAMEUSB frame)
        {
            // The case labels below are compared with the value returned by msg.SWAP16, not with
            // the raw frame field, so a change to how Index is read shifts the match for every
            // case at once.
            UInt16 Index = msg.SWAP16(frame.sd.Index);
            // Used only by the 0x6091 and 0x6099 cases. Every other case ignores it, so replies
            // for different subindexes of the same index all go to one slot.
            Byte SubIndex = frame.sd.SubIndex;
            // Passed only to GetNameFromSdo in the text cases. The numeric cases read their own
            // fixed-size field instead.
            UInt16 NoB = msg.SWAP16(frame.sd.NumberofBytes);

            // Only frames with ProtocolCtrl equal to zero are decoded. Any other value returns
            // without touching a slot and without raising an error.
            if (frame.sd.ProtocolCtrl == 0)
            {
                // There is no default section, so an unlisted index is dropped silently. This
                // first group fills LEVEL_1 with identification text and numbers.
                switch (Index)
                {
                    case 0x1008:
                        // 0x1008 is the only case that also updates DriveFamillyName, a field
                        // shared with the rest of the class. After this reply, that field and
                        // LEVEL_1[2] hold the same string.
                        DriveFamillyName = ObjectData.LEVEL_1[2] = GetNameFromSdo(frame, NoB);       break;
                    case 0x100a:
                        ObjectData.LEVEL_1[3] = GetNameFromSdo(frame, NoB);       break;
                    case 0x2613:
                        ObjectData.LEVEL_1[4] = GetNameFromSdo(frame, NoB);       break;
                    case 0x2611:
                        ObjectData.LEVEL_1[5] = GetNameFromSdo(frame, NoB);       break;
                    case 0x2610:
                        // The unsigned word is scaled by 0.1 in double arithmetic, so a raw 250 is
                        // stored as "25". Convert.ToString formats with the current culture, so a
                        // fractional result such as 23.5 may be written with a comma as the
                        // decimal separator on some systems.
                        ObjectData.LEVEL_1[6] = Convert.ToString(Convert.ToDouble(msg.SWAP16(frame.sd.DataWord)) * .1);        break;
                    case 0x2003:
                        // Unlike the neighbouring cases, this one stores the unsigned word as
                        // plain decimal text, with no scaling and no name decoding.
                        ObjectData.LEVEL_1[7] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));          break;
                    case 0x240D:
                        ObjectData.LEVEL_1[8] = GetNameFromSdo(frame, NoB);       break;

            case 0x2000:
                // The LEVEL_2 group starts here. Each case reads the union field that matches the
                // object's type: DataInt16 with SWAPI16, DataDWord with SWAP32, DataFloat with
                // SWAPFLOAT. Switching a case to a different field changes how the same bytes are
                // printed.
                ObjectData.LEVEL_2[1] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2001:
                // The chained assignment puts the same string in two slots, LEVEL_2[24] and
                // LEVEL_2[2]. 0x2002 below, and several later cases, follow the same pattern.
                ObjectData.LEVEL_2[24] = ObjectData.LEVEL_2[2] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2002:
                // Reads the 32-bit field rather than a 16-bit one, so this object's reply carries
                // a four-byte value.
                ObjectData.LEVEL_2[25] = ObjectData.LEVEL_2[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x2800:
                ObjectData.LEVEL_2[6] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2801:
                ObjectData.LEVEL_2[7] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2802:
                // Float values go through Convert.ToString with the current culture. Very small or
                // very large values come out in exponent form, such as 1E-05, and the decimal
                // separator may be a comma.
                ObjectData.LEVEL_2[8] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x2803:
                ObjectData.LEVEL_2[9] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x2804:
                ObjectData.LEVEL_2[10] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2805:
                ObjectData.LEVEL_2[11] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2806:
                ObjectData.LEVEL_2[12] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x2807:
                ObjectData.LEVEL_2[13] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x2808:
                ObjectData.LEVEL_2[14] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x2809:
                ObjectData.LEVEL_2[15] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x280A:
                ObjectData.LEVEL_2[16] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x280B:
                ObjectData.LEVEL_2[17] = Convert.ToString(msg.SWAPFLOAT(frame.sd.DataFloat));
                break;
            case 0x280C:
                ObjectData.LEVEL_2[18] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2018:
                ObjectData.LEVEL_2[19] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2019:
                ObjectData.LEVEL_2[20] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x201a:
                ObjectData.LEVEL_2[21] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x201b:
                ObjectData.LEVEL_2[22] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x201c:
                ObjectData.LEVEL_2[23] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x201D:
                ObjectData.LEVEL_2[26] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;

            // 0x2005 sits apart from the other 0x20xx indexes and fills slot 27, after 0x201D took
            // slot 26.
            case 0x2005:
                ObjectData.LEVEL_2[27] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;



            // The next three objects are decoded only when the model string is exactly "PHOX". For
            // any other model the reply is dropped and the slot keeps its previous text. Every
            // model check in this method is a plain, case-sensitive string comparison.
            case 0x2021:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_2[30] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                break;
            // 0x202A and 0x202B are 32-bit values, while 0x2021 above is read as a 16-bit word.
            case 0x202A:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_2[29] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x202B:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_2[31] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            ////////////////// Motor configuration ////////////////////////////////
            case 0x3000:
                // This is the only case that writes LEVEL_3.
                ObjectData.LEVEL_3[0] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;

            ////////////////// Interpolation /////////////////////////////////////
            case 0x3001:
                // LEVEL_4 slots do not follow index order: 0x3008 and 0x3009 fill slots 4 and 5
                // before 0x3003 fills slot 6. No case in this method writes LEVEL_4 slots 2 or 3.
                ObjectData.LEVEL_4[0] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3002:
                ObjectData.LEVEL_4[1] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3008:
                ObjectData.LEVEL_4[4] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3009:
                ObjectData.LEVEL_4[5] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3003:
                ObjectData.LEVEL_4[6] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3004:
                ObjectData.LEVEL_4[7] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3005:
                ObjectData.LEVEL_4[8] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x221C:
                // Fills LEVEL_4[9] and LEVEL_5[22] together. On an L7C drive, 0x2210 also writes
                // LEVEL_4[9] and 0x2111 also writes LEVEL_5[22], so the later of those replies
                // decides the stored text.
                ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[22] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x221D:
                ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[23] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2228:
                ObjectData.LEVEL_4[11] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x230D:
                // 0x230D is read as an unsigned word through SWAP16, unlike the signed reads
                // around it.
                ObjectData.LEVEL_4[12] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                break;
            case 0x230E:
                ObjectData.LEVEL_4[13] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x221E:
                ObjectData.LEVEL_4[14] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2229:
                ObjectData.LEVEL_4[15] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x221F:
                ObjectData.LEVEL_4[16] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2227:
                ObjectData.LEVEL_4[17] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x222A:
                ObjectData.LEVEL_4[18] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x231A:
                ObjectData.LEVEL_4[19] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2312:
                ObjectData.LEVEL_4[20] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2313:
                ObjectData.LEVEL_4[21] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2314:
                ObjectData.LEVEL_4[22] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2315:
                ObjectData.LEVEL_4[23] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2316:
                ObjectData.LEVEL_4[24] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2317:
                ObjectData.LEVEL_4[25] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2318:
                ObjectData.LEVEL_4[26] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2319:
                ObjectData.LEVEL_4[27] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x300A:
                ObjectData.LEVEL_4[28] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            
            ////////////////// Driver configuration ////////////////////////////////////
            case 0x2004:
                // The LEVEL_5 group starts here. Many cases pick the slot by model, and "L7C" uses
                // a higher block. For 0x3006 through 0x2110 the L7C slot is the other-model slot
                // plus 8: 0x3006 goes to 11 on L7C and to 3 otherwise.
                ObjectData.LEVEL_5[0] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x6091:
                // Subindex 1 fills slot 1 and subindex 2 fills slot 2; any other subindex is
                // ignored. 0x300C and 0x300D further down write the same two slots.
                if (SubIndex == 1)
                {
                    ObjectData.LEVEL_5[1] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else if (SubIndex == 2)
                {
                    ObjectData.LEVEL_5[2] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x3006:
                // An exact "L7C" match selects the shifted slot; every other model string,
                // including an empty one, takes the else branch.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // 0x3006 is read as a 32-bit value, while the model-dependent cases after it
                    // read signed 16-bit values.
                    ObjectData.LEVEL_5[11] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else
                {
                    ObjectData.LEVEL_5[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x3007:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[12] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[4] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;

            case 0x2013:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[13] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[5] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2113:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[14] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[6] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2012:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[15] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[7] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2011:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[16] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[8] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2407:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[17] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[9] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2408:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[18] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[10] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2110:
                // On non-L7C models this case writes LEVEL_5[11], the same slot that 0x3006 uses
                // on L7C drives. The two never collide, because a given model takes only one of
                // those paths.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[19] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[11] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x3022:
                // These two cases write the same value to two slots whatever the model. On non-L7C
                // drives, 0x2401 and 0x2403 also write slots 24 and 26.
                ObjectData.LEVEL_5[24] = ObjectData.LEVEL_5[20] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3023:
                ObjectData.LEVEL_5[26] = ObjectData.LEVEL_5[21] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x60E0:
                // The next three cases ignore the model, but their slots overlap ones the
                // model-dependent cases fill. For example, on an L7C drive 0x3007 also writes
                // LEVEL_5[12] and 0x2408 writes LEVEL_5[18], so the stored text depends on the
                // order in which replies are decoded.
                ObjectData.LEVEL_5[18] = ObjectData.LEVEL_5[12] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x60E1:
                ObjectData.LEVEL_5[20] = ObjectData.LEVEL_5[13] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x6072:
                ObjectData.LEVEL_5[15] = ObjectData.LEVEL_5[14] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2111:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // For 0x2111 and 0x2112 the offset between models is 6, not 8: 0x2111 writes
                    // slots 25 and 22 on L7C, and slots 19 and 16 otherwise.
                    ObjectData.LEVEL_5[25] = ObjectData.LEVEL_5[22] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[19] = ObjectData.LEVEL_5[16] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2112:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[27] = ObjectData.LEVEL_5[23] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[21] = ObjectData.LEVEL_5[17] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2401:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // 0x2401 through 0x2406 also use an offset of 6. 0x2401 fills slot 30 on L7C
                    // and slot 24 otherwise, up to 0x2406 at slots 35 and 29.
                    ObjectData.LEVEL_5[30] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[24] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2402:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[31] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[25] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2403:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[32] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[26] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2404:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[33] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[27] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2405:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[34] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[28] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2406:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_5[35] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_5[29] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x300C:
                // 0x300C through 0x3015 fill slots 1 to 10 whatever the model. Those slots overlap
                // the 0x6091 subindexes and the non-L7C slots of the cases above. Slots 1 to 8 are
                // 32-bit values, while 9 and 10 are read as signed 16-bit.
                ObjectData.LEVEL_5[1] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x300D:
                ObjectData.LEVEL_5[2] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x300E:
                ObjectData.LEVEL_5[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x300F:
                ObjectData.LEVEL_5[4] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3010:
                ObjectData.LEVEL_5[5] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3011:
                ObjectData.LEVEL_5[6] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3012:
                ObjectData.LEVEL_5[7] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3013:
                ObjectData.LEVEL_5[8] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3014:
                ObjectData.LEVEL_5[9] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x3015:
                ObjectData.LEVEL_5[10] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x2422:
                // Decoded only when the model string is exactly "iX7NH", otherwise dropped. The
                // target slots 3 and 4 are also written by 0x300E, 0x300F and the non-L7C paths of
                // 0x3006 and 0x3007.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_5[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x2423:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_5[4] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;

            //////////////////////// 输入设置 //////////////////////////////////////////
            case 0x2200:
                // The LEVEL_6 values from 0x2200 onward are stored as hex text. "X4" gives four
                // uppercase hex digits with leading zeros, so a value of 161 is stored as "00A1".
                ObjectData.LEVEL_6[0] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2201:
                ObjectData.LEVEL_6[1] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2202:
                ObjectData.LEVEL_6[2] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2203:
                ObjectData.LEVEL_6[3] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2204:
                ObjectData.LEVEL_6[4] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2205:
                ObjectData.LEVEL_6[5] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2206:
                ObjectData.LEVEL_6[6] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2207:
                ObjectData.LEVEL_6[7] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2208:
                ObjectData.LEVEL_6[8] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x2209:
                ObjectData.LEVEL_6[9] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220A:
                ObjectData.LEVEL_6[10] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220B:
                ObjectData.LEVEL_6[11] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220C:
                ObjectData.LEVEL_6[12] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220D:
                ObjectData.LEVEL_6[13] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220E:
                ObjectData.LEVEL_6[14] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                break;
            case 0x220F:
                // From 0x220F to 0x2217 the model decides both the array and the format. L7C
                // stores plain decimal text in LEVEL_4 (and LEVEL_5 for some), while other models
                // store "X4" hex text in LEVEL_6.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_4[14] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else
                {
                    ObjectData.LEVEL_6[15] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2210:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // Worked case for a reply of 161: L7C stores "161" in LEVEL_4[9] and
                    // LEVEL_5[28]; PHOX stores "00A1" in LEVEL_6[4]; any other model stores "00A1"
                    // in LEVEL_6[16]. For 0x2210 to 0x2213, the PHOX slot is 12 lower than the
                    // default slot.
                    ObjectData.LEVEL_4[9] = ObjectData.LEVEL_5[28] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX") ObjectData.LEVEL_6[4] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                else
                {
                    ObjectData.LEVEL_6[16] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2211:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_4[10] = ObjectData.LEVEL_5[29] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX") ObjectData.LEVEL_6[5] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                else
                {
                    ObjectData.LEVEL_6[17] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2212:
                // 0x2212 has no L7C branch, so an L7C drive takes the else path and gets hex text
                // in LEVEL_6[18].
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX") ObjectData.LEVEL_6[6] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                else
                {
                    ObjectData.LEVEL_6[18] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2213:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // On L7C drives this writes LEVEL_4[11], the same slot that 0x2228 fills for
                    // every model.
                    ObjectData.LEVEL_4[11] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX") ObjectData.LEVEL_6[7] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                else
                {
                    ObjectData.LEVEL_6[19] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2214:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_4[15] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else
                {
                    ObjectData.LEVEL_6[20] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2215:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_4[16] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else
                {
                    ObjectData.LEVEL_6[21] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2216:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    // 0x2216 fills LEVEL_4[18] and 0x2217 fills LEVEL_4[17], so on L7C these two
                    // reverse the index order.
                    ObjectData.LEVEL_4[18] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else
                {
                    ObjectData.LEVEL_6[22] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2217:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7C")
                {
                    ObjectData.LEVEL_4[17] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                else
                {
                    ObjectData.LEVEL_6[23] = msg.SWAP16(frame.sd.DataWord).ToString("X4");
                }
                break;
            case 0x2220:
                // From 0x2220 on, the values are stored in decimal, not hex. The slot depends on
                // the model: "PHOX" uses the 10 to 16 range, and every other model, "iX7NH"
                // included, uses the 26 to 32 range.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[26] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[10] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_6[26] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2221:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[27] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[11] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_6[27] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2223:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    // 0x2223 and 0x2224 read the signed 32-bit field, and 0x2225 and 0x2226 read
                    // the unsigned one. All four are written as decimal.
                    ObjectData.LEVEL_6[28] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[12] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else
                {
                    ObjectData.LEVEL_6[28] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                break;
            case 0x2225:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[29] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[13] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else
                {
                    ObjectData.LEVEL_6[29] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x2222:
                // 0x2222 is listed after 0x2225, and its slot (30, or 14 on PHOX) follows 29 and
                // 13. The slots follow this listing order, not the numeric order of the indexes.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[30] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[14] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                else
                {
                    ObjectData.LEVEL_6[30] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                }
                break;
            case 0x2224:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[31] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[15] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else
                {
                    ObjectData.LEVEL_6[31] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                break;
            case 0x2226:
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "iX7NH")
                {
                    ObjectData.LEVEL_6[32] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[16] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                else
                {
                    ObjectData.LEVEL_6[32] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                }
                break;
            case 0x222B:
                // Decoded only for "PHOX", as unsigned decimal text in LEVEL_6[17]; for every
                // other model the reply is dropped.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "PHOX")
                {
                    ObjectData.LEVEL_6[17] = Convert.ToString(msg.SWAP16(frame.sd.DataWord));
                }
                break;
            case 0x6098:
                // The single signed byte is read without a msg helper and turned into decimal text
                // such as "-3" or "35". That text is matched against the table entries as a
                // string, not as a number.
                string data = Convert.ToString(frame.sd.DataSByte);
                int i = 0;
                // An exact "L7MMT" model string selects its own table; every other model uses
                // Homing_method.
                if (ObjectData.LEVEL_0[(int)EDriverChoiceList_L7.EDriverChoice] == "L7MMT")
                {
                    i = Array.FindIndex(idxObject.L7MMT_Homing_method, changed => changed == data);
                }
                else
                {
                    i = Array.FindIndex(idxObject.Homing_method, changed => changed == data);
                }
                // The stored value is the position of the match in the table, not the method
                // number from the drive. Array.FindIndex returns -1 when nothing matches, so an
                // unknown code is stored as "-1". If data is "35" and "35" is the table's third
                // entry, LEVEL_7[0] becomes "2".
                ObjectData.LEVEL_7[0] = i.ToString();
                break;
            case 0x6099:
                // As with 0x6091, only subindexes 1 and 2 are stored; any other subindex leaves
                // LEVEL_7 unchanged.
                if (SubIndex == 1)
                {
                    ObjectData.LEVEL_7[1] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                else if (SubIndex == 2)
                {
                    ObjectData.LEVEL_7[2] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                }
                break;
            case 0x609A:
                // In this group, slots 3 and 5 are unsigned 32-bit values, while slots 1, 2 and 4
                // are signed 32-bit.
                ObjectData.LEVEL_7[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x607C:
                ObjectData.LEVEL_7[4] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                break;
            case 0x6085:
                ObjectData.LEVEL_7[5] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x2409:
                // Slots 6 to 8 of LEVEL_7 are written only by these three signed 16-bit cases.
                ObjectData.LEVEL_7[6] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x240A:
                ObjectData.LEVEL_7[7] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;
            case 0x201E:
                ObjectData.LEVEL_7[8] = Convert.ToString(msg.SWAPI16(frame.sd.DataInt16));
                break;

            case 0x3018:
                // data and i are declared in the 0x6098 section, and C# scopes them to the whole
                // switch block, so this section reuses them and must assign them before use.
                // Unlike 0x6098, this lookup always uses Homing_method, even when the model is
                // "L7MMT".
                data = Convert.ToString(frame.sd.DataSByte);
                i = Array.FindIndex(idxObject.Homing_method, changed => changed == data);
                ObjectData.LEVEL_7[0] = i.ToString();
                break;
            case 0x301A:
                // 0x301A through 0x3024 refill LEVEL_7 slots 1 to 5 with the same widths as
                // 0x6099, 0x609A, 0x607C and 0x6085. If both sets of objects are read, the later
                // reply decides each slot.
                ObjectData.LEVEL_7[1] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                break;
            case 0x301B:
                ObjectData.LEVEL_7[2] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                break;
            case 0x301C:
                ObjectData.LEVEL_7[3] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
            case 0x3019:
                // 0x3019 maps to slot 4 even though it sits below 0x301A numerically, which
                // matches 0x607C's slot rather than the index order.
                ObjectData.LEVEL_7[4] = Convert.ToString(msg.SWAPI32(frame.sd.DataInt32));
                break;
            case 0x3024:
                ObjectData.LEVEL_7[5] = Convert.ToString(msg.SWAP32(frame.sd.DataDWord));
                break;
        }
           }
        }
    }
}
