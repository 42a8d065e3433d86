// The two scenes the scripts load by name, built in code as the scene files would hold them
// (see shared/scenes.md). Art is a blank Sprite.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using UnityEngine.UI;

public static class Scenes
{
    public const int WallLayer = 6, RoomLayer = 7, PointsLayer = 8, ProtectionLayer = 9;

    // What the start reads back: the scene's ResetDungeon (its buttons) and the HUD.
    public static ResetDungeon menu;
    public static RawImage[] hearts;
    public static RawImage dodgeIcon;
    public static Canvas deathScreen, pauseScreen;

    public static void Register()
    {
        Engine.AddScene("StartScreen", BuildStartScreen);
        Engine.AddScene("SampleScene", BuildSampleScene);
    }

    static void BuildStartScreen()
    {
        GameObject canvas = Make("Menu", null, 0, 0);
        canvas.AddComponent<Canvas>();
        menu = canvas.AddComponent<ResetDungeon>();
    }

    static void BuildSampleScene()
    {
        for (int layer = 0; layer < 32; layer++)
        {
            Physics2D.IgnoreLayerCollision(PointsLayer, layer, layer != PointsLayer && layer != ProtectionLayer);
            Physics2D.IgnoreLayerCollision(ProtectionLayer, layer, layer != PointsLayer);
        }
        var art = new Sprite();

        GameObject cameraObject = Make("Main Camera", null, 0, 0, "MainCamera");
        cameraObject.transform.position = new Vector3(0, 0, -10);
        cameraObject.AddComponent<CameraFollow>().cam = cameraObject.AddComponent<Camera>();

        GameObject prefabs = Make("Prefabs", null, 0, 0);
        prefabs.SetActive(false);

        GameObject bullet = Make("Bullet", prefabs, 0, 0, "Bullet");
        bullet.AddComponent<Bullet>().bulletSpeed = 500;
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<CircleCollider2D>().radius = 0.2f;
        bullet.AddComponent<TrailRenderer>();
        Make("BulletPool", null, 0, 0).AddComponent<BulletPool>().Bullet = bullet;

        GameObject block = Solid("Block", prefabs, 0, 0, 1, 1);
        GameObject exitDoor = Make("ExitDoor", prefabs, 0, 0);
        exitDoor.AddComponent<NextDugneon>();
        exitDoor.transform.localScale = new Vector3(2, 2, 1);
        exitDoor.AddComponent<BoxCollider2D>().isTrigger = true;

        var spiderAi = ScriptableObject.CreateInstance<SpiderAi>();
        spiderAi.moveSpeed = 20;
        spiderAi.DashSpeed = 60;
        spiderAi.Health = 2;
        GameObject spider = Enemy("Spider", prefabs, 0.5f);
        CircleCollider2D sight = spider.AddComponent<CircleCollider2D>();
        sight.radius = 6;
        sight.isTrigger = true;
        spider.AddComponent<SpiderBehaviour>().spiderData = spiderAi;

        GameObject ghoul = Enemy("Ghoul", prefabs, 0.5f);
        ghoul.AddComponent<GhoulBehaviour>().ghoulData = Ghoul(false, 2);

        GameObject fortress = Enemy("Fortress", prefabs, 1);
        Fortress fortressScript = fortress.AddComponent<Fortress>();
        fortressScript.fortressData = ScriptableObject.CreateInstance<FortressData>();
        fortressScript.fortressData.fireRate = 1;
        fortressScript.fortressData.MoveSpeed = 30;
        fortressScript.fortressData.Health = 5;
        fortressScript.ShootPoints = ShootPoints(fortress);
        fortress.AddComponent<SpawnNextRoomDoor>().nextLvl = exitDoor;

        GameObject bossGhoul = Enemy("BossGhoul", prefabs, 1);
        GhoulBehaviour bossGhoulScript = bossGhoul.AddComponent<GhoulBehaviour>();
        bossGhoulScript.ghoulData = Ghoul(true, 5);
        bossGhoulScript.ShootPoints = ShootPoints(bossGhoul);
        bossGhoul.AddComponent<SpawnNextRoomDoor>().nextLvl = exitDoor;

        var spawnData = ScriptableObject.CreateInstance<EnemySpawnData>();
        spawnData.spawnPos = new List<Vector3> { new Vector3(-5, 5, 0), new Vector3(5, 5, 0), new Vector3(-5, -5, 0), new Vector3(5, -5, 0), new Vector3(0, 6, 0), new Vector3(6, 0, 0) };
        spawnData.enemiesToSpawn = new[] { spider, ghoul };
        var bossList = ScriptableObject.CreateInstance<BossList>();
        bossList.bosses = new[] { fortress, bossGhoul };

        RoomTemplates templates = Make("RoomManager", null, 0, 0).AddComponent<RoomTemplates>();
        GameObject closed = Make("ClosedRoom", prefabs, 0, 0);
        Walls(closed, false);
        templates.ClosedRooms = closed;
        // [0] opens only back toward the room it came from; [1] has one more spawn point.
        templates.topRooms = Rooms("TopRoom", prefabs, block, spawnData, bossList, 20, 0, Generator.OpeningDirection.left);
        templates.rightRooms = Rooms("RightRoom", prefabs, block, spawnData, bossList, 0, 20, Generator.OpeningDirection.bottom);
        templates.bottomRooms = Rooms("BottomRoom", prefabs, block, spawnData, bossList, -20, 0, Generator.OpeningDirection.right);
        templates.leftRooms = Rooms("LeftRoom", prefabs, block, spawnData, bossList, 0, -20, Generator.OpeningDirection.top);

        GameObject hud = Make("HUD", null, 0, 0);
        hud.AddComponent<Canvas>();
        hearts = new RawImage[5];
        for (int i = 0; i < hearts.Length; i++)
        {
            hearts[i] = Make("Heart", hud, 0, 0).AddComponent<RawImage>();
        }
        dodgeIcon = Make("DodgeIcon", hud, 0, 0).AddComponent<RawImage>();
        Image circle = Make("DodgeCircle", hud, 0, 0).AddComponent<Image>();
        GameObject deathCanvas = Make("DeathScreen", null, 0, 0);
        deathScreen = deathCanvas.AddComponent<Canvas>();
        menu = deathCanvas.AddComponent<ResetDungeon>();
        pauseScreen = Make("PauseScreen", null, 0, 0).AddComponent<Canvas>();

        GameObject player = Make("Player", null, 0, 0, "Player");
        player.AddComponent<Rigidbody2D>().drag = 5;
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<SpriteRenderer>().sprite = art;
        LineRenderer line = player.AddComponent<LineRenderer>();
        player.AddComponent<PlayerRotation>();
        Dodge dodge = player.AddComponent<Dodge>();
        dodge.circle = circle;
        dodge.lineR = line;
        dodge.RoomLayer = 1 << RoomLayer | 1 << PointsLayer | 1 << ProtectionLayer;
        PlayerMove move = player.AddComponent<PlayerMove>();
        move.deathEffect = Make("DeathEffect", player, 0, 0).AddComponent<ParticleSystem>();
        Field<HealthDisplay>(move, "healthDisplay").Health = hearts;
        Field<DodgeDisplay>(move, "dodgeDisplay").abilityImg = dodgeIcon;
        DeathScreen screens = Field<DeathScreen>(move, "menuManager");
        screens.deathScreen = deathScreen;
        screens.pauseScreen = pauseScreen;
        GameObject shootPoint = Make("ShootPoint", player, 0, 0);
        shootPoint.transform.localRotation = Quaternion.Euler(0, 0, 90);
        PlayerShoot shoot = shootPoint.AddComponent<PlayerShoot>();
        shoot.bullet = bullet;
        shoot.fireRate = 0.25f;

        GameObject start = Room("StartRoom", null, 0, 0);
        Point(start, 0, 20, Generator.OpeningDirection.bottom);
        Point(start, 0, -20, Generator.OpeningDirection.top);
        Point(start, 20, 0, Generator.OpeningDirection.left);
        Point(start, -20, 0, Generator.OpeningDirection.right);
        GameObject centre = Make("CenterBlock", start, 0, 0, "Untagged", ProtectionLayer);
        centre.AddComponent<BoxCollider2D>().isTrigger = true;
        centre.AddComponent<CenterBlockProtectionService>();
    }

    // A serialised private field of a script, as the scene file would set it.
    public static T Field<T>(object script, string name) => (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

    static GameObject Make(string name, GameObject parent, float x, float y, string tag = "Untagged", int layer = 0)
    {
        var go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.SetParent(parent?.transform);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Solid(string name, GameObject parent, float x, float y, float width, float height)
    {
        GameObject go = Make(name, parent, x, y, "Wall", WallLayer);
        go.transform.localScale = new Vector3(width, height, 1);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    static GameObject Enemy(string name, GameObject parent, float radius)
    {
        GameObject go = Make(name, parent, 0, 0, "Enemy");
        go.AddComponent<Rigidbody2D>().drag = 2;
        go.AddComponent<CircleCollider2D>().radius = radius;
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static GhoulData Ghoul(bool isBoss, int health)
    {
        var data = ScriptableObject.CreateInstance<GhoulData>();
        data.walkSpeed = 10;
        data.agrospeed = 30;
        data.rageDelay = 2;
        data.agroTime = 2;
        data.fireRate = 0.5f;
        data.isBoss = isBoss;
        data.Health = health;
        return data;
    }

    static GameObject[] ShootPoints(GameObject boss)
    {
        var points = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            points[i] = Make("ShootPoint", boss, 0, 0);
            points[i].transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
            points[i].transform.localPosition = points[i].transform.up * 1.5f;
        }
        return points;
    }

    // Walls round a 20 x 20 room, with a 3 wide gap in the middle of each side when gaps is set.
    static void Walls(GameObject room, bool gaps)
    {
        float length = gaps ? 8.5f : 20;
        foreach (float along in gaps ? new[] { -5.75f, 5.75f } : new[] { 0f })
        {
            Solid("Wall", room, -9.5f, along, 1, length);
            Solid("Wall", room, 9.5f, along, 1, length);
            Solid("Wall", room, along, 9.5f, length, 1);
            Solid("Wall", room, along, -9.5f, length, 1);
        }
    }

    static GameObject Room(string name, GameObject parent, float x, float y)
    {
        GameObject room = Make(name, parent, x, y);
        room.AddComponent<AddRooms>();
        // Doors 0 and 1 stand 2.5 above the left and right gaps, doors 2 and 3 2.5 left of the
        // top and bottom gaps.
        room.AddComponent<DoorManager>().doors = new[]
        {
            Solid("Door", room, -9.5f, 2.5f, 1, 3), Solid("Door", room, 9.5f, 2.5f, 1, 3),
            Solid("Door", room, -2.5f, 9.5f, 3, 1), Solid("Door", room, -2.5f, -9.5f, 3, 1)
        };
        Walls(room, true);
        GameObject light = Make("Light", room, 0, 0, "Untagged", RoomLayer);
        light.AddComponent<RoomLightManager>().roomsLight = light.AddComponent<Light2D>();
        light.transform.localScale = new Vector3(18, 18, 1);
        light.AddComponent<BoxCollider2D>().isTrigger = true;
        return room;
    }

    static GameObject[] Rooms(string name, GameObject prefabs, GameObject block, EnemySpawnData spawnData, BossList bossList, float pointX, float pointY, Generator.OpeningDirection opening)
    {
        var rooms = new GameObject[2];
        for (int i = 0; i < 2; i++)
        {
            rooms[i] = Room(name + i, prefabs, 0, 0);
            EnemyManager enemies = rooms[i].AddComponent<EnemyManager>();
            enemies.enemySpawnData = spawnData;
            enemies.bossList = bossList;
            rooms[i].AddComponent<ObstikalSpawner>().obstical = block;
        }
        Point(rooms[1], pointX, pointY, opening);
        return rooms;
    }

    // A spawn point; opening names the side on which the room built here opens.
    static void Point(GameObject room, float x, float y, Generator.OpeningDirection opening)
    {
        GameObject point = Make("SpawnPoint", room, x, y, "Points", PointsLayer);
        point.AddComponent<CircleCollider2D>().isTrigger = true;
        point.AddComponent<Rigidbody2D>().isKinematic = true;
        point.AddComponent<Generator>().openingDirection = opening;
    }
}
