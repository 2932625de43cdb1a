using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Utility.ModifyRegistry;
using System.Xml;
using SelsaVan;
using System.ComponentModel;
using System.IO.Ports;
using System.Management;


using System.Drawing.Design;

namespace SelsaVan
{
    /// <summary>
    /// PanelSetupConfigDialog.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PanelSetupConfigDialog : Window
    {
        /// <summary>
        /// Dotted IPv4 text of the chosen adapter. MakeSlaveStartIp and MakeSlaveEndIp parse it, so
        /// it must hold a parseable address whenever the selection handler runs.
        /// </summary>
        private string sLocalIp = "";
        /// <summary>
        /// MAC text written into the master Source node. GetMacAddress returns an empty string when
        /// no adapter matches, so this can become empty rather than the zero form.
        /// </summary>
        private string sLocalMac = "00-00-00-00-00-00";
        private string Culture = "";

        public PanelSetupConfigDialog()
        {
            InitializeComponent();
            SetLanguageDictionary();
            // FileMode.Create truncates the working copy, so each time the dialog opens it starts
            // from the base file, and Window_Closed patches it again.
            CreateEoESetupFile(gConst.EoESetupBaseFileName);

            tbNodeId.SetRangeByte(0, 0, 1, 250);

            tbSubnetMask.SetRangeString(0, 0, 0, 0);
            tbGateway.SetRangeString(0, 0, 0, 0);
            tbECATIpStart.SetRangeString(0, 0, 0, 0);
            tbECATIpEnd.SetRangeString(0, 0, 0, 0);
            tbECATSlaveCount.SetRangeByte(0, 0, 1, 64);


            // The subnet mask and the slave range stay read-only unless cbUseExtMaster_Checked
            // makes the start address editable.
            tbSubnetMask.tb.IsReadOnly = true;
            tbECATIpStart.tb.IsReadOnly = true;
            tbECATIpEnd.tb.IsReadOnly = true;

            ModifyRegistry myRegistry = new ModifyRegistry();
            myRegistry.SubKey += @"\Setup";

            ListUpNetworkAdapterIp();
            cbxSelectAdapter.Items.SortDescriptions.Add(new SortDescription("Content", ListSortDirection.Descending));


            cbxSelectAdapter.SelectedValue = myRegistry.Read("LocalIp");

            if (string.IsNullOrEmpty(cbxSelectAdapter.Text))
            {
                sLocalIp = "0.0.0.0";
                cbxSelectAdapter.SelectedValue = sLocalIp;
                myRegistry.Write("LocalIp", sLocalIp);                
            }
            // Setting SelectedValue may already have raised cbxSelectAdapter_SelectionChanged. The
            // registry reads that follow then overwrite the start IP and gateway it computed,
            // while the end IP keeps the computed value.
            sLocalIp = cbxSelectAdapter.Text;

            sLocalMac = GetMacAddress(sLocalIp);
            lbMacAddress.Content = sLocalMac;

            tbECATIpStart.tb.Text = myRegistry.Read("DriveIp");
            if (string.IsNullOrEmpty(tbECATIpStart.tb.Text))
            {
                tbECATIpStart.tb.Text = "0.0.0.0";
                myRegistry.Write("DriveIp", tbECATIpStart.tb.Text);
            }

            tbGateway.tb.Text = myRegistry.Read("Gateway");
            if (string.IsNullOrEmpty(tbGateway.tb.Text))
            {
                tbGateway.tb.Text = "0.0.0.0";
                myRegistry.Write("Gateway", tbGateway.tb.Text);
            }

            tbSubnetMask.tb.Text = myRegistry.Read("SubnetMask");
            if (string.IsNullOrEmpty(tbSubnetMask.tb.Text))
            {
                tbSubnetMask.tb.Text = "255.255.255.0";
                myRegistry.Write("SubnetMask", tbSubnetMask.tb.Text);
            }

            tbECATSlaveCount.tb.Text = myRegistry.Read("SlaveCount");
            if (string.IsNullOrEmpty(tbECATSlaveCount.tb.Text))
            {
                tbECATSlaveCount.tb.Text = "1";
                myRegistry.Write("SlaveCount", tbECATSlaveCount.tb.Text);
            }

            // Accepts "0" and "1", and otherwise the "True" or "False" text that Window_Closed
            // stores. Any other non-empty text makes Convert.ToBoolean throw a FormatException.
            cbUseExtMaster.IsChecked = false;
            string strvalue = myRegistry.Read("UseExtMaster");
            if (strvalue == "0")
                cbUseExtMaster.IsChecked = false;
            else if (strvalue == "1")
                cbUseExtMaster.IsChecked = true;
            else
            {
                if (!string.IsNullOrEmpty(myRegistry.Read("UseExtMaster")))
                    cbUseExtMaster.IsChecked = Convert.ToBoolean(myRegistry.Read("UseExtMaster"));
            }

            tbNodeId.tb.Text = myRegistry.Read("RS422NodeID");
            if (string.IsNullOrEmpty(tbNodeId.tb.Text))
            {
                tbNodeId.tb.Text = "1";
                myRegistry.Write("RS422NodeID", tbNodeId.tb.Text);
            }

            // com list up
            string[] ports = SerialPort.GetPortNames();
            // Only ports that SerialPort.GetPortNames reports as present are offered.
            foreach (var port in ports)
            {
                cbComPort.Items.Add(port);
            }


            cbComPort.Items.SortDescriptions.Add(new SortDescription("Content", ListSortDirection.Descending));
            cbComPort.SelectedValue = myRegistry.Read("ComPort");
            // If the saved port is absent, COM1 is tried. If COM1 is also absent, Text stays empty
            // and an empty string is written to the registry.
            if (string.IsNullOrEmpty(cbComPort.Text))
            {
                cbComPort.SelectedValue = "COM1";
                myRegistry.Write("ComPort", cbComPort.Text);
            }

            // Baudrate is set as combo box text, so a stored value is shown even if it is not one
            // of the combo box's items.
            cbBaudrate.Text = myRegistry.Read("Baudrate");
            if (string.IsNullOrEmpty(cbBaudrate.Text))
            {
                cbBaudrate.Text = "57600";
                myRegistry.Write("Baudrate", cbBaudrate.Text);
            }

        }

        /// <summary>
        /// Queries WMI for IP-enabled adapter configurations and compares only the first entry of
        /// each IPAddress array with ip. It returns the MACAddress of the first match, which uses
        /// colon separators, and returns an empty string when nothing matches.
        /// </summary>
        public static string GetMacAddress(string ip)
        {
            string result = string.Empty;
            ObjectQuery oq = new ObjectQuery("SELECT * FROM Win32_NetworkAdapterConfiguration WHERE IPEnabled='TRUE'");
            ManagementObjectSearcher query1 = new ManagementObjectSearcher(oq);
            foreach (ManagementObject mo in query1.Get())
            {
                String[] addresses = (String[])mo["IPAddress"];
                if (addresses[0] == ip && mo["MACAddress"] != null)
                {
                    result = mo["MACAddress"].ToString();
                    break;
                }
            }
            return result;
        }


        // 네트워크 카드 리스트업
        private void ListUpNetworkAdapterIp()
        {
            // The list comes from resolving the host name through DNS, keeping IPv4 addresses
            // only. The MAC label gets sLocalMac, which at constructor time still holds the zero
            // default.
            string localIP = "";
            IPHostEntry host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    // IP4 주소를 찾음.
                    cbxSelectAdapter.Items.Add(ip.ToString());
                    lbMacAddress.Content = sLocalMac;
                }
            }
        }

        /// <summary>
        /// Looks up the MAC through NetworkInterface instead of WMI. It considers only Ethernet
        /// interfaces that are up and have a positive IPv4 index, and matches ip against each IPv4
        /// unicast address. It returns the zero form when nothing matches.
        /// </summary>
        private string FindMACAddrByIp(string ip)
        {
            // ip address -> mac address byte array -> string macAddress;
            string macAddress = "00-00-00-00-00-00";

            string LocalIp = "";
            List<NetworkInterface> _networkInterfaces = new List<NetworkInterface>();
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up
                    && networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                {
                    _networkInterfaces.Add(networkInterface);
                }
            }

            foreach (var networkInterface in _networkInterfaces)
            {
                if (networkInterface.GetIPProperties().GetIPv4Properties().Index > 0)
                {
                    byte[] ByteAddrs = new byte[6];
                    if (networkInterface.NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                    {
                        UnicastIPAddressInformationCollection uni = networkInterface.GetIPProperties().UnicastAddresses;

                        foreach (UnicastIPAddressInformation ip1 in uni)
                        {
                            if (ip1.Address.AddressFamily != AddressFamily.InterNetwork)
                                continue;

                            LocalIp = "";
                            ByteAddrs = ip1.Address.GetAddressBytes();
                            LocalIp = String.Format("{0}.{1}.{2}.{3}", ByteAddrs[0], ByteAddrs[1], ByteAddrs[2], ByteAddrs[3]);

                            if (LocalIp.Equals(ip))
                            {
                                // 이걸 반환하자!
                                ByteAddrs = networkInterface.GetPhysicalAddress().GetAddressBytes();
                                // Six bytes such as 0x00 0x1A 0x2B 0x3C 0x4D 0x5E become
                                // "00-1A-2B-3C-4D-5E".
                                macAddress = String.Format("{0:X2}-{1:X2}-{2:X2}-{3:X2}-{4:X2}-{5:X2}", ByteAddrs[0], ByteAddrs[1], ByteAddrs[2], ByteAddrs[3], ByteAddrs[4], ByteAddrs[5]); ;


                                byte[] a = ip1.IPv4Mask.GetAddressBytes();
                                Console.WriteLine("Gateway: {0}.{1}.{2}.{3}", a[0], a[1], a[2], a[3]);


                                break;
                            }

                        }
                    }
                }
            }

            return macAddress.ToString();
        }

        private string MakeSlaveStartIp(string sin)
        {
            byte[] arrIp = IPAddress.Parse(sLocalIp).GetAddressBytes();
            if (arrIp[3] >= 101 && arrIp[3] <= 132)
                arrIp[3] = 201;
            else
                arrIp[3] = 101;

            return new IPAddress(arrIp).ToString();        
             
        }

        /// <summary>
        /// Mirrors MakeSlaveStartIp: a host in 101..132 gives an end of .232, otherwise .132, so
        /// each range spans 32 addresses.
        /// </summary>
        private string MakeSlaveEndIp(string sin)
        {
            byte[] arrIp = IPAddress.Parse(sLocalIp).GetAddressBytes();
            if (arrIp[3] >= 101 && arrIp[3] <= 132)
                arrIp[3] = 232;
            else
                arrIp[3] = 132;

            return new IPAddress(arrIp).ToString();

        }

        private void cbxSelectAdapter_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An empty list means no adapter could be resolved, so nothing is recomputed.
            if ((sender as ComboBox).Items.Count == 0)
                return;

            sLocalIp = (sender as ComboBox).SelectedItem.ToString();
            tbECATIpStart.tb.Text = MakeSlaveStartIp(sLocalIp);
            tbECATIpEnd.tb.Text = MakeSlaveEndIp(sLocalIp);

            sLocalMac = GetMacAddress(sLocalIp);
            lbMacAddress.Content = sLocalMac;
            // The gateway is set to the host address itself, and the registry read in the
            // constructor may later overwrite it.
            tbGateway.tb.Text = sLocalIp;
            
        }


        /// <summary>
        /// Makes a byte copy of the base file into the working file. A missing base file raises
        /// FileNotFoundException, an IOException, which shows a message box instead of aborting the
        /// constructor.
        /// </summary>
        private void CreateEoESetupFile(string filename)
        {
            try
            {
                FileStream fSource = File.OpenRead(filename);
                FileStream fDest = new FileStream(gConst.EoESetupFileName, FileMode.Create, FileAccess.ReadWrite);
                fSource.CopyTo(fDest);
                fSource.Close();
                fDest.Close();
            }
            catch (XmlException exp)
            {
		MessageBox.Show(exp.ToString());
            }
            catch (IOException exp)
            {
		MessageBox.Show(exp.ToString());
            }
        }

        /// <summary>
        /// Reads the working file rather than the argument and sets Source under every Master/Info
        /// node to the MAC with colons removed, for example "00:1A:2B:3C:4D:5E" becomes
        /// "001A2B3C4D5E". It saves only when at least one node matched.
        /// </summary>
        private void WriteEoESetupFile_MasterInfo(string filename)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(gConst.EoESetupFileName);

                // Config/Master/Info
                XmlNodeList xnList = doc.SelectNodes("//EtherCATConfig/Config/Master/Info");
                foreach (XmlNode xn in xnList)
                {
                    xn.SelectSingleNode("Source").InnerText = sLocalMac.Replace(":", "").ToString();
                }

                // check and save
                if (xnList.Count > 0)
                    doc.Save(gConst.EoESetupFileName);
                
            }
    		catch (XmlException exp)
    		{
    			MessageBox.Show(exp.ToString());
    		}
    		catch (IOException exp)
    		{
    			MessageBox.Show(exp.ToString());
    		}
        }

        /// <summary>
        /// Rewrites the Data hex string of each EoE InitCmd from the start IP, mask and gateway
        /// fields. Window_Closed normalizes these fields before calling, so they parse.
        /// </summary>
        private void WriteEoESetupFile_SlaveInfo(string filename)
        {
            try
            {
                string _text = "";
                XmlDocument doc = new XmlDocument();
                doc.Load(gConst.EoESetupFileName);
                // InitCmds -> InitCmd -> Data
                XmlNodeList xnList = doc.SelectNodes("//EtherCATConfig/Config/Slave/Mailbox/EoE/InitCmds/InitCmd");
                byte[] arrIp = IPAddress.Parse(tbECATIpStart.tb.Text).GetAddressBytes();
                byte[] arrMask = IPAddress.Parse(tbSubnetMask.tb.Text).GetAddressBytes();
                byte[] arrGate = IPAddress.Parse(tbGateway.tb.Text).GetAddressBytes();

                foreach (XmlNode xn in xnList)
                {
                    _text = xn.SelectSingleNode("Data").InnerText;

                    string textHead, textData, textTotal;
                    // Entries shorter than 124 hex characters are left untouched and do not
                    // consume an address.
                    if (_text.Count() < 72 + 52)
                    {
                        continue;
                    }
                    else
                    {
                        textHead = _text.Substring(0, 0 + 28);  // 앞에서 28자리까지
                        textData = String.Format("{0:X2}{1:X2}{2:X2}{3:X2}" +
                                                 "{4:X2}{5:X2}{6:X2}{7:X2}" +
                                                 "{8:X2}{9:X2}{10:X2}{11:X2}" +
                                                 "{12:X72}", arrIp[3], arrIp[2], arrIp[1], arrIp[0],
                                                             arrMask[3], arrMask[2], arrMask[1], arrMask[0],
                                                             arrGate[3], arrGate[2], arrGate[1], arrGate[0], 0);
                        textTotal = textHead + textData;

                        xn.SelectSingleNode("Data").InnerText = textTotal;

                        // Each rewritten slave gets the next host number. Because the byte
                        // increment is unchecked, .255 wraps to .0.
                        arrIp[3] ++;
                    }
                }

                if (xnList.Count > 0)
                    doc.Save(gConst.EoESetupFileName);

            }
            catch (XmlException exp)
            {
		MessageBox.Show(exp.ToString());
            }
            catch (IOException exp)
            {
		MessageBox.Show(exp.ToString());
            }
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            ModifyRegistry myRegistry = new ModifyRegistry();
            myRegistry.SubKey += @"\Setup";

            bool result;
            IPAddress adress;
            result = System.Net.IPAddress.TryParse(cbxSelectAdapter.Text, out adress);
            if (result == false)
                cbxSelectAdapter.Text = "0.0.0.0";
            myRegistry.Write("LocalIp", cbxSelectAdapter.Text);



            result = System.Net.IPAddress.TryParse(tbECATIpStart.tb.Text, out adress);
            if (result == false)
                tbECATIpStart.tb.Text = "0.0.0.0";
            myRegistry.Write("DriveIp", tbECATIpStart.tb.Text);


            // SlaveCount, node ID, port and baud rate are written exactly as entered.
            myRegistry.Write("SlaveCount", tbECATSlaveCount.tb.Text);
            // A bool? converts to "True" or "False", which the constructor reads back through
            // Convert.ToBoolean.
            myRegistry.Write("UseExtMaster", Convert.ToString(cbUseExtMaster.IsChecked));

            result = System.Net.IPAddress.TryParse(tbGateway.tb.Text, out adress);
            if (result == false)
                tbGateway.tb.Text = "0.0.0.0";
            myRegistry.Write("Gateway", tbGateway.tb.Text);

            result = System.Net.IPAddress.TryParse(tbSubnetMask.tb.Text, out adress);
            if (result == false)
                tbSubnetMask.tb.Text = "0.0.0.0";
            myRegistry.Write("SubnetMask", tbSubnetMask.tb.Text);

            myRegistry.Write("RS422NodeID", tbNodeId.tb.Text);
            myRegistry.Write("ComPort", cbComPort.Text);
            myRegistry.Write("Baudrate", cbBaudrate.Text);

            // The master MAC comes from sLocalMac, which reflects the last adapter selection, not
            // the registry.
            WriteEoESetupFile_MasterInfo(gConst.EoESetupBaseFileName);
            WriteEoESetupFile_SlaveInfo(gConst.EoESetupBaseFileName);
        }


        /// <summary>
        /// External master mode locks the adapter, mask, end IP and slave count, forces the count
        /// to 1, and lets the start IP be typed directly.
        /// </summary>
        private void cbUseExtMaster_Checked(object sender, RoutedEventArgs e)
        {
            cbxSelectAdapter.IsEnabled = false;
            tbSubnetMask.IsEnabled= false;
            tbECATIpStart.tb.IsReadOnly = false;
            tbECATIpEnd.IsEnabled = false;
            tbECATSlaveCount.IsEnabled = false;
            tbECATSlaveCount.tb.Text = "1";
            label6.Content = "";
        }

        /// <summary>
        /// Restores the fixed-range mode but leaves the slave count at whatever it was, so a 1
        /// forced in checked mode stays.
        /// </summary>
        private void cbUseExtMaster_Unchecked(object sender, RoutedEventArgs e)
        {
            cbxSelectAdapter.IsEnabled = true;
            tbSubnetMask.IsEnabled = true;
            tbECATIpStart.tb.IsReadOnly = true;
            tbECATIpEnd.IsEnabled = true;
            tbECATSlaveCount.IsEnabled = true;
            label6.Content = "(Fixed)";
        }

        /// <summary>
        /// Picks the string resource dictionary from ParserFile.Culture. en-US and any unmatched
        /// culture fall through to the default file, which is merged into this window's resources.
        /// </summary>
        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            
            Culture = ParserFile.Culture;

            switch (Culture)
            {
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                case "en-US":
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            
            this.Resources.MergedDictionaries.Add(dict);
        }
        
    }
}
