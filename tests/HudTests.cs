/*
 * Tests the HUD and the effects around play: adding and removing agents within the population
 * caps, objectives that win or lose, achievement notices, camera limits, menus and tabs, and timed
 * fades, moves and animations. Each test steers the game through GameTest commands and checks
 * on-screen text, objects found by name, and log output from the show command. The log is cleared
 * first where only fresh lines should count.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PopulationTests : GameTest
{
    [Fact]
    public void AddAgentButtonThenAClickOnGroundAddsOneWithinTheCap()
    {
        StartGarden();
        // Ground.Mouse(-4, -6) is screen (320, about 215.1). One click in add mode places a second
        // Water Agent, and the population reads 2/3.
        Run("click Add Water Agent Button", Ground.Mouse(-4, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.Equal(2, All<WaterAgent>().Length);
        Assert.Equal("2/3", Find<SpriteText>("Water Population").Text);
        // Without the button being pressed again, a further ground click adds nothing.
        Run(Ground.Mouse(-8, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.Equal(2, All<WaterAgent>().Length);

        // With LeftShift held, the add mode survives each placement, but three clicks reach only
        // the cap of three, shown as 3/3. The mouse stays in ADD_NEW_AGENT afterwards.
        Run("click Add Water Agent Button", "press LeftShift");
        foreach (float x in new[] { -8f, -12f, -16f })
            Run(Ground.Mouse(x, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Run("release LeftShift");
        Assert.Equal(3, All<WaterAgent>().Length);
        Assert.Equal("3/3", Find<SpriteText>("Water Population").Text);
        Assert.Equal(InterfaceManager.MouseState.ADD_NEW_AGENT, Managers.Interface.CurrentMouseState);
    }

    [Fact]
    public void AgentsAreRemovedButNeverTheLastOfAKind()
    {
        StartGarden();
        // Shift is held for the first two placements and released before the third, and the garden
        // ends with three Light Agents.
        Run("click Add Light Agent Button", "press LeftShift", Ground.Mouse(-4, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1",
            Ground.Mouse(-8, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1", "release LeftShift",
            Ground.Mouse(-12, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.Equal(3, All<LightAgent>().Length);
        // Equal on arrays checks order, so every Light Agent must list LIGHT PLANT, SPARK and
        // SWITCH PLANT in that order.
        Assert.All(All<LightAgent>(), a => Assert.Equal(new[] { "LIGHT PLANT", "SPARK", "SWITCH PLANT" }, a.GetAvailableActions()));
        // Clicking at (-4, -6) selects the agent there, and the destroy button shows while others
        // of its kind remain. Using the button removes that agent and hides the button.
        Run(Ground.Mouse(-4, -6), "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.NotNull(GameObject.Find("Destroy Agent Button"));
        Run("click Destroy Agent Button", "wait 0.1");
        Assert.Equal(2, All<LightAgent>().Length);
        Assert.Null(GameObject.Find("Destroy Agent Button"));
        // F3 removes one more Light Agent, a second F3 leaves the last one in place, and F1 leaves
        // the single Water Agent in place.
        Run("press F3", "wait 0.1", "release F3", "wait 0.1");
        Assert.Single(All<LightAgent>());
        Run("press F3", "wait 0.1", "release F3", "press F1", "wait 0.1", "release F1", "wait 0.1");
        Assert.Single(All<LightAgent>());
        Assert.Single(All<WaterAgent>());
        // Even when selected, the last Light Agent offers no destroy button.
        Run("mouse Light Agent", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.Null(GameObject.Find("Destroy Agent Button"));
        // F4 raises the Light Agent cap to 8, and the population text shows 1/8.
        Run("press F4", "wait 0.1", "release F4", "wait 0.1");
        Assert.Equal(8, Managers.GameEntity.maxNumberOfLightAgents);
        Assert.Equal("1/8", Find<SpriteText>("Light Population").Text);
    }
}

public class ObjectiveTests : GameTest
{
    [Fact]
    public void TheHudListsTheConditionsAndGrowingThreePlantsWins()
    {
        Run("load Garden", "wait 0.1");
        // The objectives text is compared whole, line breaks included, before play starts.
        Assert.Equal("Winning Conditions:\n> Grow 3 plants to full water\n\nLosing Conditions:\n> Every plant dies\n", Find<SpriteText>("Objectives HUD").Text);
        StartGarden();
        // Energy of 60 and 40 on two plants leaves the game running. Adding 20 to the third plant
        // pauses it with the Win overlay.
        Find<LightPlant>("Plant 1").IncreaseEnergy(60);
        Find<LightPlant>("Plant 2").IncreaseEnergy(40);
        Run("wait 0.1");
        Assert.Equal(GameManager.GameStates.RUNNING, Managers.Game.GetCurrentGameState());
        Find<LightPlant>("Plant 3").IncreaseEnergy(20);
        Run("wait 0.1");
        Assert.Equal(GameManager.GameStates.PAUSED, Managers.Game.GetCurrentGameState());
        Assert.NotNull(GameObject.Find("Win Overlay(Clone)"));
        // Winning pauses every entity and plays a clip named Win.
        Assert.True(All<AGameEntity>().All(e => e.isPaused));
        Assert.Contains(All<AudioSource>(), a => a.clip.name == "Win" && a.isPlaying);
        Run("click Next Level Button", "wait 0.1");
        // Next Level loads index 3, the same level the Credits button loads.
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void AnObjectiveAloneEnoughWinsOnce()
    {
        StartGarden();
        // With the objective alone enough and every plant given 100 energy, exactly one Win
        // Overlay clone may exist.
        Find<MoreThanXPlantFullyGrownObjective>("Objectives").isAloneEnoughToWinOrLoseGame = true;
        foreach (LightPlant plant in All<LightPlant>()) plant.IncreaseEnergy(100);
        Run("wait 0.1");
        Assert.Single(All<SpriteText>(), t => t.name == "Win Overlay(Clone)");
    }

    [Fact]
    public void LosingEveryPlantLosesAndTryAgainRestarts()
    {
        StartGarden();
        // Each plant's death sequence is started. 2.1 s later the Lose overlay shows and no Win
        // overlay does.
        foreach (LightPlant plant in All<LightPlant>()) plant.ProcessDeathSequence();
        Run("wait 2.1");
        Assert.NotNull(GameObject.Find("Lose Overlay(Clone)"));
        Assert.Null(GameObject.Find("Win Overlay(Clone)"));
        // Try Again reloads Garden with its three plants.
        Run("click Try Again Button", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(3, All<LightPlant>().Length);
    }
}

public class AchievementTests : GameTest
{
    [Fact]
    public void AnAchievementIsNotifiedOpensTheGuideBookAndStaysCompleted()
    {
        StartGarden();
        // The name uses typographic apostrophes and must match the title text exactly.
        const string name = "Don’t Stop Be-leafin’";
        Train("Planter", "PLANT", 0.5f, 0.5f);
        // Polls for up to 30 s for the notification title.
        for (int i = 0; i < 300 && Find<SpriteText>("Title").Text != name; i++) Run("wait 0.1");
        Assert.Equal(name, Find<SpriteText>("Title").Text);
        Assert.Equal("Plant 5 plants anywhere", Find<SpriteText>("Description").Text);
        Run("wait 1");
        // One second later, the title is fully opaque.
        Assert.Equal(1f, Find<SpriteText>("Title").color.a);
        // Clicking the object named collider opens the Achievements Page.
        Run("mouse collider", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.True(GameObject.Find("Achievements Page").active);
        // Clearing the log first means the expected line must come from this show: the
        // achievement's CHECK sprite, as the log prints it, at screen (280, 348).
        log.GetStringBuilder().Clear();
        Run("show");
        Assert.Contains("Check " + name + " (998.00, 0.80, -1.00) screen (280.00, 348.00): sprite CHECK frame 1/2 colour", log.ToString());

        // After a restart, the achievement is still fulfilled and marked as notified, so its title
        // is not shown again.
        Run("click Close Guide Book Button", "click Menu Button", "click Restart Button", "wait 0.5");
        Assert.True(Managers.Achievement.IsFullfilled(name));
        Assert.True(Managers.Achievement.GetAchievement(name).hasNotifiedPlayer);
        Assert.NotEqual(name, Find<SpriteText>("Title").Text);
    }
}

public class CameraTests : GameTest
{
    /// <summary>The z of the ground at the middle of the screen; the terrain spans z from -30 to 30.</summary>
    static float LookedAtZ()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(400, 300, 0));
        // Finds where the ray meets y = 0 by stepping t = -origin.y / direction.y along it and
        // taking z. For example, from origin (0, 10, -20) with direction (0, -0.707, 0.707), t is
        // about 14.14 and z is -10.
        return ray.origin.z - ray.origin.y / ray.direction.y * ray.direction.z;
    }

    [Fact]
    public void AxesEdgesAndTheWheelMoveTheCameraWithinItsBounds()
    {
        StartGarden();
        Transform camera = Camera.main.transform;
        // Two seconds of full Horizontal input leave the camera's x between 39 and 40.
        Run("axis Horizontal 1", "wait 2", "axis Horizontal 0");
        Assert.InRange(camera.position.x, 39f, 40f);
        Run("axis Vertical 1", "wait 1", "axis Vertical 0");
        // Full Vertical input in either direction stops the looked-at ground within a unit of the
        // terrain's two z edges.
        Assert.InRange(LookedAtZ(), 29f, 30.01f);
        Run("axis Vertical -1", "wait 2", "axis Vertical 0");
        Assert.InRange(LookedAtZ(), -30.01f, -29f);
        // Resting the mouse two pixels from the screen's edge for 0.4 s moves the camera, whose z
        // must end near -49.5.
        Run("mouse 400 598", "wait 0.4", "mouse 400 300");
        Assert.InRange(camera.position.z, -50.1f, -48.9f);
        // One second of wheel input sets the orthographic size to 6, and two Zoom Out clicks then
        // raise it to 6.6.
        Run("axis Mouse ScrollWheel 1", "wait 1", "axis Mouse ScrollWheel 0");
        Assert.Equal(6, Camera.main.orthographicSize, 3);
        Run("click Zoom Out Button", "click Zoom Out Button");
        Assert.Equal(6.6f, Camera.main.orthographicSize, 3);
        // Ground.Mouse(-20, 0) is screen (0, 300). Holding the button there while Mouse X is 1 for
        // 0.5 s drags the camera back below x 39.
        Run(Ground.Mouse(-20, 0), "press mouse", "wait 0.1", "axis Mouse X 1", "wait 0.5", "axis Mouse X 0", "release mouse", "wait 0.1");
        Assert.True(camera.position.x < 39);
    }
}

public class MenuTests : GameTest
{
    [Fact]
    public void MenusPanelsAndTabsShowAndHide()
    {
        Run("load Garden", "wait 0.2");
        Assert.Null(GameObject.Find("Menu"));
        // The achievement title starts fully transparent.
        Assert.Equal(0f, Find<SpriteText>("Title").color.a);
        Run("click Menu Button");
        Assert.NotNull(GameObject.Find("Menu"));
        Run("click Continue Button");
        Assert.Null(GameObject.Find("Menu"));
        // Escape opens the menu just as the Menu Button does, and Help replaces the menu with the
        // help text.
        Run("press Escape", "wait 0.1", "release Escape");
        Assert.NotNull(GameObject.Find("Menu"));
        Run("click Help Button");
        Assert.NotNull(GameObject.Find("Help Text"));
        Assert.Null(GameObject.Find("Menu"));

        // Closing the objectives shows the Water training panel even though Garden is still
        // paused.
        Run("click Close Objectives Button");
        Assert.Null(GameObject.Find("Objectives HUD"));
        Assert.NotNull(GameObject.Find("Water Agent Training Panel"));

        Run("click Open Guide Book Button", "wait 0.1");
        // The achievements tab reports state 0 while its page is open and state 1 once the Guide
        // tab is chosen.
        log.GetStringBuilder().Clear();
        Run("show");
        Assert.Contains("Achievements Tab (994.00, 4.00, -1.00) screen (40.00, 540.00): tab state 0", log.ToString());
        // The log is not cleared before this show, so it holds both states. Clearing it again
        // below ensures the next state 0 comes from a fresh show.
        Run("click Guide Tab", "wait 0.1", "show");
        Assert.Null(GameObject.Find("Achievements Page"));
        Assert.NotNull(GameObject.Find("Guide Page"));
        Assert.Contains("Achievements Tab (994.00, 4.00, -1.00) screen (40.00, 540.00): tab state 1", log.ToString());
        log.GetStringBuilder().Clear();
        Run("click Achievements Tab", "wait 0.1", "show");
        Assert.Null(GameObject.Find("Guide Page"));
        Assert.Contains("Achievements Tab (994.00, 4.00, -1.00) screen (40.00, 540.00): tab state 0", log.ToString());
        Run("click Next Page Button");
        // Next Page moves the Bookmark to (1005, 4, -1).
        Assert.Equal(new Vector3(1005, 4, -1), GameObject.Find("Bookmark").transform.position);

        // Opening the Water training panel from its button drops the current selection.
        Run("click Play Pause Toggle", "mouse Water Agent", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.True(Find<WaterAgent>("Water Agent").IsSelected);
        Run("click Open Water Training Button");
        Assert.False(Find<WaterAgent>("Water Agent").IsSelected);
    }

    [Fact]
    public void ATrainingTabHidesWhereNoAgentOfItsKindIs()
    {
        Run("load Garden");
        // Deactivating the Light Agent hides the Light tab within 0.1 s, while the Water tab
        // stays.
        GameObject.Find("Light Agent").active = false;
        Run("wait 0.1");
        Assert.Null(GameObject.Find("Light Tab"));
        Assert.NotNull(GameObject.Find("Water Tab"));
    }
}

public class EffectTests : GameTest
{
    /// <summary>
    /// Returns the alpha of the named object's packed sprite.
    /// </summary>
    static float Alpha(string name) { return Find<PackedSprite>(name).color.a; }

    [Fact]
    public void FadesMovesAndRepeatsRunOnTime()
    {
        // The Splash logo is fully opaque 2.4 s in and fully transparent by 3.6 s.
        Run("load Splash", "wait 2.4");
        Assert.Equal(1f, Alpha("Logo"));
        Run("wait 1.2");
        Assert.Equal(0f, Alpha("Logo"));

        // The butterfly's alpha is 0.3 at 1.02 s, 1 at 3.02 s, and below 0.9 again at 5.52 s, each
        // to two places where a precision is given.
        Run("load Garden", "wait 1.02");
        Assert.Equal(0.3f, Alpha("Butterfly"), 2);
        Run("wait 2");
        Assert.Equal(1f, Alpha("Butterfly"), 2);
        Run("wait 2.5");
        Assert.True(Alpha("Butterfly") < 0.9f);
        // The Terrain material must draw in render queue 3100.
        Assert.Equal(3100, Find<Renderer>("Terrain").material.renderQueue);

        // A fresh Garden puts the cloud near x -14 at 4 s and near x -20 at 9 s, a move of 6 units
        // along x in those 5 s.
        Run("load Garden", "wait 4");
        Assert.InRange(GameObject.Find("Cloud").transform.position.x, -14.1f, -13.9f);
        Run("wait 5");
        Assert.InRange(GameObject.Find("Cloud").transform.position.x, -20.1f, -19.9f);

        // One show with the toggle hovered and one after the mouse leaves must, between them,
        // print frame 0 and frame 1.
        Run("mouse Play Pause Toggle", "wait 0.1");
        log.GetStringBuilder().Clear();
        Run("show", "mouse 400 300", "wait 0.1", "show");
        Assert.Contains("toggle PLAY frame 0", log.ToString());
        Assert.Contains("toggle PLAY frame 1", log.ToString());
    }

    [Fact]
    public void CreditsRollUpAndTheAgentsPlayRandomAnimations()
    {
        // Thirty seconds in, the roll stands near y 44 at full opacity.
        Run("load Credits", "wait 30");
        Assert.Equal(44, GameObject.Find("Credits Roll").transform.position.y, 1);
        Assert.Equal(1f, Find<SpriteText>("Credits Roll").color.a);
        PackedSprite[] sprites = { Find<PackedSprite>("Credits Water Front"), Find<PackedSprite>("Credits Planter"), Find<PackedSprite>("Credits Light") };
        // Records every sprite-and-animation pair over 20 s in 0.1 s steps. Each agent must show
        // some animation besides IDLE, and the water front must also show one besides BLINK and
        // SLEEP.
        System.Collections.Generic.HashSet<string> played = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 200; i++)
        {
            Run("wait 0.1");
            foreach (PackedSprite s in sprites) played.Add(s.name + s.GetCurAnim().name);
        }
        Assert.Contains("Credits Water FrontIDLE", played);
        Assert.Contains(played, p => p.StartsWith("Credits Water Front") && p != "Credits Water FrontIDLE" && p != "Credits Water FrontBLINK" && p != "Credits Water FrontSLEEP");
        Assert.Contains(played, p => p.StartsWith("Credits Planter") && p != "Credits PlanterIDLE");
        Assert.Contains(played, p => p.StartsWith("Credits Light") && p != "Credits LightIDLE");
        // At about 60.5 s, the roll sits between y -6 and -4, well below its height at 30 s.
        Run("wait 10.5");
        Assert.InRange(GameObject.Find("Credits Roll").transform.position.y, -6f, -4f);
    }
}
