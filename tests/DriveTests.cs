/*
 * Drives the vehicle scenes from a fresh install. Each test reaches the garage with Garage, may
 * buy with AddCash and garage commands, goes to a road with Road, then sends host lines through
 * Do. It then reads joints, sprites, sounds and SingletonScript slots. Host lines such as "wait
 * n", "move name x y" and "stay a b" supply elapsed time, placement and contacts, since no body is
 * simulated. So every motor value checked is only what the scripts last set.
 */
using UnityEngine;
using Xunit;
using static Play;

public class DriveTests
{
    /// <summary>
    /// Every wheel query reads the hinge joint on the named object, whose motor fields hold what
    /// the drive scripts last wrote.
    /// </summary>
    private static HingeJoint2D Wheel(string name)
    {
        return Get<HingeJoint2D>(name);
    }

    [Fact]
    public void DepartureDressesTheTruckHitchesTheTrailerAndShowsTheMap()
    {
        Garage();
        // OwnVehicles(0) buys only the full version, since its cash term 12000 * (1 * 2 / 2 - 1)
        // is zero. The 20000 added next pays for upgrades 3, 4 and 7 and driver 1.
        OwnVehicles(0);
        SingletonScript.AddCash(20000);
        Do("GarageScript.PreparationUpgrade", "GarageScript.ChangeUpgrade 3", "GarageScript.ConfirmBuyUpgrade", "GarageScript.ChangeUpgrade 4", "GarageScript.ConfirmBuyUpgrade",
            "GarageScript.ChangeUpgrade 7", "GarageScript.ConfirmBuyUpgrade", "GarageScript.PreparationDriver", "GarageScript.ChangeDriver 1", "GarageScript.ConfirmDriver");

        // Two NextSwitch calls pass from the vehicle to the trailer set and then depart. The
        // returned host output must name both the vehicle and the trailer scene, and objects are
        // looked up only after the one-second wait.
        string shown = Do("GarageScript.NextSwitch", "GarageScript.NextSwitch", "wait 1");
        Assert.Contains("scene Transport_0", shown);
        Assert.Contains("scene Trailer_0", shown);
        Transform truck = Find("truck").transform;
        Assert.Equal("basis", truck.parent.name);
        Assert.Equal("wheel_big_1", Sprite("wheel_rear"));
        Assert.Equal("physics_material", Get<CircleCollider2D>("wheel_front").sharedMaterial.name);
        Assert.Equal("paint_new_0", Sprite("frame_0"));
        Assert.Equal("driver_1_0", Sprite("driver_0"));
        Assert.True(Shown("body_upgraded"));
        // Body upgrade 7 swaps in the upgraded body, so no object named body may remain anywhere.
        Assert.DoesNotContain(Engine.all_objects, game_object => game_object.name == "body");
        Assert.Equal(new Vector3(0.5f, 1.2f, 0f), Find("exhaust").transform.localPosition);

        Transform trailer = Find("trailer").transform;
        Assert.Equal("basis", trailer.parent.name);
        // The trailer's hinge must point at the truck's own Rigidbody2D instance, and the trailer
        // must sit exactly on the truck's coupler.
        Assert.Same(truck.GetComponent<Rigidbody2D>(), trailer.GetComponent<HingeJoint2D>().connectedBody);
        Assert.Equal(Find("trailer_coupler").transform.position, trailer.position);
        Assert.True(Shown("map_canvas"));
        Assert.True(Find("look_button").activeSelf);
        Assert.False(Shown("loading_panel"));
    }

    [Fact]
    public void GearsGasAndBrakeDriveTheRearWheelsAndBurnFuel()
    {
        Garage();
        Road();
        Assert.True(Wheel("wheel_rear").useMotor);
        Assert.Equal(0f, Wheel("wheel_rear").motor.motorSpeed);
        Assert.True(Get<AudioSource>("truck").isPlaying);

        // Slider.value goes through the slider, which clamps and raises onValueChanged only when
        // the value differs. Gear 1 gives -300 on the rear wheels with 1000 torque, and the front
        // wheel stays unpowered.
        Do("Slider.value 1", "ControlScript.Gas true");
        Assert.Equal(-300f, Wheel("wheel_rear").motor.motorSpeed);
        Assert.Equal(1000f, Wheel("wheel_rear").motor.maxMotorTorque);
        Assert.False(Wheel("wheel_front").useMotor);
        Assert.Equal(1f, Find("dust_0").transform.localScale.x);
        Assert.True(Get<ParticleSystem>("smoke").isPlaying);

        // Without the gearbox upgrade the slider's top is 2, so 3 is clamped to 2. That drives
        // forward at +300 and flips the dust emitter's x scale to -1.
        Do("Slider.value 3");
        Assert.Equal(2f, Get<UnityEngine.UI.Slider>("transmission_slider").value);
        Assert.Equal(300f, Wheel("wheel_rear").motor.motorSpeed);
        Assert.Equal(-1f, Find("dust_3").transform.localScale.x);

        // Thirty seconds of gas in gear 2 leave fuel slot 130 at 230, with engine pitch at 1 and
        // the fuel arrow at -110 degrees.
        Do("wait 30");
        Assert.Equal(1f, Get<AudioSource>("truck").pitch, 2);
        Assert.Equal(230, SingletonScript.variable_bouquet[130]);
        Assert.Equal(Quaternion.Euler(0f, 0f, -110f), Get<RectTransform>("arrow_fuel").localRotation);

        // Braking zeroes the rear motor speed, turns on the front wheel's motor and stops the
        // smoke. Releasing brake and gas switches the rear motor off.
        Do("ControlScript.Brake true");
        Assert.Equal(0f, Wheel("wheel_rear").motor.motorSpeed);
        Assert.True(Wheel("wheel_front").useMotor);
        Assert.False(Get<ParticleSystem>("smoke").isPlaying);
        Do("ControlScript.Brake false", "ControlScript.Gas false");
        Assert.False(Wheel("wheel_rear").useMotor);
        // After three idle seconds the pitch has fallen to 0.6.
        Do("wait 3");
        Assert.Equal(0.6f, Get<AudioSource>("truck").pitch, 2);
    }

    [Fact]
    public void UpgradesGiveAllWheelDriveMorePowerAThirdGearAndThirstierEngine()
    {
        Garage();
        // The 5000 pays for upgrades 0, 1, 5 and 6, which together must give the powered front
        // wheel, the third gear and the changed torque and burn.
        SingletonScript.AddCash(5000);
        Do("GarageScript.PreparationUpgrade");
        foreach (int part in new[] { 0, 1, 5, 6 })
        {
            Do("GarageScript.ChangeUpgrade " + part, "GarageScript.ConfirmBuyUpgrade");
        }
        Road();
        Assert.Equal("transmission_sprite_2", Sprite("transmission_image"));
        // With the third gear the slider accepts 3, and the front wheel turns at 450. Torque is
        // compared to two decimal places.
        Do("Slider.value 3", "ControlScript.Gas true");
        Assert.Equal(450f, Wheel("wheel_front").motor.motorSpeed);
        Assert.Equal(420f, Wheel("wheel_rear").motor.maxMotorTorque, 2);
        Do("wait 30");
        // The same thirty seconds now leave 222 against 230 without upgrades, eight units more
        // burned.
        Assert.Equal(222, SingletonScript.variable_bouquet[130]);
    }

    [Fact]
    public void RunningDryStopsTheEngineAndIgnoresTheGas()
    {
        Garage();
        Road();
        // 680 seconds of gas in gear 2 empty slot 130 to 0, which silences the engine and turns
        // the rear motor off. Pressing gas again afterwards must not restart it.
        Do("Slider.value 2", "ControlScript.Gas true", "wait 680");
        Assert.Equal(0, SingletonScript.variable_bouquet[130]);
        Assert.False(Get<AudioSource>("truck").isPlaying);
        Assert.False(Wheel("wheel_rear").useMotor);
        Do("ControlScript.Gas false", "ControlScript.Gas true");
        Assert.False(Wheel("wheel_rear").useMotor);
    }

    [Fact]
    public void SpinningWheelsThrowTheLandscapesDust()
    {
        Garage();
        Road(1);
        // A ground contact while the wheel is not driven emits no dust.
        Do("stay wheel_rear ground");
        Assert.Equal(0, Get<ParticleSystem>("dust_0").particleCount);
        // After gear 2, gas and a move, the next ground contact emits one particle placed at the
        // rear wheel's position.
        Do("Slider.value 2", "ControlScript.Gas true", "move truck 5 1", "stay wheel_rear ground");
        Assert.Equal(1, Get<ParticleSystem>("dust_0").particleCount);
        Assert.Equal(Find("wheel_rear").transform.position, Find("dust_0").transform.position);

        // After UnderlyingScript.Switch on and off, gas is pressed again and the next ground
        // contact must feed dust_1.
        Do("UnderlyingScript.Switch true", "UnderlyingScript.Switch false", "ControlScript.Gas true", "stay wheel_rear ground");
        Assert.Equal(1, Get<ParticleSystem>("dust_1").particleCount);
    }

    [Fact]
    public void TrailerCapLoadsUnloadsLocksWhenClosedAndShowsItsLoad()
    {
        Garage();
        Road();
        // Opening the cap with 1 runs its hinge at 30, unlocks its fixed joint and plays the
        // trailer sound.
        Do("ControlScript.LoadUnload 1");
        Assert.Equal(30f, Get<HingeJoint2D>("cap").motor.motorSpeed);
        Assert.False(Get<FixedJoint2D>("cap").enabled);
        Assert.True(Get<AudioSource>("trailer").isPlaying);

        // Stopping while the cap is still turned 30 degrees leaves the lock off and stops the
        // sound. Only once the cap is back at identity rotation does a close followed by a stop
        // lock it again.
        Find("cap").transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        Do("ControlScript.LoadUnload 0");
        Assert.False(Get<FixedJoint2D>("cap").enabled);
        Assert.False(Get<AudioSource>("trailer").isPlaying);
        Find("cap").transform.localRotation = Quaternion.identity;
        Do("ControlScript.LoadUnload -1", "ControlScript.LoadUnload 0");
        Assert.True(Get<FixedJoint2D>("cap").enabled);

        Assert.True(Shown("look_button"));
        // Look toggles between the uncovered and the covered view of the load.
        Do("ControlScript.Look");
        Assert.True(Shown("uncovered"));
        Assert.False(Shown("covered"));
        Do("ControlScript.Look");
        Assert.True(Shown("covered"));
    }

    [Fact]
    public void TowIsPaidArrivesLinesUpHitchesFollowsTheGearsAndLeaves()
    {
        Garage();
        Road();
        Do("ControlScript.TowCallPanel");
        // The tow is priced at 100 $. After the call, the ratio of wardrobe slots 151 and 156 is
        // checked as 500, not either slot alone.
        Assert.Equal("100 $", Text("tow_price"));
        Do("ControlScript.TowCall");
        Assert.Equal(500, SingletonScript.variable_wardrobe[151] / SingletonScript.variable_wardrobe[156]);
        Assert.True(Shown("tow"));
        Assert.True(Shown("tow_timer_panel"));
        // The tow appears at (22, 4) and drives at -360.
        Assert.Equal(new Vector3(22f, 4f, 0f), Find("tow").transform.position);
        Assert.Equal(-360f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);

        // At x 8 it slows to -40, and at 6.5 it backs at +40. At (7, 1.5) it stops and lowers its
        // rod at -6. At (7, 1) it hitches coupler_hinge to the truck's Rigidbody2D and lifts the
        // rod at 20.
        Do("move tow 8 1");
        Assert.Equal(-40f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Do("move tow 6.5 1");
        Assert.Equal(40f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Do("move tow 7 1.5");
        Assert.Equal(0f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Assert.Equal(-6f, Get<HingeJoint2D>("rod_hinge").motor.motorSpeed);
        Do("move tow 7 1");
        TowScript tow = Get<TowScript>("tow");
        Assert.True(tow.tow_fix);
        Assert.Same(Get<Rigidbody2D>("truck"), Get<HingeJoint2D>("coupler_hinge").connectedBody);
        Assert.Equal(20f, Get<HingeJoint2D>("rod_hinge").motor.motorSpeed);

        // Once hitched, the tow's wheels follow the truck's gear: 400 in gear 2, -300 in gear 1, 0
        // under the brake, and motor off when brake and gas are released.
        Do("Slider.value 2", "ControlScript.Gas true");
        Assert.Equal(400f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Do("Slider.value 1");
        Assert.Equal(-300f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Do("ControlScript.Brake true");
        Assert.Equal(0f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Do("ControlScript.Brake false", "ControlScript.Gas false");
        Assert.False(Get<HingeJoint2D>("tow_wheel_0").useMotor);

        // After 20.1 seconds the call ends, the tow drives off at 1000 and the timer panel hides.
        Do("wait 20.1");
        Assert.False(tow.tow_call);
        Assert.Equal(1000f, Get<HingeJoint2D>("tow_wheel_0").motor.motorSpeed);
        Assert.False(Shown("tow_timer_panel"));
    }
}
