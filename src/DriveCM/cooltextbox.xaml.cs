/*
 * Text box for one indexed parameter that checks the entered value against a typed range when
 * Enter is pressed and colors the text by the result. A SetRange call comes first: it records
 * Index and SubIdx, selects the number type in NumType and stores the bounds in the matching field
 * of minVal and maxVal. On Enter the text is parsed into the same field of oprVal, and bParseOk,
 * which IsChanged reports, becomes true only for an in-range value. Between Enters, tb_TextChanged
 * turns typed text red until it matches the last confirmed text, while text changed with no key
 * held stays black.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace DriveCM
{
    public partial class CoolTextBox : UserControl
    {
        /// <summary>
        /// Type codes: 0 byte, 1 word, 2 dword, 3 float, 4 sbyte, 5 short, 6 int, 0xff string. With
        /// the initial 0, a box that was never configured parses as a byte with bounds 0 to 0.
        /// </summary>
        private byte NumType = 0;
        /// <summary>
        /// NUM_OPR_ST has one separate field per type, not an overlay, so only the field chosen by
        /// NumType is meaningful.
        /// </summary>
        private NUM_OPR_ST minVal;
        private NUM_OPR_ST maxVal;
        /// <summary>
        /// Cleared on every key down and set only by an Enter whose value is in range.
        /// </summary>
        private bool bParseOk = false;
        public UInt16 Index = 0;
        public byte SubIdx = 0;
        /// <summary>
        /// Text of the last successful parse, whether or not it was in range, and also the text at
        /// the first text change.
        /// </summary>
        public string sTextConfirmed = "";
        public NUM_OPR_ST oprVal;
        private Brush brTextGood = new SolidColorBrush(Colors.Black);
        private Brush brTextFail = new SolidColorBrush(Colors.Red);
        private Brush brBkgEnabled = new SolidColorBrush(Colors.Wheat);
        private Brush brBkgDisabled = new SolidColorBrush(Colors.DarkGray);
        private bool bFirst = true;
        /// <summary>
        /// True between PreviewKeyDown and PreviewKeyUp, which lets tb_TextChanged tell typing
        /// apart from text set in code.
        /// </summary>
        private bool bUiEventOccurred = false;

        public CoolTextBox()
        {
            InitializeComponent();
            // Passing true runs the handler even if an earlier handler has already marked the
            // KeyDown event handled.
            tb.AddHandler(TextBox.KeyDownEvent, new RoutedEventHandler(HandleHandledKeyDown), true);
        }  


        /// <summary>
        /// True only if the latest key down was Enter with an in-range value; any later key down
        /// resets it.
        /// </summary>
        public bool IsChanged()
        {
            return bParseOk;
        }

        /// <summary>
        /// String mode stores bounds in DATA8, but Enter accepts any non-empty text without
        /// checking them.
        /// </summary>
        public void SetRangeString(UInt16 index, byte subindex, byte nMin, byte nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 0xff;

            minVal.DATA8 = nMin;
            maxVal.DATA8 = nMax;
        }

        public void SetRangeByte(UInt16 index, byte subindex, byte nMin, byte nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 0x00;
            
            minVal.DATA8 = nMin;
            maxVal.DATA8 = nMax;
        }

        public void SetRangeWord(UInt16 index, byte subindex, UInt16 nMin, UInt16 nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 1;

            minVal.DATA16 = nMin;
            maxVal.DATA16 = nMax;
        }

        public void SetRangeDWord(UInt16 index, byte subindex, UInt32 nMin, UInt32 nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 2;

            minVal.DATA32 = nMin;
            maxVal.DATA32 = nMax;
        }

        public void SetRangeFloat(UInt16 index, byte subindex, float nMin, float nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 3;

            minVal.DATAFLT = nMin;
            maxVal.DATAFLT = nMax;
        }

        public void SetRangeSByte(UInt16 index, byte subindex, sbyte nMin, sbyte nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 4;

            minVal.DATA8S = nMin;
            maxVal.DATA8S = nMax;
        }

        public void SetRangeSWord(UInt16 index, byte subindex, Int16 nMin, Int16 nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 5;

            minVal.DATA16S = nMin;
            maxVal.DATA16S = nMax;
        }

        public void SetRangeSDWord(UInt16 index, byte subindex, int nMin, int nMax)
        {
            Index = index;
            SubIdx = subindex;
            NumType = 6;

            minVal.DATA32S = nMin;
            maxVal.DATA32S = nMax;
        }

        /// <summary>
        /// Runs on every key down. bParseOk is cleared first, so any key, including navigation
        /// keys, withdraws an earlier confirmation. Only Enter with non-empty text parses; with
        /// empty text the flag stays false and the color is unchanged.
        /// </summary>
        public void HandleHandledKeyDown(object sender, RoutedEventArgs e)
        {
            KeyEventArgs currentkeyevent;

            currentkeyevent = e as KeyEventArgs;

            bParseOk = false;

            if (currentkeyevent.Key == Key.Return && tb.Text.Length > 0)
            {
                switch (NumType)
                {
                    case 0:
                        if (byte.TryParse(tb.Text, out oprVal.DATA8))
                        {
                            bParseOk = (oprVal.DATA8 >= minVal.DATA8) && (oprVal.DATA8 <= maxVal.DATA8);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 1:
                        // With a word range of 10 to 500, "600" parses but is out of range: the
                        // text turns red and sTextConfirmed becomes "600". "abc" fails to parse
                        // and leaves sTextConfirmed as it was.
                        if (UInt16.TryParse(tb.Text, out oprVal.DATA16))
                        {
                            bParseOk = (oprVal.DATA16 >= minVal.DATA16) && (oprVal.DATA16 <= maxVal.DATA16);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 2:
                        if (UInt32.TryParse(tb.Text, out oprVal.DATA32))
                        {
                            bParseOk = (oprVal.DATA32 >= minVal.DATA32) && (oprVal.DATA32 <= maxVal.DATA32);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 3:
                        // Invariant culture makes '.' the decimal point and ',' a thousands
                        // separator, so "1,234.5" gives 1234.5 and "1e3" gives 1000.
                        if (Single.TryParse(tb.Text,
                                      System.Globalization.NumberStyles.AllowLeadingWhite |
                                      System.Globalization.NumberStyles.AllowTrailingWhite |
                                      System.Globalization.NumberStyles.AllowLeadingSign |
                                      System.Globalization.NumberStyles.AllowDecimalPoint |
                                      System.Globalization.NumberStyles.AllowThousands |
                                      System.Globalization.NumberStyles.AllowExponent,
                                      System.Globalization.CultureInfo.InvariantCulture.NumberFormat,
                                      out oprVal.DATAFLT))
                        {
                            // A NaN result fails both comparisons and is rejected.
                            bParseOk = (oprVal.DATAFLT >= minVal.DATAFLT) && (oprVal.DATAFLT <= maxVal.DATAFLT);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 4:
                        if (sbyte.TryParse(tb.Text, out oprVal.DATA8S))
                        {
                            bParseOk = (oprVal.DATA8S >= minVal.DATA8S) && (oprVal.DATA8S <= maxVal.DATA8S);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 5:
                        if (Int16.TryParse(tb.Text, out oprVal.DATA16S))
                        {
                            bParseOk = (oprVal.DATA16S >= minVal.DATA16S) && (oprVal.DATA16S <= maxVal.DATA16S);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    case 6:
                        if (Int32.TryParse(tb.Text, out oprVal.DATA32S))
                        {
                            bParseOk = (oprVal.DATA32S >= minVal.DATA32S) && (oprVal.DATA32S <= maxVal.DATA32S);
                            sTextConfirmed = tb.Text;
                        }
                        break;
                    // String mode needs no parsing, so any non-empty text is confirmed.
                    case 0xff:
                        bParseOk = true;
                        sTextConfirmed = tb.Text;
                        break;
                }

                // apply color
                if (bParseOk)
                    ((TextBox)sender).Foreground = brTextGood;
                else
                    ((TextBox)sender).Foreground = brTextFail;

            }
        }


        private void UserControl_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Mirrors the control's enabled state onto the inner text box.
            tb.IsEnabled = this.IsEnabled;
        }

        public struct NUM_OPR_ST
        {
            public byte DATA8;
            public UInt16 DATA16;
            public UInt32 DATA32;
            public Single DATAFLT;
            public sbyte DATA8S;
            public Int16 DATA16S;
            public Int32 DATA32S;
        }

        private void tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The first text change is taken as the confirmed text, without coloring.
            if (bFirst == true)
            {
                sTextConfirmed = tb.Text;
                bFirst = false;
            }
            else
            {
                // Typed edits turn red unless they restore the confirmed text; a change made with
                // no key held is shown black.
                if (bUiEventOccurred == true)
                {
                    if (tb.Text == sTextConfirmed)
                        ((TextBox)sender).Foreground = brTextGood;
                    else
                        ((TextBox)sender).Foreground = brTextFail;
                }
                else
                {
                    ((TextBox)sender).Foreground = brTextGood;
                }
            }
        }
        private void tb_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            bUiEventOccurred = true;
        }

        private void tb_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            bUiEventOccurred = false;
        }
    }
}
