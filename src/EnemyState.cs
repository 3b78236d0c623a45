/// <summary>
/// The first value is every enemy's default, so it must not be Die.
/// </summary>
public enum EnemyState
{
    Alive, Die
}
