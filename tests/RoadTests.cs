/*
 * Plays the road scene from a fresh garage. It covers camera switching with a clamped drag offset,
 * the crane's grab, the loader's reset, the cargo vehicle, cargo counting and trust, the crossway
 * and fuel buying. Contacts are fed in as host lines such as "enter a b" and "exit a b". The
 * checks read SingletonScript fields and slots, joints, sounds and visibility after each step.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class RoadTests
{
    [Fact]
    public void CameraFollowsAndSwitchesTruckCraneLoaderCargoVehicle()
    {
        Garage();
        Road();
        Do("wait 2");
        // After two seconds the camera's height is within a tenth of 1.
        Assert.Equal(new Vector3(0f, 1f, -10f).y, Find("camera").transform.position.y, 1);
        Assert.True(Get<UnityEngine.UI.Button>("camera_switch").interactable);

        // One switch moves to the cargo controls and the camera pans to x 40, and a second returns
        // to the truck.
        Do("CameraScript.Switch");
        Assert.True(Shown("cargo_conrtol"));
        Assert.False(Shown("transport_control"));
        Do("wait 2");
        Assert.Equal(40f, Find("camera").transform.position.x, 0);
        Do("CameraScript.Switch");
        Assert.True(Shown("transport_control"));

        // With the crane prepared and the loader shown, the cycle grows to truck, crane, loader,
        // cargo and back to truck.
        Do("CraneScript.Preparation", "show loader", "CameraScript.Switch");
        Assert.True(Shown("crane_control"));
        Do("CameraScript.Switch");
        Assert.True(Shown("loader_control"));
        Assert.False(Shown("crane_control"));
        Do("CameraScript.Switch");
        Assert.True(Shown("cargo_conrtol"));
        Do("CameraScript.Switch");
        Assert.True(Shown("transport_control"));

        // A drag of (80, 40) moves the offset by (-2, -1). Large drags are held at x 5 and y 2 one
        // way and x -6 the other, with z kept at -10.
        Do("drag 80 40");
        Assert.Equal(new Vector3(-2f, -1f, -10f), Get<CameraScript>("transport_canvas").difference);
        Do("drag -1000 -1000");
        Assert.Equal(new Vector3(5f, 2f, -10f), Get<CameraScript>("transport_canvas").difference);
        Do("drag 1000 0");
        Assert.Equal(-6f, Get<CameraScript>("transport_canvas").difference.x);
    }

    [Fact]
    public void CraneMovesAndGrabsOnlyTheCargoUnderItsTurnedGrip()
    {
        Garage();
        Road();
        // Moving the trolley, the rope and the coupler sets slider speeds 2.5 and -2 and hinge
        // speed 60, and plays the trolley sound.
        Do("CraneScript.Preparation", "CraneScript.MoveHorizontal 1", "CraneScript.MoveVertical -1", "CraneScript.MoveHinge 1");
        Assert.Equal(2.5f, Get<SliderJoint2D>("crane_trolley").motor.motorSpeed);
        Assert.Equal(-2f, Get<SliderJoint2D>("crane_rope").motor.motorSpeed);
        Assert.Equal(60f, Get<HingeJoint2D>("crane_coupler").motor.motorSpeed);
        Assert.True(Get<AudioSource>("horizontal_sound").isPlaying);

        Vector3 grip = Find("crane_grip").transform.position;
        // With the coupler turned 90 degrees, cargo one unit above the grip must be grabbed and
        // cargo one unit to its side must not.
        Find("crane_coupler").transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
        Do("move cargo_0 " + grip.x + " " + (grip.y + 1f), "move cargo_1 " + (grip.x + 1f) + " " + grip.y, "CraneScript.FixCargo");
        // Grabbing adds a FixedJoint2D bound to the coupler's Rigidbody2D and marks the cargo
        // used.
        Assert.Same(Get<Rigidbody2D>("crane_coupler"), Get<FixedJoint2D>("cargo_0").connectedBody);
        Assert.True(Get<CargoScript>("cargo_0").is_used);
        Assert.Null(Get<FixedJoint2D>("cargo_1"));
        Assert.Equal("fix_sprite", Sprite("crane_coupler"));

        // A second FixCargo releases the cargo: the joint is gone, the cargo is unused and the
        // sprite shows unfix.
        Do("CraneScript.FixCargo");
        Assert.Null(Get<FixedJoint2D>("cargo_0"));
        Assert.False(Get<CargoScript>("cargo_0").is_used);
        Assert.Equal("unfix_sprite", Sprite("crane_coupler"));
    }

    [Fact]
    public void LoaderStopsWhenControlLeavesAndIsPutAwayOnSceneChange()
    {
        Garage();
        Road();
        Do("show loader", "CameraScript.Switch");
        Assert.True(Shown("loader_control"));
        HingeJoint2D wheel = Get<HingeJoint2D>("loader_wheel_0");
        // The motor and the engine sound are set by hand so that leaving loader control can be
        // seen to stop both.
        wheel.motor = new JointMotor2D { motorSpeed = 50f };
        Get<AudioSource>("engine_sound").Play();

        Do("CameraScript.Switch");
        Assert.Equal(0f, wheel.motor.motorSpeed);
        Assert.False(Get<AudioSource>("engine_sound").isPlaying);
        // A scene change puts the loader away and returns its displaced spring to local (-1.5,
        // -0.5).
        Do("move loader_spring_0 3 4", "UnderlyingScript.Sceneload Road_1");
        Assert.False(Find("loader").activeSelf);
        Do("show loader");
        Assert.Equal(new Vector3(-1.5f, -0.5f, 0f), Find("loader_spring_0").transform.localPosition);
    }

    [Fact]
    public void CargoVehicleIsDrivenDocksOnThePlatformAndLeavesTheCamera()
    {
        Garage();
        Road();
        // Driving the cargo vehicle at 100 turns its wheel at 120 and starts its sound and smoke,
        // and its pitch reaches 1 after two seconds.
        Do("CameraScript.Switch", "CameraScript.Move 100");
        Assert.True(Get<AudioSource>("cargo_vehicle").isPlaying);
        Assert.Equal(120f, Get<HingeJoint2D>("cargo_wheel_1").motor.motorSpeed, 3);
        Assert.True(Get<ParticleSystem>("smoke_particles").isPlaying);
        Do("wait 2");
        Assert.Equal(1f, Get<AudioSource>("cargo_vehicle").pitch, 2);

        // On the platform the cargo vehicle becomes a child of the trailer, and on exit it goes
        // back under the road.
        Do("enter cargo_vehicle platform");
        Assert.Equal("trailer", Find("cargo_vehicle").transform.parent.name);
        Do("exit cargo_vehicle platform");
        Assert.Equal("road", Find("cargo_vehicle").transform.parent.name);
        // On a load area exporting type 2, entering and then leaving twice leaves slot 2 at 40.
        // load_area is switched off again before the scene changes.
        SingletonScript.load_area = true;
        SingletonScript.cargo_export = new[] { 2 };
        Do("enter cargo_vehicle platform", "exit cargo_vehicle platform", "exit cargo_vehicle platform");
        Assert.Equal(40, SingletonScript.variable_bouquet[2]);
        SingletonScript.load_area = false;

        // On the next road slot 158 reads 5. A scene change while docked keeps 5 and leaves two
        // cargo vehicles.
        Do("UnderlyingScript.Sceneload Road_1", "wait 1", "CameraScript.Switch");
        Assert.Equal(5, SingletonScript.variable_wardrobe[158]);
        Assert.True(Shown("cargo_conrtol"));
        Do("enter cargo_vehicle platform", "UnderlyingScript.Sceneload Road_2", "wait 1");
        Assert.Equal(5, SingletonScript.variable_wardrobe[158]);
        Assert.Equal(2, Engine.all_objects.Count(game_object => game_object.name == "cargo_vehicle"));
    }

    [Fact]
    public void CargoFallingOffOrLeftBehindCostsTrust()
    {
        Garage();
        Road();
        // Cargo leaving the platform moves to layer 9 and costs 4 trust. Cargo left behind at the
        // scene change takes trust down to 88.
        Do("exit cargo_0 platform");
        Assert.Equal(9, Find("cargo_0").layer);
        Assert.Equal("96", Text("trust_text"));
        Do("UnderlyingScript.Sceneload Road_1", "UnderlyingScript.Switch true");
        Assert.Equal("88", Text("trust_text"));
    }

    [Fact]
    public void OnTheLoadAreaCargoIsCountedOnAndOffAndRecountedWhenGrabbed()
    {
        Garage();
        Road();
        SingletonScript.load_area = true;
        // With type 0 exported, a repeated enter or exit counts once, taking slot 0 from 3 to 2
        // and back, and reparenting the cargo each way.
        SingletonScript.cargo_export = new[] { 1, 0 };
        SingletonScript.variable_bouquet[0] = 3;
        Do("enter cargo_0 platform", "enter cargo_0 platform");
        Assert.Equal(2, SingletonScript.variable_bouquet[0]);
        Assert.Equal("trailer", Find("cargo_0").transform.parent.name);
        Do("exit cargo_0 platform", "exit cargo_0 platform");
        Assert.Equal(3, SingletonScript.variable_bouquet[0]);
        Assert.Equal("road", Find("cargo_0").transform.parent.name);

        // Cargo counted on the platform and then grabbed by the crane is returned to the count.
        // Slot 0 reads 3, and a later enter and exit leave it there.
        Do("enter cargo_0 platform", "CraneScript.Preparation");
        Vector3 grip = Find("crane_grip").transform.position;
        Do("move cargo_0 " + grip.x + " " + grip.y, "CraneScript.FixCargo");
        Assert.Equal(3, SingletonScript.variable_bouquet[0]);
        Do("enter cargo_0 platform", "exit cargo_0 platform");
        Assert.Equal(3, SingletonScript.variable_bouquet[0]);
    }

    [Fact]
    public void RoadPublishesItsIndicesAndTheCrosswayOpensTheMap()
    {
        Garage();
        // Road 1 publishes particles_index 2, crossway_index 1, an unflipped scale and its own
        // transform as scene_transform.
        Road(1);
        Assert.Equal(2, SingletonScript.particles_index);
        Assert.Equal(1, SingletonScript.crossway_index);
        Assert.Equal(1f, Find("road").transform.localScale.x);
        Assert.Same(Find("road").transform, SingletonScript.scene_transform);

        // Cargo entering the crossway does nothing, while the trailer advances crossway_index to
        // 2, shows the map and hides the road and the switch button.
        Do("enter crossway cargo_0");
        Assert.False(Shown("map_canvas"));
        // The turned spring is put back at identity by the next scene load.
        Find("spring_rear").transform.localRotation = Quaternion.Euler(0f, 0f, 30f);
        Do("enter crossway trailer");
        Assert.Equal(2, SingletonScript.crossway_index);
        Assert.True(Shown("map_canvas"));
        Assert.False(Find("switch_button").activeSelf);
        Assert.False(Shown("road"));
        Do("UnderlyingScript.Sceneload Road_2");
        Assert.Equal(Quaternion.identity, Find("spring_rear").transform.localRotation);
    }

    [Fact]
    public void FuelIsBoughtAtTheCurrentStationOrAfterAMoveForOneCount()
    {
        Garage();
        // With the tank full, the fuel panel offers nothing to add and costs 0 $.
        Do("GarageScript.BackSwitch", "FuelPanelScript.IsPreparation 0");
        Assert.False(Shown("button_add"));
        Assert.Equal("0 $", Text("price_text"));

        Road();
        // After thirty seconds, 10 missing units cost 10 $. ChangeAmount -1 cuts the order to 6,
        // leaving fuel 236, cash 600 - 6 = 594 and 4 units to buy.
        Do("Slider.value 2", "ControlScript.Gas true", "wait 30", "ControlScript.Gas false", "enter crossway truck", "FuelPanelScript.IsPreparation 1");
        Assert.Equal("-10 $", Text("price_text"));
        Do("FuelPanelScript.ChangeAmount -1");
        Assert.Equal("-6 $", Text("price_text"));
        Do("FuelPanelScript.AddFuel");
        Assert.Equal(236, SingletonScript.variable_bouquet[130]);
        Assert.Equal(594, Cash());
        Assert.Equal("-4 $", Text("price_text"));

        // Ordering at station 3 asks for a move. Confirming moves crossway_index to 3, shows its
        // factory with count 0 and fills the last 4 units for 4 $.
        Do("FuelPanelScript.IsPreparation 3", "FuelPanelScript.AddFuel");
        Assert.True(Shown("panel_move"));
        Do("FuelPanelScript.ConfirmMove");
        Assert.Equal(3, SingletonScript.crossway_index);
        Assert.Equal("Harbour", Text("factory_text"));
        Assert.Equal("Containers", Text("cargo_text"));
        Assert.Equal("0", Text("count_text"));
        Assert.Equal(240, SingletonScript.variable_bouquet[130]);
        Assert.Equal(590, Cash());

        // With the count at 0, a further move shows a warning and the index stays 3.
        Do("Slider.value 2", "UnderlyingScript.Switch false", "ControlScript.Gas true", "wait 3", "UnderlyingScript.Switch true",
            "FuelPanelScript.IsPreparation 0", "FuelPanelScript.AddFuel", "FuelPanelScript.ConfirmMove");
        Assert.True(Shown("warning_count"));
        Assert.Equal(3, SingletonScript.crossway_index);
    }

    [Fact]
    public void ElectricVehiclesPayIndexLessEightPerUnitAndMakeNoSmoke()
    {
        Garage();
        // OwnVehicles(11) pays exactly for vehicles 1 to 11 and the 18000 pays for trailer 12, so
        // the road is reached in vehicle 11 with 600.
        OwnVehicles(11);
        SingletonScript.AddCash(18000);
        Do("GarageScript.NextSwitch", "GarageScript.Next 12", "GarageScript.ConfirmBuyTransport", "GarageScript.NextSwitch", "wait 1", "UnderlyingScript.Sceneload Road_0", "wait 1");
        Assert.Equal("battery_sprite", Sprite("icon_image"));
        Assert.DoesNotContain(Engine.all_objects, game_object => game_object.name == "smoke");

        // Electric pricing is 11 - 8 = 3 $ per unit. 10 missing units show -30 $, and buying 6
        // costs 18, leaving 582 and 4 units (-12 $).
        Do("Slider.value 2", "ControlScript.Gas true", "wait 30", "enter crossway truck", "FuelPanelScript.IsPreparation 1");
        Assert.Equal("-30 $", Text("price_text"));
        Do("FuelPanelScript.ChangeAmount -1", "FuelPanelScript.AddFuel");
        Assert.Equal("-12 $", Text("price_text"));
        Assert.Equal(582, Cash());
    }
}
