/*
 * Holds one indexed entry as public text fields (index, name, type, access, current, default and
 * limit values, comment), with SubItem entries in subObject and their count kept separately in
 * nSubItems.
 */
using System;

namespace SelsaVan
{
    public class ObjectIndx
    {
        public SubItem[] subObject;
        public string Index = "";
        public string Name = "";
        public string Type = "";
        public string AccessRW = "";
        public string CurrentValue = "";
        public string DefaultValue = "";
        public string DefaultValueDec = "";
        public ushort nSubItems = 0;
        public string Comment = "";
        public string MaxValue = "";
        public string MinValue = "";
        public string ParamSet = "";

        public ObjectIndx()
        {
        }

        ~ObjectIndx()
        {
        }
    }
}
