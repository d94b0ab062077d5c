/*
 * Holds the build list and one builder per scene. Register maps each scene name to a build index
 * and a builder: start, underlying, prize and garage at 0–3, then one scene per vehicle, trailer
 * and road. Each builder creates objects through Build, sets the fields its scripts read, and
 * calls Fill last. Because Fill only fills nulls, explicit wiring must come before it, and fields
 * used right after Fill are placeholders it created.
 */
using System.Linq;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The build list and a builder for each scene: the objects that the scene's scripts use, wired
/// as the editor would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The counts fix the index ranges: vehicles at 4–15, trailers at 16–30 (16 = 4 + 12), roads at
    /// 31–33 (31 = 16 + 15).
    /// </summary>
    public const int vehicle_count = 12;
    public const int trailer_count = 15;
    public const int road_count = 3;

    /// <summary>The trailer group that each vehicle pulls.</summary>
    public static readonly int[] trailer_group = { 0, 0, 0, 1, 1, 1, 2, 2, 3, 3, 4, 4 };

    /// <summary>The landscape of each road, which picks its wheel dust.</summary>
    public static readonly int[] landscape = { 0, 2, 3 };

    public static void Register()
    {
        Engine.RegisterScene("SceneStart", 0, SceneStart);
        Engine.RegisterScene("SceneUnderlying", 1, SceneUnderlying);
        Engine.RegisterScene("ScenePrize", 2, () => Add<PrizeScript>("prize", null));
        Engine.RegisterScene("SceneGarage", 3, SceneGarage);
        for (int unit_unit = 0; unit_unit < vehicle_count; unit_unit++)
        {
            // A C# for loop shares one variable across iterations. Without this copy every lambda
            // would see vehicle_count.
            int vehicle = unit_unit;
            // Vehicle 0 goes to index 4 and vehicle 11 to index 15.
            Engine.RegisterScene("Transport_" + vehicle, 4 + vehicle, () => Transport(vehicle));
        }
        for (int unit_unit = 0; unit_unit < trailer_count; unit_unit++)
        {
            int trailer = unit_unit;
            // Trailer 0 goes to index 16 and trailer 14 to index 30.
            Engine.RegisterScene("Trailer_" + trailer, 16 + trailer, () => Trailer(trailer));
        }
        for (int unit_unit = 0; unit_unit < road_count; unit_unit++)
        {
            int road = unit_unit;
            // Road 0 goes to index 31 and road 2 to index 33.
            Engine.RegisterScene("Road_" + road, 31 + road, () => Road(road));
        }
    }

    private static void SceneStart()
    {
        // No reference is kept to the manager object.
        Make("manager", null, true, typeof(UnitScript), typeof(TextManager));

        // Fill runs first so developer_logo and panel_gdpr exist. Fill creates GameObject
        // placeholders inactive, so the logo is switched on explicitly.
        StartScript start = Fill(Add<StartScript>("start", null));
        start.developer_logo.SetActive(true);
        Label("gdpr_text", start.panel_gdpr.transform, "gdpr");
    }

    private static void SceneUnderlying()
    {
        UnderlyingScript underlying = Add<UnderlyingScript>("underlying", null);
        Transform root = underlying.transform;

        Transform camera = Make("camera", root, true, typeof(Camera)).transform;
        camera.GetComponent<Camera>().orthographicSize = 5.5f;
        underlying.basis_transform = Make("basis", root, true).transform;
        underlying.loading_panel = Make("loading_panel", root, true);
        Label("loading_text", underlying.loading_panel.transform, "loading");

        // --- Map: the roads, the fuel stations, back to the road -----
        MapScript map = Fill(Add<MapScript>("map_canvas", root, false));
        underlying.map_canvas = map.gameObject;
        underlying.switch_button = Make("switch_button", map.transform, false);
        // Tagged like a Panel, so the panel-closing code treats it as one.
        FuelPanelScript fuel = Add<FuelPanelScript>("fuel_panel", map.transform, false, typeof(RectTransform));
        fuel.gameObject.tag = "tag_panel";
        fuel.map_script = map;
        // Image is a UI type, so Make adds a RectTransform, which makes this cast valid.
        fuel.add_image = (RectTransform)Make("add_image", fuel.transform, true, typeof(Image)).transform;
        // The button placeholder is created inactive and is then shown.
        Fill(fuel).button_add.SetActive(true);

        // --- Driving: gauges, gears, tow, the four control groups, the camera's drag area -----
        GameObject transport = Make("transport_canvas", root, false, typeof(RectTransform), typeof(AudioSource));
        // Filled before the next line so transmission_slider is already set when the listener is
        // attached.
        ControlScript control = Fill(transport.AddComponent<ControlScript>());
        // The new value is ignored; Transmission reads the slider itself.
        control.transmission_slider.onValueChanged += value => control.Transmission();
        CameraScript camera_script = transport.AddComponent<CameraScript>();
        camera_script.camera_transform = camera;
        camera_script.control_script = control;
        camera_script.switch_button = Add<Button>("camera_switch", transport.transform);
        // transport_control is a Fill placeholder, created inactive, then shown.
        Fill(camera_script).transport_control.SetActive(true);
        Make("drag_area", transport.transform, true, typeof(RectTransform), typeof(DifferenceScript));
        underlying.look_button = Make("look_button", transport.transform, false);

        // --- Common: scoreboard, store, garage panel, warnings, sound and music -----
        Transform common = Make("common_canvas", root, true, typeof(RectTransform)).transform;
        Fill(Add<ScoreboardScript>("scoreboard", common));
        StoreScript store = Add<StoreScript>("store_panel", common, false, typeof(RectTransform));
        store.gameObject.tag = "tag_panel";
        // Filled before full_square is switched on, since that field is a placeholder.
        Fill(store).full_square.SetActive(true);
        underlying.store_panel = store.gameObject;
        underlying.garage_panel = Panel("garage_panel", common);
        // Each warning starts hidden and carries a label keyed by its own name.
        underlying.warning_cash = Warning("warning_cash", common);
        underlying.warning_count = Warning("warning_count", common);
        underlying.warning_connect = Warning("warning_connect", common);
        underlying.economy_go = Make("economy", common, false);

        MusicScript music = Add<MusicScript>("music", root, false, typeof(AudioSource));
        underlying.music_go = music.gameObject;
        underlying.music_script = music;

        GuideScript guide = Add<GuideScript>("guide", root);
        // The guide panel starts hidden, with its text as a child.
        guide.guide_panel = Make("guide_panel", guide.transform, false);
        guide.guide_text = Add<Text>("guide_text", guide.guide_panel.transform);

        // --- Helpers on the road: tow, crane, loader -----
        TowScript tow = Add<TowScript>("tow", root, false);
        // Two wheel joints and two spring transforms, named tow_wheel_0 and tow_wheel_1, and so
        // on.
        tow.wheel_joint = Many<HingeJoint2D>("tow_wheel", 2, tow.transform);
        tow.spring_transform = Many<Transform>("tow_spring", 2, tow.transform);
        tow.coupler_transform = Make("tow_hook", tow.transform, true).transform;
        tow.coupler_transform.localPosition = new Vector3(-4f, 0.5f, 0f);
        underlying.tow_script = Fill(tow);

        CraneScript crane = Add<CraneScript>("crane", root, false);
        crane.transform.localPosition = new Vector3(12f, 0f, 0f);
        // Trolley, rope and coupler form a chain, each one a child of the one before.
        crane.horizontal_slider = Add<SliderJoint2D>("crane_trolley", crane.transform);
        crane.vertical_slider = Add<SliderJoint2D>("crane_rope", crane.horizontal_slider.transform);
        crane.coupler_hinge = Add<HingeJoint2D>("crane_coupler", crane.vertical_slider.transform, true, typeof(Rigidbody2D), typeof(SpriteRenderer));
        crane.coupler_rb = crane.coupler_hinge.GetComponent<Rigidbody2D>();
        crane.coupler_renderer = crane.coupler_hinge.GetComponent<SpriteRenderer>();
        crane.collider_transform = Make("crane_grip", crane.coupler_hinge.transform, true).transform;
        // The grip sits one unit below the coupler.
        crane.collider_transform.localPosition = new Vector3(0f, -1f, 0f);
        underlying.crane_script = Fill(crane);

        LoaderScript loader = Add<LoaderScript>("loader", root, false);
        loader.wheel_joint = Many<HingeJoint2D>("loader_wheel", 2, loader.transform);
        SpringOtherScript[] loader_spring = Many<SpringOtherScript>("loader_spring", 2, loader.transform);
        // The two springs sit symmetrically at x = ±1.5, half a unit down.
        loader_spring[0].transform.localPosition = new Vector3(-1.5f, -0.5f, 0f);
        loader_spring[1].transform.localPosition = new Vector3(1.5f, -0.5f, 0f);
        underlying.loader_script = Fill(loader);

        // Its Awake sets IntercessorScript.Instance and starts purchase setup.
        Add<IntercessorScript>("intercessor", root);

        underlying.transport_canvas = transport;
        underlying.common_canvas = common.gameObject;
        underlying.camera_script = camera_script;
        underlying.control_script = control;
        // Placeholders go under the common canvas, not under underlying. This runs last so every
        // field assigned above is kept.
        Fill(underlying, common);
    }

    private static GameObject Warning(string key, Transform parent)
    {
        GameObject warning = Make(key, parent, false, typeof(WarningScript));
        // "warning_cash" gets a child "warning_cash_text" localized with key "warning_cash".
        Label(key + "_text", warning.transform, key);
        return warning;
    }

    private static void SceneGarage()
    {
        GarageScript garage = Add<GarageScript>("garage", null);
        Transform root = garage.transform;

        garage.transport_set = Make("transport_set", root, true);
        // Vehicles start shown and trailers hidden.
        garage.trailer_set = Make("trailer_set", root, false);
        garage.upgrade_script = Enumerable.Range(0, vehicle_count).Select(vehicle =>
        {
            // One UpgradeScript per vehicle.
            UpgradeScript upgrade = Add<UpgradeScript>("vehicle_" + vehicle, garage.transport_set.transform);
            // Spaced 20 units apart, so vehicle 3 sits at x 60.
            upgrade.transform.localPosition = new Vector3(20f * vehicle, 0f, 0f);
            upgrade.target_num = vehicle;
            // From the trailer group table, vehicle 5 gets group 1.
            upgrade.trailer_index = trailer_group[vehicle];
            upgrade.upgrade_0 = Make("body_" + vehicle, upgrade.transform, true);
            // The base body starts shown and the upgraded body hidden.
            upgrade.upgrade_1 = Make("body_upgraded_" + vehicle, upgrade.transform, false);
            upgrade.spiring_transform = Many<Transform>("spring_" + vehicle, 2, upgrade.transform);
            upgrade.suspension_difference = 0.2f;
            upgrade.wheel_renderer = Many<SpriteRenderer>("wheel_" + vehicle, 2, upgrade.transform);
            upgrade.wheel_0 = Sprites("wheel", 2);
            upgrade.wheel_1 = Sprites("wheel_big", 2);
            upgrade.part_renderer = Many<SpriteRenderer>("paint_" + vehicle, 1, upgrade.transform);
            upgrade.color_0 = Sprites("paint", 1);
            upgrade.color_1 = Sprites("paint_new", 1);
            for (int unit_unit = 0; unit_unit < 2; unit_unit++)
            {
                // Renderers start with the unupgraded wheel and paint sprites. Report prints a
                // SpriteRenderer only when it changes, so these starting sprites are silent.
                upgrade.wheel_renderer[unit_unit].sprite = upgrade.wheel_0[unit_unit];
            }
            upgrade.part_renderer[0].sprite = upgrade.color_0[0];
            return upgrade;
        }).ToArray();
        for (int trailer = 0; trailer < trailer_count; trailer++)
        {
            Make("trailer_" + trailer, garage.trailer_set.transform, true).transform.localPosition = new Vector3(20f * trailer, 0f, 0f);
        }
        garage.category_sprite = Sprites("category", 3);

        garage.specific_panel = Make("specific_panel", root, false);
        garage.fuel_text = Add<Text>("fuel_text", garage.specific_panel.transform);
        garage.fuel_image = Add<Image>("fuel_image", garage.specific_panel.transform);

        garage.target_confirm_panel = Panel("target_confirm_panel", root);
        garage.target_confirm_price = Add<Text>("target_confirm_price", garage.target_confirm_panel.transform);

        garage.driver_panel = Panel("driver_panel", root);
        garage.driver_select = Many<Image>("driver_select", 6, garage.driver_panel.transform);
        // Five price objects numbered 1 to 5, beside six select images numbered 0 to 5.
        garage.driver_price = Enumerable.Range(1, 5).Select(driver => Make("driver_price_" + driver, garage.driver_panel.transform, true)).ToArray();
        garage.driver_confirm_panel = Make("driver_confirm_panel", garage.driver_panel.transform, false);

        garage.upgrade_panel = Panel("upgrade_panel", root);
        garage.upgrade_select = Many<Image>("upgrade_select", 8, garage.upgrade_panel.transform);
        garage.upgrade_price = Many<Text>("upgrade_price", 8, garage.upgrade_panel.transform);
        garage.upgrade_confirm_panel = Make("upgrade_confirm_panel", garage.upgrade_panel.transform, false);
        garage.upgrade_confirm_price = Add<Text>("upgrade_confirm_price", garage.upgrade_confirm_panel.transform);

        // Fill comes after the explicit fields. target_price and category_image are placeholders
        // it creates, which are then hidden.
        Fill(garage);
        garage.target_price.gameObject.SetActive(false);
        garage.category_image.gameObject.SetActive(false);
    }

    private static void Transport(int vehicle)
    {
        PreparationTransport preparation = Add<PreparationTransport>("preparation", null);

        // The truck starts inactive.
        TransportScript transport = Add<TransportScript>("truck", null, false, typeof(Rigidbody2D), typeof(AudioSource), typeof(Collider2D));
        Transform truck = transport.transform;
        transport.inital_position = 1f;
        // The stats grow with the index: vehicle 0 has power 1000, speed 300 and camera size 6;
        // vehicle 11 has 3200, 520 and 8.2.
        transport.motor_power = 1000f + 200f * vehicle;
        transport.motor_speed = 300f + 20f * vehicle;
        transport.camera_size = 6f + 0.2f * vehicle;
        transport.trailer_index = trailer_group[vehicle];
        transport.tow_coupler = Make("tow_coupler", truck, true).transform;
        // The tow coupler is 3 units forward; the trailer coupler 2.5 units back.
        transport.tow_coupler.localPosition = new Vector3(3f, 0.5f, 0f);
        transport.coupler_trailer = Make("trailer_coupler", truck, true).transform;
        transport.coupler_trailer.localPosition = new Vector3(-2.5f, 0.3f, 0f);
        // --- Vehicles 10 and up are electric: no smoke -----
        if (vehicle < 10)
        {
            // Only vehicles 0 to 9 get a smoke child.
            transport.smoke_particles = Add<ParticleSystem>("smoke", truck);
        }

        // Front wheel at x 2 and rear wheel at x -2, both 1 unit down.
        WheelScript[] wheels = { Wheel("wheel_front", truck, 2f, true), Wheel("wheel_rear", truck, -2f, false) };
        foreach (string spring in new[] { "spring_front", "spring_rear" })
        {
            Add<SpringScript>(spring, truck).difference_value = 0.1f;
        }

        preparation.transport_transform = truck;
        preparation.transport_script = transport;
        // Order is front then rear, matching the wheels array.
        preparation.wheel_renderer = wheels.Select(wheel => wheel.GetComponent<SpriteRenderer>()).ToArray();
        preparation.wheel_sprite = Sprites("wheel_big", 2);
        preparation.frame_renderer = Many<SpriteRenderer>("frame", 1, truck);
        preparation.frame_sprite = Sprites("paint_new", 1);
        preparation.driver_renderer = Many<SpriteRenderer>("driver", 1, truck);
        preparation.driver_sprite_1 = Sprites("driver_1", 1);
        preparation.driver_sprite_2 = Sprites("driver_2", 1);
        preparation.driver_sprite_3 = Sprites("driver_3", 1);
        preparation.driver_sprite_4 = Sprites("driver_4", 1);
        preparation.driver_sprite_5 = Sprites("driver_5", 1);
        preparation.upgrade_1 = Make("body", truck, true);
        // Here both bodies start active.
        preparation.upgrade_2 = Make("body_upgraded", truck, true);
        preparation.part_transform = new[] { Make("exhaust", truck, true).transform };
        preparation.new_position = new[] { new Vector3(0.5f, 1.2f, 0f) };
        // Only the preparation is filled; the truck's own fields stay as set above.
        Fill(preparation);
    }

    private static WheelScript Wheel(string name, Transform truck, float x, bool front)
    {
        WheelScript wheel = Add<WheelScript>(name, truck, true, typeof(Rigidbody2D), typeof(HingeJoint2D), typeof(CircleCollider2D), typeof(SpriteRenderer));
        wheel.transform.localPosition = new Vector3(x, -1f, 0f);
        wheel.front_front = front;
        return wheel;
    }

    private static void Trailer(int trailer)
    {
        PreparationTrailer preparation = Add<PreparationTrailer>("preparation", null);

        TrailerScript trailer_script = Add<TrailerScript>("trailer", null, false, typeof(Rigidbody2D), typeof(AudioSource), typeof(HingeJoint2D), typeof(Collider2D));
        Transform body = trailer_script.transform;
        // trailer / 3 is integer division before the add: trailers 0–2 give 1, 3–5 give 2, and 14
        // gives 5.
        trailer_script.camera_difference = 1f + trailer / 3;
        trailer_script.cap_ratio = 30f;
        // The cap carries a hinge, a fixed joint and a rigidbody on one child.
        trailer_script.cap_hinge = Add<HingeJoint2D>("cap", body, true, typeof(FixedJoint2D), typeof(Rigidbody2D));
        trailer_script.cap_fixed = trailer_script.cap_hinge.GetComponent<FixedJoint2D>();
        trailer_script.cap_transform = trailer_script.cap_hinge.transform;
        Add<Collider2D>("platform", body).gameObject.tag = "tag_platform";
        // --- Category 0 is covered and can be looked into -----
        if (trailer % 3 == 0)
        {
            // Only trailers 0, 3, 6, 9 and 12 get these objects: covered shown, uncovered hidden.
            trailer_script.covered_go = Make("covered", body, true);
            trailer_script.uncovered_go = Make("uncovered", body, false);
        }

        preparation.trailer_transform = body;
        preparation.trailer_script = trailer_script;
    }

    private static void Road(int road)
    {
        RoadScript road_script = Add<RoadScript>("road", null);
        Transform root = road_script.transform;
        // Road 1 takes landscape 2.
        road_script.landscape_index = landscape[road];
        road_script.crossway_index = road;

        Make("landscape", root, true, typeof(SpriteRenderer));
        Make("ground", root, true, typeof(Collider2D));
        CrosswayScript crossway = Add<CrosswayScript>("crossway", root, true, typeof(Collider2D));
        // The crossway at the far end carries the next road's index.
        crossway.crossway_index = road + 1;
        crossway.transform.localPosition = new Vector3(120f, 0f, 0f);

        ParticlesScript particles = Add<ParticlesScript>("particles", root);
        particles.particles_system = Many<ParticleSystem>("dust", 4, particles.transform);
        // Transforms in the same order as the dust systems.
        particles.particles_transform = particles.particles_system.Select(dust => dust.transform).ToArray();

        for (int cargo = 0; cargo < 2; cargo++)
        {
            CargoScript cargo_script = Add<CargoScript>("cargo_" + cargo, root, true, typeof(Rigidbody2D), typeof(Collider2D));
            // The cargos sit at x 30 and 33.
            cargo_script.transform.localPosition = new Vector3(30f + 3f * cargo, 1f, 0f);
            cargo_script.cargo_index = cargo;
            // Worth rises with the road: road 2 gives 4.
            cargo_script.worth_value = 2 + road;
        }

        CargoTransportScript vehicle = Add<CargoTransportScript>("cargo_vehicle", root, true, typeof(Rigidbody2D), typeof(AudioSource), typeof(Collider2D));
        vehicle.transform.localPosition = new Vector3(40f, 1f, 0f);
        // The cargo vehicle takes index 2, following the two cargos 0 and 1.
        vehicle.cargo_index = 2;
        vehicle.worth_value = 5;
        vehicle.speed_ratio = new[] { 1f, 1.2f };
        vehicle.wheel_joint = Many<HingeJoint2D>("cargo_wheel", 2, vehicle.transform);
        vehicle.spring_transform = Many<Transform>("cargo_spring", 2, vehicle.transform);
        Fill(vehicle);
    }
}
