/*
 * Tests the monster in the Game scene, with each test starting at FindingKeys. Moving the monster
 * three units behind the player makes it meet the player. The tests cover its waypoint patrol, its
 * attack and the death path back to the menu, the axe ending, the knife hit, LockEnemy and how it
 * handles doors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests : Playing
{
    [Fact]
    public void MonsterPatrolsKillsThePlayerItSeesAndTheNextGameStartsEmptyHanded()
    {
        FindingKeys();
        // Activating the lighter lets the walk and the E press pick it up.
        Named("Lighter").SetActive(true);
        Do("walk Lighter", "press E");
        var monster = Find<Enemy>();
        var visited = new List<Waypoint> { monster.waypoint };
        // Records each new waypoint over twenty one-second waits, so that consecutive entries can
        // be checked against next.
        for (int i = 0; i < 20; i++)
        {
            Do("wait 1");
            if (monster.waypoint != visited.Last())
                visited.Add(monster.waypoint);
        }
        Assert.True(visited.Count > 2);
        for (int i = 1; i < visited.Count; i++)
            Assert.Equal(visited[i - 1].next, visited[i]);
        monster.UpdatePosition(Named("Player").transform.position + V(0, 0, -3));
        InOrder(Do("wait 2"), "sound Attack", "light FaceLight on");
        Assert.Contains("+DieScreen", Do("wait 2"));
        Assert.Contains("scene Menu", Do("wait 3"));
        // Starting a new game after the death must clear the static lighter flag.
        Do("click Play", "wait 2.1");
        Assert.False(PlayerController.haveLighter);
    }

    [Fact]
    public void TheEquippedAxeGivesTheAxeEnding()
    {
        FindingKeys("walk Axe", "press E", "press Mouse0");
        Find<Enemy>().UpdatePosition(Named("Player").transform.position + V(0, 0, -3));
        string said = Do("wait 2");
        Assert.Contains("scene Final", said);
        // With the axe equipped, the meeting ends the game instead of playing the attack.
        Assert.DoesNotContain("sound Attack", said);
    }

    [Fact]
    public void TheKnifeMakesItScreamBleedAndMoveToASpawnPoint()
    {
        FindingKeys();
        Named("Knife").SetActive(true);
        Do("walk Knife", "press E");
        var monster = Find<Enemy>();
        monster.UpdatePosition(Named("Player").transform.position + V(0, 0, -3));
        // The lock holds the monster still while the player looks at it and strikes.
        monster.LockEnemy(5);
        InOrder(Do("look Monster", "press Mouse0", "wait 0.5"), "sound Scream", "+Blood(Clone)");
        var chain = Find<Objetives>();
        // After the knife hit, its position must match one of the six transforms held by
        // Objetives.
        Assert.Contains(monster.transform.position, new[] { chain.bassement, chain.bedroom, chain.bathroom, chain.garage, chain.outside, chain.entrace }.Select(t => t.position));
        Assert.Contains("-Blood(Clone)", Do("wait 3"));
    }

    [Fact]
    public void LockedMonsterStaysPutForItsTime()
    {
        FindingKeys();
        var monster = Find<Enemy>();
        monster.UpdatePosition(V(10, 8.4f, 12));
        monster.LockEnemy(2.5f);
        // 2.4 seconds stays inside the 2.5-second lock, and 0.2 more passes it.
        Do("wait 2.4");
        Assert.Equal(V(10, 8.4f, 12), monster.transform.position);
        Do("wait 0.2");
        Assert.NotEqual(V(10, 8.4f, 12), monster.transform.position);
    }

    [Fact]
    public void MonsterOpensUnlockedDoorsAndBreaksLockedOnes()
    {
        FindingKeys();
        var monster = Find<Enemy>();
        monster.UpdatePosition(V(10, 1, 14.5f));
        InOrder(Do("wait 2"), "anim BackDoor Open", "anim BackDoor Close");
        Find<DoorManager>().LockAllDoors();
        monster.UpdatePosition(V(10, 1, 14.5f));
        // Once locked, the door is broken and destroyed, so its exteriorDoors slot compares equal
        // to null.
        InOrder(Do("wait 0.1"), "sound DoorBreak", "-BackDoor");
        Assert.True(Find<DoorManager>().exteriorDoors[1] == null);
    }
}
