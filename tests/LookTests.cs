/*
 * Checks the look of a play: a listed background colour, the badge and logo sprites, and what
 * follows the dashes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LookTests : PlayTest
{
    [Fact]
    public void BackgroundSpritesScrollWaterAndSkyFollowTheGame()
    {
        StartPlaying();
        Assert.Contains(Obj("Background").GetComponent<Image>().color, Find<BaseRanColorCtrl>().Base_Color);
        Assert.Equal("Badge_Android", Obj("StoreBadge").GetComponent<Image>().sprite.name);
        Assert.Equal("TitleLogo_0", Obj("TitleLogo").GetComponent<Image>().sprite.name);

        PointRingsOnly();
        Dash(2);
        // Two dashes scroll the ground texture to 0.2, and the water, sky and camera follow the
        // character along x, with the camera 4 ahead.
        Assert.Equal(0.2f, Obj("GroundStrip").GetComponent<Renderer>().material.offsets["_MainTex"].x, 3);
        Assert.Equal(Character.transform.position.x, Obj("Water").transform.position.x);
        Do("wait 2");
        Assert.InRange(Obj("TOD").transform.position.x, Character.transform.position.x - 0.5f, Character.transform.position.x);
        Assert.Equal(Character.transform.position.x + 4, Obj("Main Camera").transform.position.x, 3);
    }
}
