/*
 * Starts a scene from a fixed state and advances it frame by frame. Load resets the seed, input,
 * mouse, quit flag and time scale before loading, and the other members find scene objects by name
 * or tag. Tests run one at a time because they all drive the same static Input, Time and scene
 * state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the start's own scenes: loads one, holds keys and steps the loop.
static class Play
{
    public static void Load(string scene, int seed = 1)
    {
        Scenes.Register();
        Random.InitState(seed);
        Input.Hold();
        Input.mousePosition = new Vector3(0, 0, 0);
        Application.quitRequested = false;
        Time.timeScale = 1;
        Engine.LoadScene(scene);
    }

    public static void Steps(int count, params KeyCode[] keys)
    {
        // The keys stay held for every step and are released afterwards, so a later call starts
        // with nothing pressed.
        Input.Hold(keys);
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
        Input.Hold();
    }

    public static void Aim(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
    public static GameObject Player => GameObject.Find("Player");
    public static RoomTemplates Templates => GameObject.Find("RoomManager").GetComponent<RoomTemplates>();
    public static EnemyManager RoomPrefab => Templates.topRooms[0].GetComponent<EnemyManager>();
    public static BulletPool Pool => GameObject.Find("BulletPool").GetComponent<BulletPool>();
    /// <summary>
    /// Counts only hearts whose objects are active, so a lost heart is one switched off.
    /// </summary>
    public static int Hearts => System.Array.FindAll(Scenes.hearts, h => h.gameObject.activeSelf).Length;
    public static GameObject[] Bullets => GameObject.FindGameObjectsWithTag("Bullet");
    public static GameObject Spawn(GameObject prefab, float x, float y) => Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
    public static GameObject RoomAt(float x, float y) => Templates.rooms.Find(r => Vector2.Distance(r.transform.position, new Vector2(x, y)) < 0.1f);

    // An enemy bullet fired onto the player, once every 2.1 s.
    public static void ShootPlayer(int times)
    {
        for (int i = 0; i < times; i++)
        {
            Pool.GrabBullet(Player.transform.position, Quaternion.identity, 1);
            Steps(105);
        }
    }
}
