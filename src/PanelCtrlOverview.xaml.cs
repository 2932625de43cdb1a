/*
 * A panel that only forwards its three buttons as the evtCtrlLoop, evtCtrlSpeed and evtCtrlCurrent
 * events and keeps an active flag set by EnterPanel and ExitPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelCtrlOverview.xaml
    /// </summary>
    public partial class PanelCtrlOverview : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Raised by the position-loop button.
        /// </summary>
        public event EventHandler evtCtrlLoop;
        /// <summary>
        /// Raised by the velocity-loop button.
        /// </summary>
        public event EventHandler evtCtrlSpeed;
        public event EventHandler evtCtrlCurrent;

        public PanelCtrlOverview()
        {
            InitializeComponent();
        }

        bool isActive = false;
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

        private void btVelLoop_Click(object sender, RoutedEventArgs e)
        {
            // Subscribers receive the clicked button as sender. A click with no subscribers does
            // nothing.
            if (evtCtrlSpeed != null)
                evtCtrlSpeed(sender, e);
        }

        private void btPosLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlLoop != null)
                evtCtrlLoop(sender, e);
        }

        private void btCurrLoop_Click(object sender, RoutedEventArgs e)
        {
            if (evtCtrlCurrent != null)
                evtCtrlCurrent(sender, e);
        }
    }
}
