/// <summary>
/// One skill's text and level; it stays locked while levelunlock exceeds the character's level.
/// </summary>
public class ActiveSkill
{
    public string name;
    public string des;
    public int level;
    public int levelunlock;
}
