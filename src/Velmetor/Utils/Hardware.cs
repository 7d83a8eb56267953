using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using ObreVik;

namespace Velmetor.Utils
{
    /// <summary>
    /// Provides hardware tools for use in applications.
    /// </summary>
    public static class Hardware
    {
        /// <summary>
        /// Check if virtual machine.
        /// </summary>
        public static bool IsVirtualMachine()
        {
            try
            {
                // Most Surface devices will have Base Board Product name starting with 'Surface'
                // Runs before the manufacturer check, which treats "microsoft corporation" as
                // virtual. A board product starting with "surface" therefore returns false first.
                using (ManagementObjectSearcher searcherBaseBoard = new ManagementObjectSearcher("Select * from Win32_BaseBoard"))
                using (ManagementObjectCollection baseBoards = searcherBaseBoard.Get())
                foreach (ManagementObject queryObj in baseBoards)
                {
                    // Lower-casing makes the match case-insensitive. A missing Product throws, and
                    // that is caught below as not virtual.
                    string baseBoardProduct = queryObj["Product"].ToString().ToLower();
                    if (baseBoardProduct.StartsWith("surface"))
                        return false;                   
                }

                // Check for simulators
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * from Win32_ComputerSystem"))
                using (ManagementObjectCollection computerSystems = searcher.Get())
                foreach (ManagementObject queryObj in computerSystems)
                {
                    // A null Manufacturer also throws and ends the whole check as false.
                    string manufacturer = queryObj["Manufacturer"].ToString().ToLower();
                    if ((manufacturer.Contains("microsoft corporation")) ||
                        (manufacturer.Contains("vmware")) ||
                        (manufacturer.Contains("virtualbox")) ||
                        (manufacturer.Contains("innotek gmbh")) ||
                        (manufacturer.Contains("virtual machine")))
                        return true;
                    // Model is optional, so it is compared only when present.
                    if (queryObj["Model"] != null)
                    {
                        String model = queryObj["Model"].ToString().ToLower();
                        if ((model.Contains("microsoft corporation")) ||
                            (model.Contains("vmware")) ||
                            (model.Contains("virtualbox")) ||
                            (model.Contains("virtual machine")))
                            return true;
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            // Any WMI failure or missing property ends here as false.
            return false;
        }

        /// <summary>
        /// Check if battery is present.
        /// </summary>
        public static bool HasBattery()
        {
            try
            {
                //List all battery devices
                ObjectQuery q = new ObjectQuery("Select * from Win32_Battery");
                // Any Win32_Battery instance counts. A failed query reports no battery.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(q))
                using (ManagementObjectCollection batteries = searcher.Get())
                    return (batteries.Count != 0);

            }
            catch (Exception E)
            {
                Log.Error(E);
                return false;
            }
        }
    }
}
