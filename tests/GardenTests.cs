/*
 * Checks level flow, pausing, selection and training grids in the running game. Tests load levels
 * by name, click named buttons or screen points and wait in game time, then assert on level
 * indices, game state and objects found by name. The indices seen here are Splash 0, MainMenu 1,
 * Garden 2 and Credits 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartAndLevelTests : GameTest
{
    [Fact]
    public void SplashMovesOnToMainMenuWhoseButtonsLoadGardenAndCredits()
    {
        // After 2 s, Splash is still the loaded level.
        Run("load Splash", "wait 2");
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Time.timeSinceLevelLoad > 1.9f);
        // By 6 s after loading, Splash has moved on to MainMenu.
        Run("wait 4");
        Assert.Equal(1, Application.loadedLevel);
        // The Play Button's load lands between 0.5 s and 1.1 s after the click.
        Run("click Play Button", "wait 0.5");
        Assert.Equal(1, Application.loadedLevel);
        Run("wait 0.6");
        Assert.Equal(2, Application.loadedLevel);
        // Garden opens paused, with its overlay clone showing and the main camera's music looping.
        Assert.Equal(GameManager.GameStates.PAUSED, Managers.Game.GetCurrentGameState());
        Assert.NotNull(GameObject.Find("Pause Overlay(Clone)"));
        AudioSource music = Camera.main.GetComponent<AudioSource>();
        Assert.True(music.loop && music.isPlaying);
        Run("load MainMenu", "click Credits Button", "wait 1.1");
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void RestartReloadsAndTheMenuLeadsBackToMainMenu()
    {
        StartGarden();
        // A time since load under 0.1 s shows that Restart reloaded Garden rather than staying in
        // it, and the reloaded level starts paused again.
        Run("wait 1", "click Menu Button", "click Restart Button", "wait 0.1");
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(Time.timeSinceLevelLoad < 0.1f);
        Assert.Equal(GameManager.GameStates.PAUSED, Managers.Game.GetCurrentGameState());
        Run("click Menu Button", "click Back To Main Menu Button", "wait 0.1");
        Assert.Equal(1, Application.loadedLevel);
    }
}

public class PauseTests : GameTest
{
    static bool AllPaused(bool paused)
    {
        // The `is` operator binds tighter than ==, so each agent's check reads (state is
        // PausedState) == paused. The result is true only when every entity and every agent agrees
        // with the argument.
        return All<AGameEntity>().All(e => e.isPaused == paused)
            && All<Agent>().All(a => a.AgentStateStack.GetCurrentState() is PausedState == paused);
    }

    [Fact]
    public void EveryControlPausesAndResumesEveryAgentAndPlant()
    {
        // Each control pair below must flip the whole garden: the toggle both ways, the Play and
        // Pause buttons, closing the panels, and opening and closing the guide book.
        Run("load Garden", "wait 0.2");
        Assert.True(AllPaused(true));
        Run("click Play Pause Toggle", "wait 0.1");
        Assert.True(AllPaused(false));
        Run("click Play Pause Toggle", "wait 0.1");
        Assert.True(AllPaused(true));
        Run("click Play Button", "wait 0.1");
        Assert.True(AllPaused(false));
        Run("click Pause Button", "wait 0.1");
        Assert.True(AllPaused(true));
        Run("click Close Objectives Button", "click Water Close Training Button", "wait 0.1");
        Assert.True(AllPaused(false));
        Run("click Open Guide Book Button", "wait 0.1");
        Assert.True(AllPaused(true));
        Run("click Close Guide Book Button", "wait 0.1");
        Assert.True(AllPaused(false));
        // 0.3 s after resuming, the pause overlay is gone.
        Run("wait 0.3");
        Assert.Null(GameObject.Find("Pause Overlay(Clone)"));
    }
}

public class SelectionTests : GameTest
{
    [Fact]
    public void ClickSelectsHoverShowsABubbleAndEmptyGroundDeselects()
    {
        StartGarden();
        WaterAgent water = Find<WaterAgent>("Water Agent");
        Run("mouse Water Agent", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.True(water.IsSelected);
        Assert.True(water.IsThoughtBubbleActivated());
        Assert.True(GameObject.Find("Water Agent Training Panel").active);
        Assert.True(GameObject.Find("Water Agent Marker").active);
        // With a single Water Agent, selecting it shows no destroy button.
        Assert.Null(GameObject.Find("Destroy Agent Button"));
        // Hovering alone, with no press, shows the Light Agent's bubble.
        Run("mouse Light Agent", "wait 0.1");
        Assert.True(Find<LightAgent>("Light Agent").IsThoughtBubbleActivated());
        // A click on the HUD does not reach the ground.
        Run("mouse 670 120", "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.True(water.IsSelected);
        // A click on open ground at (400, 200) clears the selection, the bubble and the panel.
        Run("mouse 400 200", "wait 0.1", "press mouse", "wait 0.1", "release mouse", "wait 0.1");
        Assert.False(water.IsSelected);
        Assert.False(water.IsThoughtBubbleActivated());
        Assert.Null(GameObject.Find("Water Agent Training Panel"));
    }
}

public class TrainingTests : GameTest
{
    [Fact]
    public void AnIconDroppedOnTheGridAddsAPointAndPickingItUpRemovesIt()
    {
        StartGarden();
        Train("Water", "WATER_PLANT", 0.5f, 0.5f);
        Grid grid = Find<WaterAgent>("Water Agent").GetTrainingGrid();
        Assert.Single(grid.GetListOfGridPoints());
        // With one point, every place classifies as that point's action, so a far corner still
        // gives 0 and every pixel's red is 0.3216 to three places.
        Assert.Equal(0, grid.ClassifyPoint(new float[] { 0.9f, 0.1f }));
        Color[] pixels = ((Texture2D)Find<Renderer>("Water Agent Visualiser").material.mainTexture).GetPixels();
        Assert.All(pixels, p => Assert.Equal(0.3216f, p.r, 3));

        // Pressing on the grid point and dragging off takes it out of the grid at once, leaving a
        // single ActionPoint under the mouse. Releasing off the grid drops it and adds nothing
        // back.
        Run("mouse 670 120", "wait 0.1", "press mouse", "wait 0.1", "mouse 400 300", "wait 0.1");
        Assert.Empty(grid.GetListOfGridPoints());
        Assert.Single(All<ActionPoint>());
        Run("release mouse", "wait 0.1");
        Assert.Empty(All<ActionPoint>());
        Assert.Empty(grid.GetListOfGridPoints());
    }

    static string[] Plane(string agent)
    {
        // Goes through the Training Panel Manager's children, so it also reads the plane of a
        // panel that is not the selected agent's.
        Transform panel = GameObject.Find("Training Panel Manager").transform.FindChild(agent + " Agent Training Panel");
        Texture2D texture = (Texture2D)panel.FindChild(agent + " Agent Visualiser").renderer.material.mainTexture;
        return texture.GetPixels().Select(p => p.ToString()).ToArray();
    }

    [Fact]
    public void OnlyTheSelectedAgentsPanelIsInAndItsPlaneTakesTheIcon()
    {
        Run("load Garden", "wait 0.5");
        // Before play starts, neither panel is found. After play starts the Water panel is found,
        // but the Planter's icons only appear once that agent is selected.
        Assert.Null(GameObject.Find("Water Agent Visualiser"));
        Assert.Null(GameObject.Find("Planter Action DIG"));
        Run("click Close Objectives Button", "click Play Pause Toggle", "wait 0.1");
        Assert.NotNull(GameObject.Find("Water Agent Visualiser"));
        Assert.Null(GameObject.Find("Planter Action DIG"));
        Train("Planter", "DIG", 0.5f, 0.5f);
        // The trained Planter plane has no white pixel left, while the Water plane stays all
        // white.
        Assert.DoesNotContain(Color.white.ToString(), Plane("Planter"));
        Assert.All(Plane("Water"), p => Assert.Equal(Color.white.ToString(), p));
    }

    [Fact]
    public void CustomBoundsSurviveAReplacedPointAndThePlanePlotsThem()
    {
        StartGarden();
        Grid grid = Find<WaterAgent>("Water Agent").GetTrainingGrid();
        // Sets bounds of 10 to 20 on both axes and adds the class 1 point twice at the same place.
        // The redrawn plane must still show different colours at its first and sixty-fourth
        // pixels.
        grid.SetBoundaryValues(10, 20, 10, 20);
        grid.AddGridPoint(new Grid_Point(12, 15, 0));
        grid.AddGridPoint(new Grid_Point(18, 15, 1));
        grid.AddGridPoint(new Grid_Point(18, 15, 1));
        Find<TrainingGridVisualiser>("Water Agent Visualiser").UpdateVisualisationPlane(GameEntityManager.AgentType.WATER_AGENT);
        string[] plane = Plane("Water");
        Assert.NotEqual(plane[0], plane[63]);
    }

    [Fact]
    public void TwoActionsSplitTheGrid()
    {
        StartGarden();
        // LIGHT_PLANT at grid (0.5, 0.1) and SPARK at (0.5, 0.9) split the grid along y: (0.2,
        // 0.3) is 0, (0.2, 0.7) is 1, and the plane shows exactly two colours.
        Train("Light", "LIGHT_PLANT", 0.5f, 0.1f, "SPARK", 0.5f, 0.9f);
        Grid grid = Find<LightAgent>("Light Agent").GetTrainingGrid();
        Assert.Equal(0, grid.ClassifyPoint(new float[] { 0.2f, 0.3f }));
        Assert.Equal(1, grid.ClassifyPoint(new float[] { 0.2f, 0.7f }));
        Assert.Equal(2, ((Texture2D)Find<Renderer>("Light Agent Visualiser").material.mainTexture).GetPixels().Select(p => p.ToString()).Distinct().Count());
    }
}
