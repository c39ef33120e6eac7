/*
 * Plays stages in the MainGame scene and checks their rules: enemy formation, shots and coins, the
 * gift's side guns, dives, lives and the shield, winning and losing, the boss, pause and quit,
 * dragging, scrolling effects and the object pool. Time passes through Host.Run and Until, and
 * enemies and bullets are placed through PoolUtils.
 */
using System.Linq;
using Rooster;
using UnityEngine;
using Xunit;

public class StageTests : GameTest
{
    static SpaceShip Ship => Object.FindObjectOfType<SpaceShip>();

    /// <summary>
    /// Spawns a pooled copy of the enemy prefab at this index of SpawnerManager's list, at the
    /// given position with no rotation.
    /// </summary>
    static T SpawnEnemy<T>(int index, Vector3 position) => PoolUtils.Spawn<T>(SpawnerManager.Instance.enemyList[index].transform, position, Quaternion.identity);

    static bool Won => UIManager.Instance.panelVictory.activeSelf;

    [Fact]
    public void StageBringsItsEnemiesIntoFormationSixAtATime()
    {
        Load("MainGame", 8);
        SpaceShip.stop = true;
        Assert.Contains("[text] Level: Stage 8", output.ToString());

        Host.Run(6);
        Assert.Equal(6, Tagged("Enemy").Length);

        Host.Run(7.4f);
        // Each front-row place is paired with the id its column expects, 1 + column % 3 (column 4
        // gives id 2), and both lists are compared as sorted strings, so their order does not
        // matter.
        var places = Object.FindObjectsOfType<SelectArea>().Where(a => a.row == 0).Select(a => a.transform.position + " " + (1 + a.column % 3));
        var enemies = Object.FindObjectsOfType<Enemy>().Select(e => e.transform.position + " " + e.id);
        Assert.Equal(places.OrderBy(p => p), enemies.OrderBy(e => e));
    }

    [Fact]
    public void ShotsCostHpAndADestroyedEnemyDropsACoinThatTheShipCatches()
    {
        Load("MainGame", 1);
        var enemy = SpawnEnemy<Enemy>(2, new Vector3(0, 0));

        Host.Run(0.5f);
        // Half a second of the ship's fire leaves this enemy at HP 2; two more seconds destroy it,
        // and the caught coin adds 10 to the total.
        Assert.Equal(2, enemy.HPPool);

        Host.Run(2);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Contains("[audio] play unit_soldier_death_03", output.ToString());
        Assert.Equal(10, GameManager.Instance.totalCoin);
    }

    [Fact]
    public void CaughtGiftArmsTheSideGunsUntilALifeIsLost()
    {
        Load("MainGame", 1);
        SpawnEnemy<Enemy>(1, new Vector3(0, 0));
        // Side-gun fire is told apart by a ship bullet whose x equals that of gun2.
        System.Func<bool> sideGuns = () => Tagged("BulletShip").Any(b => b.transform.position.x == Ship.gun2.position.x);

        Host.Run(2.5f);
        Assert.True(sideGuns());

        // Losing a life must switch the side guns off again.
        Ship.UpdateLife();
        Host.Run(3);
        Assert.False(sideGuns());
    }

    [Fact]
    public void EnemiesDivePastTheShipFireAndComeBackToTheirPlaces()
    {
        Load("MainGame", 1);
        SpaceShip.stop = true;
        Host.Run(9);
        var enemies = Object.FindObjectsOfType<Enemy>();
        System.Func<string[]> positions = () => enemies.Select(e => e.transform.position.ToString()).ToArray();
        var places = positions();

        Host.Run(1);
        // One second after the formation settles, between one and three enemies have left their
        // places.
        Assert.InRange(positions().Where((p, i) => p != places[i]).Count(), 1, 3);
        float lowest = 0;
        bool fired = false;
        Assert.True(Until(() =>
        {
            // lowest starts at 0 and can only fall, so it ends as the lowest y that any enemy
            // reached below 0, which must lie under the ship.
            lowest = enemies.Min(e => System.Math.Min(lowest, e.transform.position.y));
            fired |= Tagged("BulletEnemy").Length > 0;
            return positions().SequenceEqual(places);
        }, 10));
        Assert.True(lowest < Ship.transform.position.y);
        Assert.True(fired);
    }

    [Fact]
    public void HitsCostLivesButNotWhileShieldedUntilTheDefeatPanel()
    {
        Load("MainGame", 1);
        SpaceShip.stop = true;
        // An enemy placed on the ship costs a life within one frame, 3 to 2.
        SpawnEnemy<Enemy>(0, Ship.transform.position);
        Host.Frame();
        Assert.Equal(2, GameManager.Instance.totalLife);

        Host.Run(2.45f);
        var place = Ship.transform.position;
        Input.mousePosition = new Vector3(2, -2);
        Ship.gameObject.SendMessage("OnMouseDrag");
        Assert.True(Ship.protectedObj.activeSelf);
        // While the shield is shown, a drag leaves the ship where it was and the lives stay at 2.
        Assert.Equal(place, Ship.transform.position);
        Assert.Equal(2, GameManager.Instance.totalLife);

        // Two rounds: a bullet half a unit above the ship takes a life each time, 2 to 1 and then
        // 1 to 0, with a wait between hits; the last hit must bring up the defeat panel.
        for (int life = 1; life >= 0; life--)
        {
            Host.Run(0.2f);
            PoolUtils.Spawn<Bullet>("[Bullet]enm_1", Ship.transform.position + new Vector3(0, 0.5f), Quaternion.identity);
            Host.Run(0.1f);
            Assert.Equal(life, GameManager.Instance.totalLife);
            Host.Run(2.5f);
        }
        Assert.True(UIManager.Instance.panelDefeat.activeSelf);
        Assert.Equal("0", DefeatManager.Instance.txtCoin.text);
        Assert.Contains("[audio] play failure_tune", output.ToString());

        Do("send PanelDefeat OnClickReload");
        Assert.Equal(3, GameManager.Instance.totalLife);
    }

    [Fact]
    public void StageIsWonOnlyWithNoEnemyBulletLeftThenNextStarts()
    {
        Load("MenuScene");
        Do("send Menu OnClickPlay");
        Do("send Item OnClick 0");
        SpaceShip.stop = true;
        Host.Run(4);
        foreach (var enemy in Object.FindObjectsOfType<Enemy>())
            enemy.UpdateHP(enemy.hp);
        var bullet = PoolUtils.Spawn<Bullet>("[Bullet]enm_1", new Vector3(2, 0), Quaternion.identity);
        // A still enemy bullet must hold off victory for eight seconds; victory comes within 1.1 s
        // of despawning it.
        bullet.speed = 0;

        Host.Run(8);
        Assert.False(Won);

        bullet.transform.Despawn();
        Host.Run(1.1f);
        Assert.True(Won);
        Assert.Contains("[audio] play victory", output.ToString());
        Assert.Equal(GameManager.Instance.totalCoin.ToString(), VictoryManager.Instance.txtCoin.text);
        // Winning stage 1 raises the max level to 2.
        Assert.Equal(2, GameSharePref.GetMaxLevel());

        Do("send PanelVictory OnClickNext");
        Assert.Contains("[text] Level: Stage 2", output.ToString());
    }

    [Fact]
    public void BossMovesFiresAndMustBeDestroyedToWin()
    {
        Load("MainGame", 10);
        Ship.gameObject.SetActive(false);
        bool fired = false;
        float farthest = 0;
        // The condition always returns false, so this runs the full 50 seconds (2500 frames),
        // killing every non-boss enemy each frame and recording the boss's largest x.
        Until(() =>
        {
            foreach (var enemy in Object.FindObjectsOfType<Enemy>().Where(e => !(e is Boss)))
                enemy.UpdateHP(enemy.hp);
            fired |= Tagged("BulletEnemy").Length > 0;
            farthest = System.Math.Max(farthest, Object.FindObjectOfType<Boss>()?.transform.position.x ?? 0);
            return false;
        }, 50);
        var boss = Object.FindObjectOfType<Boss>();
        Assert.True(fired);
        // The boss must have moved back at least 0.1 from its farthest x.
        Assert.InRange(boss.transform.position.x, -2, farthest - 0.1f);
        Assert.False(Won);

        boss.UpdateHP(boss.hp);
        Assert.True(Until(() => Won, 8));
    }

    [Fact]
    public void PauseStopsTimeUntilResumeRestartReloadsAndMenuLeavesRunning()
    {
        Load("MainGame", 1);
        Host.Run(3.5f);
        Do("send ButtonPause OnMouseDown");
        var time = Time.time;
        Host.Run(1);
        // While paused, Host.Run must not advance Time.time.
        Assert.Equal(time, Time.time);
        Assert.True(UIManager.Instance.pausePanel.activeInHierarchy);

        Do("send PanelPause OnClickResume");
        Host.Run(1.1f);
        Assert.True(Time.time > time);
        Assert.False(UIManager.Instance.UIRoot.activeSelf);

        var game = GameManager.Instance;
        Do("send ButtonPause OnMouseDown");
        Do("send PanelPause OnClickRestart");
        // Restart reloads the scene, so a new GameManager exists, and time runs at scale 1 again.
        Assert.NotSame(game, GameManager.Instance);
        Assert.Equal(1, Time.timeScale);

        Host.Run(3.5f);
        Do("send ButtonPause OnMouseDown");
        Do("send PanelPause OnClickMenu");
        Assert.NotNull(MenuManager.Instance);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EscapeAsksToQuitNoPlaysOnYesAndBackGoToTheMenu()
    {
        Load("MainGame", 1);
        Host.Run(3.5f);
        Do("key Escape");
        // Escape freezes time and shows the quit question.
        Assert.Equal(0, Time.timeScale);
        Assert.True(UIManager.Instance.UIRoot.activeSelf);
        Assert.Contains("[ad] ping server", output.ToString());

        Do("send UI OnClickNo");
        Assert.Equal(1, Time.timeScale);
        Assert.False(UIManager.Instance.UIRoot.activeSelf);

        Do("key Escape");
        Do("send UI OnClickYes");
        Assert.NotNull(MenuManager.Instance);

        Load("MainGame", 1);
        Do("send UI OnClickBack");
        Assert.Contains("[sign-in] Google+", output.ToString());
        Assert.NotNull(MenuManager.Instance);
    }

    [Fact]
    public void DraggedShipFollowsTheFingerWithinItsMarkers()
    {
        Load("MainGame", 1);
        Do("drag Ship 5 3");
        // The drag is clamped to the ship's markers, x to -2.6 to 2.6 and y to -4.5 to 0, so a
        // drag to 5, 3 lands at 2.6, 0.
        Assert.Equal(2.6, Ship.transform.position.x, 3);
        Assert.Equal(0, Ship.transform.position.y, 3);

        Do("drag Ship -5 -9");
        Assert.Equal(-2.6, Ship.transform.position.x, 3);
        Assert.Equal(-4.5, Ship.transform.position.y, 3);
    }

    [Fact]
    public void BackgroundScrollsShieldTurnsAndExplosionsVanish()
    {
        Load("MainGame", 1);
        var background = Object.FindObjectOfType<BgScroller>().transform;
        var y = background.position.y;
        Ship.UpdateLife();
        var explosion = Object.FindObjectOfType<Explosion>();
        Host.Run(1.2f);
        // Within 1.2 s the background has moved and the explosion from the lost life is gone; the
        // shield's z angle then falls within 0.1 s.
        Assert.NotEqual(y, background.position.y);
        Assert.False(explosion.gameObject.activeSelf);

        var shield = Ship.protectedObj.transform;
        var angle = shield.localRotation.eulerAngles.z;
        Host.Run(0.1f);
        Assert.True(shield.localRotation.eulerAngles.z < angle);
    }

    [Fact]
    public void PoolReusesOnlyADespawnedInstance()
    {
        Load("MainGame", 1);
        var coin = PoolUtils.Spawn<Coin>("Coin", new Vector3(2, 2), Quaternion.identity);
        // A second spawn while the first coin is live gives another object; once despawned, the
        // first coin is handed out again and is active.
        Assert.NotSame(coin, PoolUtils.Spawn<Coin>("Coin", new Vector3(2, 2), Quaternion.identity));

        coin.transform.Despawn();
        Assert.Same(coin, PoolUtils.Spawn<Coin>("Coin", new Vector3(2, 2), Quaternion.identity));
        Assert.True(coin.gameObject.activeSelf);
    }
}
