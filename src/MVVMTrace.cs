/*
 * Holds the state a chart view binds to: four-slot string arrays of cursor readings, the flags
 * that choose among chart modifiers, and a shared X visible range. Every public setter raises
 * PropertyChanged with the property's name so bindings refresh. Pan and zoom are kept as
 * complements, as are cursor and rollover; setting one flips the other through its own setter.
 * ComboboxItem is a separate text and value pair for filling combo boxes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

// Include to use the SciChart types.
using Abt.Controls.SciChart;

namespace SelsaVan
{
    class MVVMTrace : INotifyPropertyChanged
    {
        /// <summary>
        /// Each measurement array has four slots, so every index passed to the Set methods must be
        /// 0 to 3 or the write throws IndexOutOfRangeException.
        /// </summary>
        private string[] _X1Measure = new string[4];
        private string[] _Y1Measure = new string[4];
        private string[] _X2Measure = new string[4];
        private string[] _Y2Measure = new string[4];
        private string[] _XDeltaMeasure = new string[4];
        private string[] _YDeltaMeasure = new string[4];
        private string[] _ActualValueX = new string[4];
        private string[] _ActualValueY = new string[4];

        private bool _mouseWheelEnabled;
        private bool _panEnabled;
        private bool _cursorEnabled;
        private bool _rolloverEnabled;
        private bool _zoomEnabled;
        private IRange _sharedXVisibleRange;

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        
        public MVVMTrace()
        {
            // Set default values
            this.SetDefaultValues();

            // Assigned through the property, so PropertyChanged fires, though nothing can have
            // subscribed yet inside the constructor; the starting range is 0 to 1.
            this.SharedXVisibleRange = new DoubleRange(0, 1);
        }

        /// <summary>
        /// Writes the fields directly, bypassing the setters, so no PropertyChanged is raised; the
        /// chosen values are already complementary: pan off, zoom on, cursor off, rollover on.
        /// </summary>
        public void SetDefaultValues()
        {
            // Enable/disable UI controls
            _mouseWheelEnabled = true;
            _panEnabled = false;
            _rolloverEnabled = true;
            _cursorEnabled = false;
            _zoomEnabled = true;
            

            // One loop covers all eight arrays because they share the length of four.
            for (int i = 0; i < _X1Measure.Length; i++)
            {
                _X1Measure[i] = "0.0";
                _X2Measure[i] = "0.0";
                _Y1Measure[i] = "0.0";
                _Y2Measure[i] = "0.0";
                _XDeltaMeasure[i] = "0.0";
                _YDeltaMeasure[i] = "0.0";
                _ActualValueX[i] = "0.0";
                _ActualValueY[i] = "0.0";
            }
        }


        public IRange SharedXVisibleRange
        {
            get { return _sharedXVisibleRange; }
            set
            {
                // Comparing with == on the IRange interface is reference equality, so a different
                // range object with equal bounds still counts as a change and notifies.
                if (_sharedXVisibleRange == value)
                    return;

                _sharedXVisibleRange = value;

                this.OnPropertyChanged("SharedXVisibleRange");
            }
        }

        public bool MouseWheelEnabled
        {
            get { return _mouseWheelEnabled; }
            set
            {
                if (_mouseWheelEnabled == value)
                    return;

                _mouseWheelEnabled = value;
                this.OnPropertyChanged("MouseWheelEnabled");
            }
        }

        public bool PanEnabled
        {
            get { return _panEnabled; }
            set
            {
                if (_panEnabled == value)
                    return;

                _panEnabled = value;
                this.OnPropertyChanged("PanEnabled");
                // Keeps zoom the opposite of pan. The recursion ends because ZoomEnabled then sets
                // PanEnabled to the value it already holds, and the equality guard returns.
                // Example: PanEnabled = true raises PanEnabled, sets ZoomEnabled false and raises
                // it, then the inner PanEnabled = true returns at once.
                this.ZoomEnabled = !this.PanEnabled;
            }
        }


        public bool ZoomEnabled
        {
            get { return _zoomEnabled; }
            set
            {
                if (_zoomEnabled == value)
                    return;

                _zoomEnabled = value;
                this.OnPropertyChanged("ZoomEnabled");
                this.PanEnabled = !this.ZoomEnabled;
            }
        }


        public bool CursorEnabled
        {
            get { return _cursorEnabled; }
            set
            {
                if (_cursorEnabled == value)
                    return;

                _cursorEnabled = value;
                this.OnPropertyChanged("CursorEnabled");
                // Turning the cursor on turns rollover off, with each change raising its own
                // notification.
                this.RolloverEnabled = !this.CursorEnabled;
            }
        }


        public bool RolloverEnabled
        {
            get { return _rolloverEnabled; }
            set
            {
                if (_rolloverEnabled == value)
                    return;

                _rolloverEnabled = value;
                this.OnPropertyChanged("RolloverEnabled");
                this.CursorEnabled = !this.RolloverEnabled;
            }
        }

        /// <summary>
        /// Notifies with the array's property name, not an indexed name, so a binding to any slot
        /// re-reads the same array.
        /// </summary>
        public void SetX1(string Val, int index)
        {
            _X1Measure[index] = Val;
            this.OnPropertyChanged("X1Measure");
        }

        public void SetX2(string Val, int index)
        {
            _X2Measure[index] = Val;
            this.OnPropertyChanged("X2Measure");
        }

        public void SetY1(string Val, int index)
        {
            _Y1Measure[index] = Val;
            this.OnPropertyChanged("Y1Measure");
        }

        public void SetY2(string Val, int index)
        {
            _Y2Measure[index] = Val;
            this.OnPropertyChanged("Y2Measure");
        }

        public void SetActualValX(string Val, int index)
        {
            _ActualValueX[index] = Val;
            this.OnPropertyChanged("ActualValueX");
        }
        public void SetActualValY(string Val, int index)
        {
            _ActualValueY[index] = Val;
            this.OnPropertyChanged("ActualValueY");
        }

        public void SetDeltaX(string Val, int index)
        {
            _XDeltaMeasure[index] = Val;
            this.OnPropertyChanged("XDeltaMeasure");
        }

        public void SetDeltaY(string Val, int index)
        {
            _YDeltaMeasure[index] = Val;
            this.OnPropertyChanged("YDeltaMeasure");
        }

        public string[] X1Measure
        {
            get { return _X1Measure; }
        }

        public string[] Y1Measure
        {
            get { return _Y1Measure; }
        }

        public string[] X2Measure
        {
            get { return _X2Measure; }
        }

        public string[] Y2Measure
        {
            get { return _Y2Measure; }
        }

        public string[] XDeltaMeasure
        {
            get { return _XDeltaMeasure; }
        }

        public string[] YDeltaMeasure
        {
            get { return _YDeltaMeasure; }
        }

        public string[] ActualValueX
        {
            get { return _ActualValueX; }
        }

        public string[] ActualValueY
        {
            get { return _ActualValueY; }
        }



        /// <summary>
        /// Checks for subscribers first, since the event is null when no one is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if(PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    class ComboboxItem
    {
        private string text;
        private int val;

        /* Need to implement ToString() so combobox will be
        filled correctly */
        public override string ToString()
        {
            return Text;
        }

        public string Text
        {
            get { return text; }
            set { text = value; }
        }

        public int Value
        {
            get { return val; }
            set { val = value; }
        }

        public ComboboxItem(int val, string ValText)
        {
            Text = ValText;
            Value = val;
        }

        /// <summary>
        /// Appends nothing: it overwrites the single Text and Value pair, the same as the
        /// constructor.
        /// </summary>
        public void Add(int val, string ValText)
        {
            Text = ValText;
            Value = val;
        }
    }
}
