public class DailyGift
{
    public string namereward;
    public int numberreward;
    public int done;
}
