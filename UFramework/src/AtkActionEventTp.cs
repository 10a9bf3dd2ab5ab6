/// <summary>
/// Attack action event kinds, numbered from Unknow 0 through Complete 7.
/// </summary>
public enum AtkActionEventTp
{
    Unknow = 0,
    Start = 1,
    Hit = 2,
    Bullet = 3,
    Twinkle = 4,
    Effect = 5,
    MyEffect = 6,
    Complete = 7,
}
