// Stand-in for the Utility.ModifyRegistry helper library (not served by any registry): the program's settings as
// string values under HKEY_CURRENT_USER\<SubKey>. Where the registry can't be opened (or off Windows), Read gives
// null as for a missing value and Write does nothing, so the callers fall back to their defaults.
using System;
using Microsoft.Win32;

namespace Utility.ModifyRegistry
{
    public class ModifyRegistry
    {
        private string subKey = "SOFTWARE\\" + AppDomain.CurrentDomain.FriendlyName;

        public string SubKey
        {
            get { return subKey; }
            set { subKey = value; }
        }

        public string Read(string KeyName)
        {
            try
            {
                using (RegistryKey sk = Registry.CurrentUser.OpenSubKey(subKey))
                {
                    object value = sk == null ? null : sk.GetValue(KeyName);
                    return value == null ? null : value.ToString();
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        public int ReadInt32(string KeyName)
        {
            int value;
            return int.TryParse(Read(KeyName), out value) ? value : 0;
        }

        /// <summary>False where the value stands (the callers then load the saved setting), true where it does not.</summary>
        public bool SearchRegistry(string KeyName)
        {
            return Read(KeyName) == null;
        }

        public bool Write(string KeyName, object Value)
        {
            try
            {
                using (RegistryKey sk = Registry.CurrentUser.CreateSubKey(subKey))
                {
                    sk.SetValue(KeyName, Value == null ? "" : Value.ToString());
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
