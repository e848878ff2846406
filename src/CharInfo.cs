public class CharInfo
{
    public string name;
    public string des;
    public int level;
    public int levelunlock;
    public int unlock;
    public int coinprice;
    public int diamondprice;
    public float damage;
    public float hp;
    public float crithit;
    public float critrate;
    public float exp;
    public float totalExp;
}
