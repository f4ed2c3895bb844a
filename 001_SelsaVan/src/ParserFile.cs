/*
 * Reads device description XML files from the working directory and turns them into device lists
 * and object dictionaries for the rest of the program. StartParser must run first. It sets the UI
 * culture from the registry, picks files by language suffix, and adds the name, product code and
 * revision of each device of an accepted vendor to three parallel lists. SetObjectList then builds
 * one device's object table on demand, and the lookup methods read those lists by position. Static
 * properties hold drive and UI state that the whole application shares.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using System.IO;
using Utility.ModifyRegistry;
using System.Windows.Forms;
using System.Linq;
using System.Reflection;

namespace SelsaVan
{
    public class ParserFile
    {
        /// <summary>
        /// Number of SubItem slots set up for each object whose type starts with "DT". A data type
        /// listing more than 30 sub-items indexes past the array, and SetObjectList's general catch
        /// reports that as 32769.
        /// </summary>
        private readonly UInt16 NUMSUBITEMS = 30;
        private XmlDocument doc;
        private XmlNodeList listDevices;
        /// <summary>
        /// Device nodes of every accepted file, in load order. Its positions line up with
        /// DeviceNames and DeviceInfoFromESI, because StartParser appends to all three together.
        /// </summary>
        private List<XmlNode> AllDevices = new List<XmlNode>();

        private int NumDevices;
        /// <summary>
        /// Holds one object table per SetObjectList call, in call order. GetObjectList(n) returns
        /// the n-th table built, which is device n only if tables were built for devices 0, 1, 2
        /// and so on in turn.
        /// </summary>
        private List<ObjectIndx[]> ListObjDs402 = new List<ObjectIndx[]>();
        private List<string> DeviceNames = new List<string>();
        private ModifyRegistry reg = new ModifyRegistry();
        private List<DeviceInfo> DeviceInfoFromESI = new List<DeviceInfo>();

        public static Dictionary<string, string> MotorFromXML = new Dictionary<string, string>();

        /// <summary>
        /// Full path of the executing assembly file.
        /// </summary>
        public static string application_path = Assembly.GetExecutingAssembly().Location;
        /// <summary>
        /// WPF pack URI of the application icon resource.
        /// </summary>
        public static string ico_path = "pack://application:,,,/Images/SelsaVan.ico";
        /// <summary>
        /// These statics back the static properties and are shared by every ParserFile instance in
        /// the process. StartParser sets sCulture, and SetObjectList and MsgError read it through
        /// Culture.
        /// </summary>
        private static string sCulture;
        private static Boolean isSys;
        private static UInt16 sysNode;
        private static Boolean driveenable;
        private static UInt16 driveStatus;
        private static Boolean sw_SVON;
        private static UInt16 driveFamily;
        private static string driveName;
        private static string productcode;
        private static Boolean _checkSerachModel;

        #region PROPERTIES
        public static string Culture
        {
            get { return sCulture; }
            set { sCulture = value; }
        }
        public static Boolean isSystemServo
        {
            get { return isSys; }
            set { isSys = value; }
        }
        public static UInt16 SysServoNode
        {
            get { return sysNode; }
            set { sysNode = value; }
        }

        public static Boolean DriveEnable
        {
            get { return driveenable; }
            set { driveenable = value; }
        }

        public static UInt16 DriveStatus
        {
            get { return driveStatus; }
            set { driveStatus = value; }
        }
        public static Boolean SW_SVON
        {
            get { return sw_SVON; }
            set { sw_SVON = value; }
        }
        public static UInt16 DriveFamily
        {
            get { return driveFamily; }
            set { driveFamily = value; }
        }
        public static string DriveName
        {
            get { return driveName; }
            set { driveName = value; }
        }
        public static string ProductCode
        {
            get { return productcode; }
            set { productcode = value; }
        }

        /// <summary>
        /// When false, GetDeviceindexFromESI stops before a revision 2 entry of product code
        /// 0x00010001. When true, that entry is treated like any other.
        /// </summary>
        public static Boolean CheckSerachModel
        {
            get { return _checkSerachModel; }
            set { _checkSerachModel = value; }
        }
        #endregion
        /// <summary>
        /// Returns 10 once the scan ends, 1 on an XmlException and 2 on an IOException. Any other
        /// exception, such as a FormatException from a RevisionNo that is not hex, leaves the
        /// method. Devices gathered before a failure stay in the lists, and a second call appends
        /// the same devices again because the lists are never cleared.
        /// </summary>
        public  int StartParser()
        {
            ModifyRegistry myregistry = new ModifyRegistry();
            // The culture is kept under the Setup subkey. A null read counts as no stored value,
            // so en-US is written and later runs read it back.
            myregistry.SubKey += @"\Setup";
            sCulture = myregistry.Read("Culture");
            if (null == sCulture)
            {
                sCulture = "en-US";
				myregistry.Write("Culture", sCulture);
            }

            try
            {
                // Ends as the device count of the last accepted file, or 0 if no file is accepted.
                NumDevices = 0;

                // Load XML files in folder....
                string[] filePaths = Directory.GetFiles(Directory.GetCurrentDirectory(), "*.xml");
                foreach (string file in filePaths)
                {
                    doc = new XmlDocument();
                    // With no resolver, Load does not fetch external DTDs or entities that the
                    // file references.
                    doc.XmlResolver = null;
                    doc.Load(file);

                    XmlNodeList listVendors = doc.SelectNodes("//EtherCATInfo/Vendor/Name");

                    if (null == listVendors) continue;
                    // The culture picks which language version of each file is read. en-US and any
                    // unknown culture take files ending in e.xml, ko-KR takes k.xml and zh-CN
                    // takes c.xml. A continue inside this switch moves on to the next file.
                    switch (sCulture)
                    {
                        case "en-US":
                        default:
                            if (!file.EndsWith("e.xml")) continue;
                            foreach (XmlNode node in listVendors)
                            {
                                // A file is accepted when any vendor name starts with one of the
                                // five listed prefixes. The break after the device loop stops at
                                // the first such vendor, so a file naming several matching vendors
                                // still adds its devices only once.
                                if (node.InnerText.StartsWith("LS Ellavo") ||
                                    node.InnerText.StartsWith("LS ELECTRIC") ||
                                    node.InnerText.StartsWith("Parker") ||
                                    node.InnerText.StartsWith("Beijer")||
                                    node.InnerText.StartsWith("Larsen"))
                                {

                                    listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                    // NumDevices and listDevices hold only the last accepted file.
                                    // DeviceNames, DeviceInfoFromESI and AllDevices collect the
                                    // devices of every accepted file.
                                    NumDevices = listDevices.Count;
                                    for (int i = 0; i < NumDevices; i++)
                                    {
                                        XmlNode device = listDevices[i];
                                        DeviceNames.Add(device["Type"].InnerText);
                                        DeviceInfo dev = new DeviceInfo();
                                        dev.DeviceName = device["Type"].InnerText;
                                        // A ProductCode of "#x00010001" becomes "0x00010001", the
                                        // form that GetDeviceindexFromESI compares against.
                                        dev.ProductCode = device["Type"].GetAttribute("ProductCode").Replace('#', '0');
                                        // Substring(2) drops the two-character prefix and the rest
                                        // is read as hex, so a RevisionNo of "#x00010002" gives
                                        // 65538.
                                        dev.Revision = Int32.Parse(device["Type"].GetAttribute("RevisionNo").Substring(2), System.Globalization.NumberStyles.HexNumber);
                                        DeviceInfoFromESI.Add(dev);
                                        AllDevices.Add(device);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "ko-KR":
                            // Same collection as the en-US branch, but for files ending in k.xml.
                            if (!file.EndsWith("k.xml")) continue;
                            foreach (XmlNode node in listVendors)
                            {
                                if (node.InnerText.StartsWith("LS Ellavo") ||
                                    node.InnerText.StartsWith("LS ELECTRIC") ||
                                    node.InnerText.StartsWith("Parker") ||
                                    node.InnerText.StartsWith("Beijer")||
                                    node.InnerText.StartsWith("Larsen"))
                                {
                                    listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                    NumDevices = listDevices.Count;
                                    for (int i = 0; i < NumDevices; i++)
                                    {
                                        XmlNode device = listDevices[i];
                                        DeviceNames.Add(device["Type"].InnerText);
                                        DeviceInfo dev = new DeviceInfo();
                                        dev.DeviceName = device["Type"].InnerText;
                                        dev.ProductCode = device["Type"].GetAttribute("ProductCode").Replace('#', '0');
                                        dev.Revision = Int32.Parse(device["Type"].GetAttribute("RevisionNo").Substring(2), System.Globalization.NumberStyles.HexNumber);
                                        DeviceInfoFromESI.Add(dev);
                                        AllDevices.Add(device);
                                    }
                                    break;
                                }
                            }
                            break;
                        case "zh-CN":
                            // Same collection as the en-US branch, but for files ending in c.xml.
                            if (!file.EndsWith("c.xml")) continue;
                            foreach (XmlNode node in listVendors)
                            {
                                if (node.InnerText.StartsWith("LS Ellavo") ||
                                    node.InnerText.StartsWith("LS ELECTRIC") ||
                                    node.InnerText.StartsWith("Parker") ||
                                    node.InnerText.StartsWith("Beijer")||
                                    node.InnerText.StartsWith("Larsen"))
                                {
                                    listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                    NumDevices = listDevices.Count;
                                    for (int i = 0; i < NumDevices; i++)
                                    {
                                        XmlNode device = listDevices[i];
                                        DeviceNames.Add(device["Type"].InnerText);
                                        DeviceInfo dev = new DeviceInfo();
                                        dev.DeviceName = device["Type"].InnerText;
                                        dev.ProductCode = device["Type"].GetAttribute("ProductCode").Replace('#', '0');
                                        dev.Revision = Int32.Parse(device["Type"].GetAttribute("RevisionNo").Substring(2), System.Globalization.NumberStyles.HexNumber);
                                        DeviceInfoFromESI.Add(dev);
                                        AllDevices.Add(device);
                                    }
                                    break;
                                }
                            }
                            break;
                    }

                }
            }
            catch (XmlException xmlEx)
            {
                // After the message box closes, the return code tells the caller which kind of
                // failure ended the scan.
                MessageBox.Show(xmlEx.ToString());
                return 1;
            }
            catch (IOException ioEx)
            {
                MessageBox.Show(ioEx.ToString());
                return 2;
            }
            return 10;
        }
        public void Close()
        {

        }
        /// <summary>
        /// Counts the devices of every accepted file, unlike NumDevices, which holds only the last
        /// accepted file's count.
        /// </summary>
        public int GetNumDevices()
        {

            return AllDevices.Count;
        }
        /// <summary>
        /// Builds the object dictionary of device nDevices in AllDevices, which spans every
        /// accepted file, and appends it to ListObjDs402. Returns 0 on success, 32768 on an I/O
        /// error and 32769 on any other error. The error message shows the object and subobject
        /// counters reached.
        /// </summary>
        public int SetObjectList(int nDevices)
        {

            // itemType, i and j are declared outside the try so the catch blocks can report where
            // parsing stopped.
            string itemType = "";
            int i = 0, j = 0;
            try
            {
                // Indexes AllDevices directly. An nDevices outside 0 to GetNumDevices()-1 throws,
                // and the error is reported as 32769.
                XmlNodeList listObjects = AllDevices[nDevices].SelectNodes("Profile/Dictionary/Objects/Object");
                ObjectIndx[] objectlist = new ObjectIndx[listObjects.Count];

                j = 0;
                foreach (XmlNode node in listObjects)
                {
                    // i counts objects and is the slot in objectlist; j counts the sub-items of
                    // the current object.
                    objectlist[i] = new ObjectIndx();
                    objectlist[i].Index = node["Index"].InnerText;
                    objectlist[i].Name = node["Name"].InnerText;
                    itemType = node["Type"].InnerText;
                    if(node["Comment"]!=null) objectlist[i].Comment = node["Comment"].InnerText;
                    if (node.SelectSingleNode("Flags/Access") != null)
                    {
                        objectlist[i].AccessRW = node.SelectSingleNode("Flags/Access").InnerText;
                    }
                    if (node.SelectSingleNode("Info/DefaultData") != null)
                    {
                        // The XML stores data as a little-endian hex byte string, and SwapString
                        // reverses the byte order. For example, DefaultData "E803" becomes
                        // "0x03E8", which is 1000.
                        objectlist[i].DefaultValue = "0x" + SwapString(node.SelectSingleNode("Info/DefaultData").InnerText);
                    }
                    if (node.SelectSingleNode("Flags/Settings") != null)
                    {
                        objectlist[i].ParamSet = node.SelectSingleNode("Flags/Settings").InnerText;
                    }

                    if (node.SelectSingleNode("Info/MinData") != null)
                    {
                        objectlist[i].MinValue = "0x" + SwapString(node.SelectSingleNode("Info/MinData").InnerText);
                    }
                    else
                    {
                        // Without Info/MinData, the limit falls back to the range of the base
                        // type. For a type GeValueMinFromType does not know, it gets the empty
                        // string.
                        objectlist[i].MinValue = GeValueMinFromType(itemType);
                    }
                    if (node.SelectSingleNode("Info/MaxData") != null)
                    {
                        objectlist[i].MaxValue = "0x" + SwapString(node.SelectSingleNode("Info/MaxData").InnerText);
                    }
                    else
                    {
                        objectlist[i].MaxValue = GeValueMaxFromType(itemType);
                    }

                    XmlNodeList listSubObjects = node.SelectNodes("Info/SubItem");
                    // Types starting with DT are structured. They get NUMSUBITEMS blank sub-items
                    // and no Type on the object itself, while other objects keep their base type
                    // name.
                    if (itemType.StartsWith("DT"))
                    {
                        objectlist[i].subObject = new SubItem[NUMSUBITEMS];
                        for (int k = 0; k < objectlist[i].subObject.Length; k++)
                        {
                            objectlist[i].subObject[k] = new SubItem();
                        }
                    }
                    else
                    {
                        objectlist[i].Type = itemType;
                    }

                    // The object's own Info/SubItem entries are copied first, by position, giving
                    // each slot its name and its default, minimum and maximum data.
                    if (listSubObjects != null)
                    {
                        j = 0;
                        foreach (XmlNode nodesub in listSubObjects)
                        {
                            objectlist[i].subObject[j].Name = nodesub["Name"].InnerText;
                            XmlNode node1=nodesub.SelectSingleNode("Info/DefaultData");
                            if(null!=node1)objectlist[i].subObject[j].DefaultData = "0x" + SwapString(node1.InnerText);
                            XmlNode node2=nodesub.SelectSingleNode("Info/MinData");
                            if(null!=node2)objectlist[i].subObject[j].MinValue = "0x" + SwapString(node2.InnerText);
                            XmlNode node3=nodesub.SelectSingleNode("Info/MaxData");
                            if(null!=node3)objectlist[i].subObject[j].MaxValue = "0x" + SwapString(node3.InnerText);
                            
                            j++;
                        }
                    }
                    // The DataType with the same name then fills the same slots by position, so
                    // its j-th SubItem must describe the object's j-th Info/SubItem. It overwrites
                    // Name and adds SubIdx, Type, Comment and Access.
                    if (itemType.StartsWith("DT"))
                    {
                        XmlNodeList listSubItems = AllDevices[nDevices].SelectNodes("Profile/Dictionary/DataTypes/DataType");
                        foreach (XmlNode node2 in listSubItems)
                        {
                            if (node2["Name"].InnerText.Equals(itemType))
                            {
                                XmlNodeList ListItem = node2.SelectNodes("SubItem");
                                if (ListItem != null)
                                {
                                    j = 0;
                                    foreach (XmlNode subitem in ListItem)
                                    {
                                        String ItemType = subitem["Type"].InnerText;
                                        objectlist[i].subObject[j].SubIdx = subitem["SubIdx"].InnerText;
                                        objectlist[i].subObject[j].Name = subitem["Name"].InnerText;
                                        objectlist[i].subObject[j].Type = subitem["Type"].InnerText;
                                        if (subitem["Comment"] != null)
                                        {
                                            objectlist[i].subObject[j].Comment = subitem["Comment"].InnerText;
                                        }
                                        if (subitem.SelectSingleNode("Flags/Access") != null) objectlist[i].subObject[j].AccessRW = subitem.SelectSingleNode("Flags/Access").InnerText;
                                        // Only limits that are still the empty string are filled
                                        // here, so limits read from Info/MinData and Info/MaxData
                                        // above take precedence over the type ranges.
                                        if (objectlist[i].subObject[j].MinValue == "") objectlist[i].subObject[j].MinValue = GeValueMinFromType(ItemType);
                                        if (objectlist[i].subObject[j].MaxValue == "") objectlist[i].subObject[j].MaxValue = GeValueMaxFromType(ItemType);
                                        
                                        j++;
                                        // nSubItems ends as the number of SubItem entries in the
                                        // DataType, not the number in the object's Info.
                                        objectlist[i].nSubItems = (UInt16)j; 
                                    }
                                }
                            }
                        }
                    }
                    i++;

                }

                // Appended even if this device's table was built before, so repeated calls add
                // duplicate tables.
                this.ListObjDs402.Add(objectlist);
            }
            catch (IOException e)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        MessageBox.Show("불러오기 오류" + e.ToString()+" 파라메터 No. "+i.ToString()+" 서브파라메터 No. "+j.ToString());
                        break;
                    case "zh-CN":
                        MessageBox.Show("读取错误" + e.ToString() + " 参数No " + i.ToString() + " 伺服参数No. " + j.ToString());
                        break;
                    default:
                        MessageBox.Show("Error Parser" + e.ToString()+ " Object Number " + i.ToString() + " SubObject " + j.ToString());
                        break;
                }
                // 32768 marks an I/O failure and 32769 any other exception. The counters in the
                // message show which object and sub-item were being read.
                return 32768;
            }
            catch (Exception e)
            {
                switch (Culture)
                {
                    case "ko-KR":
                        MessageBox.Show("불러오기 오류" + e.ToString() + " 파라메터 No. " + i.ToString() + " 서브파라메터 No. " + j.ToString());
                        break;
                    case "zh-CN":
                        MessageBox.Show("读取错误" + e.ToString() + " 参数No " + i.ToString() + " 伺服参数No. " + j.ToString());
                        break;
                    default:
                        MessageBox.Show("Error Parser" + e.ToString() + " Object Number " + i.ToString() + " SubObject " + j.ToString());
                        break;
                }
                return 32769;
            }

            return 0;
        }

        /// <summary>
        /// Reverses the order of two-character pairs. For "1234", i=0 fills positions 0 and 1 from
        /// 2 and 3, and i=1 fills 2 and 3 from 0 and 1, giving "3412".
        /// </summary>
        private string SwapString(string param)
        {
            char[] charParam = param.ToCharArray();
            char[] newParam = param.ToCharArray();
            int len = charParam.Length;
            for (int i = 0; i < len / 2; i++)
            {
                newParam[2 * i + 1] = charParam[(len - 1) - (2 * i)];
                newParam[2 * i] = charParam[((len - 1) - (2 * i + 1))];
            }
            return new string(newParam);

        }
        /// <summary>
        /// Returns a base type's minimum as its two's-complement bit pattern, so SINT gives 0x80
        /// (-128) and DINT gives 0x80000000. Unknown types give the empty string.
        /// </summary>
        private string GeValueMinFromType(string Type)
        {
            if (Type.Equals("BOOL")) return "0x0";
            else if (Type.Equals("USINT") || Type.Equals("BYTE")) return "0x0";
            else if (Type.Equals("SINT")) return "0x80";
            else if (Type.Equals("INT")) return "0x8000";
            else if (Type.Equals("UINT")) return "0x0";
            else if (Type.Equals("DINT")) return "0x80000000";
            else if (Type.Equals("UDINT")) return "0x0";
            else return "";
        }

        /// <summary>
        /// Maximum counterpart of GeValueMinFromType; for example, INT gives 0x7FFF (32767) and
        /// UDINT gives 0xFFFFFFFF.
        /// </summary>
        private string GeValueMaxFromType(string Type)
        {
            if (Type.Equals("BOOL")) return "0x1";
            else if (Type.Equals("USINT") || Type.Equals("BYTE")) return "0xFF";
            else if (Type.Equals("SINT")) return "0x7F";
            else if (Type.Equals("INT")) return "0x7FFF";
            else if (Type.Equals("UINT")) return "0xFFFF";
            else if (Type.Equals("DINT")) return "0x7FFFFFFF";
            else if (Type.Equals("UDINT")) return "0xFFFFFFFF";
            else return "";
        }

        /// <summary>
        /// ElementAt throws ArgumentOutOfRangeException when num is not below the number of tables
        /// built.
        /// </summary>
        public ObjectIndx[] GetObjectList(int num)
        {
            return ListObjDs402.ElementAt(num);
        }
        /// <summary>
        /// num is the same device position as in AllDevices and DeviceInfoFromESI.
        /// </summary>
        public string GetSlaveDeviceName(int num)
        {
            return DeviceNames.ElementAt(num);
        }

        /// <summary>
        /// Scans every entry: each product code match moves index to that entry, and a matching
        /// revision ends the scan. An exact match returns its first position, no exact match
        /// returns the last entry with that product code, and no match at all returns 0, the same
        /// as a match at position 0. Example: entries [A rev 1, A rev 3] asked for A rev 2 give 1.
        /// </summary>
        public int GetDeviceindexFromESI(string pdcode, int rev)
        {
            int index=0;
            for (int i = 0; i < DeviceInfoFromESI.Count(); i++)
            {
                DeviceInfo r = DeviceInfoFromESI[i];
                if (r.ProductCode == pdcode)
                {
                    // With CheckSerachModel false, reaching product 0x00010001 at revision 2 ends
                    // the scan before that entry is taken, leaving index at an earlier match or at
                    // 0.
                    if (CheckSerachModel == false)
                    {
                        if ((pdcode == "0x00010001")&&(r.Revision==2))
                        {
                            break;
                        }
                    }
                    index = i;
                    if (r.Revision == rev)
                    {
                        break;
                    }
                }
            }
            return index;
        }

        /// <summary>
        /// Only ErrNum 0 has a message, given in the current Culture; any other number returns the
        /// empty string.
        /// </summary>
        public static string MsgError(short ErrNum)
        {
            string msgErr = "";

            switch (ErrNum)
            {

                case 0:
                    switch (Culture)
                    {
                        case "ko-KR":
                            msgErr = "입력된 값이 설정된 로컬 형식과 일치하지 않습니다!";
                            break;
                        case "zh-CN":
                            msgErr = "输入的值与设置的本地格式不匹配！";
                            break;
                        default:
                            msgErr = "The entered decimal point does not match the local format!";
                            break;
                    }
                    break;
            }
            return msgErr;
        }
    }
}
