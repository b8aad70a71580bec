/*
 * Holds a shell's tuning values set in the Inspector and exposes them read-only; Enemy reads
 * AttackDamage and FreezDmg from it when a shell hits.
 */
using UnityEngine;

public class ProjectTiles : Loader<ProjectTiles>
{
    [SerializeField] private int attackDamage;
    [SerializeField] private int backDmg;
    /// <summary>
    /// Amount subtracted from an enemy's speed when it is hit while not already slowed.
    /// </summary>
    [SerializeField] private float freezDmg;
    [SerializeField] private int poisonDmg;
    [SerializeField] private float timeFreez;
    [SerializeField] private float timePoison;
    [SerializeField] private projectileType pType;

    public int AttackDamage { get { return attackDamage; } }
    public float TimeFreez { get { return timeFreez; } }
    public float TimePoison { get { return timePoison; } }
    public int BackDmg { get { return backDmg; } }
    public float FreezDmg { get { return freezDmg; } }
    public int PoisonDmg { get { return poisonDmg; } }
    public projectileType PType { get { return pType; } }
}
