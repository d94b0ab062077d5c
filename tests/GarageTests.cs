/*
 * Checks the garage screens from a fresh install: buying vehicles, locks and the full-version
 * gate, the battery icon, trailer groups, upgrades and drivers. Each test reaches the garage with
 * Garage and funds purchases through SingletonScript.AddCash or OwnVehicles. It then issues
 * GarageScript commands through Do and reads texts, sprites, visibility and the wardrobe and
 * bouquet slots that record ownership and choice.
 */
using UnityEngine;
using Xunit;
using static Play;

public class GarageTests
{
    [Fact]
    public void NextVehicleIsForSaleAndBoughtWithCash()
    {
        // A fresh garage shows vehicle 0 with a full tank.
        Garage();
        Assert.True(Shown("specific_panel"));
        Assert.Equal("100 %", Text("fuel_text"));

        // Vehicle 1 costs 24000, the 12000 * (1 + 1) that OwnVehicles' sum also charges for it.
        Do("GarageScript.Next 1");
        Assert.Equal("24000 $", Text("target_price"));
        Assert.Equal("get_sprite", Sprite("button_next"));

        // Confirming without the cash shows the cash warning and leaves ownership slot 155 at 0.
        Do("GarageScript.NextSwitch", "GarageScript.ConfirmBuyTransport");
        Assert.True(Shown("warning_cash"));
        Assert.Equal(0, SingletonScript.variable_wardrobe[155]);

        // With exactly 24000 added the purchase succeeds. Cash returns to 600, the starting
        // balance, and the button turns to next.
        SingletonScript.AddCash(24000);
        Do("GarageScript.NextSwitch");
        Assert.Equal("-24000 $", Text("target_confirm_price"));
        Do("GarageScript.ConfirmBuyTransport");
        Assert.Equal(1, SingletonScript.variable_wardrobe[155]);
        Assert.Equal(600, Cash());
        Assert.True(Shown("specific_panel"));
        Assert.Equal("next_sprite", Sprite("button_next"));
    }

    [Fact]
    public void LockedVehiclesSnapBackAndTheFullVersionGatesVehicleSix()
    {
        Garage();
        // Vehicle 2 shows a lock at 12000 * 3, and pressing the switch snaps back to vehicle 1.
        Do("GarageScript.Next 2");
        Assert.Equal("lock_sprite", Sprite("button_next"));
        Assert.Equal("36000 $", Text("target_price"));
        Do("GarageScript.NextSwitch");
        Assert.Equal("get_sprite", Sprite("button_next"));
        Assert.Equal("24000 $", Text("target_price"));

        // Vehicle 5, priced 12000 * 6, needs the full version, so the switch opens the store
        // instead.
        Do("GarageScript.Next 5");
        Assert.Equal("full_sprite", Sprite("button_next"));
        Assert.Equal("84000 $", Text("target_price"));
        Do("GarageScript.NextSwitch");
        Assert.True(Shown("store_panel"));

        // The price shown after a further step of 20 is checked as 156000.
        Do("GarageScript.Next 20");
        Assert.Equal("156000 $", Text("target_price"));
    }

    [Fact]
    public void ElectricVehiclesShowABattery()
    {
        Garage();
        // With vehicles up to 10 owned, the current one shows the battery sprite and the one
        // before it shows the fuel sprite.
        OwnVehicles(10);
        Assert.Equal("battery_sprite", Sprite("fuel_image"));
        Do("GarageScript.Next -1");
        Assert.Equal("fuel_sprite", Sprite("fuel_image"));
    }

    [Fact]
    public void TrailersOfTheVehiclesGroupAreBoughtEquippedAndDepart()
    {
        Garage();
        // OwnVehicles(3) adds 12000 * (4 * 5 / 2 - 1) = 108000. That is exactly 24000 + 36000 +
        // 48000 for vehicles 1 to 3, so cash is back at 600.
        OwnVehicles(3);
        Do("GarageScript.NextSwitch");
        Assert.True(Shown("trailer_set"));
        Assert.Equal("category_0", Sprite("category_image"));
        Assert.False(Shown("button_next"));

        // Trailer 4 costs 6000 in category 1, and buying it sets ownership slot 171.
        Do("GarageScript.Next 4");
        Assert.Equal("6000 $", Text("target_price"));
        Assert.Equal("get_sprite", Sprite("button_next"));
        Assert.Equal("category_1", Sprite("category_image"));
        Do("GarageScript.NextSwitch");
        Assert.Equal("-6000 $", Text("target_confirm_price"));
        SingletonScript.AddCash(6000);
        Do("GarageScript.ConfirmBuyTransport");
        Assert.Equal(600, Cash());
        Assert.Equal(1, SingletonScript.variable_wardrobe[171]);
        Assert.Equal("next_sprite", Sprite("button_next"));

        // Departing must load the vehicle's scene and record trailer 4 in bouquet slot 121 with
        // trailer_index 1.
        Assert.Contains("scene Transport_3", Do("GarageScript.NextSwitch"));
        Assert.Equal(4, SingletonScript.variable_bouquet[121]);
        Assert.Equal(1, SingletonScript.trailer_index);
    }

    /// <summary>
    /// Each row pairs a trailer with its price and ownership slot: prices rise by 4000 and slots by
    /// 5 every three trailers.
    /// </summary>
    [Theory]
    [InlineData(3, "6000 $", 170)]
    [InlineData(6, "10000 $", 175)]
    [InlineData(9, "14000 $", 180)]
    [InlineData(12, "18000 $", 185)]
    public void TrailerGroupsHaveTheirPriceAndOwnershipSlot(int trailer, string price, int slot)
    {
        Garage();
        SingletonScript.AddCash(20000);
        // From vehicle 0 the switch opens the trailers. The buy is confirmed directly with no next
        // button shown, and once bought the price hides.
        Do("GarageScript.NextSwitch", "GarageScript.Next " + trailer);
        Assert.Equal(price, Text("target_price"));
        Assert.False(Shown("button_next"));
        Do("GarageScript.ConfirmBuyTransport");
        Assert.Equal(1, SingletonScript.variable_wardrobe[slot]);
        Assert.False(Shown("target_price"));

        // Going back resets slot 121 to 0 and shows the vehicles again, with the map sprite on the
        // back button.
        Do("GarageScript.BackSwitch");
        Assert.Equal(0, SingletonScript.variable_bouquet[121]);
        Assert.True(Shown("transport_set"));
        Assert.Equal("map_sprite", Sprite("button_back"));
    }

    [Fact]
    public void UpgradesAreBoughtAndSwitchedAndTheVehicleFollows()
    {
        Garage();
        Do("GarageScript.PreparationUpgrade");
        Assert.Equal("800 $", Text("upgrade_price_0"));
        Assert.Equal("1500 $", Text("upgrade_price_7"));

        // Upgrade 3 costs 1100, and without cash slot 3 stays 0 and the warning shows.
        Do("GarageScript.ChangeUpgrade 3");
        Assert.Equal("-1100 $", Text("upgrade_confirm_price"));
        Do("GarageScript.ConfirmBuyUpgrade");
        Assert.True(Shown("warning_cash"));
        Assert.Equal(0, SingletonScript.variable_wardrobe[3]);

        SingletonScript.AddCash(5000);
        // Slot 3 reads 2 when bought and fitted, and 1 when owned but switched off. Choosing an
        // owned upgrade flips it without payment, and the wheel sprite follows.
        Do("GarageScript.ChangeUpgrade 3", "GarageScript.ConfirmBuyUpgrade");
        Assert.Equal(2, SingletonScript.variable_wardrobe[3]);
        Assert.Equal("select_sprite", Sprite("upgrade_select_3"));
        Assert.Equal("wheel_big_1", Sprite("wheel_0_1"));

        Do("GarageScript.ChangeUpgrade 3");
        Assert.Equal(1, SingletonScript.variable_wardrobe[3]);
        Assert.Equal("unselect_sprite", Sprite("upgrade_select_3"));
        Assert.Equal("wheel_1", Sprite("wheel_0_1"));

        float spring = Find("spring_0_0").transform.position.y;
        // Upgrades 2, 4 and 7 lower the spring by 0.2 (to three decimals), repaint and swap the
        // body.
        Do("GarageScript.ChangeUpgrade 2", "GarageScript.ConfirmBuyUpgrade", "GarageScript.ChangeUpgrade 4", "GarageScript.ConfirmBuyUpgrade",
            "GarageScript.ChangeUpgrade 7", "GarageScript.ConfirmBuyUpgrade");
        Assert.Equal(spring - 0.2f, Find("spring_0_0").transform.position.y, 3);
        Assert.Equal("paint_new_0", Sprite("paint_0_0"));
        Assert.True(Shown("body_upgraded_0"));
        Assert.False(Shown("body_0"));

        // Reopening hides the prices of owned upgrades and keeps their selection marks.
        Do("GarageScript.PreparationUpgrade");
        Assert.False(Shown("upgrade_price_3"));
        Assert.Equal("unselect_sprite", Sprite("upgrade_select_3"));
        Assert.Equal("select_sprite", Sprite("upgrade_select_7"));
    }

    [Fact]
    public void DriversNeedTheFullVersionThenAreBoughtAndChosen()
    {
        Garage();
        // Without the full version, choosing a driver opens the store instead of the driver panel.
        Do("GarageScript.PreparationDriver", "GarageScript.ChangeDriver 2");
        Assert.True(Shown("store_panel"));
        Assert.False(Shown("driver_panel"));

        OwnVehicles(0);
        Do("GarageScript.PreparationDriver");
        Assert.True(Shown("driver_price_2"));
        Assert.Equal("select_sprite", Sprite("driver_select_0"));
        Do("GarageScript.ChangeDriver 2");
        Assert.True(Shown("driver_confirm_panel"));
        Do("GarageScript.ConfirmDriver");
        Assert.True(Shown("warning_cash"));

        // With 12000 the driver is bought and chosen in slot 122. Afterwards, switching between
        // owned drivers 0 and 2 takes effect without confirmation.
        SingletonScript.AddCash(12000);
        Do("GarageScript.ChangeDriver 2", "GarageScript.ConfirmDriver");
        Assert.Equal(2, SingletonScript.variable_bouquet[122]);
        Assert.Equal("select_sprite", Sprite("driver_select_2"));
        Assert.Equal("unselect_sprite", Sprite("driver_select_0"));
        Assert.False(Shown("driver_price_2"));

        Do("GarageScript.ChangeDriver 0");
        Assert.Equal(0, SingletonScript.variable_bouquet[122]);
        Do("GarageScript.ChangeDriver 2");
        Assert.Equal(2, SingletonScript.variable_bouquet[122]);
    }
}
