/*
 * Defines an empty class holding no state, with only a parameterless constructor.
 */
using System.Windows.Controls;
using System.Windows;
using System.Timers;
using System.Xml.Serialization;

namespace SelsaVan
{
	class MVVMPanelStatus
	{
		public MVVMPanelStatus()
		{
		}

	}
}
