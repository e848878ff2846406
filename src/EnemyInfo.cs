public class EnemyInfo
{
    public float HP;
    public float damage;
    public int level;
    public float exp;
}
