using System.Collections.Generic;
using Microsoft.Win32;
using ObreVik.Logic;
using ObreVik.View_Model;
using Xunit;
using static ObreVik.Logic.Setting;

namespace ObreVik.Tests
{
    public class ViewModelTests : RegistryFixture
    {
        /// <summary>
        /// Enable writes "Deny" and Disable writes "Allow". The value is missing at load, so the
        /// box starts unchecked.
        /// </summary>
        private static Setting_ViewModel Make(string name = "Allow Camera", string description = "Lets apps use the camera")
        {
            Setting s = new Setting();
            s.Init("T002", "Category", name, description);
            s.SetRegistryKey(new RegKey(Registry.CurrentUser, Key, RegistryValueKind.String, "Value"));
            s.SetAction(ActionType.Enable, new Setting.Action(SettingType.Neutral, CommandType.Edit, "Deny"));
            s.SetAction(ActionType.Disable, new Setting.Action(SettingType.FactoryDefault, CommandType.Edit, "Allow"));
            s.LoadRegistryState();
            return new Setting_ViewModel(s);
        }

        [Fact]
        public void Switching_WritesTheRegistry_UpdatesTheCheckBox_AndIsBoldWhileChanged()
        {
            Setting_ViewModel vm = Make();
            Assert.False(vm.IsChecked);
            List<string> raised = new List<string>();
            vm.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);

            // Setting Enabled must also raise IsChecked, or the check box would show a stale
            // state.
            vm.Enabled = true; // as the menu's actions do
            Assert.Contains("IsChecked", raised);
            Assert.Equal("Deny", Read("Value"));
            Assert.True(vm.Changed);
            Assert.Equal("Bold", vm.FontWeight);

            // This flag keeps the bold font even after the setting matches its loaded state again.
            vm.ChangedComparedToLastStart = true;
            vm.IsChecked = false;
            Assert.Equal("Allow", Read("Value"));
            Assert.Equal("Bold", vm.FontWeight); // still changed since the last start
            vm.ChangedComparedToLastStart = false;
            Assert.Equal("Normal", vm.FontWeight);
        }

        [Fact]
        public void Name_HighlightsTheSearch_AndPointsToAMatchingDescription()
        {
            Setting_ViewModel vm = Make();
            vm.SearchText = "cam";
            // The highlight keeps the name's own casing. A hit in the description appends the
            // resource hint to the name.
            Assert.Equal("Allow <hl>Cam</hl>era" + Properties.Resources.Search_SeeDescription, vm.Name);
            Assert.Equal("Lets apps use the <hl>cam</hl>era", vm.Description);

            vm.SearchText = "allow";
            // The description has no "allow", so no hint is appended.
            Assert.Equal("<hl>Allow</hl> Camera", vm.Name);
        }
    }
}
