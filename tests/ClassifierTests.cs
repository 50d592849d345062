/*
 * Loads the Classifier level, drags data points with the mouse, and checks the painted texture,
 * the classifier's answers and the avatar that the classes drive.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ClassifierTests : GameTest
{
    static string[] Colours()
    {
        // Counts the texture's distinct colours by their printed form.
        return ((Texture2D)Find<Renderer>("Classifier").material.mainTexture).GetPixels().Select(p => p.ToString()).Distinct().ToArray();
    }

    [Fact]
    public void DraggedDataPointsTrainTheClassifierThatPaintsAndDrivesTheAvatar()
    {
        Run("load Classifier", "wait 0.1");
        // The texture shows one colour before any point is moved. It shows four once Data Point Up
        // is dropped at screen (200, 450), which lands the point at (-4, 3, 0).
        Assert.Single(Colours());
        Run("mouse Data Point Up", "press mouse", "wait 0.1", "mouse 200 450", "wait 0.2", "release mouse", "wait 0.1");
        Assert.True(Vector3.Distance(new Vector3(-4, 3, 0), GameObject.Find("Data Point Up").transform.position) < 0.01f);
        Assert.Equal(4, Colours().Length);
        Assert.Equal(3, Find<Classifier>("Classifier").approximateClass(new float[] { -3, -3 }));

        Transform avatar = GameObject.Find("Avatar").transform;
        Run("press Space", "wait 1", "release Space", "wait 0.1");
        Assert.True(avatar.position.x > -1.5f);
        Run("press Escape", "wait 0.1", "release Escape", "axis Horizontal -1", "axis Vertical 1", "wait 0.5", "axis Horizontal 0", "axis Vertical 0", "wait 0.1");
        Assert.Equal(-3, avatar.position.x, 1);
        Assert.Equal(-3.5f, avatar.position.y, 1);

        // Dragging from Data Point Maker leaves a clone at (4, 4, 0) with action UP, and that spot
        // then classifies as 0.
        Run("mouse Data Point Maker", "press mouse", "wait 0.1", "mouse 600 500", "wait 0.2", "release mouse", "wait 0.1");
        DataPoint clone = All<DataPoint>().Single(p => p.name == "Data Point(Clone)");
        Assert.True(Vector3.Distance(new Vector3(4, 4, 0), clone.transform.position) < 0.01f);
        Assert.Equal(DataPoint.UP, clone.action);
        Assert.Equal(0, Find<Classifier>("Classifier").approximateClass(new float[] { 4, 4 }));
    }
}
