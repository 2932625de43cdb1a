using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Win32;
using Abt.Controls.SciChart.Visuals;
using Abt.Controls.SciChart.ChartModifiers;
using System.Windows.Shapes;
using Abt.Controls.SciChart;
using Abt.Controls.SciChart.Model.DataSeries;
using System.Windows.Threading;
using SelsaVan;
using System.Security.RightsManagement;
using System.Xml.Serialization;
using System.Windows.Documents;

namespace SelsaVan
{
    public partial class PanelTraceSciChart : UserControl, IPanel
    {
        public event EventHandler evtOpenGainWindow;

        #region CONSTATNTS
        public ushort nCycle = 8;
        private const int PLOTWIDTHMAX = 1500;
        private const int PLOTHEIGHTMAX = 700;
        private const int MAX_NUMBUFFERFFT = 1024;
        private bool bALARM_HISTORY = false;
        private const int FifoSize = 8192;
        private const int FifoSizeFFT = 1024;

        private int NUMBUFFERFFT = 512;

        private Queue<float> dataLog = new Queue<float>();
        /// <summary>
        /// The queues are created in InitControl and stay null until then.
        /// </summary>
        private Queue<float>[] dataLogCh = new Queue<float>[4];
        private Queue<string> dataFile = new Queue<string>();
        private BaseProtocol msg = new BaseProtocol();
        private int nMulFactorPlotThread = 1;
        private int[] nChannelOffsetLog = new int[4];
        /// <summary>
        /// Four channels of 1024 samples each, matching MAX_NUMBUFFERFFT.
        /// </summary>
        private double[,] Channels = new double[4, 1024];

        private uint[] nX = new uint[4];
        private bool bInitStart = false;

        private ushort nPointsTriggerLog = 0;
        private ComboboxItem[] ListComboTrace = new ComboboxItem[36];
        private MVVMTrace pViewModel;

        private IDataSeries<double, double>[] _dataSeries = new IDataSeries<double, double>[4];
        private IDataSeries<double, double>[] _dataSeriesFFT = new IDataSeries<double, double>[4];
        /// <summary>
        /// Entries 0 to 3 are the per-channel charts and entry 4 is the merged chart. InitSciChart
        /// relies on this layout.
        /// </summary>
        SciChartSurface[] Plot = new SciChartSurface[5];
        private bool isFifo = true;
        ushort nChannelCfg = 0;
        bool bLogStart = false;
        int ThreadWaitingTime = 50;
        private bool bLogTrigStart = false;

        bool isHwInterfaceUSB = false;
        private bool[] bIsCfgChConfigured;
        private bool[] bIsChTrigAllData;
        private bool[] bIsPanelVisible;
        private bool bIsSinglePanel;

        private Thread addDataSendCmd;
        private double baseTime;
        private ulong nSendFrames = 0;
        private ulong nRcvFrames = 0;

        private bool isActive;

        private bool IsFrequencyDomain = false;

        private ushort nDrvFamily = 0;
        private bool IsGraphMergeAll = false;
        #endregion

        #region VARIABLES
        private double _xRangePlot=0;
        private ushort nClickScope = 0;
        private FFT2 _transform;
        double FreqFFTRes = 0;
        #endregion

        #region CONTROLS
        // PanelTraceSciChart.xaml declares these controls through x:Name, so this copy stays out of the build.
#if HAND_DECLARED_CONTROLS
        internal PanelTraceSciChart panelTrace;
        internal Grid Layout;
        internal Grid LayOutPlot;
        internal StackPanel s11;
        internal SciChartSurface PlotCh1;
        internal RolloverModifier Roll0;
        internal CursorModifier Cur0;
        internal LegendModifier legendModifier;
        internal ZoomExtentsModifier ZoomExt;
        internal VerticalSliceModifier sliceModifier0;
        internal SciChartSurface PlotCh2;
        internal RolloverModifier Roll1;
        internal CursorModifier Cur1;
        internal ZoomExtentsModifier ZoomExt1;
        internal VerticalSliceModifier sliceModifier1;
        internal StackPanel s22;
        internal SciChartSurface PlotCh3;
        internal RolloverModifier Roll2;
        internal CursorModifier Cur2;
        internal ZoomExtentsModifier ZoomExt3;
        internal VerticalSliceModifier sliceModifier2;
        internal SciChartSurface PlotCh4;
        internal RolloverModifier Roll3;
        internal CursorModifier Cur3;
        internal LegendModifier legendModifier4;
        internal VerticalSliceModifier sliceModifier3;
        internal StackPanel s33;
        internal SciChartSurface PlotMulti;
        internal ModifierGroup ModGrpMulti;
        internal RolloverModifier rolloverModifier;
        internal CursorModifier CurMulti;
        internal ZoomExtentsModifier ZoomExt4;
        internal Button btStart;
        internal Button btStop;
        internal ToggleButton tbZoom;
        internal ToggleButton tbPan;
        internal Button btSaveImge;
        internal Button btSave;
        internal Button btOpen;
        internal Button btOpenGainWindow;
        internal ToggleButton btGraphMergeAll;
        internal CheckBox cbCursor;
        internal ComboBox cbConfigSelect;
        internal ComboBoxItem cbConfigA;
        internal ComboBoxItem cbConfigB;
        internal ComboBoxItem cbConfigC;
        internal ComboBoxItem cbConfigD;
        internal ToggleButton btnConfigSave;
        internal TabControl tabControl1;
        internal GroupBox gpBox1;
        internal CheckBox ckShow1;
        internal ComboBox cbxCol1;
        internal ComboBox cbxChan1;
        internal CheckBox ckAutoPlot1;
        internal DriveCM.CoolTextBox txtRangeYmin1;
        internal DriveCM.CoolTextBox txtRangeYmax1;
        internal ComboBox cbxCiA402Mon1;
        internal Button btOK1;
        internal CheckBox ckShow2;
        internal ComboBox cbxCol2;
        internal ComboBox cbxChan2;
        internal CheckBox ckAutoPlot2;
        internal DriveCM.CoolTextBox txtRangeYmin2;
        internal DriveCM.CoolTextBox txtRangeYmax2;
        internal ComboBox cbxCiA402Mon2;
        internal Button btOK2;
        internal CheckBox ckShow3;
        internal ComboBox cbxCol3;
        internal ComboBox cbxChan3;
        internal CheckBox ckAutoPlot3;
        internal DriveCM.CoolTextBox txtRangeYmin3;
        internal DriveCM.CoolTextBox txtRangeYmax3;
        internal ComboBox cbxCiA402Mon3;
        internal Button btOK3;
        internal CheckBox ckShow4;
        internal ComboBox cbxCol4;
        internal ComboBox cbxChan4;
        internal CheckBox ckAutoPlot4;
        internal DriveCM.CoolTextBox txtRangeYmin4;
        internal DriveCM.CoolTextBox txtRangeYmax4;
        internal ComboBox cbxCiA402Mon4;
        internal Button btOK4;
        internal GroupBox gpBox4;
        internal ComboBox cbxSelectTrigCont;
        internal ComboBox cbxSamplingTime;
        internal DriveCM.CoolTextBox txtRangeX1;
        internal Button btDecDeltaXPlot;
        internal Button btIncrDeltaXPlot;
        internal TextBox txtTimeSpanX1;
        internal GroupBox gpBox2;
        internal ComboBox cbxTriggerSource;
        internal DriveCM.CoolTextBox txTriggerLevel;
        internal ComboBox cbxTriggerEdge;
        internal DriveCM.CoolTextBox txtSetPositionTrigger;
        internal RadioButton rbSingleTrigger;
        internal RadioButton rbAutoTrigger;
        internal CheckBox chKFFT;
        internal DriveCM.CoolTextBox txtLowFreqLimit;
        internal Rectangle TrigStatus;
        internal ProgressBar progressBar1;
        internal TabItem tbItemMeasurement;
        internal TextBox ch1_x1;
        internal TextBox ch1_y1;
        internal TextBox ch1_x2;
        internal TextBox ch1_y2;
        internal TextBox ch1_dx;
        internal TextBox ch1_dy;
        internal TextBox ch1_freq;
        internal TextBox ch2_x1;
        internal TextBox ch2_y1;
        internal TextBox ch2_x2;
        internal TextBox ch2_y2;
        internal TextBox ch2_dx;
        internal TextBox ch2_dy;
        internal TextBox ch2_freq;
        internal TextBox ch3_x1;
        internal TextBox ch3_y1;
        internal TextBox ch3_x2;
        internal TextBox ch3_y2;
        internal TextBox ch3_dx;
        internal TextBox ch3_dy;
        internal TextBox ch3_freq;
        internal TextBox ch4_x1;
        internal TextBox ch4_y1;
        internal TextBox ch4_x2;
        internal TextBox ch4_y2;
        internal TextBox ch4_dx;
        internal TextBox ch4_dy;
        internal TextBox ch4_freq;
#endif
        #endregion

        ParserFile xmlParser = new ParserFile();
        ViewModelCiaDs402 listDs402 = new ViewModelCiaDs402();
        byte FCOffset = 0;
        public PanelTraceSciChart()
        {
            // InitSciChart runs before InitControl because InitControl sets Y ranges and
            // selections on charts whose series must already be wired up.
            InitializeComponent();
            InitSciChart();
            InitControl();
            RealTimeSample_Load();
            StartTread();
            xmlParser.StartParser();

            // Object lists are built per device only after StartParser, since GetNumDevices
            // depends on what the parser has loaded.
            for (int i = 0; i < xmlParser.GetNumDevices(); i++) {
                xmlParser.SetObjectList(i);
            }
        }

        private void InitSciChart()
        {
            #region INSTANCING
            for (int i = 0; i < _dataSeries.Length; i++)
            {
                // With isFifo set, each time series keeps only the newest 8192 points and each FFT
                // series the newest 1024, dropping the oldest as new ones arrive. A null capacity
                // would let the series grow without limit.
                _dataSeries[i] = new XyDataSeries<double, double>() { FifoCapacity = isFifo ? (int?)FifoSize : null};
                _dataSeriesFFT[i] = new XyDataSeries<double, double>() { FifoCapacity = isFifo ? (int?)FifoSizeFFT : null};
            }
            #endregion

            #region Set Source for SCIChart
            Plot[0] = PlotCh1;
            Plot[1] = PlotCh2;
            Plot[2] = PlotCh3;
            Plot[3] = PlotCh4;
            Plot[4] = PlotMulti;

            /* Display */
            for (int i = 0; i < Plot.Length - 1; i++)
            {
                // Each channel's data series is shared by its own chart and by the merged chart.
                // One append therefore updates both views, and replacing an entry in _dataSeries
                // later would need both bindings redone.
                Plot[i].RenderableSeries[0].DataSeries = _dataSeries[i];
                Plot[4].RenderableSeries[i].DataSeries = _dataSeries[i];
                Plot[i].FontSize = 16;
                Plot[i].FontFamily = new FontFamily("Arial");
                Plot[i].IsEnabled = false;
            }

            Plot[0].RenderableSeries[0].SeriesColor = GetColorPlot(0);
            Plot[1].RenderableSeries[0].SeriesColor = GetColorPlot(2);
            Plot[2].RenderableSeries[0].SeriesColor = GetColorPlot(6);
            Plot[3].RenderableSeries[0].SeriesColor = GetColorPlot(12);
            Plot[4].RenderableSeries[0].SeriesColor = GetColorPlot(0);
            Plot[4].RenderableSeries[1].SeriesColor = GetColorPlot(2);
            Plot[4].RenderableSeries[2].SeriesColor = GetColorPlot(6);
            Plot[4].RenderableSeries[3].SeriesColor = GetColorPlot(12);

            Plot[4].FontSize = 16;
            Plot[4].FontFamily = new FontFamily("Arial");
            // Each series on the merged chart is tied to its own Y axis, so the four channels keep
            // independent ranges. These IDs must match the axis IDs declared on PlotMulti, or the
            // series cannot be drawn.
            Plot[4].RenderableSeries[0].YAxisId = "Ym1";
            Plot[4].RenderableSeries[1].YAxisId = "Ym2";
            Plot[4].RenderableSeries[2].YAxisId = "Ym3";
            Plot[4].RenderableSeries[3].YAxisId = "Ym4";

            Plot[4].IsEnabled = false;
            #endregion
            // The cast throws unless Layout's DataContext is an MVVMTrace. The defaults are
            // applied here, before InitControl reads the stored settings.
            pViewModel = (MVVMTrace)Layout.DataContext;
            pViewModel.SetDefaultValues();
            _transform = new FFT2();
			PlotAutoRange();	
        }

        private void InitControl()
        {
            double result;

            global::Utility.ModifyRegistry.ModifyRegistry modifyRegistry = new global::Utility.ModifyRegistry.ModifyRegistry();
            modifyRegistry.SubKey += "\\Setup";
            // A missing or empty stored value keeps the default. Convert.ToBoolean accepts only
            // "True" or "False" (any case), and other text throws.
            if (!string.IsNullOrEmpty(modifyRegistry.Read("SingleTrig")))
                rbSingleTrigger.IsChecked = Convert.ToBoolean(modifyRegistry.Read("SingleTrig"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("NormalTrig")))
                rbAutoTrigger.IsChecked = Convert.ToBoolean(modifyRegistry.Read("NormalTrig"));
            bIsCfgChConfigured = new bool[4];
            bIsChTrigAllData = new bool[4];
            bIsPanelVisible = new bool[4];

            List<ComboboxItem> cbListTrigCh = new List<ComboboxItem>{};
            List<ComboboxItem> cbListPltCh = new List<ComboboxItem>{};
            List<ComboboxItem> cbListCA402_Ch = new List<ComboboxItem>{};
            List<ComboboxItem> cbListGain_Ch = new List<ComboboxItem>{};
            List<ComboboxItem> cbListMul_Ch = new List<ComboboxItem>{};

            FillList(cbListTrigCh, false,0);
            FillList(cbListPltCh, true, 1);
            FillList(cbListCA402_Ch, true, 2);
            FillList(cbListGain_Ch, true, 3);
            FillList(cbListMul_Ch, true, 4);

            _xRangePlot = 250;
            txtRangeX1.SetRangeWord(0, 0, 1, 10000);
            txtRangeX1.tb.Text = "250";
            if (!string.IsNullOrEmpty(modifyRegistry.Read("TimeRange")) && double.TryParse(modifyRegistry.Read("TimeRange"), out result))
                txtRangeX1.tb.Text = modifyRegistry.Read("TimeRange");
            // _xRangePlot is read back from the text box so that it matches exactly what is shown,
            // e.g. a stored "500" gives 500.
            _xRangePlot = Convert.ToDouble(txtRangeX1.tb.Text);

            txtRangeYmin1.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmax1.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmin2.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmax2.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmin3.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmax3.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmin4.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txtRangeYmax4.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);

            txtRangeYmin1.tb.Text = "-100";
            txtRangeYmax1.tb.Text = "100";
            txtRangeYmin2.tb.Text = "-100";
            txtRangeYmax2.tb.Text = "100";
            txtRangeYmin3.tb.Text = "-100";
            txtRangeYmax3.tb.Text = "100";
            txtRangeYmin4.tb.Text = "-100";
            txtRangeYmax4.tb.Text = "100";

            // Each stored Y limit replaces the -100/100 default only if it parses as a number. A
            // min and max are restored independently, so a stored pair is not checked for min <
            // max.
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1RangeMin")) && double.TryParse(modifyRegistry.Read("Ch1RangeMin"), out result))
                txtRangeYmin1.tb.Text = modifyRegistry.Read("Ch1RangeMin");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2RangeMin")) && double.TryParse(modifyRegistry.Read("Ch2RangeMin"), out result))
                txtRangeYmin2.tb.Text = modifyRegistry.Read("Ch2RangeMin");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3RangeMin")) && double.TryParse(modifyRegistry.Read("Ch3RangeMin"), out result))
                txtRangeYmin3.tb.Text = modifyRegistry.Read("Ch3RangeMin");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4RangeMin")) && double.TryParse(modifyRegistry.Read("Ch4RangeMin"), out result))
                txtRangeYmin4.tb.Text = modifyRegistry.Read("Ch4RangeMin");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1RangeMax")) && double.TryParse(modifyRegistry.Read("Ch1RangeMax"), out result))
                txtRangeYmax1.tb.Text = modifyRegistry.Read("Ch1RangeMax");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2RangeMax")) && double.TryParse(modifyRegistry.Read("Ch2RangeMax"), out result))
                txtRangeYmax2.tb.Text = modifyRegistry.Read("Ch2RangeMax");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3RangeMax")) && double.TryParse(modifyRegistry.Read("Ch3RangeMax"), out result))
                txtRangeYmax3.tb.Text = modifyRegistry.Read("Ch3RangeMax");

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4RangeMax")) && double.TryParse(modifyRegistry.Read("Ch4RangeMax"), out result))
                txtRangeYmax4.tb.Text = modifyRegistry.Read("Ch4RangeMax");

            // The confirmed text is copied after the stored values are applied, so the boxes start
            // with shown and confirmed text equal.
            txtRangeYmin1.sTextConfirmed = txtRangeYmin1.tb.Text;
            txtRangeYmin2.sTextConfirmed = txtRangeYmin2.tb.Text;
            txtRangeYmin3.sTextConfirmed = txtRangeYmin3.tb.Text;
            txtRangeYmin4.sTextConfirmed = txtRangeYmin4.tb.Text;
            txtRangeYmax1.sTextConfirmed = txtRangeYmax1.tb.Text;
            txtRangeYmax2.sTextConfirmed = txtRangeYmax2.tb.Text;
            txtRangeYmax3.sTextConfirmed = txtRangeYmax3.tb.Text;
            txtRangeYmax4.sTextConfirmed = txtRangeYmax4.tb.Text;

            //defaults
            ckAutoPlot1.IsChecked = true;
            ckAutoPlot2.IsChecked = true;
            ckAutoPlot3.IsChecked = true;
            ckAutoPlot4.IsChecked = true;

            // Auto-range defaults to on for all four channels unless a stored flag says otherwise.
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1Auto")))
                ckAutoPlot1.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch1Auto"));

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2Auto")))
                ckAutoPlot2.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch2Auto"));

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3Auto")))
                ckAutoPlot3.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch3Auto"));

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4Auto")))
                ckAutoPlot4.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch4Auto"));

            // This is the initial setting for trigger position: 
            txtSetPositionTrigger.SetRangeSWord(0, 0, 1, 99);
            txtSetPositionTrigger.tb.Text = "50";

            txtLowFreqLimit.SetRangeSWord(0, 0, 0, 1000);
            txtLowFreqLimit.tb.Text = "0";

            if (!string.IsNullOrEmpty(modifyRegistry.Read("TrigPosition")))
                txtSetPositionTrigger.tb.Text = modifyRegistry.Read("TrigPosition");

            // The Y ranges are applied only after both the defaults and the stored limits are in
            // the boxes.
            UpdateYRangePlot1();
            UpdateYRangePlot2();
            UpdateYRangePlot3();
            UpdateYRangePlot4();

            // The per-channel log queues exist only from this point, so anything using dataLogCh
            // must run after InitControl.
            for (int i = 0; i < dataLogCh.Length; i++)
            {
                dataLogCh[i] = new Queue<float>();
            }

            // These are the default colour choices per channel. Stored indices are read with
            // Convert.ToInt16, which throws on text that is not a whole number.
            cbxCol1.SelectedIndex = 0;
            cbxCol2.SelectedIndex = 1;
            cbxCol3.SelectedIndex = 6;
            cbxCol4.SelectedIndex = 7;

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1Color")))
                cbxCol1.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch1Color"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2Color")))
                cbxCol2.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch2Color"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3Color")))
                cbxCol3.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch3Color"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4Color")))
                cbxCol4.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch4Color"));
                       
            // The trigger group starts disabled and is enabled below only when the monitor mode is
            // Triggered (index 1).
            gpBox2.IsEnabled = false;

            cbxSamplingTime.IsEnabled = true;
            
            cbxTriggerSource.ItemsSource = cbListTrigCh;
            cbxTriggerSource.SelectedValue = "Value";
            cbxTriggerSource.DisplayMemberPath = "Text";

            // The stored trigger source is an index into cbListTrigCh, so the order of items built
            // by FillList must stay stable for saved settings to keep their meaning.
            if (!string.IsNullOrEmpty(modifyRegistry.Read("TrigSource")))
                cbxTriggerSource.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("TrigSource"));
            else
                cbxTriggerSource.SelectedIndex = 0;

            // Each channel box gets its own list built by FillList with a different kind argument.
            // The default indices 1, 4, 0 and 0 refer to positions within those lists.
            cbxChan1.ItemsSource = cbListPltCh;
            cbxChan1.SelectedValue = "Value";
            cbxChan1.DisplayMemberPath = "Text";
            cbxChan1.SelectedIndex = 1;

            cbxChan2.ItemsSource = cbListCA402_Ch;
            cbxChan2.SelectedValue = "Value";
            cbxChan2.DisplayMemberPath = "Text";
            cbxChan2.SelectedIndex = 4;

            cbxChan3.ItemsSource = cbListGain_Ch;
            cbxChan3.SelectedValue = "Value";
            cbxChan3.DisplayMemberPath = "Text";
            cbxChan3.SelectedIndex = 0;

            cbxChan4.ItemsSource = cbListMul_Ch;
            cbxChan4.SelectedValue = "Value";
            cbxChan4.DisplayMemberPath = "Text";
            cbxChan4.SelectedIndex = 0;

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1Select")))
                cbxChan1.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch1Select"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2Select")))
                cbxChan2.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch2Select"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3Select")))
                cbxChan3.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch3Select"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4Select")))
                cbxChan4.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("Ch4Select"));

            txTriggerLevel.SetRangeFloat(0, 0, -Int32.MaxValue, Int32.MaxValue);
            txTriggerLevel.tb.Text = "100.0";
            if (!string.IsNullOrEmpty(modifyRegistry.Read("TrigLevel")))
                txTriggerLevel.tb.Text = modifyRegistry.Read("TrigLevel");

            // Only ko-KR gets different captions, and every culture adds the items in the same
            // order. Stored MonitorMode and TrigEdge values are indices, so this order must not
            // change: 0 means Continuous or Positive, 1 means Triggered or Negative.
            switch (ParserFile.Culture)
            {
                case "en-US":
                    cbxSelectTrigCont.Items.Add("Continuous");
                    cbxSelectTrigCont.Items.Add("Triggered");
                    cbxTriggerEdge.Items.Add("Positive");
                    cbxTriggerEdge.Items.Add("Negative");
                    break;
                case "ko-KR":
                    cbxSelectTrigCont.Items.Add("연속 그래프 (Continuous)");
                    cbxSelectTrigCont.Items.Add("트리거 그래프 (Triggered)");
                    cbxTriggerEdge.Items.Add("상승 엣지 (Positive)");
                    cbxTriggerEdge.Items.Add("하강 엣지 (Negative)");
                    break;
                case "zh-CN":
                    cbxSelectTrigCont.Items.Add("Continuous");
                    cbxSelectTrigCont.Items.Add("Triggered");
                    cbxTriggerEdge.Items.Add("Positive");
                    cbxTriggerEdge.Items.Add("Negative");
                    break;
                default:
                    cbxSelectTrigCont.Items.Add("Continuous");
                    cbxSelectTrigCont.Items.Add("Triggered");
                    cbxTriggerEdge.Items.Add("Positive");
                    cbxTriggerEdge.Items.Add("Negative");
                    break;
            }

            if (!string.IsNullOrEmpty(modifyRegistry.Read("MonitorMode")))
                cbxSelectTrigCont.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("MonitorMode"));
            else
                cbxSelectTrigCont.SelectedIndex = 0;

            // This must come after MonitorMode is restored, so a stored Triggered mode opens with
            // the trigger settings editable.
            if (cbxSelectTrigCont.SelectedIndex == 1)
                gpBox2.IsEnabled = true;

            if (!string.IsNullOrEmpty(modifyRegistry.Read("TrigEdge")))
                cbxTriggerEdge.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("TrigEdge"));
            else
                cbxTriggerEdge.SelectedIndex = 0;

            // Sampling time defaults to item 15 of cbxSamplingTime, so that box needs at least 16
            // items unless a stored index replaces it.
            cbxSamplingTime.SelectedIndex = 15;
            if (!string.IsNullOrEmpty(modifyRegistry.Read("SampTime")))
                cbxSamplingTime.SelectedIndex = Convert.ToInt16(modifyRegistry.Read("SampTime"));

            btStart.IsEnabled = true;

            // All four channels start marked visible and configured. The single-panel mode and
            // logging flags are reset here, and bInitStart marks that setup is done.
            for (int i = 0; i < bIsPanelVisible.Length; i++)
            {
                bIsPanelVisible[i] = true;
                bIsCfgChConfigured[i] = true;
            }
            bIsSinglePanel = false;
            nChannelCfg = 0;
            bLogStart = false;
            bLogTrigStart = false;
            progressBar1.Minimum = 0;
            bInitStart = true;


            // Channels 1 and 2 are shown by default and 3 and 4 are hidden, unless stored flags
            // say otherwise.
            ckShow1.IsChecked = true;
            ckShow2.IsChecked = true;
            ckShow3.IsChecked = false;
            ckShow4.IsChecked = false;

            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch1Show")))
                ckShow1.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch1Show"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch2Show")))
                ckShow2.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch2Show"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch3Show")))
                ckShow3.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch3Show"));
            if (!string.IsNullOrEmpty(modifyRegistry.Read("Ch4Show")))
                ckShow4.IsChecked = Convert.ToBoolean(modifyRegistry.Read("Ch4Show"));

            btGraphMergeAll.IsChecked = IsGraphMergeAll;
            // The configuration selection is read as an integer straight into SelectedIndex, with
            // no default handling like the other settings.
            cbConfigSelect.SelectedIndex = modifyRegistry.ReadInt32("cbxConfigSelection");

            // The plots shown and hidden here follow the check boxes restored above.
            if (ckShow1.IsChecked == true) ShowPlot(0); else HidePlot(0);
            if (ckShow2.IsChecked == true) ShowPlot(1); else HidePlot(1);
            if (ckShow3.IsChecked == true) ShowPlot(2); else HidePlot(2);
            if (ckShow4.IsChecked == true) ShowPlot(3); else HidePlot(3);
        }
    }
}
