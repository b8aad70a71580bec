/*
 * Drives level 1 frame by frame to check how enemies follow the tagged path points, how shells and
 * poison hurt, slow and kill them, how a tower picks and drops targets, and how the homing
 * projectile behaves. Most tests load the scene and then call FirstEnemy, so that
 * Manager.EnemyList holds a live enemy. Shoot, Stride and FirstEnemy each advance the shared loop,
 * so every call changes the state that later asserts read. The sound checks compare the whole
 * ordered list of clip names, so one extra sound anywhere makes them fail.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 7 to 10: the enemies' walk, hits and deaths, the towers' fire and the homing projectile.
public class CombatTests : Play
{
    /// <summary>
    /// Presses play and runs one frame, which is enough for the first enemy of the wave to appear;
    /// index 0 throws if nothing has spawned.
    /// </summary>
    private static Enemy FirstEnemy()
    {
        Manager.PlayButtonPressed();
        Engine.Run(1);
        return Manager.EnemyList[0];
    }

    // Puts a clone of the level's shell on the enemy and runs the frame that it hits in.
    private static GameObject Shoot(Enemy enemy)
    {
        // The shell is spawned on the enemy's own position, so it hits in this single frame, and
        // the returned object is already destroyed when the hit lands.
        GameObject shell = UnityEngine.Object.Instantiate(Scenes.Shell, enemy.transform.position, Quaternion.identity).gameObject;
        Engine.Run(1);
        return shell;
    }

    /// <summary>
    /// Distance covered in one frame, measured in the XY plane only: 0.02 at full speed, 0.01 while
    /// slowed and 0 once dead.
    /// </summary>
    private static float Stride(Enemy enemy)
    {
        Vector3 before = enemy.transform.position;
        Engine.Run(1);
        return Vector2.Distance(before, enemy.transform.position);
    }

    private static int Rocks()
    {
        // Counts the tower's firing sound, which shows how many shots have been started.
        return Sounds().Count(clip => clip == "rock");
    }

    [Fact]
    public void EnemyWalksThePathInNameOrderThenToFinish()
    {
        Load(1);
        Enemy enemy = FirstEnemy();
        // Path points are sorted by object name, and Finish is added last, so the expected 0, 1,
        // 2, 3 means name order and then the finish.
        List<Vector3> stops = GameObject.FindGameObjectsWithTag("Path").OrderBy(point => point.name).Select(point => point.transform.position).ToList();
        stops.Add(GameObject.FindWithTag("Finish").transform.position);
        List<int> reached = new List<int>();
        // Ends after 1500 frames or once the enemy is destroyed at the finish. Each stop is
        // recorded once, the first time the enemy comes within 0.65 units of it.
        for (int frame = 0; frame < 1500 && enemy; frame++)
        {
            reached.AddRange(Enumerable.Range(0, stops.Count).Where(i => !reached.Contains(i) && Vector2.Distance(enemy.transform.position, stops[i]) < 0.65f));
            Engine.Step();
        }
        Assert.Equal(new[] { 0, 1, 2, 3 }, reached);
        Assert.False(enemy);
        Assert.Equal(1, Manager.TotalEscaped);
    }

    [Fact]
    public void ShellsHurtAndSlowAnEnemyAndTheLastHitKillsIt()
    {
        Load(1);
        Enemy enemy = FirstEnemy();
        Assert.False(Shoot(enemy));
        Assert.Equal(new[] { "newgame", "hit" }, Sounds());
        Assert.Equal(new[] { "Hurt" }, enemy.GetComponent<Animator>().states);
        // The first hit halves the stride from 0.02 to 0.01; after 150 frames the slow has worn
        // off.
        Assert.Equal(0.01f, Stride(enemy), 4);
        Engine.Run(150);
        Assert.Equal(0.02f, Stride(enemy), 4);
        // A hit with zero damage still applies the 0.5 slow, as the next stride shows.
        enemy.EnemiHit(0, 0.5f);
        Engine.Run(10);
        Assert.Equal(0.01f, Stride(enemy), 4);

        Shoot(enemy);
        Assert.True(enemy.IsDead);
        Assert.Equal(new[] { "newgame", "hit", "hit", "death" }, Sounds());
        Assert.Equal(new[] { "DidDIe" }, enemy.GetComponent<Animator>().triggers);
        // Two shells kill: the kill raises the money label to 11, counts one kill and fills the
        // progress bar to 0.2, which is 1 of the wave's 5 enemies.
        Assert.Equal("11", Manager.TotalMoneyLabel.text);
        Assert.Equal(1, Manager.TotalKilled);
        Assert.Equal(0f, Stride(enemy));
        Assert.Equal(0.2f, Manager.prog.fillAmount, 4);
    }

    [Fact]
    public void PoisonTakesHealthSoTheNextShellKills()
    {
        Load(1);
        Enemy enemy = FirstEnemy();
        // One point of poison leaves the enemy a single shell away from death.
        enemy.DmgPoison(1);
        Shoot(enemy);
        Assert.True(enemy.IsDead);

        Engine.Run(50);
        // 50 more frames are enough for the second enemy to spawn.
        Enemy poisoned = Manager.EnemyList[1];
        poisoned.DmgPoison(2);
        Assert.True(poisoned.IsDead);
        // Poisoning an enemy that is already dead must not add a kill, so TotalKilled stays at 2.
        poisoned.DmgPoison(1);
        Assert.Equal(2, Manager.TotalKilled);
    }

    [Fact]
    public void ATowerOnASlotShootsTheNearestLiveEnemyInRadius()
    {
        Load(1);
        Enemy near = FirstEnemy();
        Engine.Run(50);
        Enemy far = Manager.EnemyList[1];
        // The enemies are placed so that the first one is nearer the slot the gear goes to, and
        // the tower should target it first.
        near.transform.position = new Vector3(-7.2f, 1.9f, 0f);
        far.transform.position = new Vector3(-8.5f, 0f, 0f);
        Program.Drag(PlaceGear(), GameObject.FindWithTag("GearsSide").transform.position);
        Engine.Run(50);
        // The near enemy takes two shots, a hit and then the death, before the far one is attacked
        // in the following 50 frames.
        Assert.Equal(new[] { "newgame", "towerbuild", "rock", "hit", "rock", "death" }, Sounds());
        Assert.True(near.IsDead);
        Assert.False(far.IsDead);
        Engine.Run(50);
        Assert.True(far.IsDead);
    }

    [Fact]
    public void ATargetThatLeavesRadiusIsDropped()
    {
        Load(1);
        Enemy enemy = FirstEnemy();
        Program.Drag(PlaceGear(), GameObject.FindWithTag("GearsSide").transform.position);
        Engine.Run(2);
        Assert.Equal(1, Rocks());
        // Once the enemy is outside the radius, no further shot sounds play in 40 frames and no
        // shell is left flying.
        enemy.transform.position = new Vector3(0f, -2f, 0f);
        Engine.Run(40);
        Assert.Equal(1, Rocks());
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shell"));

        // Dropped in the step that fires: the shot is not sent and leaves nothing behind.
        enemy.transform.position = new Vector3(-7f, 0f, 0f);
        Engine.Run(1);
        enemy.transform.position = new Vector3(0f, -2f, 0f);
        Engine.Run(1);
        // The rock count still rises to 2 although no shell exists, so the firing sound plays even
        // when the shot is dropped.
        Assert.Equal(2, Rocks());
        Assert.Empty(GameObject.FindGameObjectsWithTag("Shell"));
    }

    [Fact]
    public void ADraggedTowerHoldsFireAndGoesBackWhenDroppedAwayFromASlot()
    {
        Load(1);
        FirstEnemy();
        GameObject gear = PlaceGear();
        Vector3 start = gear.transform.position;
        // Mouse positions here are world coordinates times 100, so this press lands on the gear.
        Input.mousePosition = new Vector3(start.x * 100f, start.y * 100f, 0f);
        Input.mouseHeld = true;
        Engine.Run(1);
        Input.mousePosition = new Vector3(-700f, 50f, 0f);
        Engine.Run(60);
        // While the mouse is held the gear follows the pointer, and across 60 frames with an enemy
        // out only the two opening sounds play, so no shot is fired.
        Assert.Equal(-7.5f, gear.transform.position.x, 4);
        Input.mouseHeld = false;
        Engine.Run(1);
        // Releasing away from any slot puts the gear back exactly where it was placed.
        Assert.Equal(start, gear.transform.position);
        Assert.Equal(new[] { "newgame", "towerbuild" }, Sounds());
    }

    [Fact]
    public void AProjectileFliesToItsTargetAndIsRemovedOnArrival()
    {
        Load(1);
        ProjectTileScripts projectile = new GameObject("Projectile").AddComponent<ProjectTileScripts>();
        GameObject target = new GameObject("Target");
        target.transform.position = new Vector3(3f, 0f, 0f);
        // The target sits 3 units away on x; the loop ends when the projectile destroys itself or
        // after 100 frames.
        projectile.SetTarget(target.transform);
        float closest = 3f;
        for (int frame = 0; frame < 100 && projectile; frame++)
        {
            closest = Math.Min(closest, Vector2.Distance(projectile.transform.position, target.transform.position));
            Engine.Step();
        }
        // It must have come within 0.1 of the target and then removed itself, while the target
        // remains.
        Assert.True(closest < 0.1f);
        Assert.False(projectile);
        Assert.True(target);
    }

    [Fact]
    public void AProjectileWithoutATargetRemovesItselfAndEveryShell()
    {
        Load(1);
        ProjectTileScripts projectile = new GameObject("Projectile").AddComponent<ProjectTileScripts>();
        // A projectile with no target and a separate object tagged Shell: one frame removes both.
        GameObject shell = new GameObject("Shell") { tag = "Shell" };
        Engine.Run(1);
        Assert.False(projectile);
        Assert.False(shell);
    }
}
