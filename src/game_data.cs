/// <summary>
/// Battle state shared between scripts; is_game_end turns true when the player's health runs out.
/// </summary>
public class game_data
{
    public static bool is_game_end;
}
