/*
 * Registers five level-building methods with Engine, and each method builds its level entirely
 * from GameObjects and components made in code. Small helpers wrap object creation, sprites,
 * colliders, text, cameras and HUD buttons. Each level is ordered so that a prefab or component
 * exists before anything is handed a reference to it. Garden is the largest: managers, cameras,
 * terrain, prefabs, starting agents and plants, objectives, training panels, menus, achievements
 * and decorations. Classifier sets up a board, draggable data points and a point maker.
 */
using UnityEngine;

/// <summary>
/// The levels, built in code in build order (scenes are not written). Art and sound are blank
/// placeholders: sprites with named animations and frame counts, clips with a name and a length.
/// The main camera looks down on the x-z ground at 45 degrees from behind; the HUD camera looks
/// along +z at the HUD area around (1000, 0, 0), where one unit is 60 screen pixels. The HUD's
/// buttons and training panels are on the HUD layer, which keeps clicks from the world; a panel's
/// grid, action buttons and icons lie in front of it on the default layer, where the icons look.
/// </summary>
public static class Levels
{
    public static void Register()
    {
        // These names are the strings later given to GoToSceneTimer.levelName and
        // GotoLevelBtn.levelName ("MainMenu", "Garden", "Credits"), so renaming a level here means
        // changing those strings too.
        Engine.RegisterLevel("Splash", Splash);
        Engine.RegisterLevel("MainMenu", MainMenu);
        Engine.RegisterLevel("Garden", Garden);
        Engine.RegisterLevel("Credits", Credits);
        Engine.RegisterLevel("Classifier", ClassifierLevel);
    }

    // ---- helpers ----
    static GameObject Make(string name, GameObject parent, float x, float y, float z)
    {
        GameObject g = new GameObject(name);
        // The parent is set before the position, and transform.position is a world position, so x,
        // y and z are world coordinates whatever the parent is. This is why children below repeat
        // their parent's x and z.
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    static TextureAnim Anim(string name, int frames, bool loop)
    {
        return new TextureAnim(name, frames, loop);
    }

    static PackedSprite Sprite(GameObject g, params TextureAnim[] anims)
    {
        PackedSprite sprite = g.AddComponent<PackedSprite>();
        sprite.textureAnimations = anims;
        return sprite;
    }

    static BoxCollider Box(GameObject g, float x, float y, float z)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        return box;
    }

    static SpriteText Text(GameObject g, string text)
    {
        SpriteText spriteText = g.AddComponent<SpriteText>();
        spriteText.Text = text;
        return spriteText;
    }

    static Camera MakeCamera(string name, string tag, float x, float y, float z, Quaternion rotation, float size)
    {
        GameObject g = Make(name, null, x, y, z);
        g.tag = tag;
        g.transform.rotation = rotation;
        Camera camera = g.AddComponent<Camera>();
        camera.orthographicSize = size;
        return camera;
    }

    static GameObject Button<T>(string name, GameObject parent, float x, float y) where T : MonoBehaviour
    {
        // Buttons are always placed at world z 0. Callers that want another layer, such as the
        // training action buttons, reset it after this returns.
        GameObject g = Make(name, parent, x, y, 0);
        g.layer = LayerMask.NameToLayer("HUD");
        g.AddComponent<UIButton>();
        g.AddComponent<T>();
        // The 0.8 by 0.8 box gives every button made here the same clickable area.
        Box(g, 0.8f, 0.8f, 0.2f);
        return g;
    }

    static GameObject Prefab(GameObject root)
    {
        // Returns the root it was given so that building and marking can be chained in one
        // expression.
        Engine.MarkPrefab(root);
        return root;
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip(name, length);
    }

    // ---- 0: Splash ----
    static void Splash()
    {
        MakeCamera("Main Camera", "MainCamera", 0, 0, -10, Quaternion.identity, 5);
        GameObject logo = Make("Logo", null, 0, 0, 0);
        Sprite(logo, Anim("IDLE", 1, true));
        logo.AddComponent<SplashScreenFading>();
        Make("Piracy Check", null, 0, 0, 0).AddComponent<PiracyCheck>();
        // "MainMenu" must match the name registered in Register for the timer's target to be
        // found.
        Make("Scene Timer", null, 0, 0, 0).AddComponent<GoToSceneTimer>().levelName = "MainMenu";
    }

    // ---- 1: MainMenu ----
    static void MainMenu()
    {
        MakeCamera("Main Camera", "MainCamera", 0, 0, -10, Quaternion.identity, 5).gameObject.AddComponent<CameraFade>();
        Text(Make("Title", null, 0, 3, 0), "Garden");
        // Both menu buttons come from the same helper and differ only in position and in the level
        // name they carry.
        Button<GotoLevelBtn>("Play Button", null, 0, 0).GetComponent<GotoLevelBtn>().levelName = "Garden";
        Button<GotoLevelBtn>("Credits Button", null, 0, -2).GetComponent<GotoLevelBtn>().levelName = "Credits";
    }

    // ---- 2: Garden ----
    static GameObject ThoughtBubblePrefab()
    {
        GameObject bubble = Make("Thought Bubble", null, 0, 0, 0);
        Sprite(bubble, Anim("IDLE", 1, true));
        bubble.AddComponent<ThoughtBubble>();
        // The timer, its number and the content sprite are all children at the bubble's own
        // position. The content's WATER_AGENT, PLANTER_AGENT and LIGHT_AGENT names recur on the
        // pointer sprite and the action point icon.
        Sprite(Make("ThoughtBubbleTimer", bubble, 0, 0, 0), Anim("TIMER", 12, false));
        Text(Make("ThoughtBubbleTimerNumber", bubble, 0, 0, 0), "");
        Sprite(Make("ThoughtBubbleContent", bubble, 0, 0, 0),
               Anim("WATER_AGENT", 2, false), Anim("PLANTER_AGENT", 3, false), Anim("LIGHT_AGENT", 3, false));
        // The bubble is marked only after all its children exist, so they are part of the prefab.
        return Prefab(bubble);
    }

    static GameObject AgentBody(string name, float x, float z)
    {
        GameObject agent = Make(name, null, x, 0, z);
        agent.AddComponent<Rigidbody>();
        // Every agent shares this body: a Rigidbody and a 2-unit box centred at y 0.
        Box(agent, 2, 2, 2);
        return agent;
    }

    static WaterAgent MakeWaterAgent(string name, float x, float z, GameObject bubble)
    {
        GameObject agent = AgentBody(name, x, z);
        // The LineRenderer starts disabled.
        agent.AddComponent<LineRenderer>().enabled = false;
        GameObject sprites = Make("Sprites", agent, x, 0, z);
        // Front and Back receive identical animation sets.
        foreach (string side in new[] { "Front", "Back" })
            Sprite(Make(side, sprites, x, 0, z), Anim("IDLE", 4, true), Anim("WALK", 4, true),
                   Anim("WATER_PLANT", 8, false), Anim("REFILL_WATER", 8, false));
        Sprite(Make("WaterLevel", sprites, x, 0, z), Anim("LEVEL0", 1, false), Anim("LEVEL1", 1, false),
               Anim("LEVEL2", 1, false), Anim("LEVEL3", 1, false), Anim("LEVEL4", 1, false));
        WaterAgent water = agent.AddComponent<WaterAgent>();
        water.MovementSpeed = 5;
        water.thoughtBubblePrefab = bubble;
        water.upperBoundDistance = 20;
        // The water agent starts full, with current equal to maximum at 40.
        water.waterLevel = new WaterAgent.WaterEnergy { current = 40, maximum = 40, AmountUsedForPlant = 10 };
        // The order of this list, WATER_PLANT then SWITCH_PLANT, is the same as ActionNames[0],
        // whose indices become the training buttons' actionType.
        water.actionsAvailable = new[] {
            new WaterAgent.ActionAvailability { action = WaterAgent.Actions.WATER_PLANT, isAvailable = true },
            new WaterAgent.ActionAvailability { action = WaterAgent.Actions.SWITCH_PLANT, isAvailable = true } };
        water.WateringPlantSound = Clip("Watering", 0.5f);
        water.RefillSound = Clip("Refill", 0.5f);
        water.thoughtBubbleSound = Clip("Bubble", 0.2f);
        return water;
    }

    static PlanterAgent MakePlanterAgent(string name, float x, float z, GameObject bubble, GameObject plant, GameObject puddle)
    {
        GameObject agent = AgentBody(name, x, z);
        Sprite(Make("Sprite", agent, x, 0, z), Anim("IDLE", 4, true), Anim("WALK", 4, true),
               Anim("DIG", 8, false), Anim("PLANT_SEED", 8, false));
        PlanterAgent planter = agent.AddComponent<PlanterAgent>();
        planter.MovementSpeed = 5;
        planter.thoughtBubblePrefab = bubble;
        // The plant and puddle prefabs must already be built, which is why Garden makes them
        // before the planter prefab.
        planter.plantPrefab = plant;
        planter.waterPuddlePrefab = puddle;
        planter.upperBoundDistance = 20;
        planter.wanderingTimeAfterAction = 3;
        // Listed in the same order as ActionNames[1]: WANDER, PLANT, DIG.
        planter.actionsAvailable = new[] {
            new PlanterAgent.ActionAvailability { action = PlanterAgent.Actions.WANDER, isAvailable = true },
            new PlanterAgent.ActionAvailability { action = PlanterAgent.Actions.PLANT, isAvailable = true },
            new PlanterAgent.ActionAvailability { action = PlanterAgent.Actions.DIG, isAvailable = true } };
        planter.DiggingSound = Clip("Digging", 0.5f);
        planter.PlantingSound = Clip("Planting", 0.5f);
        return planter;
    }

    static LightAgent MakeLightAgent(string name, float x, float z, GameObject bubble)
    {
        GameObject agent = AgentBody(name, x, z);
        agent.AddComponent<LineRenderer>().enabled = false;
        Sprite(Make("Sprite", agent, x, 0, z), Anim("IDLE", 4, true), Anim("WALK", 4, true),
               Anim("LIGHT_PLANT", 8, false), Anim("SPARK_PLANT", 8, false));
        LightAgent light = agent.AddComponent<LightAgent>();
        light.MovementSpeed = 5;
        light.thoughtBubblePrefab = bubble;
        // Unlike the water and planter agents, upperBoundDistance is not set here, so it keeps
        // whatever default LightAgent gives it.
        light.energyUsedForPlant = 25;
        // Listed in the same order as ActionNames[2]: LIGHT_PLANT, SPARK, SWITCH_PLANT.
        light.actionsAvailable = new[] {
            new LightAgent.ActionAvailability { action = LightAgent.Actions.LIGHT_PLANT, isAvailable = true },
            new LightAgent.ActionAvailability { action = LightAgent.Actions.SPARK, isAvailable = true },
            new LightAgent.ActionAvailability { action = LightAgent.Actions.SWITCH_PLANT, isAvailable = true } };
        light.lightingPlantSound = Clip("Lighting", 0.5f);
        light.agentSparkSound = Clip("Spark", 0.5f);
        return light;
    }

    static LightPlant MakePlant(string name, float x, float z, float water, float light)
    {
        GameObject g = Make(name, null, x, 0, z);
        Box(g, 2, 1, 2);
        Sprite(Make("FlowerSprite", g, x, 0, z), Anim("IDLE", 4, true), Anim("DIE", 6, false));
        Sprite(Make("StemSprite", g, x, 0, z), Anim("IDLE", 4, true), Anim("DIE", 6, false));
        Sprite(Make("LightEnergyAuraSprite", g, x, 0, z), Anim("IDLE", 1, true));
        GameObject highlight = Make("HighlightCircle", g, x, 0, z);
        Sprite(highlight, Anim("IDLE", 1, true));
        // A zero scale keeps the highlight from being drawn until something scales it up.
        highlight.transform.localScale = Vector3.zero;
        GameObject particles = Make("Particles", g, x, 0, z);
        particles.AddComponent<ParticleEmitter>();
        particles.AddComponent<ParticleAnimator>();
        LightPlant plant = g.AddComponent<LightPlant>();
        // Both energies cap at 100, and only the starting amounts come from the arguments.
        plant.waterLevel = new AGameEntity.Energy { current = water, maximum = 100 };
        plant.lightEnergy = new AGameEntity.Energy { current = light, maximum = 100 };
        plant.timeBeforePlantWitherFromNotWatering = 30;
        plant.timePlantDieAfterWitherState = 10;
        // An empty array is set rather than leaving the field unassigned.
        plant.sparkSounds = new AudioClip[0];
        return plant;
    }

    static WaterPuddle MakePuddle(string name, float x, float z)
    {
        GameObject g = Make(name, null, x, 0, z);
        // The collider is 4.2 units square and only 0.2 high, a flat pad around the puddle's
        // centre.
        Box(g, 4.2f, 0.2f, 4.2f);
        Sprite(Make("Sprite", g, x, 0, z), Anim("CREATE", 5, false), Anim("IDLE", 4, true));
        WaterPuddle puddle = g.AddComponent<WaterPuddle>();
        puddle.waterPuddleRadius = 3;
        return puddle;
    }

    static GameObject Overlay(string name, string text)
    {
        GameObject g = Make(name, null, 0, 0, 0);
        Sprite(g, Anim("IDLE", 1, true));
        Text(g, text);
        return g;
    }

    static readonly string[] AgentNames = { "Water", "Planter", "Light" };
    /// <summary>
    /// Row i pairs with AgentNames[i] and with AgentType value i. Each row lists that agent's
    /// actions in the order of its actionsAvailable array.
    /// </summary>
    static readonly string[][] ActionNames = {
        new[] { "WATER_PLANT", "SWITCH_PLANT" }, new[] { "WANDER", "PLANT", "DIG" }, new[] { "LIGHT_PLANT", "SPARK", "SWITCH_PLANT" } };

    static void Garden()
    {
        // Managers first: their Awake runs before everyone else's.
        GameObject managersObject = Make("Managers", null, 1000, 0, -10);
        // These three managers are added explicitly.
        managersObject.AddComponent<Managers>();
        managersObject.AddComponent<ObjectivesManager>();
        InterfaceManager ui = managersObject.AddComponent<InterfaceManager>();
        // GameManager, AudioManager, GameEntityManager and AchievementManager are fetched, not
        // added. This relies on them being on the object after the three AddComponent calls;
        // otherwise GetComponent returns null and the field assignments below throw.
        GameManager game = managersObject.GetComponent<GameManager>();
        AudioManager audio = managersObject.GetComponent<AudioManager>();
        GameEntityManager entities = managersObject.GetComponent<GameEntityManager>();
        AchievementManager achievements = managersObject.GetComponent<AchievementManager>();
        audio.backgroundMusic = new[] { Clip("Garden Theme", 120), Clip("Garden Theme 2", 90) };

        // Cameras, ground and an obstacle.
        MakeCamera("Main Camera", "MainCamera", 0, 30, -30, Quaternion.Euler(45, 0, 0), 15).gameObject.AddComponent<OrthographicCamera>();
        // The HUD camera sits at the same point as the Managers object, (1000, 0, -10), far from
        // the garden so the two views do not overlap.
        MakeCamera("HUD Camera", "Untagged", 1000, 0, -10, Quaternion.identity, 5);
        GameObject terrain = Make("Terrain", null, 0, -0.5f, 0);
        terrain.tag = "terrain";
        // The box is centred at y -0.5 with height 1, so its top is the y 0 plane the agents and
        // plants stand on. It spans x -40..40 and z -30..30.
        Box(terrain, 80, 1, 60);
        terrain.AddComponent<Renderer>();
        GameObject rock = Make("Rock", null, 10, 0, -4);
        rock.tag = "obstacle";
        Box(rock, 4, 4, 4);
        Sprite(rock, Anim("IDLE", 1, true));

        // Prefabs.
        GameObject bubble = ThoughtBubblePrefab();
        // The plant prefab starts with 30 water and 0 light.
        GameObject plantPrefab = Prefab(MakePlant("Light Plant", 0, 0, 30, 0).gameObject);
        GameObject puddlePrefab = Prefab(MakePuddle("Water Puddle", 0, 0).gameObject);
        entities.waterAgentPrefab = Prefab(MakeWaterAgent("Water Agent", 0, 0, bubble).gameObject);
        entities.planterAgentPrefab = Prefab(MakePlanterAgent("Planter Agent", 0, 0, bubble, plantPrefab, puddlePrefab).gameObject);
        entities.lightAgentPrefab = Prefab(MakeLightAgent("Light Agent", 0, 0, bubble).gameObject);
        // The chained assignment caps each agent type at 3.
        entities.maxNumberOfWaterAgents = entities.maxNumberOfPlanterAgents = entities.maxNumberOfLightAgents = 3;
        game.pauseGamePrefab = Prefab(Overlay("Pause Overlay", "PAUSED"));
        GameObject win = Overlay("Win Overlay", "YOU WIN");
        // The button is added before Prefab is called, so it belongs to the win overlay prefab,
        // one unit below its centre.
        Button<NextLevelBtn>("Next Level Button", win, 0, -1);
        game.winGamePrefab = Prefab(win);
        GameObject lose = Overlay("Lose Overlay", "YOU LOSE");
        Button<RestartButton>("Try Again Button", lose, 0, -1);
        game.loseGamePrefab = Prefab(lose);
        game.winGameAudioClip = Clip("Win", 3);
        game.loseGameAudioClip = Clip("Lose", 3);
        GameObject pointer = Make("Pointer Indicator", null, 0, 0, 0);
        Sprite(Make("Pointer Sprite", pointer, 0, 0, 0), Anim("NO_ACTION", 1, true), Anim("MOVE_TO_POSITION", 1, true),
               Anim("WATER_AGENT", 1, true), Anim("PLANTER_AGENT", 1, true), Anim("LIGHT_AGENT", 1, true));
        ui.moveToPositionIndicatorPrefab = Prefab(pointer);
        ui.agentClickedSound = Clip("Click", 0.2f);
        ui.agentSetToMoveSound = Clip("Move", 0.2f);
        GameObject icon = Make("ActionPoint", null, 0, 0, 0);
        Box(icon, 0.5f, 0.5f, 0.2f);
        // The ActionPoint component is kept so that each TrainingActionButton built in the panel
        // loop can be given it.
        ActionPoint actionPoint = icon.AddComponent<ActionPoint>();
        Sprite(Make("Icon", icon, 0, 0, 0), Anim("WATER_AGENT", 2, false), Anim("PLANTER_AGENT", 3, false), Anim("LIGHT_AGENT", 3, false));
        Prefab(icon);

        // The garden: one agent of each kind, three plants and a puddle.
        MakeWaterAgent("Water Agent", -12, 0, bubble);
        MakePlanterAgent("Planter Agent", -6, -9, bubble, plantPrefab, puddlePrefab);
        MakeLightAgent("Light Agent", 12, 10, bubble);
        // Three plants are placed on the z 6 row at x 0, 5 and 10 with water 30, 50 and 70. The
        // win objective's requirement of 3 equals this count.
        MakePlant("Plant 1", 0, 6, 30, 50);
        MakePlant("Plant 2", 5, 6, 50, 50);
        MakePlant("Plant 3", 10, 6, 70, 50);
        MakePuddle("Puddle", -10, 6);

        // Objectives.
        GameObject objectives = Make("Objectives", null, 0, 0, 0);
        MoreThanXPlantFullyGrownObjective winObjective = objectives.AddComponent<MoreThanXPlantFullyGrownObjective>();
        winObjective.objectiveType = AObjective.ObjectiveType.WIN;
        winObjective.numberOfPlantsRequired = 3;
        winObjective.objectiveDescription = "Grow 3 plants to full water";
        NoMorePlantObjective loseObjective = objectives.AddComponent<NoMorePlantObjective>();
        loseObjective.objectiveType = AObjective.ObjectiveType.LOSS;
        loseObjective.objectiveDescription = "Every plant dies";
        GameObject objectivesHud = Make("Objectives HUD", null, 1000, 1, 0);
        Text(objectivesHud, "");
        objectivesHud.AddComponent<ObjectivesHUD>();
        // The close button is a child of the HUD it closes and targets that same HUD's transform.
        Button<CloseObjectivesHUDBtn>("Close Objectives Button", objectivesHud, 1002, 2).GetComponent<CloseObjectivesHUDBtn>().targetToClose = objectivesHud.transform;

        // The HUD: training panels, one per agent type in AgentType order.
        GameObject panels = Make("Training Panel Manager", null, 1000, 0, 0);
        panels.AddComponent<UIPanelManager>();
        for (int type = 0; type < 3; type++)
        {
            // The loop counter doubles as the AgentType value and as the index into AgentNames and
            // ActionNames, so the three must stay in step.
            GameEntityManager.AgentType agentType = (GameEntityManager.AgentType)type;
            string agentName = AgentNames[type];
            GameObject panel = Make(agentName + " Agent Training Panel", panels, 1004, -2.85f, 1);
            panel.layer = LayerMask.NameToLayer("HUD");
            Box(panel, 5, 3.5f, 0.2f);
            panel.AddComponent<UIPanelBase>();
            GameObject visualiserObject = Make(agentName + " Agent Visualiser", panel, 1004.5f, -3, 0);
            // Scaling the 1-unit box by 3 gives a 3 by 3 area centred at (1004.5, -3).
            visualiserObject.transform.localScale = new Vector3(3, 3, 1);
            Box(visualiserObject, 1, 1, 0.2f);
            visualiserObject.AddComponent<Renderer>();
            TrainingGridVisualiser visualiser = visualiserObject.AddComponent<TrainingGridVisualiser>();
            visualiser.agentType = agentType;
            visualiser.textureSizeX = visualiser.textureSizeY = 64;
            // (1003, -4.5) is the visualiser's centre minus 1.5 on both axes, which is its
            // bottom-left corner. The origin and the marker inherit the visualiser's scale of 3.
            GameObject origin = Make(agentName + " Grid Origin", visualiserObject, 1003, -4.5f, 0);
            origin.transform.localScale = Vector3.one;
            GameObject marker = Make(agentName + " Agent Marker", origin, 1003, -4.5f, 0);
            Sprite(marker, Anim("IDLE", 1, true));
            visualiser.agentCurrentValuesIndicator = marker;
            for (int action = 0; action < ActionNames[type].Length; action++)
            {
                // Action i sits at y -1.5 - i, giving -1.5, -2.5 and -3.5 for three actions.
                // actionType is the index into that agent's ActionNames row.
                TrainingActionButton button = Button<TrainingActionButton>(agentName + " Action " + ActionNames[type][action], panel, 1002, -1.5f - action).GetComponent<TrainingActionButton>();
                button.gameObject.layer = 0;
                button.agentType = agentType;
                button.actionType = action;
                button.actionPointIconPrefab = actionPoint;
            }
            Button<CloseTrainingMenuBtn>(agentName + " Close Training Button", panel, 1006, -1);
            // The panel is deactivated only after all its children exist, so the whole subtree
            // starts inactive. The tab, add button and population counter are not under the panel
            // and stay active.
            panel.SetActiveRecursively(false);
            // The tab x is 994 + type, giving 994, 995 and 996 on the bottom row. The add button
            // and counter stack above each tab at -3.5 and -2.8.
            GameObject tab = Make(agentName + " Tab", null, 994 + type, -4.5f, 0);
            Button<OpenTrainingMenuBtn>("Open " + agentName + " Training Button", tab, 994 + type, -4.5f)
                .GetComponent<OpenTrainingMenuBtn>().buttonIsMeantForWhichAgentType = agentType;
            AddAgentBtn add = Button<AddAgentBtn>("Add " + agentName + " Agent Button", null, 994 + type, -3.5f).GetComponent<AddAgentBtn>();
            add.agentTypeToAdd = agentType;
            PopulationCount count = Make(agentName + " Population", null, 994 + type, -2.8f, 0).AddComponent<PopulationCount>();
            Text(count.gameObject, "");
            count.agentTypeToCount = agentType;
        }
        // The destroy button takes x 997 on the bottom row, right after the three tabs.
        GameObject destroy = Button<DestroyAgentBtn>("Destroy Agent Button", null, 997, -4.5f);
        destroy.GetComponent<DestroyAgentBtn>().destroyButton = destroy.GetComponent<UIButton>();
        ui.destroyAgentButtonReference = destroy.GetComponent<UIButton>();
        // The button is hidden after its UIButton has been handed to both the DestroyAgentBtn and
        // the interface manager.
        destroy.active = false;

        // Play, pause, zoom.
        GameObject toggle = Make("Play Pause Toggle", null, 994, 4.5f, 0);
        // The toggle is built by hand instead of with Button, because it carries a
        // UIStateToggleBtn in place of a UIButton. It then needs its own box and HUD layer.
        toggle.AddComponent<UIStateToggleBtn>().states = new[] { "PLAY", "PAUSE" };
        toggle.AddComponent<PlayPauseToggleBtnMouseOver>();
        Box(toggle, 0.8f, 0.8f, 0.2f);
        toggle.layer = LayerMask.NameToLayer("HUD");
        // The PlayPauseToggleBtn script sits on a child at the same position, not on the toggle
        // object itself.
        Make("Play Pause Toggle Script", toggle, 994, 4.5f, 0).AddComponent<PlayPauseToggleBtn>();
        Button<PauseButton>("Pause Button", null, 995, 4.5f);
        Button<PlayButton>("Play Button", null, 996, 4.5f);
        Button<ZoomCameraBtn>("Zoom In Button", null, 997, 4.5f).GetComponent<ZoomCameraBtn>().zoomDirection = ZoomCameraBtn.Zoom.IN;
        Button<ZoomCameraBtn>("Zoom Out Button", null, 998, 4.5f).GetComponent<ZoomCameraBtn>().zoomDirection = ZoomCameraBtn.Zoom.OUT;

        // The menu, started hidden.
        GameObject menu = Make("Menu", null, 1000, 0, 0);
        menu.AddComponent<StartDeactivated>();
        // Menu buttons stack down x 1000: Continue at 1, Restart at 0, Back at -1 and Help at -2.
        // Continue gets the menu's transform.
        Button<ContinueBtn>("Continue Button", menu, 1000, 1).GetComponent<ContinueBtn>().menuInterfaceReference = menu.transform;
        Button<RestartButton>("Restart Button", menu, 1000, 0);
        Button<BackToMainMenuBtn>("Back To Main Menu Button", menu, 1000, -1);
        // The help text is not a child of the menu, so it needs its own StartDeactivated.
        GameObject help = Make("Help Text", null, 1000, 0, 0);
        Text(help, "Click an agent, drop actions on its grid, press play.");
        help.AddComponent<StartDeactivated>();
        ToggleTargetActiveBtn helpButton = Button<ToggleTargetActiveBtn>("Help Button", menu, 1000, -2).GetComponent<ToggleTargetActiveBtn>();
        helpButton.target = help.transform;
        // The menu is listed so that the help button's other targets include it.
        helpButton.disableOtherTargets = new[] { menu.transform };
        Button<MenuBtn>("Menu Button", null, 1006, 4.5f).GetComponent<MenuBtn>().menuInterfaceReference = menu.transform;
        ui.mainMenuReference = menu.transform;

        // Achievements, their notification and the guide book, started hidden.
        GameObject achievementsObject = Make("Achievements", null, 0, 0, 0);
        // The array order sets each achievement's checkbox row below.
        AAchievement[] all = {
            achievementsObject.AddComponent<MakeOneChainReactionAchievement>(), achievementsObject.AddComponent<MakeFourChainReactionAchievement>(),
            achievementsObject.AddComponent<MakeRedPlantSparkBluePlant>(), achievementsObject.AddComponent<WaterXPlantsAchievement>(),
            achievementsObject.AddComponent<PlantXPlantsAnywhereAchievement>(), achievementsObject.AddComponent<PlantXPlantsCloseToWaterAchievement>(),
            achievementsObject.AddComponent<DigXWellsFarFromWaterAchievement>(), achievementsObject.AddComponent<HaveXRedPlant>(),
            achievementsObject.AddComponent<OneGreenPlantCloseToWaterAndOnePurplePlantFarFromWater>(), achievementsObject.AddComponent<XPlantsHaveEnergyBetweenYandZAchievement>() };
        GameObject book = Make("Guide Book", null, 1000, 0, -1);
        UIPanelManager bookPanels = book.AddComponent<UIPanelManager>();
        GameObject achievementsPage = Make("Achievements Page", book, 1000, 0, -1);
        UIPanelBase achievementsPanel = achievementsPage.AddComponent<UIPanelBase>();
        for (int i = 0; i < all.Length; i++)
        {
            // Row i sits at y 4 - 0.8i, so the ten rows run from 4 down to -3.2. Each box is
            // linked to its achievement by GetAchievementName.
            GameObject box = Make("Check " + all[i].GetAchievementName(), achievementsPage, 998, 4 - i * 0.8f, -1);
            Sprite(box, Anim("CHECK", 2, false));
            box.AddComponent<AchievementCheckBox>().achievementName = all[i].GetAchievementName();
        }
        GameObject guidePage = Make("Guide Page", book, 1000, 0, -1);
        UIPanelBase guidePanel = guidePage.AddComponent<UIPanelBase>();
        Text(guidePage, "Water plants, plant seeds, light and spark them.");
        // Only the guide page is switched off here, so the achievements page is the one left
        // active.
        guidePage.active = false;
        GameObject tabObject = Make("Achievements Tab", book, 994, 4, -1);
        UIPanelTab achievementsTab = tabObject.AddComponent<UIPanelTab>();
        achievementsTab.panelManager = bookPanels;
        achievementsTab.panel = achievementsPanel;
        UIPanelTab guideTab = Make("Guide Tab", book, 994, 3, -1).AddComponent<UIPanelTab>();
        guideTab.panelManager = bookPanels;
        guideTab.panel = guidePanel;
        // The fix component is given the achievements panel, the same one the achievements tab
        // opens.
        Make("Achievements Tab Fix", tabObject, 994, 4, -1).AddComponent<PanelTabBtn0Fix>().panel = achievementsPanel;
        GameObject bookmark = Make("Bookmark", book, 1003, 4, -1);
        Sprite(bookmark, Anim("IDLE", 1, true));
        TransformObject pageButton = Button<TransformObject>("Next Page Button", book, 1005, -4).GetComponent<TransformObject>();
        pageButton.objectToTransform = bookmark.transform;
        // The bookmark starts at (1003, 4, -1), and the next page button is set to move it to
        // (1005, 4, -1).
        pageButton.positionTo = new Vector3(1005, 4, -1);
        Button<CloseGuideBookBtn>("Close Guide Book Button", book, 1006, 4).GetComponent<CloseGuideBookBtn>().guideBookReference = book.transform;
        // StartDeactivated is added after every page, tab and button is in place under the book.
        book.AddComponent<StartDeactivated>();
        Button<OpenGuideBookBtn>("Open Guide Book Button", null, 1005, 4.5f).GetComponent<OpenGuideBookBtn>().guideBookReference = book.transform;

        // At z -2 the notification lies nearer the HUD camera at z -10 than the guide book at -1.
        GameObject notification = Make("Achievement Notification", null, 1000, 3.5f, -2);
        Sprite(notification, Anim("IDLE", 1, true));
        Text(Make("Title", notification, 1000, 3.8f, -2), "");
        Text(Make("Description", notification, 1000, 3.2f, -2), "");
        GameObject shortcut = Make("collider", notification, 1000, 3.5f, -2);
        Box(shortcut, 4, 1, 0.2f);
        shortcut.layer = LayerMask.NameToLayer("HUD");
        AchievementBox achievementBox = shortcut.AddComponent<AchievementBox>();
        achievementBox.guideBookPanelManagerReference = bookPanels;
        achievementBox.panelToBringIn = achievementsPanel;
        // The clickable collider starts inactive.
        shortcut.active = false;
        notification.AddComponent<StartDeactivated>().mode = StartDeactivated.MODE.SET_INVISIBLE;
        achievements.achievementNotificationReference = notification;
        achievements.achievementNotificationSound = Clip("Achievement", 1);

        // Decorations.
        GameObject butterfly = Make("Butterfly", null, -4, 1, -10);
        Sprite(butterfly, Anim("FLY", 4, true));
        // AlphaOverTime gets a duration of 2 and a hangtime of 1.
        AlphaOverTime alpha = butterfly.AddComponent<AlphaOverTime>();
        alpha.duration = 2;
        alpha.hangtime = 1;
        GameObject cloud = Make("Cloud", null, -20, 2, 12);
        Sprite(cloud, Anim("IDLE", 1, true));
        TranslateOverTime drift = cloud.AddComponent<TranslateOverTime>();
        drift.moveBy = new Vector3(6, 0, 0);
        drift.duration = 4;
        RenderQueueManager queues = Make("Render Queues", null, 0, 0, 0).AddComponent<RenderQueueManager>();
        // terrain.renderer is the Renderer added to the terrain earlier. Its material is placed in
        // the queue 3100 group.
        queues.queueGroups = new[] { new RenderQueueManager.QueueGroup { queue = 3100, materials = new[] { terrain.renderer.material, null } } };
    }

    // ---- 3: Credits ----
    static void Credits()
    {
        MakeCamera("Main Camera", "MainCamera", 0, 0, -10, Quaternion.identity, 5);
        CreditsManager credits = Make("Credits", null, 0, 0, 0).AddComponent<CreditsManager>();
        // The same animation array is given to both water sprites. The back sprite sits 0.1
        // further along z.
        TextureAnim[] waterAnims = { Anim("IDLE", 4, true), Anim("BLINK", 4, false), Anim("WAVE", 6, false), Anim("SPLASH", 6, false), Anim("JUMP", 6, false), Anim("SLEEP", 6, false) };
        credits.waterAgent = new[] { Sprite(Make("Credits Water Front", null, -3, -3, 0), waterAnims), Sprite(Make("Credits Water Back", null, -3, -3, 0.1f), waterAnims) };
        credits.planterAgent = Sprite(Make("Credits Planter", null, 0, -3, 0), Anim("IDLE", 4, true), Anim("DIG", 6, false), Anim("WAVE", 6, false));
        credits.lightAgent = Sprite(Make("Credits Light", null, 3, -3, 0), Anim("IDLE", 4, true), Anim("SPARK", 6, false), Anim("WAVE", 6, false));
        GameObject roll = Make("Credits Roll", null, 0, -6, 0);
        // The roll starts at y -6, below the three agent sprites at y -3.
        Text(roll, "Garden\nMade by the garden team");
        roll.AddComponent<StartCreditsRoll>();
        Button<BackToMainMenuBtn>("Back To Main Menu Button", null, 4, 4);
    }

    // ---- 4: Classifier ----
    static GameObject DataPointAt(string name, float x, float y, Quaternion facing)
    {
        GameObject point = Make(name, null, x, y, 0);
        point.transform.rotation = facing;
        // Data points go on the DragDrop layer with a unit box. The facing rotation is the only
        // difference between the points.
        point.layer = LayerMask.NameToLayer("DragDrop");
        Box(point, 1, 1, 1);
        Sprite(point, Anim("ARROW", 1, true));
        point.AddComponent<DataPoint>();
        return point;
    }

    static void ClassifierLevel()
    {
        MakeCamera("Main Camera", "MainCamera", 0, 0, -10, Quaternion.identity, 6);
        GameObject board = Make("Classifier", null, 0, 0, 1);
        Box(board, 10, 10, 0.1f);
        Classifier classifier = board.AddComponent<Classifier>();
        classifier.VisualizationTarget = new Texture2D(32, 32);
        // The texture given to the classifier is also the board material's main texture, so the
        // board shows whatever that texture holds.
        board.AddComponent<Renderer>().material.mainTexture = classifier.VisualizationTarget;
        // The four points sit at the board's corners (±3, ±3), each with its own rotation. The
        // board is centred on the origin and lies at z 1, behind them.
        DataPointAt("Data Point Up", -3, 3, Quaternion.Euler(-90, 0, 0));
        DataPointAt("Data Point Down", 3, -3, Quaternion.Euler(90, 0, 0));
        DataPointAt("Data Point Left", 3, 3, Quaternion.Euler(0, -90, 0));
        DataPointAt("Data Point Right", -3, -3, Quaternion.Euler(0, 90, 0));
        GameObject avatar = Make("Avatar", null, -2, -3.5f, 0);
        avatar.AddComponent<Rigidbody>();
        Box(avatar, 0.5f, 0.5f, 0.5f);
        Sprite(avatar, Anim("IDLE", 1, true));
        avatar.AddComponent<AvatarController>().speed = 2;
        Make("Drag Drop Controller", null, 0, 0, 0).AddComponent<DragDropController>();
        GameObject maker = Make("Data Point Maker", null, -5.5f, 5, 0);
        maker.transform.rotation = Quaternion.Euler(-90, 0, 0);
        Box(maker, 1, 1, 1);
        Sprite(maker, Anim("IDLE", 1, true));
        // The clone source is a fifth data point built at the origin with the same rotation as the
        // Up point, then marked as a prefab.
        maker.AddComponent<OnClick_Create>().cloneMe = Prefab(DataPointAt("Data Point", 0, 0, Quaternion.Euler(-90, 0, 0))).transform;
    }
}
