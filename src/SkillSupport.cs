public class SkillSupport
{
    public string name;
    public string des;
    public int price;
    public int buy;
    public int levelunlock;
}
