/*
 * Each test loads a scene with Play.Load, advances it with Play.Steps, some while holding the
 * listed KeyCodes, and then checks positions, components, tags and screens of the running game.
 * Aiming goes through Play.Aim, and scene objects are reached through Play and Scenes; the exit
 * door is the only object found by name. Object.Destroy only adds to a queue and does not itself
 * mark the object destroyed, so checks on destroyed objects come after further steps. Assert.Equal
 * with a third integer argument rounds both values to that many decimal places before comparing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/jobs.md, through the scenes that the start builds.
public class JobTests
{
    [Fact]
    public void StartScreenEntersTheDungeonAndQuits()
    {
        Play.Load("StartScreen");
        ResetDungeon menu = Scenes.menu;
        menu.GoToDungeon();
        Play.Steps(1);
        Assert.Equal("SampleScene", Engine.scene);
        Assert.NotNull(Play.Player);
        menu.EndGame();
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DungeonGrowsFromTheStartRoomAndTagsOneBossRoom()
    {
        Play.Load("SampleScene", 3);
        Play.Steps(480);
        var rooms = Play.Templates.rooms;
        Assert.Equal("StartRoom", rooms[0].name);
        Assert.True(rooms.Count >= 5);
        // Every room has its own x,y position: if two rooms shared one, Distinct would shrink the
        // count below rooms.Count.
        Assert.Equal(rooms.Count, rooms.Select(r => (Vector2)r.transform.position).Distinct().Count());
        Assert.DoesNotContain(rooms, r => r.CompareTag("BossRoom"));
        Play.Steps(40);
        Assert.Single(rooms, r => r.CompareTag("BossRoom"));
        Assert.False(rooms[0].CompareTag("BossRoom"));

        // Side lists shorter than the bottom list still build a room on every side.
        Play.Load("SampleScene", 3);
        RoomTemplates templates = Play.Templates;
        templates.topRooms = templates.topRooms.Take(1).ToArray();
        templates.rightRooms = templates.rightRooms.Take(1).ToArray();
        templates.leftRooms = templates.leftRooms.Take(1).ToArray();
        Play.Steps(20);
        // Five rooms are the start room plus one room on each of four sides, built within 20 steps
        // even with a single template in the top, right and left lists.
        Assert.Equal(5, templates.rooms.Count);
    }

    [Fact]
    public void EachRoomPlacesItsPatternsEightBlocks()
    {
        Play.Load("SampleScene", 3);
        Play.Steps(40);
        var spawners = Play.Templates.rooms.Skip(1).Select(r => r.GetComponent<ObstikalSpawner>()).ToList();
        // At least one room must get eight blocks, so the loop below cannot pass with every room
        // empty.
        Assert.Contains(spawners, s => s.obsticals.Count == 8);
        foreach (ObstikalSpawner spawner in spawners)
        {
            // A pattern whose name starts with none places no blocks; every other pattern places
            // eight.
            bool empty = spawner.spawnPaterns.ToString().StartsWith("none");
            Assert.Equal(empty ? 0 : 8, spawner.obsticals.Count);
            for (int i = 0; i < spawner.obsticals.Count; i++)
            {
                Transform block = spawner.obsticals[i].transform;
                Assert.Equal(spawner.transform, block.parent);
                // Each block sits at its spawner's world position minus the matching entry of
                // positions, compared in x and y only.
                Assert.Equal((Vector2)(spawner.transform.position - spawner.positions[i]), (Vector2)block.position);
                Assert.Equal(spawner.Scales[i].x, block.localScale.x);
            }
        }
    }

    [Fact]
    public void KeysPushThePlayerWhoTurnsWithTheCursor()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        Play.Aim(10, 0);
        Play.Steps(25, KeyCode.D);
        Vector3 at = Play.Player.transform.position;
        // Holding D for 25 steps must carry the player over one unit right while y stays within
        // 0.01, and the aim at (10, 0) must turn PlayerShoot's up vector along +x.
        Assert.True(at.x > 1 && System.Math.Abs(at.y) < 0.01f);
        Assert.True(Play.Player.GetComponentInChildren<PlayerShoot>().transform.up.x > 0.99f);
        Play.Steps(25, KeyCode.W, KeyCode.A);
        Vector3 moved = Play.Player.transform.position - at;
        Assert.True(moved.y > 1 && moved.x < moved.y);
    }

    [Fact]
    public void LeftButtonFiresPooledBulletsAtTheCursorOncePerFireRate()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        Play.Aim(4, 6);
        Play.Steps(1);
        Play.Steps(10, KeyCode.Mouse0);
        // Ten steps with the button held give exactly one bullet, whose velocity must point within
        // 0.01 of the aim direction (4, 6).
        GameObject bullet = Assert.Single(Play.Bullets);
        Vector2 heading = bullet.GetComponent<Rigidbody2D>().velocity.normalized;
        Assert.True(Vector2.Distance(heading, new Vector2(4, 6).normalized) < 0.01f);
        Play.Steps(60);
        // Sixty steps later Play.Bullets is empty; the shot after aiming at (-4, 6) must then
        // follow the new cursor.
        Assert.Empty(Play.Bullets);
        Play.Aim(-4, 6);
        Play.Steps(1);
        Play.Steps(5, KeyCode.Mouse0);
        heading = Assert.Single(Play.Bullets).GetComponent<Rigidbody2D>().velocity.normalized;
        Assert.True(Vector2.Distance(heading, new Vector2(-4, 6).normalized) < 0.01f);
    }

    [Fact]
    public void DodgeShowsItsLineThenTeleportsUpToFiveUnitsOrOntoAWall()
    {
        Play.Load("SampleScene");
        Play.Steps(205);
        GameObject player = Play.Player;
        LineRenderer line = player.GetComponent<LineRenderer>();
        Play.Aim(20, 0);
        Play.Steps(1, KeyCode.LeftShift);
        Assert.True(player.GetComponent<Dodge>().circle.enabled);
        // A line end of (5, 0) while the cursor is 20 units away shows the dodge line is capped at
        // five units.
        Assert.Equal(new Vector2(5, 0), (Vector2)line.GetPosition(1));
        Play.Steps(1, KeyCode.LeftShift, KeyCode.Mouse0);
        Assert.InRange(player.transform.position.x, 5, 6);
        // Alpha 0.3 on the dodge icon, checked to two decimals, follows the dodge; the icon is
        // back to full alpha 1 after 200 steps.
        Assert.Equal(0.3f, Scenes.dodgeIcon.color.a, 2);
        Play.Steps(1, KeyCode.LeftShift);
        Assert.False(player.GetComponent<Dodge>().circle.enabled);
        Play.Steps(200);
        Assert.Equal(1, Scenes.dodgeIcon.color.a);
        player.transform.position = new Vector3(5, 6, 0);
        Play.Aim(0, 20);
        Play.Steps(1, KeyCode.LeftShift, KeyCode.Mouse0);
        // From y = 6 a full five-unit dodge would end at 11, so a landing between 9 and 9.6 shows
        // it stopped short.
        Assert.InRange(player.transform.position.y, 9, 9.6f);
    }

    [Fact]
    public void EnteringARoomMovesTheCameraLightsItAndHoldsItsDoorsUntilItIsClear()
    {
        Play.Load("SampleScene", 3);
        Play.Steps(55);
        GameObject room = Play.RoomAt(20, 0);
        DoorManager doors = room.GetComponent<DoorManager>();
        Vector3 door = doors.doors[0].transform.position;
        Play.Steps(70, KeyCode.D);
        Play.Steps(100);
        Assert.Equal(new Vector2(20, 0), (Vector2)Camera.main.transform.position);
        Assert.True(room.GetComponentInChildren<RoomLightManager>().roomsLight.intensity > 0.9f);
        // Door 0 sits 2.5 below its start and door 2 sits 2.5 right of its stored oldPos, both to
        // three decimals.
        Assert.Equal(door.y - 2.5f, doors.doors[0].transform.position.y, 3);
        Assert.Equal(doors.doors[2].transform.position.x, doors.oldPos[2].x + 2.5f, 3);
        var enemies = room.GetComponent<EnemyManager>().enemiesInRoom;
        Assert.NotEmpty(enemies);
        // Destroy only queues the enemies; after the following 110 steps door 0 must be back at
        // its first position.
        enemies.ForEach(Object.Destroy);
        Play.Steps(110);
        Assert.Equal(door, doors.doors[0].transform.position);
        Play.Steps(100, KeyCode.A);
        Play.Steps(60);
        // Walking back left returns the camera to the start room at (0, 0) and dims the visited
        // room's light below 0.1.
        Assert.Equal(new Vector2(0, 0), (Vector2)Camera.main.transform.position);
        Assert.True(room.GetComponentInChildren<RoomLightManager>().roomsLight.intensity < 0.1f);
    }

    [Fact]
    public void SpiderLungesGhoulChargesBothPushOffWallsAndDieFromBullets()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        GameObject[] kinds = Play.RoomPrefab.enemySpawnData.enemiesToSpawn;
        GameObject spider = Play.Spawn(kinds[0], 5, 0);
        GameObject ghoul = Play.Spawn(kinds[1], -8, -8);
        GameObject walled = Play.Spawn(kinds[0], 8.6f, -5);
        Play.Steps(95);
        // After 95 steps the spider still sits at x = 5 to three decimals, the ghoul moves at a
        // speed between 1 and 5, and the spider placed at x 8.6 already moves left; 15 steps later
        // the spider is below x 4.5 and the ghoul faster than 6.
        Assert.Equal(5, spider.transform.position.x, 3);
        Assert.InRange(ghoul.GetComponent<Rigidbody2D>().velocity.magnitude, 1, 5);
        Assert.True(walled.GetComponent<Rigidbody2D>().velocity.x < 0);
        Play.Steps(15);
        Assert.True(spider.transform.position.x < 4.5f);
        Assert.True(ghoul.GetComponent<Rigidbody2D>().velocity.magnitude > 6);
        Play.Aim(4, 0);
        Play.Steps(1);
        Play.Steps(40, KeyCode.Mouse0);
        // The comparison uses Object's == operator, which is true once the spider is marked
        // destroyed.
        Assert.True(spider == null);
    }

    [Fact]
    public void BossesFightAndTheExitDoorTheyLeaveLoadsAFreshDungeon()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        GameObject fortress = Play.Spawn(Play.RoomPrefab.bossList.bosses[0], 4, 4);
        Play.Steps(60);
        Assert.NotEqual(new Vector2(4, 4), (Vector2)fortress.transform.position);
        Assert.NotEqual(0, fortress.transform.rotation.z, 3);
        Assert.Equal(4, Play.Bullets.Count(b => b.GetComponent<Bullet>().goodOrBad == 1));
        GameObject player = Play.Player;
        Object.Destroy(fortress);
        Play.Steps(1);
        GameObject door = GameObject.Find("ExitDoor(Clone)");
        // The exit door, named with the (Clone) suffix that Instantiate adds, stands at the
        // fortress's last x,y position one step after Destroy.
        Assert.Equal((Vector2)fortress.transform.position, (Vector2)door.transform.position);
        player.transform.position = door.transform.position;
        Play.Steps(1);
        // One step on the door replaces the dungeon: the old player compares equal to null and the
        // room list starts empty.
        Assert.True(player == null);
        Assert.Empty(Play.Templates.rooms);
    }

    [Fact]
    public void HitsCostHeartsUntilThePlayerDiesAndTimeStops()
    {
        Play.Load("SampleScene");
        Play.Steps(110);
        GameObject player = Play.Player;
        GameObject spider = Play.Spawn(Play.RoomPrefab.enemySpawnData.enemiesToSpawn[0], 0.6f, 0);
        Play.Steps(1);
        // One step beside the spider at x 0.6 leaves four hearts and pushes the player toward
        // negative x, away from it.
        Assert.Equal(4, Play.Hearts);
        Assert.True(player.GetComponent<Rigidbody2D>().velocity.x < 0);
        Object.Destroy(spider);
        Play.Steps(105);
        Play.ShootPlayer(3);
        // Each shot costs one heart: 4 - 3 = 1 keeps the death screen off, and the last shot
        // reaching 0 opens it, clears the player's sprite and sets timeScale to 0.
        Assert.Equal(1, Play.Hearts);
        Assert.False(Scenes.deathScreen.enabled);
        Play.ShootPlayer(1);
        Assert.Equal(0, Play.Hearts);
        Assert.True(Scenes.deathScreen.enabled);
        Assert.Null(player.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void NPausesAndResumes()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        Play.Steps(1, KeyCode.N);
        Assert.True(Scenes.pauseScreen.enabled);
        Vector3 at = Play.Player.transform.position;
        Play.Steps(20, KeyCode.D);
        // While paused, 20 steps holding D must leave the position exactly unchanged.
        Assert.Equal(at, Play.Player.transform.position);
        Play.Steps(1, KeyCode.N);
        Assert.False(Scenes.pauseScreen.enabled);
        Play.Steps(20, KeyCode.D);
        Assert.True(Play.Player.transform.position.x > at.x + 1);
    }

    [Fact]
    public void DeathScreenButtonsStartARunningDungeonGoToTheMenuAndQuit()
    {
        Play.Load("SampleScene");
        Play.Steps(110);
        Play.ShootPlayer(5);
        Assert.True(Scenes.deathScreen.enabled);
        Scenes.menu.ResetCurDungeon();
        // After ResetCurDungeon the game runs again: 80 steps holding D carry the player past x
        // 0.5 and the death screen is off.
        Play.Steps(80, KeyCode.D);
        Assert.False(Scenes.deathScreen.enabled);
        Assert.True(Play.Player.transform.position.x > 0.5f);
        Scenes.menu.GoToMenu();
        Play.Steps(1);
        Assert.Equal("StartScreen", Engine.scene);
        Scenes.menu.EndGame();
        Assert.True(Application.quitRequested);
    }
}
