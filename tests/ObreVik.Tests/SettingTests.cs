using System;
using Microsoft.Win32;
using ObreVik.Logic;
using Xunit;
using static ObreVik.Logic.Setting;

namespace ObreVik.Tests
{
    public class SettingTests : RegistryFixture
    {
        /// <summary>
        /// Enable is the Neutral action and Disable the FactoryDefault one. Both act on one DWord
        /// value under the scratch key and share defaultValue.
        /// </summary>
        private static Setting Make(CommandType enable, object enableValue, CommandType disable, object disableValue, string valueName = "V", object defaultValue = null)
        {
            Setting s = new Setting();
            s.Init("T001", "Category", "Name", "Description");
            s.SetRegistryKey(new RegKey(Registry.CurrentUser, Key, RegistryValueKind.DWord, valueName));
            s.SetAction(ActionType.Enable, new Setting.Action(SettingType.Neutral, enable, enableValue, defaultValue));
            s.SetAction(ActionType.Disable, new Setting.Action(SettingType.FactoryDefault, disable, disableValue, defaultValue));
            return s;
        }

        [Fact]
        public void EditAndDelete_WriteTheRegistry_AndChangedFollowsTheLoadedState()
        {
            Setting s = Make(CommandType.Edit, 0, CommandType.Delete, null);
            // With this set, any change also asks for a reboot.
            s.RequiresSystemReboot = true;
            s.LoadRegistryState();
            Assert.False(s.Enabled); // only the Enable action decides the loaded state

            s.SetEnabled(true);
            Assert.Equal(0, Read("V"));
            Assert.True(s.Changed && s.SystemMustBeRebooted);

            s.SetEnabled(false);
            Assert.Null(Read("V"));
            Assert.False(s.Changed); // back to the loaded state
            s.LoadRegistryState();
            Assert.False(s.Enabled);
        }

        [Fact]
        public void EditAndOr_MaskTheStoredBits_AndLoadCompareThem()
        {
            OORegistry.Write(Registry.CurrentUser, Key, "And", 0xFF);
            // 0xFF has bit 0x1 set, so it loads as not enabled. Enabling stores 0xFF & 0xFFFFFFFE
            // = 0xFE, and disabling ORs 1 back to 0xFF.
            Setting and = Make(CommandType.EditAnd, 0xFFFFFFFE, CommandType.EditOr, 1, "And");
            and.LoadRegistryState();
            Assert.False(and.Enabled);
            and.SetEnabled(true);
            Assert.Equal(0xFE, Read("And"));
            and.LoadRegistryState();
            Assert.True(and.Enabled);
            and.SetEnabled(false);
            Assert.Equal(0xFF, Read("And"));

            // a missing value starts from the action's default
            Setting or = Make(CommandType.EditOr, 0x5, CommandType.EditAnd, 0x0, "Or", 0x10);
            or.SetEnabled(true);
            // 0x10 | 0x5 = 0x15.
            Assert.Equal(0x15, Read("Or"));
            or.LoadRegistryState();
            Assert.True(or.Enabled); // the stored value holds every Enable bit, beside 0x10

            // the older RegSetting loads an OR-edit the same way
            RegSetting reg = new RegSetting();
            reg.Init("T002", "Category", "Name", "Description");
            reg.SetRegistryKey(new RegSetting.RegKey(Registry.CurrentUser, Key, RegistryValueKind.DWord, "Or"));
            reg.SetAction(RegSetting.ActionType.Enable, new RegSetting.Action(RegSetting.SettingType.Neutral, RegSetting.CommandType.EditOr, 0x5));
            reg.LoadRegistryState();
            Assert.True(reg.Enabled);
            // 0x4 lacks the 0x1 bit of the Enable mask, so the value no longer counts as enabled.
            OORegistry.Write(Registry.CurrentUser, Key, "Or", 0x4);
            reg.LoadRegistryState();
            Assert.False(reg.Enabled);
        }

        [Fact]
        public void AdditionalKeys_FollowTheMainKey()
        {
            Setting s = Make(CommandType.Edit, 2, CommandType.Delete, null);
            s.SetAdditionalRegistryKeysAndActions(new RegKey(Registry.CurrentUser, Key, RegistryValueKind.DWord, "Extra"),
                new Setting.Action(SettingType.Neutral, CommandType.Edit, 1), new Setting.Action(SettingType.FactoryDefault, CommandType.Delete));

            s.SetEnabled(true);
            Assert.Equal(2, Read("V"));
            Assert.Equal(1, Read("Extra"));

            // Resetting runs the FactoryDefault actions on the main key and every additional key.
            s.ResetToFactory();
            Assert.Null(Read("V"));
            Assert.Null(Read("Extra"));
            Assert.False(s.Enabled);
        }

        [Fact]
        public void CustomFunction_DecidesLoadAndApply()
        {
            bool state = true;
            Setting s = Make(CommandType.Edit, 0, CommandType.Delete, null);
            // On LoadFromRegistry it only reports the current state. On Enable or Disable it
            // records the requested state and returns it.
            Func<ActionType, bool> custom = type =>
            {
                if (type != ActionType.LoadFromRegistry)
                    state = type == ActionType.Enable;
                return state;
            };
            s.SetAction(ActionType.Enable, new Setting.Action(custom));
            s.SetAction(ActionType.Disable, new Setting.Action(custom));

            s.LoadRegistryState();
            Assert.True(s.Enabled);
            s.SetEnabled(false);
            Assert.False(state);
            // The custom function stands in for the registry command, so V is never written.
            Assert.Null(Read("V"));
        }

        [Fact]
        public void FailedWrite_LeavesTheStateAlone()
        {
            // A null Edit value makes the write fail. Enabled stays null because nothing was
            // loaded, and Changed stays false.
            Setting s = Make(CommandType.Edit, null, CommandType.Delete, null);
            s.SetEnabled(true);
            Assert.Null(s.Enabled);
            Assert.False(s.Changed);
        }
    }
}
