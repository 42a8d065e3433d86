/*
 * Checks game rules by loading SampleScene through Play, moving objects or firing pooled bullets
 * directly, stepping the loop and asserting on hearts, rooms, generators and bullets.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, where a slip would give a wrong result.
public class RuleTests
{
    [Fact]
    public void HeartsGoFromTheFirstASecondHitWithinTwoSecondsCostsNothingAndAddHealhImgGivesTheLastBack()
    {
        Play.Load("SampleScene");
        Play.Steps(110);
        Play.Pool.GrabBullet(Play.Player.transform.position, Quaternion.identity, 1);
        Play.Steps(1);
        Play.Pool.GrabBullet(Play.Player.transform.position, Quaternion.identity, 1);
        Play.Steps(1);
        // Two bullets one step apart must cost only the first heart.
        Assert.Equal(new[] { false, true, true, true, true }, Scenes.hearts.Select(h => h.gameObject.activeSelf));
        // Reads the player's healthDisplay field through Scenes.Field; restoring the switched-off
        // heart brings the count back to five.
        Scenes.Field<HealthDisplay>(Play.Player.GetComponent<PlayerMove>(), "healthDisplay").AddHealhImg();
        Assert.Equal(5, Play.Hearts);
    }

    [Fact]
    public void RoomSpawnsOnlyOnTheFirstVisitIsClearOnlyWhenAllItsEnemiesAreGoneAndTheBossRoomGetsABoss()
    {
        Play.Load("SampleScene", 4);
        Play.Steps(55);
        GameObject player = Play.Player;
        GameObject room = Play.Spawn(Play.Templates.topRooms[0], 100, 0);
        Play.Steps(2);
        player.transform.position = new Vector3(100, 0, 0);
        Play.Steps(2);
        EnemyManager enemies = room.GetComponent<EnemyManager>();
        int count = enemies.enemiesInRoom.Count;
        Assert.True(count >= 2);
        // Object.Destroy takes effect at the end of the frame, so steps follow each removal before
        // EnemiesAlive is read; one survivor keeps the room uncleared.
        enemies.enemiesInRoom.Skip(1).ToList().ForEach(Object.Destroy);
        Play.Steps(2);
        Assert.True(enemies.EnemiesAlive);
        Object.Destroy(enemies.enemiesInRoom[0]);
        Play.Steps(2);
        Assert.False(enemies.EnemiesAlive);
        player.transform.position = new Vector3(0, 0, 0);
        Play.Steps(2);
        player.transform.position = new Vector3(100, 0, 0);
        Play.Steps(2);
        // After leaving and re-entering, the list must still hold the first visit's count.
        Assert.Equal(count, enemies.enemiesInRoom.Count);

        GameObject bossRoom = Play.Spawn(Play.Templates.topRooms[0], 140, 0);
        // The tag is set before the player enters, so the first visit must yield exactly one
        // enemy.
        bossRoom.tag = "BossRoom";
        Play.Steps(2);
        player.transform.position = new Vector3(140, 0, 0);
        Play.Steps(2);
        GameObject boss = Assert.Single(bossRoom.GetComponent<EnemyManager>().enemiesInRoom);
        // Unity appends (Clone) to an instance's name, which ties the spawned boss to a boss list
        // entry.
        Assert.Contains(Play.RoomPrefab.bossList.bosses, b => b.name + "(Clone)" == boss.name);
    }

    [Fact]
    public void SpawnPointsThatMeetLeaveOneClosedRoomAndTheCentreBlockDestroysWhatReachesIt()
    {
        Play.Load("SampleScene");
        Play.Steps(2);
        Generator right = Play.Spawn(Play.Templates.topRooms[1], 100, 0).GetComponentInChildren<Generator>();
        Generator up = Play.Spawn(Play.Templates.rightRooms[1], 120, -20).GetComponentInChildren<Generator>();
        GameObject towardStart = Play.Spawn(Play.Templates.topRooms[1], -20, 0);
        Play.Steps(20);
        // The two rooms are placed so their spawn points meet at (120, 0); exactly one must be
        // switched off, leaving one closed room and no registered room there.
        Assert.Single(new[] { right, up }, p => !p.gameObject.activeSelf);
        Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "ClosedRoom(Clone)" && Vector2.Distance(g.transform.position, new Vector2(120, 0)) < 0.1f);
        Assert.Null(Play.RoomAt(120, 0));
        // GetComponentInChildren skips inactive children, so null means this generator is gone or
        // off.
        Assert.Null(towardStart.GetComponentInChildren<Generator>());
        Assert.Single(Play.Templates.rooms, r => Vector2.Distance(r.transform.position, new Vector2(0, 0)) < 0.1f);
    }

    [Fact]
    public void TheStartRoomIsNeverTheBossRoomEvenAlone()
    {
        Play.Load("SampleScene");
        foreach (GameObject point in GameObject.FindGameObjectsWithTag("Points"))
        {
            point.SetActive(false);
        }
        // With every spawn point off, the list must hold only the start room after 520 steps.
        Play.Steps(520);
        GameObject start = Assert.Single(Play.Templates.rooms);
        Assert.False(start.CompareTag("BossRoom"));
    }

    [Fact]
    public void BulletsHurtOnlyTheOtherSideAndStopEachOther()
    {
        Play.Load("SampleScene");
        Play.Steps(110);
        Play.Pool.GrabBullet(Play.Player.transform.position, Quaternion.identity, 0);
        Play.Steps(1);
        Assert.Equal(5, Play.Hearts);
        GameObject spider = Play.Spawn(Play.RoomPrefab.enemySpawnData.enemiesToSpawn[0], 5, 5);
        // Type 1 comes first and the spider must survive both shots; two type 0 bullets must then
        // destroy it.
        for (int goodOrBad = 1; goodOrBad >= 0; goodOrBad--)
        {
            Assert.True(spider != null);
            for (int i = 0; i < 2; i++)
            {
                Play.Pool.GrabBullet(spider.transform.position, Quaternion.identity, goodOrBad);
                Play.Steps(1);
            }
        }
        Assert.True(spider == null);
        // The next two grabs are expected to reuse these two idle bullets; fired from one point
        // with opposite types, both must be off after a step.
        var pair = Play.Pool.bullets.Where(b => !b.activeSelf).Take(2).ToList();
        Play.Pool.GrabBullet(new Vector3(-5, -5, 0), Quaternion.identity, 0);
        Play.Pool.GrabBullet(new Vector3(-5, -5, 0), Quaternion.identity, 1);
        Play.Steps(1);
        Assert.DoesNotContain(pair, b => b.activeSelf);
    }

    [Fact]
    public void BossGhoulShootsOnlyWhileCharging()
    {
        Play.Load("SampleScene");
        Play.Steps(55);
        Play.Spawn(Play.RoomPrefab.bossList.bosses[1], 1000, 1000);
        Play.Steps(95);
        // FindGameObjectsWithTag returns only active objects, so idle pool bullets are not
        // counted.
        Assert.Empty(Play.Bullets);
        Play.Steps(10);
        Assert.Equal(4, Play.Bullets.Length);
    }
}
