/*
 * Writes one fixed set of default motion values into every entry of the 8 by 8 offline index
 * table, overwriting whatever it held.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    /// <summary>
    /// Interaction logic for PanelIndexerSetup.xaml
    /// </summary>
    public partial class PanelIndexerSetup : UserControl, IPanel
    {
        /// <summary>
        /// The loops assume IndexDataOffline has at least 8 rows and 8 columns; a smaller array
        /// throws IndexOutOfRangeException, and any entries beyond 8 are left unchanged.
        /// </summary>
        private void InitialIndexParameter()
        {
            for (int program = 0; program < 8; program++)
            {
                for (int index = 0; index < 8; index++)
                {
                    // Every field except Action, NextIndex and Type is set as a string.
                    IndexDataOffline[program, index].Acceleration = "20000000";
                    IndexDataOffline[program, index].Action = 2;
                    IndexDataOffline[program, index].Deceleration = "20000000";
                    IndexDataOffline[program, index].Distance = "0";
                    IndexDataOffline[program, index].DwellTime = "1000";
                    IndexDataOffline[program, index].NextIndex = 0;
                    IndexDataOffline[program, index].RegDistance = "100000";
                    IndexDataOffline[program, index].RegVelocity = "1000000";
                    IndexDataOffline[program, index].RepeatCnt = "1";
                    IndexDataOffline[program, index].Type = 1;
                    IndexDataOffline[program, index].Velocity = "20000000";
                }
            }
        }
    }
}
