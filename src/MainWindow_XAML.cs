/*
 * Runs the main window of a drive setup tool. At startup it loads network settings from the
 * registry, fills the network and product pickers, and registers 34 panels in one array that it
 * shares with the drive-info popup and the communication manager. Menu and ribbon handlers switch
 * views in two steps: they hide every panel in the centre or right area, calling ExitPanel on
 * those that were visible, then show one panel and call its EnterPanel. Connection state lives in
 * bIsOnline, nHwNetSelected and nDriveFamily. VoidNetworkObject reloads settings and closes the
 * channel, Online_Click opens or closes a link by network type, and DisplayOnlineState follows
 * each change to bIsOnline to update the controls and CommManager.IsConnection. Drive commands go
 * through the Utility object, and user messages are chosen by culture string, with English as the
 * default.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Utility.ModifyRegistry;
using ZonaTools.XPlorerBar;

namespace SelsaVan
{
	public partial class MainWindow : System.Windows.Window
	{
		#region Private fields

		// Network Connection
		private uint nTx;
		private uint nRx;
		private uint nErrRx;
		#endregion

		#region Private properties
		/// <summary>
		/// Static reference set in the constructor, giving code outside this class access to the
		/// last-constructed window and its public methods such as Online_Click and the I/O views.
		/// </summary>
		public static MainWindow AppWindow;

		/// <summary>
		/// FindWindow with a zero class argument looks up a top-level window by caption alone. It
		/// is paired with PostMessage by the auto-closing message box.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint="FindWindow", SetLastError=true)]
		private static extern System.IntPtr FindWindowByCaption(System.IntPtr ZeroOnly, string lpWindowName);

		[System.Runtime.InteropServices.DllImport("user32.dll")]
		private static extern int PostMessage(System.IntPtr hWnd, uint msg, int wParam, int lParam);

		/// <summary>
		/// Set only from the return value of a connect attempt, and cleared on every disconnect
		/// path. DisplayOnlineState reads it to lock the pickers and swap the connect icon.
		/// </summary>
		public bool bIsOnline = false;
		/// <summary>
		/// 0. USB, 1. Ethernet, 2. RS422
		/// </summary>
		private int nHwNetSelected = 0;

		/// <summary>
		/// Index of the selected product. Families 2 and 3 show the indexer buttons and 4 allows
		/// A/B axis selection. It is passed with the network type to every CommManager open and
		/// close call.
		/// </summary>
		private int nDriveFamily = 0;

		/// <summary>
		/// YYY.YYY.YYY.YYY format
		/// </summary>
		private string sLocalIP = "";

		/// <summary>
		/// YYY.YYY.YYY.YYY format
		/// </summary>
		private string sTargetIP = "";

		/// <summary>
		/// YYY.YYY.YYY.YYY format
		/// </summary>
		private string sGateway = "";

		/// <summary>
		/// YYY.YYY.YYY.YYY format
		/// </summary>
		private string sSubnetMask = "";

		/// <summary>
		/// Slave count kept as text from the registry. On Ethernet it sets how many consecutive
		/// addresses VoidNetworkObject lists in cbSlaveIp.
		/// </summary>
		private string sECATSlaveCount = "";
		/// <summary>
		/// Address last picked in cbSlaveIp. VoidNetworkObject restores it after rebuilding the
		/// list, and picks the first entry while it is empty.
		/// </summary>
		private string sTargetIpLastSelected = "";
		/// <summary>
		/// Copied once from ParserFile.Culture at construction. It selects the ko-KR, zh-CN or
		/// default English text of every message box in this class, so a language change needs a
		/// restart.
		/// </summary>
		private string sCulture = "";

		#region Popup Dialog windows
		// About
		private PanelAboutDriveCM popUpAbout = new PanelAboutDriveCM();
		// Drive Information Popup Dialog
		private PanelDriveInfoPopUp popUpInfo = new PanelDriveInfoPopUp();
		// Engineering Setup Popup Dialog
		private PanelEngineeringSetup popUpEngSetup = new PanelEngineeringSetup();
		// Communication Diagnosis Popup Dialog
		private PanelComDiag pComDiag = new PanelComDiag();
		// Gain Adjustment Popup Dialog
		private PanelGainsPopUp popUpGains = new PanelGainsPopUp();
		// Popup Dialog Window for Drive Firmware Update
		private PanelFirmwarePopDialog pPopFw = new PanelFirmwarePopDialog();
		// Error History Popup Dialog
		private PanelErrHistory pPopErrHistory = new PanelErrHistory();
		#endregion

		/// <summary>
		/// Slot order matters. Slot 1 must stay dbObjects1 because the online code casts pPanel[1]
		/// to PanelDataBaseModel. The axis switch calls isPanelActive on all 34 slots, so every
		/// slot must be filled.
		/// </summary>
		private IPanel[] pPanel = new IPanel[34];
		/// <summary>
		/// Holds the object index offset sent to the drive: 0x800 while axis B is selected, 0
		/// otherwise.
		/// </summary>
		private BaseProtocol msg = new BaseProtocol();

		private CommManager pCommMgr = new CommManager();
		private Utility util = new Utility();
		private ParserFile xmlParser = new ParserFile();
		#endregion

		#region built-up in constructor
		public MainWindow()
		{
			InitializeComponent();

			AppWindow = this;

			#region Registry
			ModifyRegistry setUp = new ModifyRegistry();
			setUp.SubKey += "\\Setup";
			sLocalIP = setUp.Read("LocalIp");
			if (null == sLocalIP) {
				sLocalIP = "0.0.0.0";
				setUp.Write("LocalIp", sLocalIP);
			}

			sTargetIP = setUp.Read("DriveIp");
			if (null == sTargetIP) {
				sTargetIP = "0.0.0.0";
				setUp.Write("DriveIp", sTargetIP);
			}
			
			sGateway = setUp.Read("Gateway");
			if (null == sGateway) {
				sGateway = "0.0.0.0";
				setUp.Write("Gateway", sGateway);
			}

			sSubnetMask = setUp.Read("SubnetMask");
			if (null == sSubnetMask) {
				sSubnetMask = "255.255.255.0";
				setUp.Write("SubnetMask", sSubnetMask);
			}

			sECATSlaveCount = setUp.Read("SlaveCount");
			if (null == sECATSlaveCount) {
				sECATSlaveCount = "1";
				setUp.Write("SlaveCount", sECATSlaveCount);
			}

			sCulture = ParserFile.Culture;
			#endregion

			// Merges the string resources for the current culture before the pickers and panels
			// are set up.
			SetLanguageDictionary();
			#region Init variables

			// to make this program default color
			ZT_XPlorerBar.Background = new SolidColorBrush(Color.FromArgb(255, 255, 185, 29));

			#region Network type setup
			string sItem;
			ComboBoxItem cboxItem = null;

			// Both pickers are rebuilt from the gConst arrays. VoidNetworkObject later casts
			// cbProductType.Items[0] to Items[3], so ProductTypeArray must hold at least four
			// names.
			cbNetworkType.Items.Clear();
			foreach (var types in gConst.NetworkTypeArray)
			{
				sItem = types;
				cboxItem = new ComboBoxItem();
				cboxItem.Content = sItem;
				cbNetworkType.Items.Add(cboxItem);
			}

			cbProductType.Items.Clear();
			foreach (var types in gConst.ProductTypeArray)
			{
				sItem = types;
				cboxItem = new ComboBoxItem();
				cboxItem.Content = sItem;
				cbProductType.Items.Add(cboxItem);
			}
			#endregion
			#region Panel setup
			// pPanel for the updating parameter swap
			this.pPanel[0] = tracedata1;
			this.pPanel[1] = dbObjects1;
			this.pPanel[2] = pCtrlContainer.panelCtrlLoopPos;
			this.pPanel[3] = pCtrlContainer.panelCtrlLoopVelocity;
			this.pPanel[4] = pCtrlContainer.panelCtrlLoopCurrent;
			this.pPanel[5] = pCtrlContainer.panelCtrlGainConversion;
			this.pPanel[6] = pProcTuning;
			this.pPanel[7] = pCfgIODigital;
			this.pPanel[8] = pCfgIODigitalOutput;
			this.pPanel[9] = pCfgAnalogMonitor;
			this.pPanel[10] = pHoming;
			this.pPanel[11] = pProcJog;
			this.pPanel[12] = pCtrlPTP;
			this.pPanel[13] = pPanelFaultMsg;
			this.pPanel[14] = pPanelProcGeneral;
			this.pPanel[15] = pProcTouchProbe;
			this.pPanel[16] = pProcManual;
			this.pPanel[17] = pComDiag;
			this.pPanel[18] = pStatusBar;
			this.pPanel[19] = popUpInfo;
			this.pPanel[20] = pPanelMonitorData;
			this.pPanel[21] = pCfgAnalogInput;
			this.pPanel[22] = pBasicGeneral;
			this.pPanel[23] = pBasicEncoderMotor;
			this.pPanel[24] = pPanelAutoPhasing;
			this.pPanel[25] = pPanelIndexerSetup;
			this.pPanel[26] = pPanelIndexerTest;
			this.pPanel[27] = pPanelBasicResistor;
			this.pPanel[28] = pPopFw;
			this.pPanel[29] = popUpGains;
			this.pPanel[30] = util;
			this.pPanel[31] = pPopErrHistory;
			this.pPanel[32] = pProcPhaseCorrection;
			this.pPanel[33] = popUpEngSetup;

			// The drive-info popup and the communication manager both receive this same array, so
			// all 34 slots must be assigned before these calls.
			popUpInfo.SetPanel(pPanel);
			// Lets the trace panel open the gain popup through OnOpenGainWindow.
			tracedata1.evtOpenGainWindow += OnOpenGainWindow;
			#endregion

			pCommMgr.SetPanel(pPanel);

			// Restores the network type and product that last connected successfully; Online_Click
			// writes both values only on success.
			nHwNetSelected = setUp.ReadInt32("NetSelect");
			cbNetworkType.SelectedIndex = nHwNetSelected;

			nDriveFamily = setUp.ReadInt32("DriveFamily");
			cbProductType.SelectedIndex = nDriveFamily;

			// Utility and status bar are entered once here; they are never hidden by the
			// view-switching methods.
			util.EnterPanel();
			pStatusBar.EnterPanel();
			#endregion

			// The axis menu starts collapsed. OnProductType_SelectionChanged toggles only
			// IsEnabled, not Visibility.
			mnAxisSelect.Visibility = Visibility.Collapsed;
		}
		#endregion

		#region Misc UIs
		/// <summary>
		/// Popups here follow one order: EnterPanel, then Show, then Topmost so the popup stays
		/// above the main window.
		/// </summary>
		private void OnOpenGainWindow(object sender, System.EventArgs e)
		{
			popUpGains.EnterPanel();
			popUpGains.Show();
			popUpGains.Topmost = true;
		}
		/// <summary>
		/// Unlike the other Hide methods, this one hides the control-loop container without a
		/// visibility check and without calling ExitPanel. The container's own HideTabControlsLoop
		/// handles its inner tabs.
		/// </summary>
		private void HideTabControlsLoop()
		{
			BorderpCtrlContainer.Visibility = Visibility.Hidden;
			this.pCtrlContainer.HideTabControlsLoop() ;
			pCtrlContainer.Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Every Hide method uses the same pattern. Only a visible panel is touched: its border and
		/// panel are hidden, then ExitPanel runs. A panel that is already hidden gets no second
		/// ExitPanel call.
		/// </summary>
		private void HideTabIndexer()
		{
			if (pPanelIndexerTest.IsVisible) {
				this.BorderpPanelIndexerTest.Visibility = Visibility.Hidden;
				this.pPanelIndexerTest.Visibility = Visibility.Hidden;
				this.pPanelIndexerTest.ExitPanel();
			}
		}

		/// <summary>
		/// The procedure panels share the right area with the I/O and indexer-test panels, and each
		/// visible one is exited before another right-area view opens.
		/// </summary>
		private void HideTabProcedures()
		{
			if (pProcManual.IsVisible) {
				this.BorderpProcManual.Visibility = Visibility.Hidden;
				this.pProcManual.Visibility = Visibility.Hidden;
				this.pProcManual.ExitPanel();
			}

			if (pProcPhaseCorrection.IsVisible) {
				this.BorderpPhaseCorrection.Visibility = Visibility.Hidden;
				this.pProcPhaseCorrection.Visibility = Visibility.Hidden;
				this.pProcPhaseCorrection.ExitPanel();
			}

			if (pProcTuning.IsVisible) {
				this.BorderpProcTuning.Visibility = Visibility.Hidden;
				this.pProcTuning.Visibility = Visibility.Hidden;
				this.pProcTuning.ExitPanel();
			}

			if (pProcJog.IsVisible) {
				this.BorderpProcJog.Visibility = Visibility.Hidden;
				this.pProcJog.Visibility = Visibility.Hidden;
				this.pProcJog.ExitPanel();
			}

			if (pCtrlPTP.IsVisible) {
				this.BorderpCtrlPTP.Visibility = Visibility.Hidden;
				this.pCtrlPTP.Visibility = Visibility.Hidden;
				this.pCtrlPTP.ExitPanel();
			}

			if (pProcTouchProbe.IsVisible) {
				this.BorderpProcTouchProbe.Visibility = Visibility.Hidden;
				this.pProcTouchProbe.Visibility = Visibility.Hidden;
				this.pProcTouchProbe.ExitPanel();
			}

			if (pPanelProcGeneral.IsVisible) {
				this.BorderpPanelProcGeneral.Visibility = Visibility.Hidden;
				this.pPanelProcGeneral.Visibility = Visibility.Hidden;
				this.pPanelProcGeneral.ExitPanel();
			}

			if (pHoming.IsVisible) {
				this.BorderpHoming.Visibility = Visibility.Hidden;
				this.pHoming.Visibility = Visibility.Hidden;
				this.pHoming.ExitPanel();
			}
		}

		private void HideTabCfgIO()
		{
			if (pCfgIODigital.IsVisible) {
				this.BorderpCfgIODigital.Visibility = Visibility.Hidden;
				this.pCfgIODigital.Visibility = Visibility.Hidden;
				this.pCfgIODigital.ExitPanel();
			}
			if (pCfgAnalogMonitor.IsVisible) {
				this.BorderpCfgAnalogMonitor.Visibility = Visibility.Hidden;
				this.pCfgAnalogMonitor.Visibility = Visibility.Hidden;
				this.pCfgAnalogMonitor.ExitPanel();
			}
			if (pCfgIODigitalOutput.IsVisible) {
				this.BorderpCfgIODigitalOutput.Visibility = Visibility.Hidden;
				this.pCfgIODigitalOutput.Visibility = Visibility.Hidden;
				this.pCfgIODigitalOutput.ExitPanel();
			}
			if (pCfgAnalogInput.IsVisible) {
				this.BorderpCfgAnalogInput.Visibility = Visibility.Hidden;
				this.pCfgAnalogInput.Visibility = Visibility.Hidden;
				this.pCfgAnalogInput.ExitPanel();
			}
		}

		private void HideTabCfgTrace()
		{
			if (tracedata1.IsVisible) {
				this.Borderptracedata1.Visibility = Visibility.Hidden;
				this.tracedata1.Visibility = Visibility.Hidden;
				this.tracedata1.ExitPanel();
			}
			if (pPanelMonitorData.IsVisible) {
				this.BorderpPanelMonitorData.Visibility = Visibility.Hidden;
				this.pPanelMonitorData.Visibility = Visibility.Hidden;
				this.pPanelMonitorData.ExitPanel();
			}
		}

		private void HideTabDBase()
		{
			if (dbObjects1.IsVisible) {
				this.BorderpdbObjects1.Visibility = Visibility.Hidden;
				this.dbObjects1.Visibility = Visibility.Hidden;
				this.dbObjects1.ExitPanel();
			}
		}

		private void HideTabFault()
		{
			if (pPanelFaultMsg.IsVisible) {
				this.BorderpPanelFaultMsg.Visibility = Visibility.Hidden;
				this.pPanelFaultMsg.Visibility = Visibility.Hidden;
				this.pPanelFaultMsg.ExitPanel();
			}
		}

		private void HideIndexEditPanel()
		{
			if (pPanelIndexerSetup.IsVisible) {
				this.BorderpPanelIndexerSetup.Visibility = Visibility.Hidden;
				this.pPanelIndexerSetup.Visibility = Visibility.Hidden;
				this.pPanelIndexerSetup.ExitPanel();
			}
		}

		/// <summary>
		/// Clears the centre area: fault, control loop, trace and monitor, parameter table, basic
		/// setup and index edit. Right-area panels are left open, so one centre view and one right
		/// view can show at the same time.
		/// </summary>
		private void HideCenterPanel()
		{
			HideTabFault();
			HideTabControlsLoop();
			HideTabCfgTrace();
			HideTabDBase();
			HideBasicPanel();
			HideIndexEditPanel();
		}

		private void HideBasicPanel()
		{
			if (pBasicGeneral.IsVisible) {
				this.BorderpBasicGeneral.Visibility = Visibility.Hidden;
				this.pBasicGeneral.Visibility = Visibility.Hidden;
				this.pBasicGeneral.ExitPanel();
			}

			if (pBasicEncoderMotor.IsVisible) {
				this.BorderpBasicEncoderMotor.Visibility = Visibility.Hidden;
				this.pBasicEncoderMotor.Visibility = Visibility.Hidden;
				this.pBasicEncoderMotor.ExitPanel();
			}

			if (pPanelAutoPhasing.IsVisible) {
				this.BorderpPanelAutoPhasing.Visibility = Visibility.Hidden;
				this.pPanelAutoPhasing.Visibility = Visibility.Hidden;
				this.pPanelAutoPhasing.ExitPanel();
			}

			if (pPanelBasicResistor.IsVisible) {
				this.BorderpPanelBasicResistor.Visibility = Visibility.Hidden;
				this.pPanelBasicResistor.Visibility = Visibility.Hidden;
				this.pPanelBasicResistor.ExitPanel();
			}
		}

		/// <summary>
		/// Clears the right area: I/O configuration, all procedures and the indexer test.
		/// </summary>
		private void HideRightPanel()
		{
			HideTabCfgIO();
			HideTabProcedures();

			HideTabIndexer();
		}

		/// <summary>
		/// Each of the six popups is flagged with SetKillWindow(true) before its Close call. The
		/// About popup is not part of this sequence.
		/// </summary>
		private void Window_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
		{
			// popUp hide
			popUpInfo.SetKillWindow(true);
			popUpInfo.Close();
			popUpEngSetup.SetKillWindow(true);
			popUpEngSetup.Close();
			pComDiag.SetKillWindow(true);
			pComDiag.Close();
			pPopFw.SetKillWindow(true);
			pPopFw.Close();
			popUpGains.SetKillWindow(true);
			popUpGains.Close();
			pPopErrHistory.SetKillWindow(true);
			pPopErrHistory.Close();
		}

		/// <summary>
		/// Only Alt with no other modifier opens engineering setup, because Modifiers must equal
		/// Alt exactly. Any other click opens firmware update, waits 500 ms while pumping messages,
		/// closes the connection and shows the offline state.
		/// </summary>
		private void btRibTabFWDownload_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Alt)
			{
				popUpEngSetup.EnterPanel();
				popUpEngSetup.Show();
				popUpEngSetup.Topmost = true;
			}
			else
			{
				pPopFw.EnterPanel();
				pPopFw.Show();
				Delay(500);
				pCommMgr.CloseConnection();
				bIsOnline = false;
				DisplayOnlineState();
			}
		}

		/// <summary>
		/// Environment.Exit(0) runs after the base handler and ends the whole process, including
		/// any popup still open.
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			Environment.Exit(0);
		}
		#endregion

		#region Keyboard Events
		private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (System.Windows.Input.Keyboard.Modifiers == ModifierKeys.Control)
			{
			}
		}
		#endregion

		#region Event handlers
		private void SetupWizard_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start("SetupWizard.exe");
		}

		/// <summary>
		/// The explorer-bar item opens the auto phasing view.
		/// </summary>
		private void XPlorerItem_Click(object sender, RoutedEventArgs e)
		{
			MotorPhasing();
		}

		/// <summary>
		/// Maps each theme menu item to a theme name. A sender that matches none leaves the name
		/// empty, and that empty name is still applied to the bar.
		/// </summary>
		private void mnTheme1_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			string theme = "";
			if ((MenuItem)sender == mnTheme1) theme = ZonaTools.XPlorerBar.Themes.Standard.ToString();
			else if ((MenuItem)sender == mnTheme2) theme = XPlorerBar.AeroNormalColorTheme.Name;
			else if ((MenuItem)sender == mnTheme3) theme = XPlorerBar.ClassicTheme.Name;
			else if ((MenuItem)sender == mnTheme4) theme = XPlorerBar.LunaNormalColorTheme.Name;
			else if ((MenuItem)sender == mnTheme5) theme = XPlorerBar.LunaHomesteadTheme.Name;
			else if ((MenuItem)sender == mnTheme6) theme = XPlorerBar.LunaMetallicTheme.Name;
			else if ((MenuItem)sender == mnTheme7) theme = XPlorerBar.RoyaleNormalColorTheme.Name;
			else if ((MenuItem)sender == mnTheme8) theme = XPlorerBar.ZuneNormalColorTheme.Name;
			else if ((MenuItem)sender == mnTheme9) theme = XPlorerBar.BlendTheme.Name;

			ZT_XPlorerBar.SetValue(ZonaTools.XPlorerBar.ThemeManager.ThemeProperty, theme);
		}

		/// <summary>
		/// Places the drive-info popup at the bottom-right of the primary screen's working area,
		/// offset by the main window's size. For example, an area of 1920x1040 and a window of
		/// 1200x800 give Left 720 and Top 240.
		/// </summary>
		private void BasicSetupDriveInfor()
		{
			System.Drawing.Rectangle rect = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
			popUpInfo.Left = rect.Right - this.Width;
			popUpInfo.Top = rect.Bottom - this.Height;

			popUpInfo.EnterPanel();
			popUpInfo.Show();
			popUpInfo.Topmost = true;
		}
		private void btBasicSetupDriveInfor_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			BasicSetupDriveInfor();
		}

		private void mnBasicSetupDriveInfor_Click(object sender, RoutedEventArgs e)
		{
			BasicSetupDriveInfor();
		}

		private void mnAboutDriveCM_Click(object sender, RoutedEventArgs e)
		{
			popUpAbout.Show();
		}

		private void mnKorManual_Click(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Drive CM 매뉴얼E(151207)_V1.1.pdf") { UseShellExecute = true });
		}
		
		private void mnEngManual_Click(object sender, RoutedEventArgs e)
		{
			System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Drive CM 매뉴얼E(151207)_V1.1.pdf") { UseShellExecute = true });
		}

		/// <summary>
		/// Opens the communication diagnosis popup, shared by the ribbon button.
		/// </summary>
		private void PacketView()
		{
			pComDiag.EnterPanel();
			pComDiag.Show();
			pComDiag.Topmost = true;
		}

		private void btCommDiag_Click_1(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			PacketView();
		}

		/// <summary>
		/// Centre-area views follow one order: HideCenterPanel, then show the border and panel,
		/// then EnterPanel.
		/// </summary>
		private void MotorEncoderSetup()
		{
			HideCenterPanel();
			this.BorderpBasicEncoderMotor.Visibility = Visibility.Visible;
			this.pBasicEncoderMotor.Visibility = Visibility.Visible;
			this.pBasicEncoderMotor.EnterPanel();
		}

		private void btBasicSetupMotorEnc_Click(object sender, RoutedEventArgs e)
		{
			MotorEncoderSetup();
		}

		private void mnBasicSetupMotorEnc_Click(object sender, RoutedEventArgs e)
		{
			MotorEncoderSetup();
		}

		/// <summary>
		/// Shows the trace panel without calling EnterPanel, unlike the other centre views.
		/// </summary>
		private void TwoDimensionGraph()
		{
			HideCenterPanel();
			this.Borderptracedata1.Visibility = Visibility.Visible;
			this.tracedata1.Visibility = Visibility.Visible;
		}

		private void mnRibTabMonTraceTrig_Click(object sender, RoutedEventArgs e)
		{
			TwoDimensionGraph();
		}

		private void btTabMontraceTrig_Click(object sender, RoutedEventArgs e)
		{
			TwoDimensionGraph();
		}

		private void MotorDriveGeneralConfig()
		{
			HideCenterPanel();
			BorderpBasicGeneral.Visibility = Visibility.Visible;
			pBasicGeneral.Visibility = Visibility.Visible;
			pBasicGeneral.EnterPanel();
		}

		private void btBasicSetupGenConfig_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			MotorDriveGeneralConfig();
		}

		private void mnBasicSetupGenConfig_Click(object sender, RoutedEventArgs e)
		{
			MotorDriveGeneralConfig();
		}

		private void BasicResistor()
		{
			HideCenterPanel();
			BorderpPanelBasicResistor.Visibility = Visibility.Visible;
			pPanelBasicResistor.Visibility = Visibility.Visible;
			pPanelBasicResistor.EnterPanel();
		}

		private void mnBasicSetupRegenRes_Click(object sender, RoutedEventArgs e)
		{
			BasicResistor();
		}

		private void btBasicSetupRegenRes_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			BasicResistor();
		}

		private void MotorPhasing()
		{
			HideCenterPanel();
			this.BorderpPanelAutoPhasing.Visibility = Visibility.Visible;
			this.pPanelAutoPhasing.Visibility = Visibility.Visible;
			this.pPanelAutoPhasing.EnterPanel();
		}
		/// <summary>
		/// Right-area views are public and start with HideRightPanel, so only one right panel is
		/// visible afterwards.
		/// </summary>
		public void DigitalInputView()
		{
			HideRightPanel();
			BorderpCfgIODigital.Visibility = Visibility.Visible;
			pCfgIODigital.Visibility = Visibility.Visible;
			pCfgIODigital.EnterPanel();
		}

		private void mnCtrlDigitalInput_Click(object sender, RoutedEventArgs e)
		{
			DigitalInputView();
		}

		private void btCtrlDigitalInput_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DigitalInputView();
		}

		public void DigitalOutView()
		{
			HideRightPanel();
			BorderpCfgIODigitalOutput.Visibility = Visibility.Visible;
			pCfgIODigitalOutput.Visibility = Visibility.Visible;
			pCfgIODigitalOutput.EnterPanel();
		}

		private void mnCtrlDigitalOutput_Click(object sender, RoutedEventArgs e)
		{
			DigitalOutView();
		}

		private void btCtrlDigitalOutput_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DigitalOutView();
		}

		public void AnalogInputView()
		{
			HideRightPanel();
			BorderpCfgAnalogInput.Visibility = Visibility.Visible;
			pCfgAnalogInput.Visibility = Visibility.Visible;
			pCfgAnalogInput.EnterPanel();
		}

		private void mnCtrlAnalogInput_Click(object sender, RoutedEventArgs e)
		{
			AnalogInputView();
		}

		private void btCtrlAnalogInput_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			AnalogInputView();
		}

		public void AnalogOutputView()
		{
			HideRightPanel();
			BorderpCfgAnalogMonitor.Visibility = Visibility.Visible;
			pCfgAnalogMonitor.Visibility = Visibility.Visible;
			pCfgAnalogMonitor.EnterPanel();
		}

		private void mnCtrlAnalogOutput_Click(object sender, RoutedEventArgs e)
		{
			AnalogOutputView();
		}

		private void btCtrlAnalogOutput_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			AnalogOutputView();
		}

		private void CyclicMonitorView()
		{
			HideCenterPanel();
			BorderpPanelMonitorData.Visibility = Visibility.Visible;
			pPanelMonitorData.Visibility = Visibility.Visible;
			pPanelMonitorData.EnterPanel();
		}

		private void btRibTabMonCycleMoni_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			CyclicMonitorView();
		}

		private void mnRibTabMonCycleMoni_Click(object sender, RoutedEventArgs e)
		{
			CyclicMonitorView();
		}

		private void FaultCfgAndErrHistoryView()
		{
			HideCenterPanel();
			BorderpPanelFaultMsg.Visibility = Visibility.Visible;
			pPanelFaultMsg.Visibility = Visibility.Visible;
			pPanelFaultMsg.EnterPanel();
		}

		private void btFaultError_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			FaultCfgAndErrHistoryView();
		}

		private void mnFaultError_Click(object sender, RoutedEventArgs e)
		{
			FaultCfgAndErrHistoryView();
		}

		/// <summary>
		/// Clears the centre area and opens the parameter table before a row group is chosen.
		/// </summary>
		private void DbObjectPreJob()
		{
			HideCenterPanel();
			this.BorderpdbObjects1.Visibility = Visibility.Visible;
			this.dbObjects1.Visibility = Visibility.Visible;
			this.dbObjects1.EnterPanel();
		}
		/// <summary>
		/// Row groups 0 to 8 are passed to ShowRowsParameters. Only groups 0, 7 and 8 call
		/// DbObjectPreJob first. Groups 1 to 6 change the rows of the table as it stands, whether
		/// or not it is showing.
		/// </summary>
		private void Grp_Obj_Basic_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(0);
		}

        private void mnDbBasicSetting_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(0);
		}

		private void Grp_Obj_Gain_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(1);
		}

		private void mnDbGainAdjustment_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(1);
		}

		private void Grp_Obj_IO_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(2);
		}

		private void mnDbIOCfg_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(2);
		}

		private void Grp_Obj_Vel_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(3);
		}

		private void mnDbVelControl_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(3);
		}

		private void Grp_Obj_Misc_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(4);
		}

        private void mnDbMiscellaneous_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(4);
		}

		private void Grp_Obj_Enhanced_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(5);
		}

		private void mnDbEnhanced_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(5);
		}

		private void Grp_Obj_Monitoring_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(6);
		}

		private void mnDbMonitoring_Click(object sender, RoutedEventArgs e)
		{
			this.dbObjects1.ShowRowsParameters(6);
		}

		private void Grp_Obj_General_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(7);
		}

		private void mnDbGenParam_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(7);
		}

		private void Grp_Obj_btCiaDs402_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(8);
		}

		private void mnDbCiaDs402_Click(object sender, RoutedEventArgs e)
		{
			DbObjectPreJob();
			this.dbObjects1.ShowRowsParameters(8);
		}

		/// <summary>
		/// Index edit sits in the centre area, so HideCenterPanel clears it when another centre
		/// view opens.
		/// </summary>
		private void IndexEdit()
		{
			HideCenterPanel();
			this.BorderpPanelIndexerSetup.Visibility = Visibility.Visible;
			this.pPanelIndexerSetup.Visibility = Visibility.Visible;
			pPanelIndexerSetup.EnterPanel();
		}

		private void mnIndexEdit_Click(object sender, RoutedEventArgs e)
		{
			IndexEdit();
		}

		private void mnRibTabIndexerEdit_Click(object sender, RoutedEventArgs e)
		{
			IndexEdit();
		}

		/// <summary>
		/// Returning early while the panel is active keeps a second click from exiting and
		/// re-entering it. Indexer test, jog, manual, phase correction, PTP, homing and tuning have
		/// this guard; touch probe and general procedures do not.
		/// </summary>
		private void IndexerTest()
		{
			if (pPanelIndexerTest.isPanelActive()) return;

			HideRightPanel();
			this.BorderpPanelIndexerTest.Visibility = Visibility.Visible;
			this.pPanelIndexerTest.Visibility = Visibility.Visible;
			pPanelIndexerTest.EnterPanel();
		}

		private void mnIndexerTest_Click(object sender, RoutedEventArgs e)
		{
			IndexerTest();
		}

		private void mnRibTabIndexerTest_Click(object sender, RoutedEventArgs e)
		{
			IndexerTest();
		}

		private void ProgramJogView()
		{
			if (pProcJog.isPanelActive()) return;

			HideRightPanel();
			this.BorderpProcJog.Visibility = Visibility.Visible;
			this.pProcJog.Visibility = Visibility.Visible;
			this.pProcJog.EnterPanel();
		}
		

		private void btRibTabProcProgramJog_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			ProgramJogView();
		}

		private void mnRibTabProcProgramJog_Click(object sender, RoutedEventArgs e)
		{
			ProgramJogView();
		}

		private void MunualJogView()
		{
			if (pProcManual.isPanelActive()) return;

			HideRightPanel();
			this.BorderpProcManual.Visibility = Visibility.Visible;
			this.pProcManual.Visibility = Visibility.Visible;
			this.pProcManual.EnterPanel();
		}

		private void mnRibTabProcManualJog_Click(object sender, RoutedEventArgs e)
		{
			MunualJogView();
		}

		private void btRibTabProcManualJog_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			MunualJogView();
		}

		private void PhaseCorrectionView()
		{
			if (pProcPhaseCorrection.isPanelActive()) return;

			HideRightPanel();
			this.BorderpPhaseCorrection.Visibility = Visibility.Visible;
			this.pProcPhaseCorrection.Visibility = Visibility.Visible;
			this.pProcPhaseCorrection.EnterPanel();
		}

		private void mnRibTabProcPhaseCorrection_Click(object sender, RoutedEventArgs e)
		{
			PhaseCorrectionView();
		}

		private void PTPMoveView()
		{
			if (pCtrlPTP.isPanelActive()) return;

			HideRightPanel();
			this.BorderpCtrlPTP.Visibility = Visibility.Visible;
			this.pCtrlPTP.Visibility = Visibility.Visible;
			this.pCtrlPTP.EnterPanel();

		}
		
		private void mnCtrlPTPMove_Click(object sender, RoutedEventArgs e)
		{
			PTPMoveView();
		}

		private void btCtrlPTPMove_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			PTPMoveView();
		}

		private void HomingView()
		{
			if (pHoming.isPanelActive()) return;

			HideRightPanel();
			this.BorderpHoming.Visibility = Visibility.Visible;
			this.pHoming.Visibility = Visibility.Visible;
			pHoming.EnterPanel();
		}

		private void mnRibTabProcHoming_Click(object sender, RoutedEventArgs e)
		{
			HomingView();
		}

		private void btRibTabProcHoming_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			HomingView();
		}

		/// <summary>
		/// Has no active check, so each click hides the right area and re-enters this panel.
		/// </summary>
		private void TouchProbeView()
		{
			HideRightPanel();
			this.BorderpProcTouchProbe.Visibility = Visibility.Visible;
			this.pProcTouchProbe.Visibility = Visibility.Visible;
			this.pProcTouchProbe.EnterPanel();
		}

		private void mnRibTabProcTouchProbe_Click(object sender, RoutedEventArgs e)
		{
			TouchProbeView();
		}

		private void btRibTabProcTouchProbe_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			TouchProbeView();
		}

		private void OfflineAutoTuningView()
		{
			if (pProcTuning.isPanelActive()) return;

			HideRightPanel();
			this.BorderpProcTuning.Visibility = Visibility.Visible;
			this.pProcTuning.Visibility = Visibility.Visible;
			this.pProcTuning.EnterPanel();
		}

		private void mnRibTabProcOffAutotuning_Click(object sender, RoutedEventArgs e)
		{
			OfflineAutoTuningView();
		}

		private void btRibTabProcOffAutotuning_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			OfflineAutoTuningView();
		}

		private void ProcMiscView()
		{
			HideRightPanel();
			this.BorderpPanelProcGeneral.Visibility = Visibility.Visible;
			this.pPanelProcGeneral.Visibility = Visibility.Visible;
			this.pPanelProcGeneral.EnterPanel();
		}

		private void mnRibTabProcGeneral_Click(object sender, RoutedEventArgs e)
		{
			ProcMiscView();
		}

		private void btRibTabProcGeneral_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			ProcMiscView();
		}

		/// <summary>
		/// Sends the save command first, then shows a 3000 ms self-closing notice in the current
		/// culture.
		/// </summary>
		private void btSave2EEPROM_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			util.SAVE_TO_EEPROM();

			switch (sCulture)
			{
				default:
					ShowAutoClosingMessageBox("Please wait a few second while saving parameters! This message box will disappear automatically.", " ", 3000);
					break;
				case "ko-KR":
					ShowAutoClosingMessageBox("파라메터 저장하는 시간이 걸리며, 완료 후 메시지 박스는 자동으로 사라집니다.", " ", 3000);
					break;
				case "zh-CN":
					ShowAutoClosingMessageBox("请等待一段时间，参数保存后信息窗口会自动关闭.", " ", 3000);
					break;
			}
		}

        /// <summary>
        /// A function to show a message box whose show time is limited in nWait
        /// </summary>
        /// <param name="message"></param>
        /// <param name="caption"></param>
        /// <param name="nWait">millisecond unit</param>
        public void ShowAutoClosingMessageBox(string message, string caption, short nWait)
        {
            // A one-shot timer is armed before the blocking MessageBox.Show. When it fires on a
            // pool thread, CloseWindowProcess finds a window by caption and posts WM_CLOSE, which
            // returns Show. Every call here passes the caption " ", and nWait is a short, so the
            // longest wait is 32767 ms.
            ShowAutoClosingMessageBox2 kaka = new ShowAutoClosingMessageBox2();
            kaka.caption = caption;

			System.Timers.Timer aTimer = new System.Timers.Timer(nWait);
			// AutoReset false makes the timer fire once only.
			aTimer.AutoReset = false;
			aTimer.Elapsed += new System.Timers.ElapsedEventHandler(kaka.CloseWindowProcess);
			aTimer.Enabled = true;

			System.Windows.MessageBox.Show(message, kaka.caption, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
		}

		/// <summary>
		/// Carries the caption from ShowAutoClosingMessageBox to the timer callback.
		/// </summary>
		private sealed class ShowAutoClosingMessageBox2
		{
			public string caption;

			/// <summary>
			/// Runs on the timer thread. A zero handle means no window with that caption exists any
			/// more, and nothing is posted.
			/// </summary>
			public void CloseWindowProcess(object _, ElapsedEventArgs __)
			{
				// find the window by it's caption and retrieve it's handle
				var wHandle = FindWindowByCaption(System.IntPtr.Zero, caption);

				// if the message's been displayed, as soon as the Timer ticks, we close it by simulated a Close event.
				if (wHandle.ToInt32() != 0) PostMessage(wHandle, 0x0010 /* WM_CLOSE */, 0, 0);
			}
		}
		private void ResetAlm_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			util.RESET_ALARM();
		}

		/// <summary>
		/// 0 selects axis A and 1 selects axis B. OnProductType_SelectionChanged resets it to 0.
		/// </summary>
		public static int nGemnAxis = 0;
		/// <summary>
		/// Parameters are restored only after Yes, and a 4000 ms notice about power cycling
		/// follows. Each culture branch asks and restores on its own.
		/// </summary>
		private void btRibTabFactorySet_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			MessageBoxResult Result;

			switch (sCulture)
			{
				default:
					Result = System.Windows.MessageBox.Show("Do you want to reset all parameters to factory setting?", "Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

					if (Result == MessageBoxResult.Yes)
					{
						util.RESTORE_PARAMETERS();
						ShowAutoClosingMessageBox("Please wait a few second while initializing parameters. You need to have power recycle.", " ", 4000);
					}
					break;
				case "ko-KR":
					Result = System.Windows.MessageBox.Show("파라메터를 설정 값들을 초기화 하시겠습니까?", "확인", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

					if (Result == MessageBoxResult.Yes)
					{
						util.RESTORE_PARAMETERS();
						ShowAutoClosingMessageBox("메시지 창이 사라지면 전원을 재투입해주십시오.",
						" ", 4000);
					}
					break;
				case "zh-CN":
					Result = System.Windows.MessageBox.Show("需要把所有参数设置为出厂设置吗??", "확인", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);

					if (Result == MessageBoxResult.Yes)
					{
						util.RESTORE_PARAMETERS();
						ShowAutoClosingMessageBox("提示窗口消失之后，请重新接入电源.", " ", 4000);
					}
					break;
			}
		}

		/// <summary>
		/// Only Yes sends the reset; any other answer returns. Afterwards the method waits 1 s,
		/// reloads settings and closes the channel, shows offline, waits again, then reconnects as
		/// Online_Click does. Unlike Online_Click, it neither saves the selection to the registry
		/// nor opens the drive-info popup.
		/// </summary>
		private void SoftwareReset_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			MessageBoxResult rusult = MessageBoxResult.None;
			
			switch (sCulture)
			{
				default:
					rusult = System.Windows.MessageBox.Show("Do you want to softreset a drive? After executing software reset, please wait a few seconds for reconnection.", "Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
				case "ko-KR":
					rusult = System.Windows.MessageBox.Show("소프트웨어 리셋하시겠습니까? 소트트웨어 리셋 후 자동으로 통신 연결됩니다.", "확인", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
				case "zh-CN":
					rusult = System.Windows.MessageBox.Show("需要重置软件吗？软件重置后会自动连接通信.", "확인", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
			}

			if (rusult == MessageBoxResult.Yes) util.SOFTWARE_RESET();
			else return;

			Delay(1000);
			VoidNetworkObject();
			bIsOnline = false;
			pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
			DisplayOnlineState();

			Delay(1000);
			if (nHwNetSelected != 0 && sTargetIP.Length < 7)
			{
				switch (sCulture)
				{
					default:
						System.Windows.MessageBox.Show("Target IP Address is invalid (IP=" + sTargetIP + ")");
						break;
					case "ko-KR":
						System.Windows.MessageBox.Show("대상 IP 주소가 잘못되었습니다. (IP=" + sTargetIP + ")");
						break;
					case "zh-CN":
						System.Windows.MessageBox.Show("对象IP地址有误. (IP=" + sTargetIP + ")");
						break;
				}
			}
			else
			{
				((PanelDataBaseModel)pPanel[1]).SetOnlineStatus(true);
				// A link is opened only when the manager reports none for this network type: 0 is
				// USB, 1 is Ethernet with the local and target addresses, and 2 is RS422 with the
				// node ID from the registry. A missing or empty node ID stays offline.
				if (!pCommMgr.IsOnline(nHwNetSelected))
				{
					switch (nHwNetSelected)
					{
						case 0:
							bIsOnline = pCommMgr.ONLINE_USB(nHwNetSelected, nDriveFamily);
							break;
						case 1:
							bIsOnline = pCommMgr.ONLINE_ENET(nHwNetSelected, nDriveFamily, sLocalIP, sTargetIP);
							break;
						case 2:
							ModifyRegistry setUp = new ModifyRegistry();
							setUp.SubKey += "\\Setup";

							string RS422NodeID = setUp.Read("RS422NodeID");
                            
							if (string.IsNullOrEmpty(RS422NodeID))
							{
								bIsOnline = false;
							}
							else
							{
								bIsOnline = pCommMgr.ONLINE_MODBUS(nHwNetSelected, nDriveFamily, RS422NodeID);
							}
							break;
					}
				}

				DisplayOnlineState();
			}
		}
		/// <summary>
		/// Busy-waits MS milliseconds while DoEvents pumps messages, so the window stays responsive
		/// and other handlers can run during the wait. The loop exits once the current time passes
		/// start plus MS, and the exit time is returned.
		/// </summary>
		private static DateTime Delay(int MS)
		{
			DateTime ThisMoment = DateTime.Now;
			TimeSpan duration = new TimeSpan(0, 0, 0, 0, MS);
			DateTime AfterWards = ThisMoment.Add(duration);
			while (AfterWards >= ThisMoment)
			{
				System.Windows.Forms.Application.DoEvents();
				ThisMoment = DateTime.Now;
			}
			return DateTime.Now;
		}

		private void btEstop_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			util.ESTOP_DRIVE();
		}
		private void btEngSetup_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			popUpEngSetup.EnterPanel();
			popUpEngSetup.Show();
			popUpEngSetup.Topmost = true;
		}
		private void mnErrorHistory_Click(object sender, RoutedEventArgs e)
		{
			pPopErrHistory.EnterPanel();
			pPopErrHistory.Show();
			pPopErrHistory.Topmost = true;
		}

		/// <summary>
		/// Axis B is chosen only when the B item is clicked and the family is 4; every other case
		/// selects A with offset 0. After the offset is set, each active panel is re-entered so it
		/// reloads under the new index base.
		/// </summary>
		private void mnGeminiAxisSelect_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			if ((MenuItem)sender == mnBaxis && nDriveFamily == 4)
			{
				nGemnAxis = 1;
				msg.SetIndexOffset(0x800);
				mnAaxis.Background = Brushes.LightGray;
				mnBaxis.Background = Brushes.LightGreen;
			}
			else
			{
				nGemnAxis = 0;
				msg.SetIndexOffset(0);
				mnAaxis.Background = Brushes.LightGreen;
				mnBaxis.Background = Brushes.LightGray;
			}

			for (int i = 0; i < pPanel.Length; i++)
			{
				if( pPanel[i].isPanelActive() )
				{
					// update panel
					pPanel[i].EnterPanel();
				}
			}

		}

		/// <summary>
		/// Shows the control-loop container without calling EnterPanel.
		/// </summary>
		private void mnControls_Click(object sender, RoutedEventArgs e)
		{
			HideCenterPanel();
			this.BorderpCtrlContainer.Visibility = Visibility.Visible;
			this.pCtrlContainer.Visibility = Visibility.Visible;
		}


		/// <summary>
		/// ShowDialog blocks until the setup dialog closes. VoidNetworkObject then rereads settings
		/// and closes the channel, and the offline icon and unlocked pickers are set directly
		/// rather than through DisplayOnlineState.
		/// </summary>
		private void mnSetupConfiguration_Click(object sender, RoutedEventArgs e)
		{
			PanelSetupConfigDialog setupConfigWindow = new PanelSetupConfigDialog();
			setupConfigWindow.ShowDialog();

			VoidNetworkObject();
			System.Uri oN = new Uri("pack://application:,,,/Images/Connect.png", UriKind.RelativeOrAbsolute);
			imgBtnOnline.Source = new System.Windows.Media.Imaging.BitmapImage(oN);
			imgBtnOnline.ToolTip = "Offline to Online";

			bIsOnline = false;
			cbNetworkType.IsEnabled = !bIsOnline;
			cbProductType.IsEnabled = !bIsOnline;
			cbSlaveIp.IsEnabled = !bIsOnline;
		}

		/// <summary>
		/// Rereads all Setup values and closes the channel using the current network and family
		/// values. It then takes the picker indexes as the new values, with a negative index
		/// becoming 0. It runs on every picker change, on disconnect, after software reset and
		/// after the setup dialog.
		/// </summary>
		private void VoidNetworkObject()
		{
			#region Registry Setting
			ModifyRegistry setUp = new ModifyRegistry();
			setUp.SubKey += "\\Setup";
			sLocalIP = setUp.Read("LocalIp");
			sSubnetMask = setUp.Read("SubnetMask");
			sGateway = setUp.Read("Gateway");
			sTargetIP = setUp.Read("DriveIp");
			sECATSlaveCount = setUp.Read("SlaveCount");
            
			pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
            
			if (cbNetworkType.SelectedIndex < 0) nHwNetSelected = 0;
			else nHwNetSelected = cbNetworkType.SelectedIndex;

			if (cbProductType.SelectedIndex < 0) nDriveFamily = 0;
			else nDriveFamily = cbProductType.SelectedIndex;

			// update ranges of variables
			pPanelIndexerSetup.SetDriveFamily(Convert.ToUInt16(nDriveFamily));
			#endregion

			#region Control Visibilities
			// Product items shown per network type: USB shows all four. Ethernet hides item 2 and
			// moves a selection of 2 to 0. RS422 shows only item 2 and forces it.
			switch (cbNetworkType.SelectedIndex)
			{
				case 0:
					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Visible;
					break;
				case 1:
					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Collapsed;
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Visible;
					if (2 == cbProductType.SelectedIndex) cbProductType.SelectedIndex = 0;
					break;
				case 2:
					((ComboBoxItem)cbProductType.Items[0]).Visibility = Visibility.Collapsed;
					((ComboBoxItem)cbProductType.Items[1]).Visibility = Visibility.Collapsed;
					((ComboBoxItem)cbProductType.Items[2]).Visibility = Visibility.Visible;
					((ComboBoxItem)cbProductType.Items[3]).Visibility = Visibility.Collapsed;
					if (2 != cbProductType.SelectedIndex) cbProductType.SelectedIndex = 2;
					break;
			}
			#endregion

			if (cbNetworkType.SelectedIndex == 1)
			{
				cbSlaveIp.Width = 110;
				cbSlaveIp.Items.Clear();
				byte[] bytes = IPAddress.Parse(sTargetIP).GetAddressBytes();
				for (int i = 0; i < Convert.ToInt32(sECATSlaveCount.ToString()); i++)
				{
					string ip = new IPAddress(bytes).ToString();
					cbSlaveIp.Items.Add(ip);
					bytes[3]++;
				}

				// Restores the last chosen address through Text, or falls back to the first entry.
				if(string.IsNullOrEmpty(sTargetIpLastSelected))
				{
					cbSlaveIp.SelectedIndex = 0;
				}
				else
				{
					cbSlaveIp.Text = sTargetIpLastSelected;
				}
			}
			else
			{
				// Width 0 hides the slave list for USB and RS422.
				cbSlaveIp.Width = 0;
				cbSlaveIp.Items.Clear();
			}

			// update xml file
			pCommMgr.AddNodeObject(0, nDriveFamily, "");
		}

		/// <summary>
		/// Returns while the list is empty, as it is right after Items.Clear, so SelectedItem is
		/// not read. Otherwise the pick becomes the target address and is remembered for later
		/// rebuilds.
		/// </summary>
		private void OncbSlaveIp_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if ((sender as ComboBox).Items.Count == 0) return;
			sTargetIP = (sender as ComboBox).SelectedItem.ToString();
			sTargetIpLastSelected = sTargetIP;
		}
		private void OnNetworkType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			VoidNetworkObject();
		}

		/// <summary>
		/// Reloads network state, then enables the axis menu only for product 4 and disables touch
		/// probe only for product 9. Every product change also resets the axis to A with offset 0.
		/// </summary>
		private void OnProductType_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			VoidNetworkObject();
			if (4 == cbProductType.SelectedIndex)
				mnAxisSelect.IsEnabled = true;
			else
				mnAxisSelect.IsEnabled = false;
			
			if (cbProductType.SelectedIndex == 9) mnRibTabProcTouchProbe.IsEnabled = false;
			else mnRibTabProcTouchProbe.IsEnabled = true;

			nGemnAxis = 0;
			msg.SetIndexOffset(0);
			mnAaxis.Background = Brushes.LightGreen;
			mnBaxis.Background = Brushes.LightGray;
		}

		/// <summary>
		/// The pickers are locked while online, and families 2 and 3 show the indexer buttons. The
		/// icon and tooltip show the action the button will take next, and CommManager.IsConnection
		/// mirrors bIsOnline.
		/// </summary>
		private void DisplayOnlineState()
		{
			cbNetworkType.IsEnabled = !bIsOnline;
			cbProductType.IsEnabled = !bIsOnline;
			cbSlaveIp.IsEnabled = !bIsOnline;

			if (nDriveFamily == 2 || nDriveFamily == 3)
			{
				btIndexEdit.Visibility = Visibility.Visible;
				btIndexTest.Visibility = Visibility.Visible;
			}
			else
			{
				btIndexEdit.Visibility = Visibility.Collapsed;
				btIndexTest.Visibility = Visibility.Collapsed;
			}
			System.Uri oN;
			if (bIsOnline)
			{
				oN = new Uri("pack://application:,,,/Images/DisConnect.png", UriKind.RelativeOrAbsolute);
				imgBtnOnline.Source = new System.Windows.Media.Imaging.BitmapImage(oN);
				imgBtnOnline.ToolTip = "Online to Offline";
				CommManager.IsConnection = true;
			}
			else
			{
				oN = new Uri("pack://application:,,,/Images/Connect.png", UriKind.RelativeOrAbsolute);
				imgBtnOnline.Source = new System.Windows.Media.Imaging.BitmapImage(oN);
				imgBtnOnline.ToolTip = "Offline to Online";
				CommManager.IsConnection = false;
			}
		}

		private void btOnline_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			Online_Click();
		}

		/// <summary>
		/// Works as a toggle. When online, it reloads settings, marks offline, tells the parameter
		/// table and closes the channel. When offline, it refuses a short target address for
		/// non-USB types, marks the table online, and connects if the manager reports no link;
		/// otherwise it warns that a link already exists. The drive-info popup opens unless already
		/// active, whatever the result, and DisplayOnlineState runs at the end.
		/// </summary>
		public void Online_Click()
		{
			if (bIsOnline)
			{
				VoidNetworkObject();
				bIsOnline = false;
				((PanelDataBaseModel)pPanel[1]).SetOnlineStatus(false);
				pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
			}
			else
			{
                if (nHwNetSelected != 0 && sTargetIP.Length < 7)
				{
					switch (sCulture)
					{
						default:
							System.Windows.MessageBox.Show("Target IP Address is invalid (IP=" + sTargetIP + ")");
							break;
						case "ko-KR":
							System.Windows.MessageBox.Show("대상 IP 주소가 잘못되었습니다. (IP=" + sTargetIP + ")");
							break;
						case "zh-CN":
							System.Windows.MessageBox.Show("对象IP地址有误. (IP=" + sTargetIP + ")");
							break;
					}
					return;
				}

				((PanelDataBaseModel)pPanel[1]).SetOnlineStatus(true);
				if (!pCommMgr.IsOnline(nHwNetSelected))
				{
					ModifyRegistry setUp = new ModifyRegistry();
					setUp.SubKey += "\\Setup";

					switch (nHwNetSelected)
					{
						case 0:
							bIsOnline = pCommMgr.ONLINE_USB(nHwNetSelected, nDriveFamily);
							break;
						case 1:
							bIsOnline = pCommMgr.ONLINE_ENET(nHwNetSelected, nDriveFamily, sLocalIP, sTargetIP);
							break;
						case 2:
							string RS422NodeID = setUp.Read("RS422NodeID");
                            
							if (string.IsNullOrEmpty(RS422NodeID))
							{
								bIsOnline = false;
							}
							else
							{
								bIsOnline = pCommMgr.ONLINE_MODBUS(nHwNetSelected, nDriveFamily, RS422NodeID);
							}
							break;
					}
					// The network type and family are written only after a successful connect; the
					// constructor reads them back as the starting selection.
					if (bIsOnline)
					{
						setUp.Write("NetSelect", nHwNetSelected);
						setUp.Write("DriveFamily", nDriveFamily);
					}
				}
				else
				{
					switch (sCulture)
					{
						default:
							System.Windows.MessageBox.Show("Previous connection status is online!");
							break;
						case "ko-KR":
							System.Windows.MessageBox.Show("통신 연결 상태입니다!");
							break;
						case "zh-CN":
							System.Windows.MessageBox.Show("通信已连接.");
							break;
					}
				}
				if (!popUpInfo.isPanelActive())
					BasicSetupDriveInfor();
			}

			DisplayOnlineState();
		}
		#endregion

		#region Language Settings
		/// <summary>
		/// Picks the string dictionary for ParserFile.Culture, with English for any other value.
		/// Each call adds one more merged dictionary without removing earlier ones; WPF gives the
		/// most recently merged dictionary precedence.
		/// </summary>
		private void SetLanguageDictionary()
		{
			ResourceDictionary dict = new ResourceDictionary();

			switch (ParserFile.Culture)
			{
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

		/// <summary>
		/// Asks for a restart first. On Yes, the clicked item's Name chooses the culture: Korean,
		/// Chinese, or en-US for anything else. The method then closes the channel, writes the
		/// culture to the Setup key and exits the process.
		/// </summary>
		private void SelLanguage_Click(System.Object sender, System.Windows.RoutedEventArgs e)
		{
			string selectedCulture = null;
			SlaveElement myXmlNode = new SlaveElement();
			ModifyRegistry setUp = new ModifyRegistry();
			setUp.SubKey += "\\Setup";


			MessageBoxResult rusult = MessageBoxResult.None;
			switch (ParserFile.Culture)
			{
				default:
					rusult = System.Windows.MessageBox.Show("Please restart the program to change the language.\n\r It will be closed automatically when checking.", "Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
				case "ko-KR":
					rusult = System.Windows.MessageBox.Show("언어 변경을 위해 프로그램을 재시작 해주십시오. \n\r 확인 시 자동으로 종료됩니다.", "Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
				case "zh-CN":
					rusult = System.Windows.MessageBox.Show("为变更语言请重新启动软件，确认会自动关闭.", "Confirmation", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
					break;
			}


            if (rusult == MessageBoxResult.Yes)
            {
                switch (((MenuItem)sender).Name)
                {
                    default:
                        selectedCulture = "en-US";
                        ParserFile.Culture = "en-US";
                        break;
                    case "Korean":
                        string kor = "ko-KR";
						ParserFile.Culture = kor;
                        selectedCulture = kor;
                        break;
                    case "Chinese":
                        string chn = "zh-CN";
						ParserFile.Culture = chn;
                        selectedCulture = chn;
                        break;
                }

                SetLanguageDictionary();
                pCommMgr.CloseChannel(nHwNetSelected, nDriveFamily);
                setUp.Write("Culture", selectedCulture);
                Environment.Exit(0);
                System.Diagnostics.Process.GetCurrentProcess().Kill();
                this.Close();
            }

		}
		#endregion
	}
}
