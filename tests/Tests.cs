/*
 * xUnit makes a new instance of this class for every test, so the field initializers build a fresh
 * ball, target, sliders and label. Dispose then clears the static component list, the coroutines
 * and Time, so the next test starts from an empty scene.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scene and Time are static: all tests stay in this class, run in turn.
public class Tests : IDisposable
{
    Transform target = new GameObject().transform;
    Rigidbody ball = Editor.Make<Rigidbody>();
    Slider sliderX = Editor.Make<Slider>();
    Slider sliderY = Editor.Make<Slider>();
    TextMeshProUGUI score = Editor.Make<TextMeshProUGUI>();

    public void Dispose()
    {
        Editor.Reset();
    }

    GameCannon Cannon()
    {
        // The cannon gets the same five private fields that the example wires.
        return Editor.Make<GameCannon>("ball", ball.gameObject, "target", target, "powerSliderX1", sliderX, "powerSliderY1", sliderY, "scoreText", score);
    }

    [Fact]
    public void FireLandsTheBallByTheSlidersAndScoresItsDistance()
    {
        target.position = new Vector3(5, 0, 5);
        ball.drag = 1;
        sliderX.value = 0.3f;
        sliderY.value = 0.6f;
        var cannon = Cannon();
        // A short play runs Start before the shot is fired.
        Editor.Play(0.1f);
        cannon.Fire();
        Editor.Play(10);
        // A precision of 2 compares the values rounded to two decimal places.
        Assert.Equal(6, ball.transform.position.x, 2);
        Assert.Equal(3, ball.transform.position.z, 2);
        Assert.Equal("447", score.text);
    }

    [Fact]
    public void PowerBarGrowsOnItsPass()
    {
        Cannon();
        // The bar is sampled twice, half a second apart. It must lie strictly between 0 and 1 both
        // times and be larger the second time.
        Editor.Play(2.5f);
        var first = sliderX.transform.localScale.x;
        Editor.Play(0.5f);
        var second = sliderX.transform.localScale.x;
        Assert.True(0 < first && first < second && second < 1);
    }

    [Fact]
    public void ANearCannonKeepsAShotAndStopsWhileAFarOneGoesOn()
    {
        var brain = Editor.Make<Brain>("timeScale", 20f);
        var far = new GameObject().transform;
        far.position = new Vector3(1000, 0, 0);
        ball.drag = 50;
        // The near and away cannons share one brain but have their own balls and targets.
        var near = Editor.Make<CannonBehavior>("ball", ball.gameObject, "target", target, "brain", brain);
        var away = Editor.Make<CannonBehavior>("ball", Editor.Make<Rigidbody>().gameObject, "target", far, "brain", brain);
        // Neither of the last two cannons has a brain, and the last one has no fields set at all.
        // Invoke passes on any exception from their Update, so the test also fails if they throw.
        Editor.Make<CannonBehavior>("ball", ball.gameObject, "target", far);
        Editor.Make<CannonBehavior>();
        Editor.Play(10);
        // Time.timeScale starts at 1 after a reset, so this checks that the brain applied its own
        // value.
        Assert.Equal(20, Time.timeScale);
        Assert.Single(brain.valuesZ);
        Assert.False(near.enabled);
        Assert.True(away.enabled);
    }
}
