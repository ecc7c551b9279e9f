/// <summary>
/// States of a cup; Screen prints any state except Idle.
/// </summary>
public enum CupEnum
{
    Idle,
    Tween,
    Up,
    Dao,
    BeDao
}
