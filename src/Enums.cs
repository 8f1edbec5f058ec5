/// <summary>
/// Stages of a round and the screen quadrant where a swipe starts.
/// </summary>
public class Enums
{
    public enum gameStage { menu, other, spin, selectLetter, guess }
    public enum mousePosition { upleft, upright, downleft, downright }
}
