/*
 * Holds the game's sound clips, assigned in the Inspector, and exposes them through a shared
 * singleton. The tower attack, for example, plays Rock through it.
 */
using UnityEngine;

public class SoundManager : Loader<SoundManager>
{

    #region AudioClips
    //треки
    [SerializeField] private AudioClip rock;
    [SerializeField] private AudioClip death;
    [SerializeField] private AudioClip gameover;
    [SerializeField] private AudioClip hit;
    [SerializeField] private AudioClip newgame;
    [SerializeField] private AudioClip towerbuild;
    [SerializeField] private AudioClip arrow;
    #endregion



    //Публичные геттеры для треков
    public AudioClip Rock { get { return rock; } }
    /// <summary>
    /// These are getters only; the clips can be changed only through the serialized fields.
    /// </summary>
    public AudioClip Arrow { get { return arrow; } }
    public AudioClip Death { get { return death; } }
    public AudioClip Gameover { get { return gameover; } }
    public AudioClip Hit { get { return hit; } }
    public AudioClip Newgame { get { return newgame; } }
    public AudioClip Towerbuild { get { return towerbuild; } }

}
