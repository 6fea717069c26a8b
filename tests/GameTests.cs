/*
 * Each test rebuilds the example's scene through Host.buildScene, whose Scene.clear wipes the
 * static objects, coroutines and clock. It then plays one frame and looks up the engine, the dream
 * catcher and its center by tag. The tests call the buy methods directly and send messages to the
 * dream catcher as Host's commands do. They advance time with Scene.play, which counts in whole
 * frames of 1/60 s, so frame numbers in a test continue from the constructor's frame 1.
 */
using System;
using UnityEngine;
using Xunit;

//every test starts from the example's scene, after its first frame
public class GameTests
{
    GameEngine ge;
    DreamCatcher dc;
    GameObject center;

    public GameTests()
    {
        Host.buildScene();
        Scene.play(1 / 60f);
        ge = GameObject.FindGameObjectWithTag("gameEngine").GetComponent<GameEngine>();
        dc = GameObject.FindGameObjectWithTag("dreamCatcher").GetComponent<DreamCatcher>();
        center = GameObject.FindGameObjectWithTag("dreamCatcherPos");
    }

    /// <summary>
    /// counts only active objects with the tag, so hidden items count as zero
    /// </summary>
    static int shown(string tag)
    {
        return GameObject.FindGameObjectsWithTag(tag).Length;
    }

    [Fact]
    public void sceneStartsWithItemsHiddenAndOnlyButton1()
    {
        Assert.Equal(0, shown("plumeBleuReal") + shown("crystalReal") + shown("groupePlumesReal"));
        Assert.Equal(3, dc.plumeBleuReals.Count);
        Assert.Equal("90", ge.spiritSavedText.text);
        Assert.Equal(new[] { true, false, false }, new[] { ge.button1.active, ge.button2.active, ge.button3.active });
    }

    [Fact]
    public void clickAddsOnePlusFeathersPlusThreeTimesCrystals()
    {
        dc.gameObject.SendMessage("OnMouseDown");
        Assert.Equal(91, ge.spiritsSaved);

        ge.spiritsSaved = 1000;
        ge.buyPlume1();
        ge.buyPlume1();
        ge.buyCrystal();
        dc.gameObject.SendMessage("OnMouseDown");
        // the expected sum traces the prices and the click: feathers at 10 then 20, a crystal at
        // 100, and a click worth 1 plus 2 for the feathers plus 3 for the one crystal, which is 6
        Assert.Equal(1000 - 10 - 20 - 100 + 6, ge.spiritsSaved);
    }

    [Fact]
    public void buyingSpendsThePriceShowsTheNextItemAndDoublesThePrice()
    {
        // from 90, the first feather costs 10 and the next 20, leaving 80 then 60; later a crystal
        // costs 100 and the next 200, using up all 300
        ge.buyPlume1();
        Assert.Equal(80, ge.spiritsSaved);
        ge.buyPlume1();
        Assert.Equal(60, ge.spiritsSaved);
        Assert.Equal(2, shown("plumeBleuReal"));

        ge.spiritsSaved = 300;
        ge.buyCrystal();
        ge.buyCrystal();
        Assert.Equal(0, ge.spiritsSaved);
        Assert.Equal(2, shown("crystalReal"));
    }

    [Fact]
    public void buyRefusesAndSpendsNothingWhenSpiritsFallShort()
    {
        // the first crystal costs 100, more than the 90 on hand
        ge.buyCrystal();
        Assert.Equal(90, ge.spiritsSaved);
        Assert.Equal(0, shown("crystalReal"));
        Assert.Equal(0, dc.crystalRealIndex);
    }

    [Fact]
    public void theSacredItemSetsTheInstructions()
    {
        ge.spiritsSaved = 3000;
        // the assertion expects button3 shown one frame after the balance reaches 3000, the price
        // the next purchase spends
        Scene.play(1 / 60f);
        Assert.True(ge.button3.active);
        ge.buyGroupePlumesReal();
        Assert.Equal(0, ge.spiritsSaved);
        Assert.Equal(1, shown("groupePlumesReal"));
        Assert.Equal("Vous avez trouvez l'item sacré !", ge.instructions.text);
    }

    [Fact]
    public void feathersPayEveryTenthOfASecondAndCrystalsEveryFiveSeconds()
    {
        // 110 pays 10 for a feather and 100 for a crystal, leaving 0; 0.1 s is 6 frames and one
        // payout, and 4.9 s more ends at 5 s with 49 more feather payouts and 10 from the crystal
        ge.spiritsSaved = 110;
        ge.buyPlume1();
        ge.buyCrystal();
        Scene.play(0.1f);
        Assert.Equal(1, ge.spiritsSaved);
        Scene.play(4.9f);
        Assert.Equal(1 + 49 + 10, ge.spiritsSaved);
    }

    [Fact]
    public void anEnemySpawnsEveryFourSecondsAndHeadsForThePlayer()
    {
        // 239 frames bring the clock to frame 240 with no enemy yet; the next frame, 241, is four
        // seconds after frame 1
        Scene.play(4 - 1 / 60f);
        Assert.Empty(dc.enemies);
        Scene.play(1 / 60f);
        GameObject enemy = Assert.Single(dc.enemies);
        Assert.Equal(new Vector3(5, 0, 10), enemy.transform.position);

        Scene.play(1);
        Assert.Equal(GameObject.FindGameObjectWithTag("playerPos").transform, enemy.GetComponent<Enemy>().positionCible);
        Vector3 p = enemy.transform.position;
        // expected 2.5 units nearer the player after one second, from sqrt(425), about 20.62, down
        // to about 18.12, checked to three decimals
        Assert.Equal(Math.Sqrt(425) - 2.5, Math.Sqrt(p.x * p.x + p.y * p.y + (p.z + 10) * (p.z + 10)), 3);
        Scene.play(3);
        // three more seconds reach frame 481, four seconds after the first spawn at 241
        Assert.Equal(2, dc.enemies.Count);
    }

    [Fact]
    public void attirerPullsEnemiesToTheCenterForTwoSeconds()
    {
        Scene.play(5);
        Enemy enemy = dc.enemies[0].GetComponent<Enemy>();
        dc.gameObject.SendMessage("attirerEnemy");
        Assert.Equal(center.transform, enemy.positionCible);
        // 119 frames keep the pull, and the 120th, two seconds after the message, hands the target
        // back to the player
        Scene.play(2 - 1 / 60f);
        Assert.Equal(center.transform, enemy.positionCible);
        Scene.play(1 / 60f);
        Assert.Equal(enemy.playerPosition, enemy.positionCible);
    }

    [Fact]
    public void anEnemyPulledOntoTheCenterIsCaughtAndTheCenterStays()
    {
        Scene.play(7 - 1 / 60f);
        GameObject first = dc.enemies[0];
        dc.gameObject.SendMessage("attirerEnemy");
        // the first enemy is expected gone from the scene and from the dream catcher's list, while
        // Assert.Same checks that the center is still the same object found by tag
        Scene.play(2);
        Assert.DoesNotContain(first, Scene.objects);
        Assert.DoesNotContain(first, dc.enemies);
        Assert.Same(center, GameObject.FindGameObjectWithTag("dreamCatcherPos"));

        Scene.play(4);
        Enemy next = dc.enemies[1].GetComponent<Enemy>();
        Assert.Equal(next.playerPosition, next.positionCible);
        // the next enemy has left the spawn point on its way to the player
        Assert.NotEqual(new Vector3(5, 0, 10), next.transform.position);
    }

    [Fact]
    public void theDreamCatcherSwaysBetweenRotateDCsBounds()
    {
        RotateDC rotate = dc.gameObject.GetComponent<RotateDC>();
        //a sixth of a degree a frame: below 0.68 at frame 26, back to 0.705 at frame 50
        Scene.play(24 / 60f);
        Assert.Equal(1, rotate.rotateDir);
        Scene.play(1 / 60f);
        Assert.Equal(-1, rotate.rotateDir);
        Assert.Equal(0.67987f, dc.transform.rotation.y, 0.0001f);
        Scene.play(23 / 60f);
        Assert.Equal(-1, rotate.rotateDir);
        Scene.play(1 / 60f);
        Assert.Equal(1, rotate.rotateDir);
        Assert.Equal(0.70505f, dc.transform.rotation.y, 0.0001f);
    }
}
