/*
 * The level's state between waves, as Manager's play button shows it. play, the first and so the
 * starting state, reads "Начать игру" and starts the first wave.
 */
public enum gameStatus
{
    play,
    next,
    gameover,
    win
}
