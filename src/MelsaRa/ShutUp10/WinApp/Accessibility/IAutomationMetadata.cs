/*
 * Declares read-only accessibility values for a UI element: an automation identifier plus the
 * name, help text and status text it exposes.
 */
using System.Windows;
using System.Windows.Automation;
using MelsaRa.ShutUp10.Lib.Engine;

namespace MelsaRa.ShutUp10.WinApp.Accessibility
{
    /// <summary>
    /// Simple metadata bag for accessibility/UI metadata.
    /// </summary>
    public interface IAutomationMetadata
    {
        string AutomationId { get; }
        string AccessibleName { get; }
        string AccessibleHelpText { get; }
        string AccessibleStatus { get; }
    }
}
