/*
 * Holds one parameter entry as a bindable record for a WPF view: index, subindex, name, current
 * and default values, access string, data type, unit and decimal and hex limits are all kept as
 * strings, alongside a visibility, a read-only flag and a text brush. Every property setter stores
 * its value and then calls OnPropertyChanged with the property's own name, so bound controls
 * refresh. The constructors fill fields directly and raise no notifications.
 */
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;

namespace SelsaVan
{
    class CiaDs402 : INotifyPropertyChanged
    {
        #region Property Implementation
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The handler is copied to a local first so that a subscriber removed between the null
        /// check and the call cannot cause a null reference. With no subscribers nothing happens.
        /// The name passed in must match the property name exactly, because bindings match on that
        /// string; a misspelt name leaves the view stale without any error.
        /// </summary>
        public void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
                handler(this, new PropertyChangedEventArgs(name));
        }
        #endregion
        #region Constructors
        /// <summary>
        /// Fields are assigned directly rather than through the properties, so no PropertyChanged
        /// event fires while the object is being built. The final visibility comes from vis and the
        /// read-only state from bReadOnly. The strings are stored exactly as given, with no
        /// parsing, trimming or null check.
        /// </summary>
        public CiaDs402(string ObjecIndex, string SubIndex, string Name, string ValDec,string ValHex, string DefValue,string DefValueDec, string RW, string DataType, string Unit1, string MinDec, string MaxDec,string MinHex,string MaxHex, Visibility vis, bool bReadOnly, Brush ColorText, string ParamSet)
        {
            _isReadOnly = bReadOnly;
            _eVis = Visibility.Visible;
            _ObjecIndex = ObjecIndex;
            _SubIndex = SubIndex;
            _Name = Name;
            _ValDec = ValDec;
            _ValHex = ValHex;
            _DefValue = DefValue;
            _DefValueDec = DefValueDec;
            _RW = RW;
            _DataType = DataType;
            _Unit1 = Unit1;
            _MinDec = MinDec;
            _MaxDec = MaxDec;
            _MinHex = MinHex;
            _MaxHex = MaxHex;
            _eVis = vis;
            _ColorRes = ColorText;
            _ParamSet = ParamSet;
        }

        /// <summary>
        /// Every string and the brush stay null and IsReadOnly is false. Visibility defaults to its
        /// zero value, which is Visible in WPF. Callers must set the properties afterwards, and
        /// each of those assignments raises a notification.
        /// </summary>
        public CiaDs402()
        {
        }
        #endregion


        #region Variable


        private bool _isReadOnly;
        private Visibility _eVis;
        private string _ObjecIndex;
        private string _SubIndex;
        private string _Name;
        private string _ValDec;
        private string _ValHex;
        private string _DefValue;
        private string _DefValueDec;
        private string _RW;
        private string _DataType;
        private string _Unit1;
        private string _MinDec;
        private string _MaxDec;
        private string _MinHex;
        private string _MaxHex;
        private Brush _ColorRes;
        private string _ParamSet;
        #endregion
        #region Properties
        /// <summary>
        /// Like every setter below, this one raises PropertyChanged even when the new value equals
        /// the old one.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set
            {
                _isReadOnly = value;
                OnPropertyChanged("IsReadOnly");
            }
        }

        public Visibility IsVisible
        {
            get { return _eVis; }
            set
            {
                _eVis = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public string ObjecIndex
        {
            get { return _ObjecIndex; }
            set
            {
                _ObjecIndex = value;
                OnPropertyChanged("ObjecIndex");
            }
        }


        public string SubIndex
        {
            get { return _SubIndex; }
            set
            {
                _SubIndex = value;
                OnPropertyChanged("SubIndex");
            }
        }

        public string Name
        {
            get { return _Name; }
            set
            {
                _Name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// ValDec and ValHex are independent fields: setting one does not recompute or notify the
        /// other, so callers must keep the two representations consistent themselves.
        /// </summary>
        public string ValDec
        {
            get { return _ValDec; }
            set
            {
                _ValDec = value;
                OnPropertyChanged("ValDec");
            }
        }

        public string ValHex
        {
            get { return _ValHex; }
            set
            {
                _ValHex = value;
                OnPropertyChanged("ValHex");
            }
        }

        public string DefValue
        {
            get { return _DefValue; }
            set
            {
                _DefValue = value;
                OnPropertyChanged("DefValue");
            }
        }

        public string DefValueDec
        {
            get { return _DefValueDec; }
            set
            {
                _DefValueDec = value;
                OnPropertyChanged("DefValueDec");
            }
        }

        public string RW
        {
            get { return _RW; }
            set
            {
                _RW = value;
                OnPropertyChanged("RW");
            }
        }

        public string DataType
        {
            get { return _DataType; }
            set
            {
                _DataType = value;
                OnPropertyChanged("DataType");
            }
        }


        public string Unit1
        {
            get { return _Unit1; }
            set
            {
                _Unit1 = value;
                OnPropertyChanged("Unit1");
            }
        }
        /// <summary>
        /// The limits are plain strings and are never compared with ValDec or ValHex here, so no
        /// range check happens when a value is set.
        /// </summary>
        public string MinDec
        {
            get { return _MinDec; }
            set
            {
                _MinDec = value;
                OnPropertyChanged("MinDec");
            }
        }
        public string MaxDec
        {
            get { return _MaxDec; }
            set
            {
                _MaxDec = value;
                OnPropertyChanged("MaxDec");
            }
        }
        public string MinHex
        {
            get { return _MinHex; }
            set
            {
                _MinHex = value;
                OnPropertyChanged("MinHex");
            }
        }
        public string MaxHex
        {
            get { return _MaxHex; }
            set
            {
                _MaxHex = value;
                OnPropertyChanged("MaxHex");
            }
        }
        /// <summary>
        /// The brush is stored by reference and raised under the name ColorRes.
        /// </summary>
        public Brush ColorRes
        {
            get { return _ColorRes; }
            set
            {
                _ColorRes = value;
                OnPropertyChanged("ColorRes");
            }
        }
        /// <summary>
        /// ParamSet is kept as an opaque string and is never interpreted in this class.
        /// </summary>
        public string ParamSet
        {
            get { return _ParamSet; }
            set
            {
                _ParamSet = value;
                OnPropertyChanged("ParamSet");
            }
        }
        #endregion
    }
}
