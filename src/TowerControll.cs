/*
 * Drives one tower's targeting and shooting. Each FixedUpdate counts the attack timer down. When
 * the tower has no target or its target is dead, it takes the nearest live one from Manager's
 * EnemyList within Radius. While it holds a target it fires whenever the timer reaches zero, and it
 * drops the target once it leaves Radius. attack clones the projectile, plays the Rock clip and starts
 * MoveProjectile, which each frame steers the projectile toward whichever enemy is the current
 * TargetEnemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TowerControll : Loader<TowerControll>
{
    [SerializeField]
    private float timeBetweenAttacks;
    [SerializeField]
    private float Radius;
    [SerializeField]
    private ProjectTiles projectTiles;
    /// <summary>
    /// Kept across steps; it is cleared when it moves beyond Radius and replaced when it is null or
    /// IsDead.
    /// </summary>
    private Enemy TargetEnemy = null;
    /// <summary>
    /// Counts down even without a target, so a tower that has been idle can shoot on the step after
    /// it acquires one.
    /// </summary>
    private float attackCounter;
    private bool isAttacking = false;



    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Фиксированное обновление для расчетов
    /// </summary>
    public void FixedUpdate()
    {
        attackCounter -= Time.deltaTime;

        if (TargetEnemy == null || TargetEnemy.IsDead)//если нет ошибок
        {
            GetNearestEnemy();

            // A newly acquired target is not shot in this step; shots happen only in the else
            // branch on later steps.
            if (GetNearestEnemy() != null && Vector2.Distance(transform.localPosition, GetNearestEnemy().transform.localPosition) <= Radius)//если цель есть и в радиусе
            {
                TargetEnemy = GetNearestEnemy();
            }
        }
        else
        {
            if (attackCounter <= 0f)//если атак 0 и меньше тогда
            {
                isAttacking = true;
                // Example: with timeBetweenAttacks 1 and the default 0.02 s physics step, the
                // tower fires about once every 50 steps.
                attackCounter = timeBetweenAttacks;// задержка между атаками
            }
            else
            {
                isAttacking = false;
            }

            // This check runs after the shot is decided. A target leaving range still draws a shot
            // in this step, and attack then finds TargetEnemy null and returns without starting
            // the movement coroutine.
            if (Vector2.Distance(transform.localPosition, TargetEnemy.transform.localPosition) > Radius)//если цель дальше радиуса
            {
                TargetEnemy = null;
            }
        }

        if (isAttacking)
        {
            attack();
        }

    }
    /// <summary>
    /// Атака по указанной цели
    /// </summary>
    public void attack()
    {
        isAttacking = false;
        ProjectTiles newProjectTile = Instantiate(projectTiles);//создать снаряд
        newProjectTile.transform.localPosition = gameObject.transform.localPosition;//перевести его в позицию этого
        // The sound plays before the target check, so it also plays for a shot that is not sent.
        Loader<Manager>.Instance.AudioSource.PlayOneShot(Loader<SoundManager>.Instance.Rock);//проиграть реакцию снаряда
        if (TargetEnemy == null)//если нет ошибок
        {
            Destroy(newProjectTile.gameObject);//больше не создавать снаряд
            return;
        }
        StartCoroutine(MoveProjectile(newProjectTile));//двигать снаряд

    }
    /// <summary>
    /// Присваивание цели
    /// </summary>
    /// <param name="projectile"></param>
    /// <returns></returns>
    private IEnumerator MoveProjectile(ProjectTiles projectile)//движение снаряда к цели
    {

        // GetTargetDistance measures from the tower, not the projectile, so the loop normally ends
        // only when the projectile or TargetEnemy becomes null. Because TargetEnemy is read every
        // frame, retargeting also redirects projectiles already in flight.
        while (GetTargetDistance(TargetEnemy) > 0 && projectile != null && TargetEnemy != null)//пока координаты больше 0 
        {
            Vector3 direction = TargetEnemy.transform.localPosition - transform.localPosition;//направление от башни к цели
            float angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;//расчет угла
            projectile.transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);//вращать снаряд в сторону цели
            // Moves at 5 units per second, for example 0.1 units per frame at 50 frames per
            // second, and never overshoots the target point.
            projectile.transform.localPosition = Vector2.MoveTowards(projectile.transform.localPosition, TargetEnemy.transform.localPosition, 5f * Time.deltaTime);// Двигать снаряд в позицию координат цели
            yield return null;
        }
        if (projectile != null)//если нет ошибок
        {
            Destroy(projectile.gameObject);// уничтожить снаряд
        }
    }
    #region public
    /// <summary>
    /// Получение дистанции до цели
    /// </summary>
    /// <param name="thisEnemy"></param>
    /// <returns></returns>
    private float GetTargetDistance(Enemy thisEnemy)//получение дистанции до цели
    {
        if (thisEnemy == null)//если цели нет
        {
            // With no current target, the distance is measured to whatever GetNearestEnemy
            // returns, or is 0 when nothing is in range.
            thisEnemy = GetNearestEnemy();
            if (thisEnemy == null)//ошибок все ещё нет
                return 0f;//позиция = 0
        }
        return Mathf.Abs(Vector2.Distance(transform.localPosition, thisEnemy.transform.localPosition));//вернуть координаты распространения по модулю
    }
    /// <summary>
    /// Поиск целей в радиусе
    /// </summary>
    /// <returns></returns>
    private List<Enemy> GetEnemiesInRange()//поиск целей в радиусе
    {
        List<Enemy> enemiesInRange = new List<Enemy>();//список целей = список ошибок

        foreach (Enemy enemy in Loader<Manager>.Instance.EnemyList)
        {
            // Inclusive test: an enemy exactly at Radius is kept here.
            if (!enemy.IsDead && Vector2.Distance(transform.localPosition, enemy.transform.localPosition) <= Radius)//если расстояние меньше или равно радиусу
            {
                enemiesInRange.Add(enemy);//добавить ошибки в список
            }
        }
        return enemiesInRange;//вернуть список целей
    }
    /// <summary>
    /// Получить ближайшую цель из списка, найденную в радиусе
    /// </summary>
    /// <returns></returns>
    private Enemy GetNearestEnemy()//получить ближайшую цель из списка, найденную в радиусе
    {
        Enemy nearestEnemy = null;

        foreach (Enemy enemy in GetEnemiesInRange())
        {
            // Strict test: an enemy exactly at Radius is dropped, so with Radius 3 an enemy at
            // distance 3.0 is never picked.
            if (Vector2.Distance(transform.localPosition, enemy.transform.localPosition) < Radius)// если координаты меньше радиуса
            {
                float distance = Vector2.Distance(transform.localPosition, enemy.transform.localPosition);//дистанция между расчетами координат

                // The closest qualifying enemy is kept, or null when none qualify.
                if (nearestEnemy == null || distance < Vector2.Distance(transform.localPosition, nearestEnemy.transform.localPosition))
                {
                    nearestEnemy = enemy;//список ближайших целей = список врагов
                }
            }
        }
        return nearestEnemy;//вернуть список ближайших целей
    }
    #endregion
}
