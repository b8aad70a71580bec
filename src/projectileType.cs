/*
 * A projectile's kind, set in the Inspector. ProjectTiles only stores it and nothing reads a kind yet.
 */
public enum projectileType
{
}
