// The three scenes of the game, built in code with the objects and fields that their scripts read, as the
// Unity scenes would hold them. There is no art: audio clips are blank placeholders.
using System.Collections.Generic;
using System.Linq;
using Holoville.HOTween.Path;
using Rooster;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Only records the builders; each one runs later, when its scene is loaded, under the name
    /// that LoadLevel is called with.
    /// </summary>
    public static void Register()
    {
        Host.Scene("MenuScene", Menu);
        Host.Scene("MapScene", Map);
        Host.Scene("MainGame", MainGame);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent; an object
    /// made inactive is skipped by Host's frames until something activates it.
    /// </summary>
    static Transform Put(string name, float x = 0, float y = 0, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        return go.transform;
    }

    static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null, bool active = true) where T : Component
    {
        return Put(name, x, y, parent, active).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Gives the object a box collider; a height of 0 makes it square, so Box(part, 0.6f) is 0.6 by
    /// 0.6.
    /// </summary>
    static T Box<T>(T part, float width, float height = 0) where T : Component
    {
        part.gameObject.AddComponent<Collider2D>().size = new Vector3(width, height > 0 ? height : width);
        return part;
    }

    /// <summary>
    /// Builds an inactive template and registers it with Host under its name, which is what
    /// Resources.Load, and so PoolUtils.Spawn by name, returns; a size of 0 leaves it without a
    /// collider.
    /// </summary>
    static T Prefab<T>(string name, float size, string tag = "Untagged") where T : Component
    {
        var prefab = Add<T>(name, active: false);
        prefab.gameObject.tag = tag;
        Host.Prefab(name, prefab.gameObject);
        return size > 0 ? Box(prefab, size) : prefab;
    }

    /// <summary>
    /// Reads the numbers as x, y pairs, so Path(-2, 3, -1, 1, -2, 0) gives the points (-2, 3), (-1,
    /// 1), (-2, 0); an odd last number is dropped.
    /// </summary>
    static HOPath Path(params float[] xy)
    {
        var path = Add<HOPath>("Path");
        path.Points = Enumerable.Range(0, xy.Length / 2).Select(i => new Vector3(xy[2 * i], xy[2 * i + 1])).ToArray();
        return path;
    }

    static List<AudioClip> Clips(params string[] names) => names.Select(n => new AudioClip { name = n }).ToList();

    static void Common()
    {
        var sound = Add<SoundManager>("SoundManager");
        sound.musics = Clips("rainforest");
        sound.sounds = Clips("explosion_large_01", "unit_soldier_death_03", "failure_tune", "victory");
        var background = Add<BgScroller>("Background");
        background.scrollSpeed = 0.5f;
        background.tileSizeY = 10;
    }

    static void Menu()
    {
        Common();
        var menu = Add<MenuManager>("Menu");
        menu.txtMusic = Add<UISprite>("Music");
        menu.txtSound = Add<UISprite>("Sound");
        menu.popupExit = Add<RoosterPopupExit>("PopupExit", active: false);
    }

    /// <summary>
    /// Ten level items sit 0.6 apart in one inactive row, the same row is given as both itemLevel
    /// and itemLevel2, and the grid stacks children 1 apart downward when repositioned.
    /// </summary>
    static void Map()
    {
        Common();
        var map = Add<MapManager>("Map");
        var row = Put("Row", active: false);
        for (int i = 0; i < 10; i++)
        {
            var item = Add<ItemLevel>("Item", i * 0.6f, 0, row);
            item.gameObject.AddComponent<UISprite>();
            Add<UILabel>("Label", 0, 0, item.transform);
        }
        map.itemLevel = map.itemLevel2 = row.gameObject;
        map.grid = Add<UIGrid>("Grid");
        map.grid.cellHeight = 1;
    }

    static void MainGame()
    {
        Common();
        var camera = Add<tk2dCamera>("Camera");
        camera.gameObject.AddComponent<Camera>();
        var game = Add<GameManager>("GameManager");
        game.cameraGame = camera;
        game.txtCoin = Add<tk2dTextMesh>("Coin");
        game.txtLife = Add<tk2dTextMesh>("Life");

        // The three guns are children, so their offsets are relative to the ship, while Left,
        // Right, Bottom and Top are placed in world coordinates.
        var ship = Add<SpaceShip>("Ship", 0, -3.5f);
        ship.timeMove = 10;
        ship.fireRate = 0.4f;
        ship.gun1 = Put("Gun", 0, 0.5f, ship.transform);
        ship.gun2 = Put("Gun", -0.3f, 0.3f, ship.transform);
        ship.gun3 = Put("Gun", 0.3f, 0.3f, ship.transform);
        ship.left = Put("Left", -2.6f, 0);
        ship.right = Put("Right", 2.6f, 0);
        ship.bottom = Put("Bottom", 0, -4.5f);
        ship.top = Put("Top", 0, 0);
        var bullet = Prefab<BulletShip>("Bullet", 0.1f, "BulletShip");
        bullet.damage = 1;
        bullet.speed = 10;
        ship.bulletDefault = bullet;
        ship.bullets = Enumerable.Range(0, 6).Select(i => new GunShip { bullets = new Bullet[] { bullet, bullet } }).ToArray();
        // The shield starts inactive, as a child that follows the ship.
        var shield = Add<Rotate>("Shield", 0, 0, ship.transform, false);
        shield.speed = 5;
        ship.protectedObj = shield.gameObject;
        // The collider tagged Ship is a 0.6 square on the child Body, not on the Ship object
        // itself.
        Box(Put("Body", 0, 0, ship.transform), 0.6f).gameObject.tag = "Ship";

        // A 5 by 7 grid of areas: columns run x from -2.4 to 2.4 in steps of 0.8, and rows run y
        // from 4 down to 1.6 in steps of 0.6, so row 2, column 3 is at (0, 2.8).
        for (int row = 0; row < 5; row++)
            for (int column = 0; column < 7; column++)
            {
                var area = Add<SelectArea>("Area", -2.4f + 0.8f * column, 4 - 0.6f * row);
                area.row = row;
                area.column = column;
            }

        var spawner = Add<SpawnerManager>("Spawner");
        // Enemy prefabs are named by type and id, here Enemy1 to Enemy3 and Boss0, all tagged
        // Enemy; the boss gets a 1.5 collider instead of 0.5.
        spawner.enemyList = new List<Enemy> { Enemy<Enemy>(1, 1, 4, BulletType.Bullet1), Enemy<Enemy>(2, 2, 4, BulletType.Bullet3, true), Enemy<Enemy>(3, 3, 5, BulletType.Bullet2) };
        spawner.bossList = new List<Boss> { Enemy<Boss>(0, 30, 0, BulletType.Bullet1, false, 1.5f) };
        // Two spawn points mirrored at x = -4 and 4, each with two paths that mirror the other
        // point's.
        spawner.spawnList = new List<SpawnItem>
        {
            new SpawnItem { spawnPoint = Put("SpawnPoint", -4, 5), pathList = new List<HOPath> { Path(-2, 3, -1, 1, -2, 0), Path(-1, 4, 1, 2, 0, 0, -2, 1) } },
            new SpawnItem { spawnPoint = Put("SpawnPoint", 4, 5), pathList = new List<HOPath> { Path(2, 3, 1, 1, 2, 0), Path(1, 4, -1, 2, 0, 0, 2, 1) } },
        };
        spawner.pathFlies = new List<HOPath> { Path(-2, 0, 2, -2, 0, -3), Path(2, 0, -2, -2, 0, -3) };
        spawner.pathBoss = new List<HOPath> { Path(-2, 2.5f, 2, 2.5f) };
        spawner.pathEnds = new List<Transform> { Put("PathEnd", -2, -6), Put("PathEnd", 2, -6) };
        // Five gift prefabs with types 1 to 5 (the cast skips 0), all with speed 3.
        spawner.giftList = Enumerable.Range(1, 5).Select(i => Prefab<Gift>("Gift", 0.3f)).ToList();
        for (int i = 0; i < 5; i++)
        {
            spawner.giftList[i].type = (GiftType)(i + 1);
            spawner.giftList[i].speed = 3;
        }
        spawner.ship = ship;

        // Four walls tagged Bound frame the field: 10 by 1 bars at y = -6.5 and 6.5, and 1 by 14
        // bars at x = -4 and 4.
        Box(Put("Bound", 0, -6.5f), 10, 1).gameObject.tag = "Bound";
        Box(Put("Bound", 0, 6.5f), 10, 1).gameObject.tag = "Bound";
        Box(Put("Bound", -4, 0), 1, 14).gameObject.tag = "Bound";
        Box(Put("Bound", 4, 0), 1, 14).gameObject.tag = "Bound";

        var ui = Add<UIManager>("UI");
        // The UI root and its panels start inactive, so none of them ticks until shown.
        var root = Put("UIRoot", active: false);
        ui.UIRoot = root.gameObject;
        ui.panelInfo = Put("PanelInfo", 0, 0, root, false).gameObject;
        ui.txtLevel = Add<UILabel>("Level", 0, 695, ui.panelInfo.transform);
        var pause = Add<PauseManager>("PanelPause", 0, 0, root, false);
        pause.tween = pause.gameObject.AddComponent<TweenPosition>();
        pause.tween.from = new Vector3(0, 10);
        ui.pausePanel = pause.gameObject;
        var victory = Add<VictoryManager>("PanelVictory", 0, 0, root, false);
        victory.effects = new List<GameObject> { Put("Effect", 0, 0, victory.transform, false).gameObject, Put("Effect", 0, 0, victory.transform, false).gameObject };
        victory.txtCoin = Add<UILabel>("Coins", 0, 0, victory.transform);
        ui.panelVictory = victory.gameObject;
        var defeat = Add<DefeatManager>("PanelDefeat", 0, 0, root, false);
        defeat.txtCoin = Add<UILabel>("Coins", 0, 0, defeat.transform);
        ui.panelDefeat = defeat.gameObject;
        ui.buttonPause = Add<tk2dButton>("ButtonPause");

        Prefab<Coin>("Coin", 0.3f).numberCoin = 10;
        // Explosions get size 0, so they have no collider.
        foreach (var name in new[] { "[Explosion]Dead", "[Explosion]Touch", "[Explosion]Enemy" })
            Prefab<Explosion>(name, 0).timeDestroy = 0.5f;
        foreach (var name in new[] { "[Bullet]enm_1", "[Bullet]enm_2" })
        {
            var enemyBullet = Prefab<BulletEnemy>(name, 0.1f, "BulletEnemy");
            enemyBullet.damage = 1;
            enemyBullet.speed = 5;
        }
    }

    /// <summary>
    /// The prefab name is the type name plus id; for example, Enemy&lt;Enemy&gt;(2, ...) makes
    /// Enemy2.
    /// </summary>
    static T Enemy<T>(int id, float hp, float speed, BulletType bulletType, bool haveGift = false, float size = 0.5f) where T : Enemy
    {
        var enemy = Prefab<T>(typeof(T).Name + id, size, "Enemy");
        enemy.id = id;
        enemy.hp = hp;
        enemy.speed = speed;
        enemy.bulletType = bulletType;
        enemy.haveGift = haveGift;
        return enemy;
    }
}
