/// <summary>
/// index names what the quest counts (MenuController.DoDailyQuest).
/// </summary>
public class DailyQuest
{
    public int index;
    public int current;
    public int total;
    public int done;
}
