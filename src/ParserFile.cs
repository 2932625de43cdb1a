/*
 * Loads EtherCATInfo XML files from the working directory and turns one device's object dictionary
 * into ObjectIndx arrays whose values and limits are hex text. StartParser must run first. It
 * reads the UI culture from the registry and picks the language file (k.xml, c.xml or e.xml) whose
 * vendor name matches. It keeps that file's Device nodes in listDevices and their Type texts in
 * DeviceNames. SetObjectList then parses one of those devices by position and appends the result
 * to ListObjDs402, which GetObjectList reads back in append order; errors are shown in message
 * boxes and returned as codes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
using System.IO;
using System.Windows.Media.Effects;

namespace SelsaVan
{
    class ParserFile
    {
        /// <summary>
        /// Replaced for every .xml file scanned, so after StartParser it holds the last file read,
        /// which need not be the file listDevices came from.
        /// </summary>
        private XmlDocument doc;

        /// <summary>
        /// Number of SubItem slots allocated for each object whose type starts with DT, however
        /// many sub-items the file lists.
        /// </summary>
        private readonly UInt16 NUMSUBITEMS = 30;

        /// <summary>
        /// Appended once per successful SetObjectList call and never cleared, so an entry's
        /// position is the call order, not the device number.
        /// </summary>
        private List<ObjectIndx[]> ListObjDs402 = new List<ObjectIndx[]>(); // Store all objects of each device 
        private List<string> DeviceNames = new List<string>(); // Store all names of each device 

        /// <summary>
        /// Holds the devices of the last matching file only; each later match replaces it, and
        /// DeviceNames is rebuilt to match.
        /// </summary>
        private XmlNodeList listDevices; //Save all Slave Devices listed in xml file
        /// <summary>
        /// Device count of the last matching file; StartParser resets it to 0, so it stays 0 when
        /// no file matches.
        /// </summary>
        private Int32 NumDevices;

        // Cultura del idioma
        private static String sCulture;
        /// <summary>
        /// Static, so every ParserFile shares one culture; StartParser overwrites it from the
        /// registry, and SetObjectList uses it to pick the language of its error messages.
        /// </summary>
        public static String Culture
        {
            set { sCulture = value; }
            get { return sCulture; }
        }

        // Variables y Metodos correspondientes al Registro de Windows
        global::Utility.ModifyRegistry.ModifyRegistry reg = new global::Utility.ModifyRegistry.ModifyRegistry();

        /// <summary>        
        /// Start: search The xml files in Current Directory, load them, 
        /// and insert the XmlNode into listDevices first, them insert the name of each device into 
        /// DeviceNames.
        /// </summary>        
        /// <returns>        
        /// 10: No Error Found.
        /// 1: Xml file erroe.
        /// 2: IO file error.
        /// </returns>
        public int StartParser()
        {
            // A fresh helper whose SubKey gets \Setup appended, leaving the SubKey of the reg
            // field as it was.
            global::Utility.ModifyRegistry.ModifyRegistry setupReg = new global::Utility.ModifyRegistry.ModifyRegistry();

            // Obtenemos la información de regional configurada el el PC.
            setupReg.SubKey += @"\Setup";
            sCulture = setupReg.Read(@"Culture");
            // A null read means no stored Culture value; en-US is then used and written back under
            // the same subkey.
            if (sCulture == null)            // Si no está el registro se pone el idioma por defecto
            {
                sCulture = "en-US";
                setupReg.Write(@"Culture", sCulture);     // Si no est'a el registro se a–ade
            }

            try
            {
                // Reset before scanning; only a file that passes both the culture filter and the
                // vendor check sets it again.
                NumDevices = 0;
                XmlNodeList nl;

                // Only the current working directory is searched; GetFiles gives no order
                // guarantee, so when several files match, whichever is enumerated last supplies
                // the devices.
                string[] fileEntries = Directory.GetFiles(Directory.GetCurrentDirectory(), "*.xml");

                foreach (string fileName in fileEntries)
				{
                    doc = new XmlDocument();
                    // With a null resolver, Load fetches no external DTD or entity that the file
                    // references.
                    doc.XmlResolver = null;
                    // An ill-formed file throws XmlException here and ends the whole scan with
                    // code 1, even if an earlier file already matched.
                    doc.Load(fileName);

                    // Lee un nodo del xml	
                    nl = doc.SelectNodes("//EtherCATInfo/Vendor/Name");

                    if (nl != null)
                    {
                        // ko-KR and zh-CN read only their own k.xml or c.xml files and then
                        // continue to the next file, never reaching the e.xml check; en-US and any
                        // other culture leave the switch and go on to the e.xml check.
                        switch (sCulture)
                        {
                            case "en-US":
								
                                break;
                            case "ko-KR":
                                if (fileName.EndsWith("k.xml"))
                                {
                                    foreach (XmlNode node in nl)
                                    {
                                        // The first Vendor Name with one of the accepted prefixes
                                        // loads the device list; the break leaves only this
                                        // foreach, and the continue below moves on to the next
                                        // file.
                                        if (node.InnerText.StartsWith("LS Ellavo") || node.InnerText.StartsWith("Seldelio"))
                                        {
                                            listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                            // Cleared before refilling, so DeviceNames[i] stays
                                            // aligned with listDevices[i] of the newly matched
                                            // file.
                                            DeviceNames.Clear();

                                            NumDevices = listDevices.Count;

                                            for (int i = 0; i < NumDevices; i++)
                                            {
                                                XmlNode nChildGroup = listDevices[i];

                                                // Each Device needs a Type child; if it is missing,
                                                // node["Type"] is null and the exception that
                                                // follows is not among those caught below.
                                                DeviceNames.Add(nChildGroup["Type"].InnerText);

                                            }

                                            break;
                                        }
                                    }
                                }
                                continue;

                            case "zh-CN":
                                // Same handling as the ko-KR case, applied to files whose path
                                // ends in c.xml.
                                if (fileName.EndsWith("c.xml"))
                                {
                                    foreach (XmlNode node in nl)
                                    {
                                        if (node.InnerText.StartsWith("LS Ellavo") || node.InnerText.StartsWith("Seldelio"))
                                        {
                                            listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                            DeviceNames.Clear();

                                            NumDevices = listDevices.Count;

                                            for (int i = 0; i < NumDevices; i++)
                                            {
                                                XmlNode nChildGroup = listDevices[i];

                                                DeviceNames.Add(nChildGroup["Type"].InnerText);

                                            }

                                            break;
                                        }
                                    }
                                }
                                continue;
                            default:
                                break;
                        }


                        // Idioma ingles o por defecto: se lee la informacion del xml en ingles
                        if (fileName.EndsWith("e.xml"))
                        {
                            // English and default path: the same vendor check and device-list load
                            // as above, for files whose path ends in e.xml.
                            foreach (XmlNode node in nl)
                            {
                                if (node.InnerText.StartsWith("LS Ellavo") || node.InnerText.StartsWith("Seldelio"))
                                {
                                    listDevices = doc.SelectNodes("//EtherCATInfo/Descriptions/Devices/Device");
                                    DeviceNames.Clear();

                                    NumDevices = listDevices.Count;

                                    for (int i = 0; i < NumDevices; i++)
                                    {
                                        XmlNode nChildGroup = listDevices[i];

                                        DeviceNames.Add(nChildGroup["Type"].InnerText);

                                    }

                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (XmlException e)
            {
                // The full exception text is shown; code 1 lets the caller tell XML errors from IO
                // errors (2).
                MessageBox.Show(e.ToString());
                return 1; // Xml File Error
            }
            catch (IOException e)
            {
                MessageBox.Show(e.ToString());
                return 2; //IO File Error
            }

            // Returned also when no file matched; GetNumDevices then gives 0.
            return 10; // No Error Found!
        }

        public void Close()
        {
        }

        /// <summary>        
        /// getNumDevices
        /// 
        /// </summary>        
        /// <returns> Number of Slave Devices </returns>
        public int GetNumDevices()
        {
            // Valid device positions for SetObjectList and GetSlaveDeviceName run from 0 to this
            // value minus 1.
            return NumDevices;
        }

        /// <summary>        
        /// SetObjectList
        /// 1)Insert Object to ObjectIndx List
        /// 2)Insert SubItem to SubItem List
        /// </summary>        
        /// <returns>0: No Error, 0x8000: IO error, 0x8001: other error
        /// </returns>
        public Int32 SetObjectList(Int32 nDevices)
        {
            // nDevices is a position in listDevices from the last StartParser; these three
            // counters live outside the try so the catch blocks can report where parsing stopped.
            string Type = "";
            Int32 nCountNode = 0;
            Int32 nSubNode = 0;
            try
            {
                // Objects are taken in document order, so ObjectIdx[k] is the k-th Object node of
                // the device.
                XmlNodeList list = listDevices[nDevices].SelectNodes("Profile/Dictionary/Objects/Object");

                ObjectIndx[] ObjectIdx = new ObjectIndx[list.Count];

                nSubNode = 0;

                foreach (XmlNode node in list)
                {
                    // Index, Name and Type are required children, and a missing one ends in the
                    // general catch; Comment, Access, Settings and the Info values are optional.
                    ObjectIdx[nCountNode] = new ObjectIndx();
                    ObjectIdx[nCountNode].Index = node["Index"].InnerText;
                    ObjectIdx[nCountNode].Name = node["Name"].InnerText;
                    Type = node["Type"].InnerText;

                    if (node["Comment"] != null)
                        ObjectIdx[nCountNode].Comment = node["Comment"].InnerText;

                    if (node.SelectSingleNode("Flags/Access") != null)
                    {
                        ObjectIdx[nCountNode].AccessRW = node.SelectSingleNode("Flags/Access").InnerText;
                    }

                    if (node.SelectSingleNode("Info/DefaultData") != null)
                    {
                        // The DefaultData text is byte-reversed by SwapString and given a 0x
                        // prefix; for example, 1234 becomes 0x3412.
                        ObjectIdx[nCountNode].DefaultValue = "0x" + SwapString(node.SelectSingleNode("Info/DefaultData").InnerText);
                    }

                    if (node.SelectSingleNode("Flags/Settings") != null)
                    {
                        ObjectIdx[nCountNode].ParamSet = node.SelectSingleNode("Flags/Settings").InnerText;
                    }

                    if (node.SelectSingleNode("Info/MinData") != null)
                    {
                        ObjectIdx[nCountNode].MinValue = "0x" + SwapString(node.SelectSingleNode("Info/MinData").InnerText);
                    }
                    else
                    {
                        // Without MinData the limit comes from the base type; for example, INT
                        // gives 0x8000, and a DT or unlisted type gives an empty string.
                        ObjectIdx[nCountNode].MinValue = GeValueMinFromType(Type);
                    }

                    if (node.SelectSingleNode("Info/MaxData") != null)
                    {
                        ObjectIdx[nCountNode].MaxValue = "0x" + SwapString(node.SelectSingleNode("Info/MaxData").InnerText);
                    }
                    else
                    {
                        ObjectIdx[nCountNode].MaxValue = GeValueMaxFromType(Type);
                    }

                    XmlNodeList listSubItem = node.SelectNodes("Info/SubItem");

                    // A type starting with DT gets NUMSUBITEMS fresh SubItem slots and leaves the
                    // object's Type field unset; any other type is stored on the object as it is.
                    if (Type.StartsWith("DT"))
                    {
                        ObjectIdx[nCountNode].subObject = new SubItem[NUMSUBITEMS];
                        for (int i = 0; i < ObjectIdx[nCountNode].subObject.Length; i++)
                        {
                            ObjectIdx[nCountNode].subObject[i] = new SubItem();
                        }
                    }
                    else
                    {
                        ObjectIdx[nCountNode].Type = Type;
                    }


                    // Info/SubItem entries fill slots by position: the n-th entry writes its Name
                    // and any DefaultData, MinData and MaxData into subObject[n].
                    if (listSubItem != null)
                    {
                        nSubNode = 0;
                        foreach (XmlNode node2 in listSubItem)
                        {
                            ObjectIdx[nCountNode].subObject[nSubNode].Name = node2["Name"].InnerText;

                            XmlNode node2Child;

                            node2Child = node2.SelectSingleNode("Info/DefaultData");
                            if (node2Child != null)
                                ObjectIdx[nCountNode].subObject[nSubNode].DefaultData = "0x" + SwapString(node2Child.InnerText);
                            
                            node2Child = node2.SelectSingleNode("Info/MinData");
                            if (node2Child != null)
                                ObjectIdx[nCountNode].subObject[nSubNode].MinValue = "0x" + SwapString(node2Child.InnerText);

                            node2Child = node2.SelectSingleNode("Info/MaxData");
                            if(node2Child != null)
                                ObjectIdx[nCountNode].subObject[nSubNode].MaxValue = "0x" + SwapString(node2Child.InnerText);
                        
                            nSubNode++;
                        }
                    }
                    
                    // Second pass for DT types: the DataType whose Name equals the object's Type
                    // supplies SubIdx, Name, Type, Comment and Access for each slot by position,
                    // overwriting names from the first pass.
                    if(Type.StartsWith("DT"))
                    { 
                        // For PDO or Diagnostic messages 
                        XmlNodeList listDataType = listDevices[nDevices].SelectNodes("Profile/Dictionary/DataTypes/DataType");
                        // The loop does not stop at the first match, so if two DataTypes share a
                        // name, the later one's values are kept.
                        foreach (XmlNode node1 in listDataType)
                        {
                            if (node1["Name"].InnerText.Equals(Type))
                            {
                                XmlNodeList listBitField = node1.SelectNodes("SubItem");
                                if (listBitField != null)
                                {
                                    nSubNode = 0;
                                    foreach (XmlNode node3 in listBitField)
                                    {
                                        string strType = node3["Type"].InnerText;

                                        ObjectIdx[nCountNode].subObject[nSubNode].SubIdx = node3["SubIdx"].InnerText;
                                        ObjectIdx[nCountNode].subObject[nSubNode].Name = node3["Name"].InnerText;
                                        ObjectIdx[nCountNode].subObject[nSubNode].Type = node3["Type"].InnerText;

                                        if (node3["Comment"] != null)
                                        {
                                            ObjectIdx[nCountNode].subObject[nSubNode].Comment = node3["Comment"].InnerText;
                                        }
                                        
                                        if(node3.SelectSingleNode("Flags/Access") != null)
                                            ObjectIdx[nCountNode].subObject[nSubNode].AccessRW = node3.SelectSingleNode("Flags/Access").InnerText;

                                        // The type-based limits fill only fields still equal to
                                        // the empty string, so values from Info/SubItem in the
                                        // first pass take precedence; for example, a UINT sub-item
                                        // with neither gets 0x0 and 0xFFFF.
                                        if (ObjectIdx[nCountNode].subObject[nSubNode].MinValue == "")
                                            ObjectIdx[nCountNode].subObject[nSubNode].MinValue = GeValueMinFromType(strType);

                                        if (ObjectIdx[nCountNode].subObject[nSubNode].MaxValue == "")
                                            ObjectIdx[nCountNode].subObject[nSubNode].MaxValue = GeValueMaxFromType(strType);

                                        nSubNode++;
                                        // Set inside the loop, so it ends as the DataType's
                                        // sub-item count; for example, 5 SubItems give 5 while 30
                                        // slots stay allocated. It is untouched when no DataType
                                        // matches.
                                        ObjectIdx[nCountNode].nSubItems = (UInt16)nSubNode;
                                    }
                                }
                            }
                        }
                    }
                    // Doubles as the array position and as the object number that the catch
                    // messages report.
                    nCountNode++;

                }

                // Only a fully parsed device is appended; after an exception nothing is added, so
                // the positions of later entries shift down by one.
                this.ListObjDs402.Add(ObjectIdx);
            }
            catch (System.IO.IOException e)
            {
                // The message language follows the static culture, and other cultures get the
                // English text; both counters show which Object and sub-item position parsing
                // reached.
                switch (sCulture)
                {
                    case "en-US":
						MessageBox.Show("Error Parser" + e.ToString() + " Object Number " + nCountNode + " SubObject " + nSubNode);
                        break;
                    case "ko-KR":
                        MessageBox.Show("불러오기 오류" + e.ToString() + " 파라메터 No. " + nCountNode + " 서브파라메터 No. " + nSubNode);
                        break;
                    case "zh-CN":
                        MessageBox.Show("读取错误" + e.ToString() + " 参数No " + nCountNode + " 伺服参数No. " + nSubNode);
                        break;
                    default:
                        MessageBox.Show("Error Parser" + e.ToString() + " Object Number " + nCountNode + " SubObject " + nSubNode);
						break;
                }
                // 0x8000 marks an IOException; the 0x8001 below covers every other exception,
                // including a missing required child node.
                return 0x8000;
            }

            catch (Exception g)
            {
                switch (sCulture)
                {
                    case "en-US":
						MessageBox.Show("Error Parser" + g.ToString() + " Object Number " + nCountNode + " SubObject " + nSubNode);
                        break;
                    case "ko-KR":
                        MessageBox.Show("불러오기 오류" + g.ToString() + " 파라메터 No. " + nCountNode + " 서브파라메터 No. " + nSubNode);
                        break;
                    case "zh-CN":
                        MessageBox.Show("读取错误" + g.ToString() + " 参数No " + nCountNode + " 伺服参数No. " + nSubNode);
                        break;
                    default:
                        MessageBox.Show("Error Parser" + g.ToString() + " Object Number " + nCountNode + " SubObject " + nSubNode);
						break;
                }
                return 0x8001;
               
            }

            return 0;
        }

        /// <summary>
        /// Reverses the order of two-character groups in hex text; for example, 1234ABCD gives
        /// CDAB3412, because step 0 copies chars 6 and 7 (C, D) to positions 0 and 1 and step 1
        /// copies A, B to positions 2 and 3.
        /// </summary>
        private string SwapString(string param)
        {
            char[] values = param.ToCharArray();
            char[] resultcharArray = param.ToCharArray();
            int evenIndLength = values.Length;

            // Two characters per step, taken from the end of the input and written from the start
            // of the result.
            for (int i = 0; i < evenIndLength / 2; i++)
            {
                resultcharArray[2 * i + 1] = values[(evenIndLength - 1) - 2 * i];
                resultcharArray[2 * i] = values[(evenIndLength - 1) - (2 * i + (+1))];
            }

            return new string(resultcharArray);
        }

        /// <summary>
        /// Lower limit as a hex bit pattern: signed types give their most negative two's-complement
        /// value, e.g. SINT 0x80 is -128 and DINT 0x80000000 is -2147483648; BOOL and unsigned
        /// types give 0x0, unlisted types an empty string.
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
        /// Upper limit in the same format, e.g. SINT 0x7F is 127 and UDINT 0xFFFFFFFF is
        /// 4294967295; unlisted types, DT types included, give an empty string.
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
        /// num is the position among successful SetObjectList calls in call order; ElementAt throws
        /// ArgumentOutOfRangeException for a position not yet filled.
        /// </summary>
        public ObjectIndx[] GetObjectList(Int32 num)
        {
            return (ObjectIndx[])this.ListObjDs402.ElementAt(num);

        }

        /// <summary>
        /// num indexes the names of the last matching file, so it follows the device position given
        /// to SetObjectList, not the list position used by GetObjectList.
        /// </summary>
        public string GetSlaveDeviceName(Int32 num)
        {
            return (string)this.DeviceNames.ElementAt(num);
        }

    }
}
