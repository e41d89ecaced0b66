/// <summary>
/// Player bullet: its damage value, and whether it killed a soldier.
/// </summary>
public class Damage : bullet_damage
{
    public bool has_killed;

    public void Active()
    {
        has_killed = true;
    }
}
