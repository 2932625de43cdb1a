/*
 * Plain data classes describing a hardware network. NetworkHw holds the master's name, an image
 * path and an ObservableCollection of SlaveElement entries. Each entry carries a name, two
 * positions, a network type, an address, a node ID and a display brush. Every property only reads
 * or writes its backing field, so no property raises a change event; only additions and removals
 * in Slaves notify bound WPF controls.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SelsaVan
{
    public class NetworkHw
    {
        private string nMasterName;
        public string MasterName
        {
            get { return this.nMasterName; }
            set { this.nMasterName = value; }
        }
        private string nImagePath;
        public string ImagePath
        {
            get { return this.nImagePath; }
            set { this.nImagePath = value; }
        }
        private ObservableCollection<SlaveElement> nSlaves;
        public ObservableCollection<SlaveElement> Slaves
        {
            get { return this.nSlaves; }
            set { this.nSlaves = value; }
        }

        private bool nIsEn;
        public bool IsEn
        {
            get { return this.nIsEn; }
            set { this.nIsEn = value; }
        }

        /// <summary>
        /// The slave count is stored apart from Slaves.Count, and nothing here keeps the two equal.
        /// </summary>
        private int nSlaveCount;
        public int nCount
        {
            get { return this.nSlaveCount; }
            set { this.nSlaveCount = value; }
        }
        /// <summary>
        /// Starts with an empty Slaves collection, so Slaves is not null unless it is later set to
        /// null.
        /// </summary>
        public NetworkHw()
        {
            Slaves = new ObservableCollection<SlaveElement>();
        }
    }

    public class SlaveElement
    {
        private string nSlaveName;
        private int nSlavePos;
        private int nSlavePosXml;
        private string nImagePath;

        private byte nNetType;
        private string nIpAddress;
        private string nNodeID;
        private bool bIsConnected;
        private SolidColorBrush nBackground;


        public string SlaveName
        {
            get { return this.nSlaveName; }
            set { this.nSlaveName = value; }
        }
        public int nPos
        {
            get { return this.nSlavePos; }
            set { this.nSlavePos = value; }
        }
        /// <summary>
        /// nPos and nPosXmlModel are stored independently, and no link between them is kept here.
        /// </summary>
        public int nPosXmlModel
        {
            get { return this.nSlavePosXml; }
            set { this.nSlavePosXml = value; }
        }
        public string ImagePath
        {
            get { return this.nImagePath; }
            set { this.nImagePath = value; }
        }
        public byte NetType
        {
            get { return this.nNetType; }
            set { this.nNetType = value; }
        }

        public string IpAddress
        {
            get { return this.nIpAddress; }
            set { this.nIpAddress = value; }
        }
        /// <summary>
        /// Both an IpAddress and an Rs422NodeID are stored; nothing here chooses which one applies.
        /// </summary>
        public string Rs422NodeID
        {
            get { return this.nNodeID; }
            set { this.nNodeID = value; }
        }
        public bool isConnected
        {
            get { return this.bIsConnected; }
            set { this.bIsConnected = value; }
        }

        /// <summary>
        /// Holds a WPF brush, so a SlaveElement depends on WPF types.
        /// </summary>
        public SolidColorBrush Background
        {
            get { return this.nBackground; }
            set { this.nBackground = value; }
        }
    }

 
}
