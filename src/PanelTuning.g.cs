#pragma warning disable 1591

namespace SelsaVan {
    
    
    /// <summary>
    /// PanelTuning
    /// </summary>
    public partial class PanelTuning : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 17 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Label lblAxis;
        
        #line default
        #line hidden
        
        
        #line 19 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Slider trackRigidity;
        
        #line default
        #line hidden
        
        
        #line 20 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtRigidity;
        
        #line default
        #line hidden
        
        
        #line 21 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.ComboBox cbxDirection;
        
        #line default
        #line hidden
        
        
        #line 23 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Slider trackDistance;
        
        #line default
        #line hidden
        
        
        #line 24 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtDistance;
        
        #line default
        #line hidden
        
        
        #line 25 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.CheckBox chkOnLine;
        
        #line default
        #line hidden
        
        
        #line 26 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Slider trackAdaptSpeed;
        
        #line default
        #line hidden
        
        
        #line 27 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtAdaptSpeed;
        
        #line default
        #line hidden
        
        
        #line 28 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtInertiaRatio;
        
        #line default
        #line hidden
        
        
        #line 29 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtPosLoop;
        
        #line default
        #line hidden
        
        
        #line 30 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtSpeedLoopG1;
        
        #line default
        #line hidden
        
        
        #line 31 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtSpeedLoopInt1;
        
        #line default
        #line hidden
        
        
        #line 32 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtTorqueCmdFilter;
        
        #line default
        #line hidden
        
        
        #line 33 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtNotchFilter3;
        
        #line default
        #line hidden
        
        
        #line 34 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.TextBox txtNotchFilter4;
        
        #line default
        #line hidden
        
        
        #line 35 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Button btReadAll;
        
        #line default
        #line hidden
        
        
        #line 36 "..\..\TabProcedures\PanelTuning.xaml"
        internal System.Windows.Controls.Button btStartTuning;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/Drive Support Tool;component/tabprocedures/paneltuning.xaml", System.UriKind.Relative);
            
            #line 1 "..\..\TabProcedures\PanelTuning.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.lblAxis = ((System.Windows.Controls.Label)(target));
            return;
            case 2:
            this.trackRigidity = ((System.Windows.Controls.Slider)(target));
            
            #line 19 "..\..\TabProcedures\PanelTuning.xaml"
            this.trackRigidity.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(this.trackRigidity_PreviewMouseUp);
            
            #line default
            #line hidden
            return;
            case 3:
            this.txtRigidity = ((System.Windows.Controls.TextBox)(target));
            return;
            case 4:
            this.cbxDirection = ((System.Windows.Controls.ComboBox)(target));
            
            #line 21 "..\..\TabProcedures\PanelTuning.xaml"
            this.cbxDirection.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.cbxDirection_SelectionChanged);
            
            #line default
            #line hidden
            return;
            case 5:
            this.trackDistance = ((System.Windows.Controls.Slider)(target));
            
            #line 23 "..\..\TabProcedures\PanelTuning.xaml"
            this.trackDistance.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(this.trackDistance_PreviewMouseUp);
            
            #line default
            #line hidden
            return;
            case 6:
            this.txtDistance = ((System.Windows.Controls.TextBox)(target));
            return;
            case 7:
            this.chkOnLine = ((System.Windows.Controls.CheckBox)(target));
            
            #line 25 "..\..\TabProcedures\PanelTuning.xaml"
            this.chkOnLine.Checked += new System.Windows.RoutedEventHandler(this.chkOnLine_Checked);
            
            #line default
            #line hidden
            
            #line 25 "..\..\TabProcedures\PanelTuning.xaml"
            this.chkOnLine.Unchecked += new System.Windows.RoutedEventHandler(this.chkOnLine_Unchecked);
            
            #line default
            #line hidden
            return;
            case 8:
            this.trackAdaptSpeed = ((System.Windows.Controls.Slider)(target));
            
            #line 26 "..\..\TabProcedures\PanelTuning.xaml"
            this.trackAdaptSpeed.PreviewMouseUp += new System.Windows.Input.MouseButtonEventHandler(this.trackAdaptSpeed_PreviewMouseUp);
            
            #line default
            #line hidden
            return;
            case 9:
            this.txtAdaptSpeed = ((System.Windows.Controls.TextBox)(target));
            return;
            case 10:
            this.txtInertiaRatio = ((System.Windows.Controls.TextBox)(target));
            return;
            case 11:
            this.txtPosLoop = ((System.Windows.Controls.TextBox)(target));
            return;
            case 12:
            this.txtSpeedLoopG1 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 13:
            this.txtSpeedLoopInt1 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 14:
            this.txtTorqueCmdFilter = ((System.Windows.Controls.TextBox)(target));
            return;
            case 15:
            this.txtNotchFilter3 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 16:
            this.txtNotchFilter4 = ((System.Windows.Controls.TextBox)(target));
            return;
            case 17:
            this.btReadAll = ((System.Windows.Controls.Button)(target));
            
            #line 35 "..\..\TabProcedures\PanelTuning.xaml"
            this.btReadAll.Click += new System.Windows.RoutedEventHandler(this.btReadAll_Click);
            
            #line default
            #line hidden
            return;
            case 18:
            this.btStartTuning = ((System.Windows.Controls.Button)(target));
            
            #line 36 "..\..\TabProcedures\PanelTuning.xaml"
            this.btStartTuning.Click += new System.Windows.RoutedEventHandler(this.btStartTuning_Click);
            
            #line default
            #line hidden
            return;
            }
            this._contentLoaded = true;
        }
    }
}

#pragma warning restore 1591
