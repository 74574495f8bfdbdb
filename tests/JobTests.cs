using System.Linq;
using UnityEngine;
using Xunit;

// One class, so the tests run one at a time: the stand-in's statics are shared.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this clears objects and a leftover pause from
    /// the test before.
    /// </summary>
    public JobTests()
    {
        Player.scene.Clear();
        Time.timeScale = 1;
    }

    // An agent at the origin that has started.
    static AIPatrol Agent()
    {
        var agent = new GameObject("Agent").AddComponent<AIPatrol>();
        // Sent only to this object, so the other objects in the scene do not start.
        agent.gameObject.SendMessage("Start");
        return agent;
    }

    static AudioSource Music()
    {
        var music = new GameObject("Music");
        music.AddComponent<FadeInBkgMusic>();
        return music.AddComponent<AudioSource>();
    }

    [Fact]
    public void MusicFadesInFromSilence()
    {
        var audio = Music();
        Player.Send("Awake");
        // Without Start having been sent, only the Awake setup and one unpaused frame shape the
        // volume.
        Player.Frame(0.1f);
        Assert.Equal(0.035, audio.volume, 5);
    }

    [Fact]
    public void AgentWalksACircleRouteOnTheLevel()
    {
        var agent = Agent();
        Assert.NotNull(agent.GetComponent<CharacterController>());
        Assert.Equal(2, agent.waypoints.Length);
        foreach (var point in agent.waypoints)
        {
            Assert.Equal(10, point.position.magnitude, 3);
            Assert.Equal(0, point.position.y);
        }
        Player.Frame(0.1f);
        Player.Frame(0.1f);
        var step = agent.waypoints[1].position.normalized * 0.3f;
        var position = agent.transform.position;
        Assert.Equal(1, agent.current);
        Assert.Equal(step.x, position.x, 4);
        Assert.Equal(step.z, position.z, 4);
        Assert.Equal(-3.924, position.y, 4);
        Assert.True((agent.transform.forward - step.normalized).magnitude < 1e-4);
    }

    [Fact]
    public void KeysRebuildTheRoute()
    {
        var agent = Agent();
        var old = agent.waypoints.Select(point => point.gameObject).ToArray();
        Player.Frame(0.1f, KeyCode.Alpha5);
        Assert.Equal(5, agent.waypoints.Length);
        Assert.Equal(0, agent.current);
        // Every old waypoint object has left the scene, not only the agent's array.
        Assert.Empty(old.Intersect(Player.scene));
        // Key 0 gives ten waypoints, not zero.
        Player.Frame(0.1f, KeyCode.Alpha0);
        Assert.Equal(10, agent.waypoints.Length);
    }

    [Fact]
    public void PTogglesPauseAndPauseHoldsFadeAndWalk()
    {
        var agent = Agent();
        var audio = Music();
        new GameObject("System").AddComponent<timescale>();
        Player.Send("Awake");
        Player.Send("Start");
        Player.Frame(0.1f, KeyCode.P);
        Assert.Equal(0, Time.timeScale);
        var volume = audio.volume;
        var position = agent.transform.position;
        // With timeScale at 0, Player.Frame sets deltaTime to 0, so this frame may not change the
        // volume or the position.
        Player.Frame(0.1f);
        Player.Frame(0.1f, KeyCode.P);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(volume, audio.volume);
        Assert.Equal(position, agent.transform.position);
    }

    [Fact]
    public void CursorIsShownAtStart()
    {
        // Set false first, so the assertion can only pass if Start turned the cursor on.
        Cursor.visible = false;
        new GameObject("System").AddComponent<unhide>();
        Player.Send("Start");
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void TargetStraightBelowIsReachedWithoutTurning()
    {
        var agent = Agent();
        agent.transform.position = new Vector3(0, 100, 0);
        Player.Frame(0.1f);
        // Forward keeps its initial value, so no turn was made.
        Assert.Equal(new Vector3(0, 0, 1), agent.transform.forward);
        Assert.Equal(1, agent.current);
    }

    [Fact]
    public void RouteWrapsToTheFirstPoint()
    {
        var agent = Agent();
        Player.Frame(0.1f);
        // Placing the agent on the last waypoint makes the next frame count it as reached, and
        // current wraps to 0.
        agent.transform.position = agent.waypoints[1].position;
        Player.Frame(0.1f);
        Assert.Equal(0, agent.current);
    }
}
