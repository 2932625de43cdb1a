namespace SelsaVan
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;

    public partial class PanelComDiag : System.Windows.Window, SelsaVan.IPanel, System.Windows.Markup.IComponentConnector {
        
        private string szMemErrorWrite;
        
        private _DATA_PROCESS_ proc1 = new _DATA_PROCESS_();

        private static readonly object lock1 = new object();
        
        private BaseProtocol msg = new BaseProtocol();

        private bool isActive;

        private bool isKillingWindow = false;

        private readonly long MEGABYTE = 0xfa000;

        private ushort nDrvFamily = 0x0;

        // The markup compiler generates these members (and InitializeComponent, _CreateDelegate, Connect below) from tabcommsetup/panelcomdiag.xaml; the hand-written copies stay out of the build.
#if PANELCOMDIAG_HANDWRITTEN_GENERATED_CODE
        internal System.Windows.Controls.ListBox listBox1;
        
        internal System.Windows.Controls.CheckBox chkEnabledLog;
        
        internal System.Windows.Controls.CheckBox chkClearList;
        
        internal System.Windows.Controls.CheckBox chkFilterOK;
        
        internal DriveCM.CoolTextBox txtFilterTrace;
        
        internal System.Windows.Controls.ProgressBar barTxFrame;
        
        internal System.Windows.Controls.ProgressBar barRxFrame;
        
        internal System.Windows.Controls.Button button1;
        
        internal System.Windows.Controls.Button button2;
        
        private bool _contentLoaded;
#endif
        
        public PanelComDiag() {
            this.InitializeComponent();
            txtFilterTrace.SetRangeString(0, 0, 0, 0);
            SetLanguageDictionary();
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Window_Closing);
            InitLabels();
            chkClearList.IsChecked = true;
            chkEnabledLog.IsChecked = false;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            ExitPanel();
            Hide();
            if (!isKillingWindow)
                e.Cancel = true;
            else
                e.Cancel = false;
        }

        private void InitLabels()
        {

        }

        public void GetRefreshResources()
        {
            lock (lock1)
            {
                this.proc1.HandleCount = System.Diagnostics.Process.GetCurrentProcess().HandleCount;
                this.proc1.Id = System.Diagnostics.Process.GetCurrentProcess().Id;
                this.proc1.MachineName = System.Diagnostics.Process.GetCurrentProcess().MachineName;
                this.proc1.NonpagedSystemMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().NonpagedSystemMemorySize64 / this.MEGABYTE;
                this.proc1.PagedMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().PagedMemorySize64 / this.MEGABYTE;
                this.proc1.PagedSystemMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().PagedSystemMemorySize64 / this.MEGABYTE;
                this.proc1.PeakPagedMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().PeakPagedMemorySize64 / this.MEGABYTE;
                this.proc1.PeakVirtualMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().PeakVirtualMemorySize64 / this.MEGABYTE;
                this.proc1.PeakWorkingSet64 = System.Diagnostics.Process.GetCurrentProcess().PeakWorkingSet64 / this.MEGABYTE;
                this.proc1.PrivateMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().PrivateMemorySize64 / this.MEGABYTE;
                this.proc1.ProcessName = System.Diagnostics.Process.GetCurrentProcess().ProcessName;
                this.proc1.StartTime = System.Diagnostics.Process.GetCurrentProcess().StartTime;
                this.proc1.TotalProcessorTime = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
                this.proc1.UserProcessorTime = System.Diagnostics.Process.GetCurrentProcess().UserProcessorTime;
                this.proc1.VirtualMemorySize64 = System.Diagnostics.Process.GetCurrentProcess().VirtualMemorySize64 / this.MEGABYTE;
                this.proc1.WorkingSet64 = System.Diagnostics.Process.GetCurrentProcess().WorkingSet64 / this.MEGABYTE;
                
            }
        }

        public void SetProgrRxTX(int Tx, int Rx)
        {
            if (Tx < 300 && Tx >= 0) barTxFrame.Value = Tx * 4;
            if (Rx < 300 && Rx >= 0) barRxFrame.Value = Rx * 4;            
        }

        public void UpdateList(string info)
        {
            lock (lock1)
            {
                bool isFilterOK;
                if (chkClearList.IsChecked == true && listBox1.Items.Count > 2000)
                {
                    ClearList1();
                }

                if (chkEnabledLog.IsChecked == true)
                {
                    if (info != null)
                    {
                        string[] split = info.Split(new Char[] { ' ' });

                        if (split.Length > 4)
                        {
                            if (chkFilterOK.IsChecked == true)
                            {
                                isFilterOK =  (split[1].StartsWith("Write") || split[1].StartsWith("Input")) 
                                                   && info.Contains(txtFilterTrace.tb.Text);
                            }
                            else
                            {
                                isFilterOK = (split[1].StartsWith("Write") || split[1].StartsWith("Input"));
                            }

                            if (isFilterOK)
                            {
                                listBox1.Items.Add(info);

                                listBox1.SelectedIndex = listBox1.Items.Count - 1;
                                listBox1.ScrollIntoView(listBox1.SelectedItem);
                            }                            
                        }
                    }
                }
            }
        }

        public void ClearList1()
        {
            if (listBox1.Items.Count > 0)
                listBox1.Items.Clear();
        }

        void timer1_Tick(object sender, EventArgs e)
        {
            GetRefreshResources();

        }

        private void btClear_Click(object sender, RoutedEventArgs e)
        {
            ClearList1();
        }

        private void btSave_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Text|*.txt";
            dlg.Title = "Save Debug USB";

            try
            {
                dlg.ShowDialog();
                if (dlg.FileName != "")
                {
                    int pageListCount;
                    System.IO.TextWriter tw;
                    pageListCount = listBox1.Items.Count;
                    tw = new StreamWriter(dlg.FileName);
                    for (int i = 0; i < pageListCount; i++)
                    {
                        tw.WriteLine(listBox1.Items[i].ToString());
                    }
                    tw.Close();
                }
                
            }
            catch (IOException ex)
            {
                MessageBox.Show(ex.ToString());
            }
            
        }

        public FRAMEUSB DeQueueData()
        {
            return msg.DeQueueData();
        }

        public void AddtoQueue(FRAMEUSB fr)
        {
            msg.AddtoQueue(fr);
            UpdateChartData();
        }

        public int GetNumberSendFrame()
        {
            return msg.GetNumberSendFrame();
        }

        public void CheckFrameUsb(FRAMEUSB frame)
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
            lock (msg.lockObj)
            {
                while (msg.queueRcvReq.nCount() > 0)
                {
                    CheckFrameUsb(msg.queueRcvReq.DeToQueue());
                }
            }
        }

        public void EnterPanel()
        {
            isActive = true;
        }

        public void ExitPanel()
        {
            isActive = false;
        }

        public bool isPanelActive()
        {
            return isActive;
        }

        public void ClearQueue()
        {
            msg.ClearAllQueue();
        }

        public bool isObjectListed(ushort index)
        {
            return false;
        }

        public void SetDriveFamily(ushort drvType)
        {
            nDrvFamily = drvType;
        }

        public void SetKillWindow(bool value)
        {
            isKillingWindow = value;
        }
        
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        private void SetLanguageDictionary()
        {
            ResourceDictionary dict = new ResourceDictionary();
            switch (ParserFile.Culture)
            {
                case "en-US":
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
                case "ko-KR":
                    dict.Source = new Uri("..\\Resources\\StringResource.ko-KR.xaml", UriKind.Relative);
                    break;
                case "zh-CN":
                    dict.Source = new Uri("..\\Resources\\StringResource.zh-CN.xaml", UriKind.Relative);
                    break;
                default:
                    dict.Source = new Uri("..\\Resources\\StringResources.xaml", UriKind.Relative);
                    break;
            }
            this.Resources.MergedDictionaries.Add(dict);
        }
        
#if PANELCOMDIAG_HANDWRITTEN_GENERATED_CODE
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Drive Support Tool;component/tabcommsetup/panelcomdiag.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal System.Delegate _CreateDelegate(System.Type delegateType, string handler) {
            return System.Delegate.CreateDelegate(delegateType, this, handler);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                ((SelsaVan.PanelComDiag)(target)).Loaded += new System.Windows.RoutedEventHandler(this.Window_Loaded);
                break;
            case 2:
                this.listBox1 = ((System.Windows.Controls.ListBox)(target));
                break;
            case 3:
                this.chkEnabledLog = ((System.Windows.Controls.CheckBox)(target));
                break;
            case 4:
                this.chkClearList = ((System.Windows.Controls.CheckBox)(target));
                break;
            case 5:
                this.chkFilterOK = ((System.Windows.Controls.CheckBox)(target));
                break;
            case 6:
                this.txtFilterTrace = ((DriveCM.CoolTextBox)(target));
                break;
            case 7:
                this.barTxFrame = ((System.Windows.Controls.ProgressBar)(target));
                break;
            case 8:
                this.barRxFrame = ((System.Windows.Controls.ProgressBar)(target));
                break;
            case 9:
                this.button1 = ((System.Windows.Controls.Button)(target));
                
                #line 160 "..\..\..\tabcommsetup\panelcomdiag.xaml"
                this.button1.Click += new System.Windows.RoutedEventHandler(this.btSave_Click);
                
                #line default
                #line hidden
                break;
            case 10:
                this.button2 = ((System.Windows.Controls.Button)(target));
                
                #line 163 "..\..\..\tabcommsetup\panelcomdiag.xaml"
                this.button2.Click += new System.Windows.RoutedEventHandler(this.btClear_Click);
                
                #line default
                #line hidden
                break;
            default:
                this._contentLoaded = true;
                break;
            }
        }
#endif
    }
}
