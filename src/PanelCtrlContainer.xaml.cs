/*
 * Hosts the control-loop pages in a tab control and keeps the selected tab and the visible page in
 * step. Requests raised by child panels go to handlers that only change
 * tabctrlSelector.SelectedIndex. Every switch, clicked or requested, therefore passes through
 * tabctrlSelector_SelectionChanged, which shows the chosen page and calls its EnterPanel.
 * HideTabControlsLoop is the counterpart that collapses pages and calls their ExitPanel.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan {
    /// <summary>
    /// Interaction logic for PanelCtrlContainer.xaml
    /// </summary>
    public partial class PanelCtrlContainer : UserControl {

        public PanelCtrlContainer() {
            InitializeComponent();

            // ****************
            // Event Overlap
            // Control position loop
            panelCtrlOverview.evtCtrlLoop += this.OnCtrlOverViewLoopPos;
            // The same target handler is shared by several panels, so the overview, the position
            // page and others can all lead to the same tab index.
            panelCtrlOverview.evtCtrlSpeed += this.OnCtrlOverViewSpeed;
            panelCtrlOverview.evtCtrlCurrent += this.OnCtrlOverViewCurrent;
            panelCtrlLoopPos.evtCtrlLoopSpeed += this.OnCtrlOverViewSpeed;
            // Control speed loop
            panelCtrlLoopVelocity.evtCtrlCurrent += this.OnCtrlOverViewCurrent;
            // Control current loop
            panelCtrlGainConversion.evtCtrlCurrent += this.OnCtrlOverViewCurrent;
            // ****************
        }

        /// <summary>
        /// Collapses each page that is currently shown and calls its ExitPanel. Pages already
        /// collapsed are skipped, so a repeated call does not exit them a second time.
        /// </summary>
        public void HideTabControlsLoop() {
            // IsVisible is also false when an ancestor is hidden, so if this container itself is
            // not shown, no page is collapsed or exited here.
            if (panelCtrlOverview.IsVisible) {
                panelCtrlOverview.Visibility = Visibility.Collapsed;
                panelCtrlOverview.ExitPanel();
            }
            if (panelCtrlLoopPos.IsVisible) {
                panelCtrlLoopPos.Visibility = Visibility.Collapsed;
                panelCtrlLoopPos.ExitPanel();
            }
            if (panelCtrlLoopVelocity.IsVisible) {
                panelCtrlLoopVelocity.Visibility = Visibility.Collapsed;
                panelCtrlLoopVelocity.ExitPanel();
            }
            if (panelCtrlLoopCurrent.IsVisible) {
                panelCtrlLoopCurrent.Visibility = Visibility.Collapsed;
                panelCtrlLoopCurrent.ExitPanel();
            }
            if (panelCtrlGainConversion.IsVisible) {
                panelCtrlGainConversion.Visibility = Visibility.Collapsed;
                panelCtrlGainConversion.ExitPanel();
            }
        }


        // ******************************
        // Event Funtions
        // ******************************
        private void OnCtrlOverViewLoopPos(Object sender, EventArgs e) {
            // Sets only the index; the SelectionChanged this raises does the showing and entering
            // of the page at that index.
            tabctrlSelector.SelectedIndex = 1;
        }
        private void OnCtrlOverViewSpeed(Object sender, EventArgs e) {
            tabctrlSelector.SelectedIndex = 2;
        }
        private void OnCtrlOverViewCurrent(Object sender, EventArgs e) {
            tabctrlSelector.SelectedIndex = 3;
        }


        // ******************************
        // Event Handler
        // ******************************
        private void tabctrlSelector_SelectionChanged(object sender, SelectionChangedEventArgs e) {
            // SelectionChanged bubbles up from selectors inside the pages, such as lists or combo
            // boxes, so only events whose source is a TabControl are handled.
            if (e.Source is TabControl) {
                // Only the newly selected page is made visible and entered; the page being left is
                // not collapsed here, that is left to HideTabControlsLoop.
                if(tabItemOverall.IsSelected) {
                    // ここに移動する処理
                    panelCtrlOverview.Visibility = Visibility.Visible;
                    panelCtrlOverview.EnterPanel();
                } else if (tabItemPosition.IsSelected) {
                    // ここに移動する処理
                    panelCtrlLoopPos.Visibility = Visibility.Visible;
                    panelCtrlLoopPos.EnterPanel();
                } else if (tabItemVelocity.IsSelected) {
                    // ここに移動する処理
                    panelCtrlLoopVelocity.Visibility = Visibility.Visible;
                    panelCtrlLoopVelocity.EnterPanel();
                } else if (tabItemCurrent.IsSelected) {
                    // ここに移動する処理
                    panelCtrlLoopCurrent.Visibility = Visibility.Visible;
                    panelCtrlLoopCurrent.EnterPanel();
                } else if(tabItemGainCnv.IsSelected) {
                    // ここに移動する処理
                    panelCtrlGainConversion.Visibility = Visibility.Visible;
                    panelCtrlGainConversion.EnterPanel();
                }
            }
        }
    }
}
