using System;
using System.Collections.Generic;
using System.Linq;
using FenlaRa.MiddleTier;
using FenlaRa.Service.Contracts.BackOffice;
using FenlaRa.Service.Contracts.BackOffice.Information.Settings;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse;
using FenlaRa.Service.Contracts.BackOffice.RequestAndResponse.Setting;
using Xunit;

namespace FenlaRa.Tests
{
    public class Area2Tests
    {
        [Fact]
        public void ProfileSettingsAreSavedReadBackAndCopied()
        {
            using (new TestDatabase())
            {
                var settingId = Guid.NewGuid();
                Assert.True(BackOffice.Call(s => s.AddSetting(new AddSettingRequest { SettingId = settingId })).Success);
                Assert.True(BackOffice.Call(s => s.UpdateSettingBuy(new UpdateSettingBuyRequest
                {
                    SettingId = settingId,
                    Information = new SettingBuyInformation { WarnIfUnder18 = true, PayTickets = true, ScreenTimeOutMinutes = 7, DefaultCommodityWeight = (DefaultCommodityWeight)1 }
                })).Success);
                Assert.True(BackOffice.Call(s => s.UpdateSettingModules(new UpdateSettingModulesRequest { SettingId = settingId, Information = new SettingModulesInformation { IsDispatchEnabled = true } })).Success);

                var buy = BackOffice.Call(s => s.GetSettingBuy(new GetSettingBuyRequest { SettingId = settingId })).Information;
                Assert.True(buy.WarnIfUnder18 && buy.PayTickets && !buy.WarnIfNoTare);
                Assert.Equal(7, buy.ScreenTimeOutMinutes);
                Assert.Equal((DefaultCommodityWeight)1, buy.DefaultCommodityWeight);

                var copy = BackOffice.Call(s => s.CopySetting(new CopySettingRequest { SettingId = settingId }));
                Assert.True(copy.Success);
                var copied = BackOffice.Call(s => s.GetLocalComputerSettingsWithScaleData(new GetLocalComputerSettingsWithScaleDataRequest { SettingsId = copy.SettingId }));
                Assert.True(copied.LocalComputerSettings.Warn18Under && copied.LocalComputerSettings.EnableDispatchFeature);
                Assert.Equal(string.Empty, copied.LocalComputerSettings.CardEncoderIpAddress);
                Assert.Equal(2, BackOffice.Call(s => s.GetLocalComputerSettingsList(new GetLocalComputerSettingsListRequest())).SettingsProfile.Count);

                Assert.True(BackOffice.Call(s => s.RemoveSetting(new RemoveSettingRequest { SettingId = settingId })).Success);
                Assert.False(BackOffice.Call(s => s.GetSettingBuy(new GetSettingBuyRequest { SettingId = settingId })).Success);
            }
        }
    }
}
