/*
 * A plain holder of eight string fields describing one sub-entry, each starting as an empty
 * string.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace SelsaVan
{
    public class SubItem
    {
        public string Name = "";
        public string Type = "";
        public string AccessRW = "";
        public string DefaultData = "";
        public string SubIdx = "";
        public string Comment = "";
        public string MaxValue = "";
        public string MinValue = "";

        public SubItem()
        {
        }
        ~SubItem()
        {
        }
    }
}
