/*
 * Checks the opening screens: the loading button reaches car selection with only car0 shown, and
 * unknown buttons, commands and scenes are each reported while the remaining commands still run.
 */
using Xunit;
using UnityEngine;

public class StartTests : GameTest
{
    [Fact]
    public void PlayLoadingBringsUpTheCarSelectionWithCar0()
    {
        Play("click playLoading", "wait 1.1");

        Assert.Equal("VehicleSelection", Engine.sceneName);
        Assert.True(On("car0"));
        Assert.False(On("car1"));
    }

    [Fact]
    public void AnUnknownButtonCommandOrSceneIsReportedAndTheGameGoesOn()
    {
        Play("click Nothing", "jump", "load Nowhere", "click Play");

        Saw("no button Nothing", "commands: click METHOD [N] | wait SECONDS | trigger OBJECT TAG | render | load SCENE | show",
            "error: no scene named Nowhere", "loaded scene VehicleSelection");
    }
}
