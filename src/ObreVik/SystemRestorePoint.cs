using System;
using System.Management;
using System.Windows;
using MelsaRa.ShutUp10.WinApp;
using Res = ObreVik.Properties.Resources;

namespace ObreVik
{
    /// <summary>
    /// Offers a system restore point before the first change of a run.
    /// </summary>
    public static class SystemRestorePoint
    {
        /// <summary>
        /// True once the user answered Yes or No in this run.
        /// </summary>
        internal static bool Answered { get; set; }

        /// <summary>
        /// Asks once per run (again when askAgain is true). Returns false when the user cancels,
        /// so the change is not made.
        /// </summary>
        public static bool AskUserToCreateSystemRestorePoint(bool askAgain)
        {
            if (Answered && !askAgain)
                return true;

            bool? create = Ask();
            if (create == null)
                return false;

            Answered = true;
            if (create == true && !Create())
                ShowError();

            return true;
        }

        /// <summary>
        /// True for Yes, false for No, null when the user cancels.
        /// </summary>
        private static bool? Ask()
        {
            MessageBoxResult result = MessageBoxEx.Show(Res.SystemRestorePoint_Msg_Create, Res.ApplicationName, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
                return true;
            if (result == MessageBoxResult.No)
                return false;
            return null;
        }

        private static void ShowError()
        {
            MessageBoxEx.Show(Res.SystemRestorePoint_Msg_ErrorWhileCreating, Res.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Creates the restore point through WMI (root\default, SystemRestore.CreateRestorePoint).
        /// </summary>
        private static bool Create()
        {
            try
            {
                using (ManagementClass systemRestore = new ManagementClass(@"\\.\root\default", "SystemRestore", null))
                {
                    ManagementBaseObject parameters = systemRestore.GetMethodParameters("CreateRestorePoint");
                    parameters["Description"] = Res.SystemRestorePoint_Description;
                    parameters["RestorePointType"] = 12; // MODIFY_SETTINGS
                    parameters["EventType"] = 100; // BEGIN_SYSTEM_CHANGE
                    ManagementBaseObject result = systemRestore.InvokeMethod("CreateRestorePoint", parameters, null);
                    return Convert.ToUInt32(result["ReturnValue"]) == 0;
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
                return false;
            }
        }
    }
}
