/*
 * Engine-driven tests for a swipe reader, a preview model that turns while the game is paused, a
 * button that removes itself, and the rich-text line a level balance entry prints. Three of the
 * four tests load a scene or the game and step frames before asserting; the balance test only
 * builds an object and formats it.
 */
using LANRIDOR;
using UnityEngine;
using Xunit;

public class MiscTests : EngineTest
{
    [Fact]
    public void SwipeGivesPointerDeltaTimesFrameTimeAndStopsOnRelease()
    {
        Engine.LoadScene(0);
        SimpleSwipe swipe = Find<SimpleSwipe>("SimpleSwipe");
        Input.mousePosition = new Vector3(100f, 100f, 0f);
        Input.PressMouse(true);
        Engine.Step(0.1f);
        Input.mousePosition = new Vector3(130f, 80f, 0f);
        Engine.Step(0.1f);
        // The pointer moved by (30, -20) during a 0.1 s step, so dx is 30 × 0.1 = 3 and dy is -20
        // × 0.1 = -2, compared to three decimal places.
        Assert.Equal(3f, swipe.dx, 3);
        Assert.Equal(-2f, swipe.dy, 3);
        Input.PressMouse(false);
        Engine.Step(0.1f);
        Assert.False(swipe.isOn);
        Assert.Equal(0f, swipe.dx);
        // Switching the swipe back on by hand is not enough: with the button released, moving the
        // pointer still leaves dx at 0.
        swipe.SetIsOn(true);
        Input.mousePosition = new Vector3(160f, 80f, 0f);
        Engine.Step(0.1f);
        Assert.Equal(0f, swipe.dx);
    }

    [Fact]
    public void SkinPreviewTurnsInUnscaledTimeAlsoWhenPaused()
    {
        LoadGame(false);
        Transform model = Find<Transform>("SkinPreviewModel");
        Time.timeScale = 0f;
        Frames(2f);
        // A time scale of 0 freezes scaled time, so only unscaled time can account for the turn.
        // The expected angle is two seconds' worth plus one extra 1/30 s frame, checked to two
        // decimals.
        Assert.Equal(2f + 1f / 30f, model.eulerAngles.y, 2);
    }

    [Fact]
    public void BalancerButtonDestroysItselfOnAwake()
    {
        Engine.LoadScene(0);
        // One 1/30 s frame is enough for Awake to have run and the button to be gone.
        Frames(1f / 30f);
        Assert.Null(Object.FindObjectOfType<BalancerButton>());
    }

    [Fact]
    public void LevelBalanceLineCarriesItsValues()
    {
        LevelBalance balance = new LevelBalance { index = 2, speed = 1.5f, time = 60, score = 300 };
        Assert.Equal("<color=green>Level</color> index:<color=yellow>2</color> speed:<color=yellow>1.5</color> time:<color=yellow>60</color> score:<color=yellow>300</color>", balance.ToString());
    }
}
