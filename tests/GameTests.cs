/*
 * Loads the Game scene, or builds a small ground-and-wall scene by hand, and drives it with axes,
 * clicks and frames. The checks cover movement relative to the player's facing, the ghost ally
 * walking to the player, wall climbing with endurance drain and falling off, and deaths in water.
 * They also cover boss and item spawning and the upgrade's ability lookup. Each test sets its
 * inputs, runs a span of seconds, then reads transforms, abilities, PlayerPrefs and the printed ad
 * lines.
 */
using LANRIDOR;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : EngineTest
{
    [Fact]
    public void AxesMoveThePlayerAlongItsOwnForwardAndRight()
    {
        LoadGame(false);
        Transform player = Player.Instance.transform;
        // With a 90° yaw, forward is +x and right is −z. One second on Vertical should therefore
        // move the player about 1 along x, and one second on Horizontal about 1 toward −z.
        player.rotation = Quaternion.Euler(0f, 90f, 0f);
        Input.SetAxis("Vertical", 1f);
        Frames(1f);
        Assert.Equal(1f, player.position.x, 1);
        Assert.Equal(0f, player.position.z, 3);
        Input.SetAxis("Vertical", 0f);
        Input.SetAxis("Horizontal", 1f);
        Frames(1f);
        Assert.Equal(-1f, player.position.z, 1);
    }

    [Fact]
    public void GhostWalksToThePlayerStopsWithinReachAndFacesIt()
    {
        LoadGame(false);
        GhostAlly ghost = Object.FindObjectOfType<GhostAlly>();
        PathFindAbility path = ghost.GetAbility<PathFindAbility>();
        Assert.Same(Player.Instance.transform, path.target);
        Frames(6f);
        Vector3 toPlayer = Player.Instance.transform.position - ghost.transform.position;
        Assert.True(path.TargetReached);
        // The 0.3 margin allows for the last step, which can carry the ghost slightly past the
        // moment it comes within reachDistance.
        Assert.True(toPlayer.magnitude <= path.reachDistance + 0.3f);
        Assert.Equal(Vector3.zero, ghost.GetAbility<MoveAbility>().moveDirection);
        Assert.True(Vector3.Angle(ghost.transform.forward, toPlayer) < 1f);
    }

    [Fact]
    public void PlayerClimbsTheWallAheadDrainsEnduranceAndFallsOffUntilItLands()
    {
        LoadGame(false);
        Player player = Player.Instance;
        Input.SetAxis("Vertical", 1f);
        Frames(7f);
        Assert.True(player.transform.position.y > 1f);
        // While climbing, the player's up points along −z, out of the face of the wall it climbed.
        Assert.True(Vector3.Angle(player.transform.up, new Vector3(0f, 0f, -1f)) < 5f);
        Assert.True(GameObject.Find("FallOffButton").activeSelf);
        Assert.False(player.rb.useGravity);
        Assert.Equal(93f, player.GetAbility<Endurance>().Value, 0);

        Input.SetAxis("Vertical", 0f);
        Click("FallOffButton");
        Frames(0.2f);
        Assert.True(player.rb.useGravity);
        Assert.Null(GameObject.Find("FallOffButton"));
        // Falling off restores world up straight away, while gravity brings the body down over the
        // following frames.
        Assert.Equal(Vector3.up, player.transform.up);
        Frames(2f);
        Assert.True(player.transform.position.y < 0.3f);
        // Once the player has landed near the ground, gravity is switched off again.
        Assert.False(player.rb.useGravity);
    }

    [Fact]
    public void TheVariantClimberFallsUntilAnyContact()
    {
        WallMoveAbility1 climber = null;
        Engine.Build(() =>
        {
            GameObject ground = new GameObject("Ground");
            // The ground's top face is at y = 0 (a 1-high box centred at −0.5). The wall spans z
            // 5.5 to 6.5 and y 0 to 10, so walking along +z meets its −z face.
            ground.layer = 8;
            ground.transform.position = new Vector3(0f, -0.5f, 0f);
            ground.AddComponent<BoxCollider>().size = new Vector3(100f, 1f, 100f);
            GameObject wall = new GameObject("Wall");
            wall.layer = 8;
            wall.transform.position = new Vector3(0f, 5f, 6f);
            wall.AddComponent<BoxCollider>().size = new Vector3(10f, 10f, 1f);
            GameObject body = new GameObject("Animal", typeof(Rigidbody), typeof(Animal));
            body.GetComponent<Animal>().size = 1f;
            body.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
            body.AddComponent<Endurance>();
            climber = body.AddComponent<WallMoveAbility1>();
            // The mask holds only layer 8, so casts see the ground and the wall but not the
            // animal's own box, which stays on layer 0.
            climber.raycastMask = 1 << 8;
            climber.buttonFall = new GameObject("FallOffButton");
        });
        Transform animal = climber.transform;
        Input.SetAxis("Vertical", 1f);
        Frames(7f);
        Assert.True(animal.position.y > 1f);
        Assert.True(Vector3.Angle(animal.up, new Vector3(0f, 0f, -1f)) < 5f);
        Assert.True(climber.buttonFall.activeSelf);
        Assert.Equal(93f, climber.GetAbility<Endurance>().Value, 0);

        Input.SetAxis("Vertical", 0f);
        climber.FallOff();
        Frames(0.2f);
        Assert.True(climber.animal.rb.useGravity);
        Frames(2f);
        // The stub physics sets a falling body down on the ground box top at y = 0. The height
        // must therefore end between 0 and 0.1.
        Assert.InRange(animal.position.y, 0f, 0.1f);
        Assert.False(climber.animal.rb.useGravity);
    }

    [Fact]
    public void WaterEndsTheGameOnceAndKillsOtherAnimals()
    {
        LoadGame(false);
        Player player = Player.Instance;
        // From x = 24, holding Horizontal carries the player to the right into water within five
        // seconds.
        player.transform.position = new Vector3(24f, 0f, 0f);
        Input.SetAxis("Horizontal", 1f);
        Frames(5f);
        Assert.Equal(0f, player.GetAbility<Health>().Value);
        Assert.Equal(1, player.GetAbility<NameAbility>().deathCount);
        Assert.True(GameObject.Find("LosePanel").activeSelf);
        // A loss also prints the "win" placement and raises countWinLose to 1, so one CountWinLose
        // call runs per game end.
        Assert.Equal(1, Count("Ad: win"));
        Assert.Equal(1, PlayerPrefs.GetInt("countWinLose"));

        Animal boss = Object.FindObjectsOfType<Animal>().First(a => a.side == Animal.Side.Enemie);
        boss.transform.position = new Vector3(30f, 0f, 2f);
        Frames(0.1f);
        Assert.Equal(0f, boss.GetAbility<Health>().Value);
        // The boss dies in the water, but the ad count stays at 1, so the game-end handling does
        // not run again for another animal's death.
        Assert.Equal(1, Count("Ad: win"));
    }

    [Fact]
    public void FiveBossesSpawnAtFiveDifferentPoints()
    {
        LoadGame(false);
        Vector3[] spawns = GamePointsManager.Instance.bossSpawns.Select(t => t.position).ToArray();
        Vector3[] bosses = Object.FindObjectsOfType<Animal>().Where(a => a.side == Animal.Side.Enemie).Select(a => a.transform.position).ToArray();
        Assert.Equal(5, bosses.Length);
        // Distinct positions that are all spawn points show that no spawn point was used twice.
        Assert.Equal(5, bosses.Distinct().Count());
        Assert.All(bosses, b => Assert.Contains(b, spawns));
    }

    [Fact]
    public void ItemsSpawnAtEveryChildPointUnderTheirContainerWithTheGroupTag()
    {
        LoadGame(false);
        Transform container = GameObject.Find("Coins").transform;
        Transform points = GameObject.Find("CoinPoints").transform;
        Assert.Same(GamePrefabs.Instance.transform, container.parent);
        Assert.Equal(3, container.childCount);
        for (int i = 0; i < 3; i++)
        {
            // Items follow the order of the CoinPoints children: the i-th coin sits at the i-th
            // point.
            Assert.Equal(points.GetChild(i).position, container.GetChild(i).position);
            Assert.Equal("Coin", container.GetChild(i).tag);
        }
    }

    [Fact]
    public void UpgradeFindsThePlayersAbilityOfItsTypeName()
    {
        LoadGame(false);
        // The upgrade's ability resolves to the very Health instance the player holds.
        Assert.Same(Player.Instance.GetAbility<Health>(), Object.FindObjectOfType<UpgradableAbility>().ability);
    }
}
